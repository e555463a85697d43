/*
 * Groups TraceInfo segments in the order they were added and answers questions about the outline
 * they form, comparing endpoints by exact equality of their coordinate values. MarkPolygon looks
 * up each segment's live trace by feature ID in that segment's own layer group and sets its marked
 * state. Segments it cannot find are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using GCE = WeldeNor;
using System.Windows;


namespace WeldeNorHelper
{
    public class PolygonInfo
    {
        public PolygonInfo()
        {
            Lines = new List<TraceInfo>();
        }

        public List<TraceInfo> Lines { get; }

        /// <summary>
        /// Needs at least one segment, because First() and Last() throw on an empty list;
        /// StartPoint avoids this by checking IsValid.
        /// </summary>
        public bool IsClosed
        {
            get
            {
                GCE.EPoint sp = this.Lines.First().ToStartPoint();
                GCE.EPoint ep = this.Lines.Last().ToEndPoint();
                return sp.x.Value == ep.x.Value && sp.y.Value == ep.y.Value;
            }
        }
        public GCE.EPoint StartPoint
        {
            get
            {
                if (IsValid)
                {
                    return Lines.First().ToStartPoint();
                }
                else
                {
                    return new GCE.EPoint();
                }
            }
        }

        public bool IsValid { get { return Lines.Count > 0; } }

        public void MarkPolygon(bool state = true)
        {
            foreach (var tr in Lines)
            {
                Trace polygonTrace = tr.GetTraceFromID(new GCE.ELayerGroup(tr.LayerGroupText));
                if (polygonTrace != null)
                    polygonTrace.IsMarked = state;
            }
        }

        /// <summary>
        /// True when any later segment starts exactly where the first one does: starts at (0,0),
        /// (5,0), (0,0) give true. Only the first start is compared with the others, not every
        /// pair.
        /// </summary>
        public bool IsOverlapped
        {
            get
            {
                bool overlapped = false;
                GCE.EPoint sp = new GCE.EPoint();
                for (int idx = 0; idx < Lines.Count; idx++)
                {
                    if (idx == 0)
                    {
                        sp = Lines[idx].ToStartPoint();
                    }
                    else
                    {
                        var sp2 = Lines[idx].ToStartPoint();
                        if (sp2.x.Value == sp.x.Value && sp2.y.Value == sp.y.Value)
                        {
                            overlapped = true;
                        }
                    }
                }
                return overlapped;
            }
        }

        public void UnMarkPolygon()
        {
            MarkPolygon(false);
        }
    }

}
