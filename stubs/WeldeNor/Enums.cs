// Stand-in for the host program: the enums of its plug-in API, with the names the project uses.
// Aliases share a value; the numbers the code relies on are noted.
namespace WeldeNor
{
    /// <summary>Result of a host call; failures are negative.</summary>
    public enum PI_ERR
    {
        GCBERR_OK = 0,
        GCBERR_BAD_INDEX = -2,
        GCBERR_BAD_LAYER = -3
    }

    /// <summary>MILS is the lowest and MICROMETERS the highest value (Globals range check).</summary>
    public enum GCB_UNITS
    {
        MILS = 0, GCB_UNIT_MILS = MILS, GCB_THOUS = MILS,
        INCHES = 1, GCB_UNIT_INCH = INCHES, GCB_INCHES = INCHES, GCB_UNIT_ENGLISH = INCHES,
        MM = 2, GCB_UNIT_METRIC = MM,
        MICROMETERS = 3, GCB_MICRONS = MICROMETERS
    }

    public enum GCB_EDIT_MODE { PADS = 0, TRACES = 1, BOTH = 2, LAYERS = 3 }

    /// <summary>0 = hidden, 1 = viewable (EDatalayer.EditStatus), 2 = editable.</summary>
    public enum GCB_LAYER_EDIT_STATUS
    {
        HIDDEN = 0, GCB_LAYSTAT_HIDE = HIDDEN, LayerEdit_DoNotShow = HIDDEN,
        VIEW = 1, VISIBLE = VIEW, GCB_LAYSTAT_VIEW = VIEW,
        EDIT = 2, EDITABLE = EDIT, GCB_LAYSTAT_EDIT = EDIT
    }

    /// <summary>0 = plated only, 2 = mixed (EDatalayer.Plating).</summary>
    public enum GCB_LAYER_PLATING { PLATED = 0, UNPLATED = 1, MIXED = 2, ERR_BAD_PLATING = 3 }

    public enum GCB_LAYER_POLARITY { POSITIVE = 0, NEGATIVE = 1, NA = 2 }

    public enum GCB_LAYER_TYPE
    {
        GCB_UNDEFINED = 0,
        GCB_SIGNAL_LAYER = 1,
        GCB_DRILL_LAYER = 2,
        GCB_GRAPHIC_LAYER = 3,
        GCB_LAYERTYPE_PHYS = 4,
        GCB_LAYERTYPE_UNASSIGNED = 5,
        GCB_LAYERTYPE_HOLES_ROUT = 6
    }

    public enum GCB_PHYSLAYER_SIDE
    {
        NONE = 0,
        TOP = 1, GCB_SIDE_TOP = TOP, GCPS_TOP = TOP, GCB_PHYSLAYER_SIDE_TOP = TOP, PHYSLAYER_SIDE_TOP = TOP,
        BOTTOM = 2, GCB_SIDE_BOTTOM = BOTTOM, GCPS_BOTTOM = BOTTOM, GCB_PHYSLAYER_SIDE_BOT = BOTTOM, PHYSLAYER_SIDE_BOTTOM = BOTTOM,
        INNER = 3, GCB_PHYSLAYER_SIDE_INL = INNER, PHYSLAYER_SIDE_INNER = INNER,
        ALL = 4, GCB_PHYSLAYER_SIDE_ALL = ALL, PHYSLAYER_SIDE_CULL = ALL
    }

    public enum GCB_PHYSLAYER_TYPE
    {
        UNDEF = 0,
        CIRCUIT = 1,
        COMPONENT = 2, GCB_LAYER_COMPONENT = COMPONENT, PHYSL_TYPE_PART = COMPONENT,
        SOLDERMASK = 3,
        PASTEMASK = 4,
        SILKSCREEN = 5
    }

    public enum GCB_TOOL_LIST_TYPE
    {
        GCB_TOOL_APERTURE = 1,
        GCB_TOOL_RACK = 2,
        GCB_TOOL_PARTLIST = 3, GCB_LIST_COMPONENT = GCB_TOOL_PARTLIST
    }

    public enum GCB_TOO_FEW_TOOLS_ACTION { GCB_TFTA_CREATE = 1 }

    public enum GCB_APER_TYPE
    {
        GCB_AT_ROUND = 0,
        GCB_AT_SQUARE = 1,
        GCB_AT_RECTANGLE = 2,
        GCB_APER_POLYGON_CONTOUR = 3,
        GCB_APER_POLYGON_FILLED = 4,
        GCB_APER_SHAPE_CUSTOM_DESCR = 5
    }

    public enum GCB_ATTRIB { GCB_ATTRIB_DRL_SLOT = 1 }

