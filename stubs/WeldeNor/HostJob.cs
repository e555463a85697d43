// Stand-in for the host program: the one in-memory job that holds all of the host's state.
// The API classes and the native core of the stand-in are views on it; nothing is drawn.
// Coordinates are stored in the job's units as they are given.
using System.Collections.Generic;
using System.Linq;

namespace WeldeNor
{
    public enum HostLayerKind { Physical, Unassigned, HoleRout }

    /// <summary>What pads, traces and parts have in common: an id, a mark, a net and attributes.</summary>
    public class HostFeature
    {
        public int Id;
        public bool Marked;
        public int Net;
        public int Tool;
        public HostLayer Layer;
        /// <summary>Named attributes (comment, refdes, pin, user attributes).</summary>
        public Dictionary<string, string> Attributes = new Dictionary<string, string>();

        /// <summary>A copy under a fresh id on layer l.</summary>
        internal HostFeature CopyTo(HostLayer l)
        {
            HostFeature c = (HostFeature)MemberwiseClone();
            c.Id = HostJob.NewFeatureId();
            c.Layer = l;
            c.Attributes = new Dictionary<string, string>(Attributes);
            return c;
        }
    }

    public class HostPad : HostFeature
    {
        public double X, Y;
        /// <summary>The pad's reference net (from a reference net list).</summary>
        public int RefNet;
        public string RefNetName = "";
        /// <summary>What the host's test point analysis says of the pad.</summary>
        public bool Covered, PlaneTP, SMD, TestPoint;
    }

    public class HostTrace : HostFeature
    {
        public double X1, Y1, X2, Y2;
        public bool IsArc, Clockwise;
        public double CenterX, CenterY, Degrees;
        public int ToolCompCode;
    }

    public class HostPin
    {
        public string Name;
        public double X, Y;
        public double Width, Height;
        public int Shape;
    }

    public class HostPart : HostFeature
    {
        public string RefDes = "", PartNumber = "", MachineParam = "", Package = "";
        public GCB_PART_TYPE Type = GCB_PART_TYPE.GCB_PT_COMPONENT;
        public int PackageType, Feeder, FidGroup, ComponentIndex, PackageIndex;
        public double X, Y, Rotation;
        public List<HostPin> Pins = new List<HostPin>();
    }

    public class HostStep
    {
        public GCB_STEP_AND_REPEAT_CONDITION Condition;
        public bool Marked;
        public double XOffset, YOffset;
    }

    public class HostLayer
    {
        public int Id;
        public string Name = "";
        public string Guid = System.Guid.NewGuid().ToString();
        public HostLayerKind Kind;
        public HostPhysicalLayer Physical;
        public bool Scratch;
        public GCB_LAYER_EDIT_STATUS Status = GCB_LAYER_EDIT_STATUS.VIEW;
        public bool Locked;
        public GCB_LAYER_POLARITY Polarity = GCB_LAYER_POLARITY.POSITIVE;
        public GCB_TOOL_LIST_TYPE ToolListType = GCB_TOOL_LIST_TYPE.GCB_TOOL_APERTURE;
        /// <summary>The aperture list or rack number (1-based).</summary>
        public int ToolListNum = 1;
        /// <summary>The aperture that CreatePad uses.</summary>
        public int PadAperNum = 1;
        public int TraceAperNum = 1;
        public bool Plated = true, Unplated;
        /// <summary>The host keeps its layers optimized, which bounded lists need.</summary>
        public bool Optimized = true;
        public int TraceColor, PadColor;
        /// <summary>Offsets in the native core's internal units.</summary>
        public long OffsetX, OffsetY;
        public List<HostPad> Pads = new List<HostPad>();
        public List<HostTrace> Traces = new List<HostTrace>();
        public List<HostPart> Parts = new List<HostPart>();
        public List<HostStep> Steps = new List<HostStep>();
        /// <summary>A part layer holds parts; its tool list is a part list.</summary>
        public bool IsPartLayer { get { return ToolListType == GCB_TOOL_LIST_TYPE.GCB_TOOL_PARTLIST; } }
        public bool IsDrill { get { return ToolListType == GCB_TOOL_LIST_TYPE.GCB_TOOL_RACK; } }
        public bool IsEditable { get { return Status == GCB_LAYER_EDIT_STATUS.EDIT; } }
        public bool IsViewable { get { return Status != GCB_LAYER_EDIT_STATUS.HIDDEN; } }

        /// <summary>A copy of the layer and its features under a fresh id, known to the job but in no layer list yet.</summary>
        public HostLayer Copy()
        {
            HostLayer c = (HostLayer)MemberwiseClone();
            c.Guid = System.Guid.NewGuid().ToString();
            c.Pads = Pads.Select(f => (HostPad)f.CopyTo(c)).ToList();
            c.Traces = Traces.Select(f => (HostTrace)f.CopyTo(c)).ToList();
            c.Parts = Parts.Select(f => (HostPart)f.CopyTo(c)).ToList();
            c.Steps = new List<HostStep>(Steps);
            return HostJob.AddLayer(c);
        }

        /// <summary>
        /// The layer's own group text: "P{n}.{m}" for the m-th data layer of physical layer n,
        /// "U.{n}" for the n-th unassigned layer, "H.{n}" for the n-th hole/rout layer.
        /// </summary>
        public string GroupText
        {
            get
            {
                switch (Kind)
                {
                    case HostLayerKind.Physical:
                        return Physical.GroupText + "." + (Physical.DataLayers.IndexOf(this) + 1);
                    case HostLayerKind.Unassigned:
                        return "U." + (HostJob.Unassigned.IndexOf(this) + 1);
                    default:
                        return "H." + (HostJob.HoleRout.IndexOf(this) + 1);
                }
            }
        }
    }

