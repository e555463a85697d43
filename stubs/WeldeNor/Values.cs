// Stand-in for the host program: its distance, point and rectangle value classes.
namespace WeldeNor
{
    /// <summary>A distance in the job's units.</summary>
    public class EDistance
    {
        public EDistance() { }
        public EDistance(double v) { Value = v; }
        public EDistance(EDistance d) { Value = d.Value; }
        public double Value { get; set; }
        public override string ToString() { return Value.ToString(); }
    }

    public class EPoint
    {
        public EPoint() : this(new EDistance(), new EDistance()) { }
        public EPoint(EPoint p) : this(new EDistance(p.x), new EDistance(p.y)) { }
        public EPoint(EDistance x, EDistance y) { this.x = x; this.y = y; }
        public EDistance x { get; set; }
        public EDistance y { get; set; }
        public void set(double x, double y) { this.x = new EDistance(x); this.y = new EDistance(y); }
    }

    /// <summary>A rectangle; all zeros is the empty one.</summary>
    public class ERect
    {
        public ERect() { }
        public ERect(double xMin, double yMin, double xMax, double yMax) { Set(xMin, yMin, xMax, yMax); }
        public double xMin { get; set; }
        public double yMin { get; set; }
        public double xMax { get; set; }
        public double yMax { get; set; }
        public void Set(double xMin, double yMin, double xMax, double yMax)
        {
            this.xMin = xMin; this.yMin = yMin; this.xMax = xMax; this.yMax = yMax;
        }
        public void SetEmpty() { Set(0, 0, 0, 0); }
        public bool IsValid() { return xMin <= xMax && yMin <= yMax; }
        internal bool Contains(double x, double y) { return x >= xMin && x <= xMax && y >= yMin && y <= yMax; }
    }
}
