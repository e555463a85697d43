using GCE = WeldeNor;

namespace WeldeNorHelper
{
    /// <summary>
    /// Wraps an EPartList built from the given list; it stays on the part that was current.
    /// </summary>
    public class Part : GCE.EPartList
    {
        public Part(GCE.EPartList gcPartList) : base(gcPartList) { }
        public void Mark()
        {
            this.IsMarked = true;
        }
    }
}
