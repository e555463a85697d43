/*
 * Two PanasertMVSeries subclasses that differ only in the string each one passes to its base
 * constructor.
 */
namespace WeldeNorHelper.MCOUT
{
    public class PanasertMV2F : PanasertMVSeries
    {
        public PanasertMV2F()
            :base("MV2F")
        { }
    }
    public class PanasertMV2VB : PanasertMVSeries
    {
        public PanasertMV2VB()
            : base("MV2VB")
        { }
    }
}
