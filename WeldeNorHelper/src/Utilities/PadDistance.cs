namespace WeldeNorHelper.Utilities
{
    /// <summary>
    /// A pad with the reference designator it carries.
    /// </summary>
    public class PadRefdes
    {
        public string RefDes { get; set; }
        public PadInfo PadInfo { get; set; }
    }

    /// <summary>
    /// The gap between two pads.
    /// </summary>
    public class PadDistance
    {
        public double Gap { get; set; }
        public PadRefdes Source { get; set; }
        public PadRefdes Target { get; set; }
    }
}
