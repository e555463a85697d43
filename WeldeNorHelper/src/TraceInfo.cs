/*
 * Copies a trace's properties into a detached record that outlives the trace list it came from,
 * and can find the live trace again when needed. Lookups go by FeatureID through a layer group or
 * a single data layer. GetTrace adds a search around the start point for when the ID is not found
 * on the group's first layer. Marking and view jumps all start from these stored values.
 */
using System;
using System.Linq;
using GCE = WeldeNor;
using System.Windows;
namespace WeldeNorHelper
{
    public class TraceInfo
    {
        /// <summary>
        /// A null trace leaves IsValid false and every other property at its default. Endpoints,
        /// tool numbers and net data are read once here and do not follow later edits to the trace.
        /// </summary>
        public TraceInfo(Trace t)
        {
            if (t != null) {
                IsValid = true;
                FeatureID = t.FeatureId;
                IsArc = t.IsArc;
                IsMarked = t.IsMarked;
                ArcIsClockwise = t.ArcIsClockwise;
                ArcCenterX = t.ArcCenterX;
                ArcCenterY = t.ArcCenterY;
                ArcDegrees = t.ArcDegrees;
                LineHasAttributes = t.LineHasAttributes;
                TraceNetNum = t.TraceNetNum;
                TraceNetName = t.GetNetName(true);
                TraceToolCompCode = t.TraceToolCompCode;
                TraceToolNum = t.TraceToolNum;
                // This is a cast rather than "as", so a layer that is not an EDatalayer throws
                // InvalidCastException here.
                var dataLayer = (GCE.EDatalayer)t.GetDataLyr();
                IsRout = dataLayer.IsDrillRout;
                if (IsRout)
                {
                    TraceToolListNum = dataLayer.ToolListNum;
                }
                else
                {
                    TraceToolListNum = dataLayer.ToolListNum;
                }
                this.xEnd = t.xEnd;
                this.xStart = t.xStart;
                this.yEnd = t.yEnd;
                this.yStart = t.yStart;
                LayerGroupText = t.GetDataLyr().LayerGroupText;
                CommentAttribute = new CommentAttrib(t.GetLineCommentAttribute());
            }
            else
            {
                IsValid = false;
            }
        }
        public bool IsValid { get; private set; }

        public int FeatureID { get; }

        public bool IsArc { get; }

        public bool IsCovered { get; }

        public bool IsMarked { get; }

        public bool ArcIsClockwise { get; }

        public double ArcCenterX { get; }

        public double ArcCenterY { get; }

        public double ArcDegrees { get; }

        public bool LineHasAttributes { get; }

        public int TraceNetNum { get; }

        public string TraceNetName { get; }

        public int TraceToolCompCode { get; }

        public int TraceToolNum { get; }

        public int TraceToolListNum { get; }

        public bool IsRout { get;}

        public double xEnd { get; }

        public double xStart { get; }

        public double yEnd { get; }

        public double yStart { get; }

        public CommentAttrib CommentAttribute { get; }

        public string LayerGroupText { get; }
        /// <summary>
        /// gets the trace object with the specified feature id,
        /// i.e. the id gotten from the trace info field "FeatureID"
        /// </summary>
        /// <param name="lgTraceSource"></param>
        /// <returns></returns>
        public Trace GetTraceFromID(GCE.ELayerGroup lgTraceSource)
        {
            Trace tr = null;
            foreach(var dLyr in lgTraceSource.GetLayerGroupEnumerator())
            {
                var tl = dLyr.CreateTraceList();
                if (tl.GotoThisTrace(this.FeatureID))
                {
                    tr = new Trace(tl);
                }
            }

            return tr;
        }
        /// <summary>
        /// gets the trace object with the specified feature id
        /// i.e. the id gotten from the trace info field "FeatureID"
        /// </summary>
        /// <param name="lyrTraceSource">the data later that contains the trace</param>
        /// <returns></returns>
        public Trace GetTraceFromID(GCE.EDatalayer lyrTraceSource)
        {
            Trace tr = null;
            var tl = lyrTraceSource.CreateTraceList();
            if (tl.GotoThisTrace(this.FeatureID))
            {
                tr = new Trace(tl);
            }
            return tr;
        }
        public GCE.EPoint ToStartPoint()
        {
            return new GCE.EPoint(new GCE.EDistance(this.xStart), new GCE.EDistance(this.yStart));
        }

