using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GCE = WeldeNor;

namespace WeldeNorHelper
{
    /// <summary>
    /// Wraps an EPadList built from the given list, so it stays on the pad that was current, and
    /// adds mark, aperture, text, net and covering helpers.
    /// </summary>
    public class Pad : GCE.EPadList
    {
        public Pad(GCE.EPadList gcPadList) : base(gcPadList) { }

        /// <summary>
        /// The square that reaches window from the point on each side.
        /// </summary>
        public static GCE.ERect RECTFromPOint(GCE.EPoint pt, double window)
        {
            return pt.ToERect(window);
        }

        public void Mark()
        {
            this.IsMarked = true;
        }

        public PadInfo AsPadInfo() { return new PadInfo(this); }

        /// <summary>
        /// Only aperture layers have a tool list; elsewhere the result is null.
        /// </summary>
        public GCE.EAper GetPadAper()
        {
            GCE.EAper a = null;
            GCE.EDatalayer l = GetDataLyr() as GCE.EDatalayer;

            if (l.IsAperLayer())
            {
                a = l.GetApertureList()[PadToolNum];
            }

            return a;
        }

        /// <summary>
        /// The text of a text pad is in its aperture's custom description.
        /// </summary>
        public TextProperties GetTextProperties() { return new TextProperties(GetPadAper()); }

        public string Text { get { return GetTextProperties().Text; } }

        /// <summary>
        /// The pad's net name, upper-cased unless CaseSensative.
        /// </summary>
        public string GetNetName(bool CaseSensative)
        {
            string netName = GCExtensions.GetNetName(PadNetNum).Trim();
            return CaseSensative ? netName : netName.ToUpper();
        }

        public int GetNetNum() { return PadNetNum; }

        public bool IsTestablePad(Func<Pad, GCE.ELayerGroup, GCE.ELayerGroup, StringBuilder, bool> filter,
            GCE.ELayerGroup lgSolderMask, GCE.ELayerGroup lgPart, StringBuilder err)
        {
            return filter(this, lgSolderMask, lgPart, err);
        }

        /// <summary>
        /// The pads of the layer whose extents lie wholly inside this pad's extents.
        /// </summary>
        public List<Pad> GetPadCoveredByThisInside(GCE.EDatalayer l)
        {
            GCE.ERect r = GetPadExtents();
            return l.GetPads().Where(p => IsInside(p.GetPadExtents(), r)).ToList();
        }

        /// <summary>
        /// The pads of the layer whose extents overlap or touch this pad's extents.
        /// </summary>
        public List<Pad> GetPadCoveredByThisTouching(GCE.EDatalayer l)
        {
            GCE.ERect r = GetPadExtents();
            return l.GetPads().Where(p => IsTouching(p.GetPadExtents(), r)).ToList();
        }

        public List<Pad> GetPadCoveredByThisTouching(GCE.ELayerGroup lg)
        {
            return lg.GetLayerGroupEnumerator().SelectMany(l => GetPadCoveredByThisTouching(l)).ToList();
        }

        /// <summary>
        /// The parts of the layer whose extents overlap or touch this pad's extents.
        /// </summary>
        public List<GCPart> GetPartCoveredByThisTouching(GCE.EDatalayer l)
        {
            GCE.ERect r = GetPadExtents();
            return l.GetParts().Where(p => IsTouching(p.GetPartExtents(), r)).Select(p => p.AsGCPart()).ToList();
        }

        internal static bool IsTouching(GCE.ERect a, GCE.ERect b)
        {
            return a.xMin <= b.xMax && b.xMin <= a.xMax && a.yMin <= b.yMax && b.yMin <= a.yMax;
        }

        internal static bool IsInside(GCE.ERect a, GCE.ERect b)
        {
            return a.xMin >= b.xMin && a.xMax <= b.xMax && a.yMin >= b.yMin && a.yMax <= b.yMax;
        }
    }
}
