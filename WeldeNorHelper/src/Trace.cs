/*
 * Extends the trace list with marking helpers, an aperture lookup, and geometry derived from the
 * current trace's start and end coordinates.
 */
using System;
using GCE = WeldeNor;
using System.Windows;
namespace WeldeNorHelper
{
    public class Trace : GCE.ETraceList
    {
        public Trace(GCE.ETraceList gcTraceList) : base(gcTraceList) { }
        public void Mark()
        {
            this.IsMarked = true;
        }
        public void UnMark()
        {
            this.IsMarked = false;
        }

        /// <summary>
        /// Indexes the data layer's aperture list by TraceToolNum; on a layer that is not an
        /// aperture layer it returns null.
        /// </summary>
        public GCE.EAper GetTraceAper()
        {
            GCE.EAper a = null;
            GCE.EDatalayer l = GetDataLyr() as GCE.EDatalayer;

            if (l.IsAperLayer())
            {
                var aperList = l.GetApertureList();
                a = aperList[TraceToolNum];
            }

            return a;
        }

        /// <summary>
        /// Computes the straight-line distance between the endpoints, so (0,0) to (3,4) gives 5,
        /// and converts it with ToEDistance. Arc geometry is not used.
        /// </summary>
        public GCE.EDistance GetTraceLength()
        {
            double dx2 = Math.Pow(xEnd - xStart, 2);
            double dy2 = Math.Pow(yEnd - yStart, 2);
            return (Math.Sqrt(dx2 + dy2)).ToEDistance();
        }

        /// <summary>
        /// A null aperture counts as not a polygon; otherwise only the contour and filled polygon
        /// aperture types qualify.
        /// </summary>
        public bool IsPolygon()
        {
            if (GetTraceAper() == null)
                return false;
            else
                return (GetTraceAper().Type == GCE.GCB_APER_TYPE.GCB_APER_POLYGON_CONTOUR ||
                        GetTraceAper().Type == GCE.GCB_APER_TYPE.GCB_APER_POLYGON_FILLED);
        }
        public TraceInfo AsTraceInfo() { return new TraceInfo(this); }

        public GCE.EPoint StartToEPoint()
        {
            return new GCE.EPoint(this.xStart.ToEDistance(),this.yStart.ToEDistance());
        }
        public GCE.EPoint EndToEPoint()
        {
            return new GCE.EPoint(this.xEnd.ToEDistance(), this.yEnd.ToEDistance());
        }

    }
}
