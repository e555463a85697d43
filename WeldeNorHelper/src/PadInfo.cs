using System;
using System.Collections.Generic;
using GCE = WeldeNor;

namespace WeldeNorHelper
{
    /// <summary>
    /// Snapshot of one pad's fields, so it stays usable after the source list moves on. It keeps a
    /// copy of the pad, which stays on that pad, to find the live pad again.
    /// </summary>
    public class PadInfo
    {
        private readonly Pad pad;

        public PadInfo(Pad p)
        {
            pad = new Pad(p);
            X = p.x;
            Y = p.y;
            PadNetNum = p.PadNetNum;
            NetName = p.GetNetName(true);
            PadExtents = p.GetPadExtents();
            // The largest circle that fits the pad's extents.
            RoundSize = Math.Min(PadExtents.SizeX(), PadExtents.SizeY());
            AttributeRefDes = p.GetRefDesAttribute();
            // Part and pin as "U1.3", or "" when the pad has no part/pin attribute.
            AttributePartPin = p.GetX2AttributePartPinName(out string refdes, out string pin) ? refdes + "." + pin : "";
            CommentAttribute = new CommentAttrib(p.GetPointCommentAttribute());
        }

        public double X { get; }

        public double Y { get; }

        public int PadNetNum { get; }

        public string NetName { get; }

        public double RoundSize { get; }

        public GCE.ERect PadExtents { get; }

        public string AttributeRefDes { get; }

        public string AttributePartPin { get; }

        public CommentAttrib CommentAttribute { get; }

        public Pad GetPad() { return pad; }

        /// <summary>
        /// The pads of the group that overlap or touch this pad.
        /// </summary>
        public List<Pad> GetPadCoveredByThis(GCE.ELayerGroup lg)
        {
            return pad.GetPadCoveredByThisTouching(lg);
        }

        public void MarkPad(bool state)
        {
            pad.IsMarked = state;
        }

        public GCE.EPoint ToPoint()
        {
            return new GCE.EPoint(new GCE.EDistance(this.X), new GCE.EDistance(this.Y));
        }

        /// <summary>
        /// Moves the view to the pad, then passes the flag to CarryCrosshair.
        /// </summary>
        public void JumpToXY(bool CarryCorssHair = true)
        {
            var pt = ToPoint();
            GCE.Gf.JumpXY(pt.x, pt.y);
            GCE.Gf.CarryCrosshair(CarryCorssHair);
        }

        public GCE.EDistance MeasureCentreToCentreDistance(PadInfo other)
        {
            return ToPoint().DistanceE(other.ToPoint());
        }

        /// <summary>
        /// The shortest distance between the two pads' extents; 0 when they overlap or touch.
        /// </summary>
        public GCE.EDistance MeasureEdgeToEdgeDistance(PadInfo other)
        {
            GCE.ERect a = PadExtents, b = other.PadExtents;
            double dx = Math.Max(0, Math.Max(b.xMin - a.xMax, a.xMin - b.xMax));
            double dy = Math.Max(0, Math.Max(b.yMin - a.yMax, a.yMin - b.yMax));
            return Math.Sqrt(dx * dx + dy * dy).ToEDistance();
        }

        /// <summary>
        /// The pad of the list whose centre is nearest this pad's centre.
        /// </summary>
        public PadInfo GetNearestPadCentreToCentre(List<Pad> pads)
        {
            return pads.AsPadInfoList().GetNearestPad(ToPoint());
        }
    }
}
