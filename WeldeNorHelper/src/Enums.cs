namespace WeldeNorHelper
{
    /// <summary>
    /// The side of the board a part or layer is on. ParseBoardSide matches the names.
    /// </summary>
    public enum BoardSide
    {
        None,
        Top,
        Bot,
        Inner
    }

    /// <summary>
    /// Units of measure, numbered as GCB_UNITS, since the two are cast into each other.
    /// </summary>
    public enum Units
    {
        MILS = (int)WeldeNor.GCB_UNITS.MILS,
        INCHES = (int)WeldeNor.GCB_UNITS.INCHES,
        MM = (int)WeldeNor.GCB_UNITS.MM,
        MICRONS = (int)WeldeNor.GCB_UNITS.MICROMETERS
    }

    /// <summary>
    /// The kind of a placed part; ToGCBPartType maps it to GCB_PART_TYPE.
    /// </summary>
    public enum PartType
    {
        Unknown,
        Component,
        Fiducial,
        TestPad,
        Offset
    }

    /// <summary>
    /// The host product the library runs in, from its product name.
    /// </summary>
    public enum GCApplicationProduct
    {
        Unknown,
        PowerStation,
        CAMEdit,
        PrevuePlus,
        PowerPlace
    }
}