    public class HostPhysicalLayer
    {
        public string Name = "";
        public string Guid = System.Guid.NewGuid().ToString();
        public GCB_PHYSLAYER_SIDE Side;
        public GCB_PHYSLAYER_TYPE Type;
        public List<HostLayer> DataLayers = new List<HostLayer>();
        /// <summary>"P{n}" for the n-th physical layer.</summary>
        public string GroupText { get { return "P" + (HostJob.Physical.IndexOf(this) + 1); } }
    }

    public class HostAper
    {
        public GCB_APER_TYPE Type;
        public double Dim1, Dim2;
        public string CustomName = "";
    }

    /// <summary>An aperture list or a drill rack.</summary>
    public class HostToolList
    {
        public GCB_UNITS Units = GCB_UNITS.INCHES;
        public List<HostAper> Apers = new List<HostAper>();
        public List<double> Drills = new List<double>();
    }

    public class HostNet
    {
        public string Name = "";
        public bool Plane, Active = true;
    }

    /// <summary>The one in-memory job.</summary>
    public static class HostJob
    {
        public static Dictionary<int, HostLayer> Layers = new Dictionary<int, HostLayer>();
        public static List<HostPhysicalLayer> Physical = new List<HostPhysicalLayer>();
        public static List<HostLayer> Unassigned = new List<HostLayer>();
        public static List<HostLayer> HoleRout = new List<HostLayer>();
        /// <summary>Aperture lists by number (1..128).</summary>
        public static Dictionary<int, HostToolList> ApertureLists = new Dictionary<int, HostToolList>();
        /// <summary>Drill racks by number.</summary>
        public static Dictionary<int, HostToolList> Racks = new Dictionary<int, HostToolList>();
        /// <summary>Nets by number: net n is Nets[n - 1]; net 0 is "no net".</summary>
        public static List<HostNet> Nets = new List<HostNet>();
        public static List<string> Packages = new List<string>();
        public static List<string> Components = new List<string>();
        /// <summary>The DFM settings, checks and errors.</summary>
        public static HostDfm Dfm = new HostDfm();
        /// <summary>The net compare errors the host found.</summary>
        public static List<PlugInNetCompareError> NetCompareErrors = new List<PlugInNetCompareError>();

        public static int Units = (int)GCB_UNITS.INCHES;
        public static int EditMode = (int)GCB_EDIT_MODE.PADS;
        public static string Product = "", Version = "", JobFile = "";
        public static GCB_DRAW_STYLE DrawStyle;
        public static bool NegLayersBlack, BottomSideView;
        public static double CursorX, CursorY, UserOriginX, UserOriginY;

        /// <summary>Messages the host would have shown.</summary>
        public static List<string> Messages = new List<string>();
        /// <summary>UI requests the host would have carried out (redisplay, zoom, jump ...).</summary>
        public static List<string> Requests = new List<string>();
        /// <summary>The layer group texts a user would pick in the layer-pick dialog, in order.</summary>
        public static Queue<string> LayerPickAnswers = new Queue<string>();
        /// <summary>The unit a user would choose in the unit chooser.</summary>
        public static int UnitChoice = (int)GCB_UNITS.INCHES;

        private static int nextLayerId = 1;
        private static int nextFeatureId = 1;

        /// <summary>Gives l a fresh id and makes it known to the job (in no layer list yet).</summary>
        internal static HostLayer AddLayer(HostLayer l)
        {
            l.Id = nextLayerId++;
            Layers[l.Id] = l;
            return l;
        }

        public static int NewFeatureId() { return nextFeatureId++; }

        public static HostLayer Layer(int id)
        {
            HostLayer l;
            return Layers.TryGetValue(id, out l) ? l : null;
        }

        /// <summary>Every data layer: physical layers' first, then unassigned, then hole/rout.</summary>
        public static IEnumerable<HostLayer> AllLayers()
        {
            return Physical.SelectMany(p => p.DataLayers).Concat(Unassigned).Concat(HoleRout);
        }

        public static HostToolList ToolList(Dictionary<int, HostToolList> lists, int num)
        {
            HostToolList t;
            if (!lists.TryGetValue(num, out t))
            {
                t = new HostToolList();
                lists[num] = t;
            }
            return t;
        }

        /// <summary>Empties the job.</summary>
        public static void Reset()
        {
            Layers.Clear(); Physical.Clear(); Unassigned.Clear(); HoleRout.Clear();
            ApertureLists.Clear(); Racks.Clear(); Nets.Clear(); Packages.Clear(); Components.Clear();
            Dfm = new HostDfm(); NetCompareErrors.Clear();
            Messages.Clear(); Requests.Clear(); LayerPickAnswers.Clear();
            Units = (int)GCB_UNITS.INCHES; EditMode = (int)GCB_EDIT_MODE.PADS; UnitChoice = Units;
            Product = ""; Version = ""; JobFile = "";
            DrawStyle = GCB_DRAW_STYLE.GCB_DRAW_NORMAL; NegLayersBlack = BottomSideView = false;
            CursorX = CursorY = UserOriginX = UserOriginY = 0;
            nextLayerId = 1; nextFeatureId = 1;
        }
    }
}