    public enum GCB_BOX_TYPE { GCB_UNFILLED_RECT = 0, GCB_BT_FILL = 1 }

    public enum GCB_DIRECTION { GCB_CW = 0, GCB_DIR_CLOCKWISE = GCB_CW }

    public enum GCB_DRAW_STYLE
    {
        GCB_DRAW_NORMAL = 0,
        GCB_DRAW_NORMAL_NO_CUTOUT_PLANES = 1,
        GCB_DRAW_NO_FILL = 2,
        GCB_DRAW_NO_FILL_NO_NETS = 3,
        GCB_DRAW_THIN = 4,
        GCB_DRAW_THIN_NO_CUTOUT_PLANES = 5
    }

    public enum GCB_LOADED_DATA_ACTION { GCB_DATA_REPLACE = 0, GCB_DATA_APPEND = 1 }

    public enum GCB_PART_TYPE
    {
        GCB_PT_UNKNOWN = 0, FBIS_PART_TYPE = GCB_PT_UNKNOWN,
        GCB_PT_COMPONENT = 1,
        GCB_PT_FIDUCIAL = 2, FBIS_PART_TYPE_FIDUCIAL = GCB_PT_FIDUCIAL,
        GCB_PT_TESTPAD = 3
    }

    /// <summary>999 = unknown (GCPart.IsUnkown).</summary>
    public enum GCB_PACKAGE_TYPE { FBIS_PKG_SMD = 0, FBIS_PKG_THRU_HOLE = 1, FBIS_PKG_AXIAL = 2, FBIS_PKG_RADIAL = 3, FBIS_PKG_UNKNOWN = 999 }

    public enum GCB_STEP_AND_REPEAT_CONDITION
    {
        CONDITION_0, CONDITION_1, CONDITION_2, CONDITION_3, CONDITION_4, CONDITION_5, CONDITION_6, CONDITION_7
    }

    public enum GCB_FONT
    {
        GCB_FONT_NORMAL, GCB_FONT_SIMPLEX, GCB_FONT_COMPLEX, GCB_FONT_ROMANS, GCB_FONT_ROMAND, GCB_FONT_ROMANT,
        GCB_FONT_ITALICS, GCB_FONT_ITALICC, GCB_FONT_ITALICT, GCB_FONT_GOTHICE, GCB_FONT_MONOTEXT, GCB_FONT_TXT,
        GCB_FONT_ISOCP, GCB_FONT_STYLU, GCB_FONT_FONT2, GCB_FONT_FONT3, GCB_FONT_STENCIL, GCB_FONT_STENCIL1,
        GCB_FONT_STENCIL2, GCB_FONT_STENCIL3, GCB_FONT_DOUBLE_LINE_STENCIL, GCB_FONT_CODE128, GCB_FONT_TTF_TOT,
        GCB_FONT_ARIAL, GCB_FONT_ARIAL_BLACK, GCB_FONT_ARIAL_NARROW, GCB_FONT_COMIC_SANS_MS, GCB_FONT_COURIER_NEW,
        GCB_FONT_GARAMOND, GCB_FONT_GEORGIA, GCB_FONT_HAETTENSCHWEILER, GCB_FONT_IMPACT, GCB_FONT_LUCIDA_SANS,
        GCB_FONT_MINGLIU, GCB_FONT_PMINGLIU, GCB_FONT_PALATINO, GCB_FONT_TAHOMA, GCB_FONT_TIMES_NEW_ROMAN,
        GCB_FONT_TREBUCHET_MS, GCB_FONT_VERDANA
    }

    /// <summary>Native 1/2/3 map to RED/YELLOW/GREEN.</summary>
    public enum GCB_DFM_SEVERITY { NONE = 0, RED = 1, YELLOW = 2, GREEN = 3 }

    /// <summary>Only cast to and from int: a check category.</summary>
    public enum GCB_DFM_CATEGORY { }

    /// <summary>Only cast to and from int: a check id.</summary>
    public enum GCB_DFM_CHECK { }

    /// <summary>Only cast from int: the DFM error's type.</summary>
    public enum PI_DFM_ERR { }

    /// <summary>Only cast from int: open, short, missing, extra.</summary>
    public enum GCB_NETCOMPARE_RESULT_TYPE { NONE = -1, OPEN = 0, SHORT = 1, MISSING = 2, EXTRA = 3 }

    public enum GCB_NETCOMPARE_SIDE { TOP = 0, BOTTOM = 1 }

    /// <summary>Only cast to and from int (-3..26).</summary>
    public enum GCB_COLOR { }
}