        public GCE.EPoint ToEndPoint()
        {
            return new GCE.EPoint(new GCE.EDistance(this.xEnd), new GCE.EDistance(this.yEnd));
        }

        /// <summary>
        /// Uses the stored coordinates, so the jump goes to where the trace was when this record
        /// was made.
        /// </summary>
        public void JumpToStartXY(bool CarryCorssHair = true)
        {
            var sp = ToStartPoint();
            GCE.Gf.JumpXY(sp.x, sp.y);
            GCE.Gf.CarryCrosshair(CarryCorssHair);
        }

        public void JumpToEndXY(bool CarryCorssHair = true)
        {
            var ep = ToEndPoint();
            GCE.Gf.JumpXY(ep.x, ep.y);
            GCE.Gf.CarryCrosshair(CarryCorssHair);
        }
        /// <summary>
        /// Gives the same straight-line length as Trace.GetTraceLength, but as a plain double in
        /// the stored units rather than as an EDistance.
        /// </summary>
        public double GetTraceLength()
        {
            double dx = xEnd - xStart;
            double dy = yEnd - yStart;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Searches only the first layer of the group. It tries FeatureID first, then the traces
        /// near the start point, and finally position alone, returning null when none of these
        /// yields a trace.
        /// </summary>
        public Trace GetTrace()
        {
            Trace tr = null;
            var lg = new GCE.ELayerGroup(this.LayerGroupText);
            var l = lg.GetFirstLayer().CreateTraceList();
            l.GoBeforeFirst();
            //is it on the same layer
            if (l.GotoThisTrace(this.FeatureID))
            {
                tr = new Trace(l);
            }
            else
            {
                //find it directly at start point
                var searchDistance = new GCE.EDistance().SetEDistance(0.1, GCE.GCB_UNITS.GCB_UNIT_METRIC);
                // The search distance is 0.1 in metric units, converted by EDistance. The
                // rectangle starts as the single start point and is grown by that value in x and
                // in y.
                var sp = new GCE.ERect().SetFromPoint(this.ToStartPoint());
                sp.Grow(searchDistance.Value, searchDistance.Value);
                var spl = lg.GetFirstLayer().CreateBoundedTraceList(sp,false);

                if (spl.IsValid())
                {
                    spl.GoBeforeFirst();
                    while (spl.Next())
                    {
                        if (spl.FeatureId == this.FeatureID)
                        {
                            tr = new Trace(spl);
                            break;
                        }
                    }

                    // From here on IsValid is false even when a trace is returned, which tells
                    // callers the result was picked by position and may not carry this FeatureID.
                    if (tr == null)
                    {
                        //last ditch effort
                        this.IsValid = false;
                        var trList = spl.GetTraceInfoList();
                        if (trList.Count > 0)
                        {

                            if (trList.Count > 0)
                            {
                                // A single trace in the box is taken as it is. With several,
                                // GetNearestStartTrace chooses the one whose start lies nearest
                                // this start point.
                                if (trList.Count == 1)
                                {
                                    spl.First();
                                    tr = new Trace(spl);
                                }
                                else if(spl.GotoThisTrace(trList.GetNearestStartTrace(this.ToStartPoint()).FeatureID))
                                {
                                 tr = new Trace(spl);
                                }
                            }
                            else
                            {
                                this.IsValid = false;
                            }
                        }
                    }
                }

            }
            return tr;
        }

        /// <summary>
        /// Uses the layer-group lookup, so when the ID occurs on several layers the last layer's
        /// trace is the one marked. A trace that is not found is left alone without notice.
        /// </summary>
        public void MarkTrace(bool state)
        {
            Trace tr = this.GetTraceFromID(
                        new GCE.ELayerGroup(this.LayerGroupText));

            if (tr != null)
                tr.IsMarked = state;
        }
    }
}
