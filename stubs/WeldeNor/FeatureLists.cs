// Stand-in for the host program: the pad, trace, part and step-and-repeat lists' members on the
// feature that is current, and the shapes and attributes of the job's features.
using System;
using System.Collections.Generic;
using System.Linq;

namespace WeldeNor
{
    /// <summary>
    /// The partial list classes below read and write the cursor's Current feature, so each member
    /// acts on whatever feature the list last moved to and needs a successful First, Next or GoTo
    /// beforehand; before that, Current is null. HostShape turns a feature's 1-based tool number
    /// into a size: drill layers look up the rack's diameter, other layers the aperture list, and a
    /// missing entry gives zero size, so the box collapses to the feature's point. An aperture
    /// whose Dim2 is 0 uses Dim1 for both sides. A trace box is widened by half the tool width on
    /// every side: a trace from (0,0) to (10,0) with width 2 gives (-1,-1) to (11,1). Attributes
    /// are a string dictionary in which a missing name reads as empty, and the ".P" value is split
    /// on commas, with the first piece as the refdes and the second as the pin.
    /// </summary>
    internal static class HostShape
    {
        // Attribute names on HostFeature.Attributes; ".C" and ".P" (as "refdes,pin") are the X2 ones.
        internal const string Comment = "Comment", RefDes = "RefDes", PinNumName = "PinNumName";

        internal static string Attr(HostFeature f, string name)
        {
            string v;
            return f.Attributes.TryGetValue(name, out v) ? v : "";
        }

        /// <summary>The feature's aperture; null on a rack layer or when its list has none.</summary>
        internal static HostAper Aper(HostFeature f)
        {
            HostToolList t;
            return !f.Layer.IsDrill && HostJob.ApertureLists.TryGetValue(f.Layer.ToolListNum, out t) ? t.Apers.ElementAtOrDefault(f.Tool - 1) : null;
        }

        /// <summary>Width and height of the feature's tool: its aperture's, or its drill's diameter.</summary>
        static double[] Size(HostFeature f)
        {
            HostToolList t;
            if (f.Layer.IsDrill)
            {
                double d = HostJob.Racks.TryGetValue(f.Layer.ToolListNum, out t) ? t.Drills.ElementAtOrDefault(f.Tool - 1) : 0;
                return new[] { d, d };
            }
            HostAper a = Aper(f);
            return a == null ? new double[2] : new[] { a.Dim1, a.Dim2 == 0 ? a.Dim1 : a.Dim2 };
        }

        internal static ERect Box(double x, double y, double w, double h) { return new ERect(x - w / 2, y - h / 2, x + w / 2, y + h / 2); }

        internal static ERect Extents(HostPad p) { double[] s = Size(p); return Box(p.X, p.Y, s[0], s[1]); }

        internal static ERect Extents(HostTrace t)
        {
            double w = Size(t)[0];
            return new ERect(Math.Min(t.X1, t.X2) - w / 2, Math.Min(t.Y1, t.Y2) - w / 2, Math.Max(t.X1, t.X2) + w / 2, Math.Max(t.Y1, t.Y2) + w / 2);
        }

        /// <summary>The box round the part's pins, or its point when it has none.</summary>
        internal static ERect Extents(HostPart p)
        {
            List<ERect> r = p.Pins.Select(n => Box(n.X, n.Y, n.Width, n.Height)).DefaultIfEmpty(new ERect(p.X, p.Y, p.X, p.Y)).ToList();
            return new ERect(r.Min(b => b.xMin), r.Min(b => b.yMin), r.Max(b => b.xMax), r.Max(b => b.yMax));
        }
    }

    public partial class EPadList
    {
        HostPad P { get { return Current; } }
        public bool IsMarked { get { return P.Marked; } set { P.Marked = value; } }
        public double x { get { return P.X; } set { P.X = value; } }
        public double y { get { return P.Y; } set { P.Y = value; } }
        public int PadToolNum { get { return P.Tool; } set { P.Tool = value; } }
        public int PadNetNum { get { return P.Net; } }
        public int PadRefNet { get { return P.RefNet; } }
        public string PadRefNetName { get { return P.RefNetName; } }
        public bool PadHasAttributes { get { return P.Attributes.Count > 0; } }
        public bool IsCovered { get { return P.Covered; } }
        public bool IsPlaneTP { get { return P.PlaneTP; } }
        public bool IsSMDPad { get { return P.SMD; } }
        public bool IsTestPoint { get { return P.TestPoint; } }
        /// <summary>A text pad: its aperture is a custom description.</summary>
        public bool IsText { get { return HostShape.Aper(P)?.Type == GCB_APER_TYPE.GCB_APER_SHAPE_CUSTOM_DESCR; } }
        public EDatalayer GetDataLyr() { return new EDatalayer { LayerID = layerId }; }
        public ERect GetPadExtents() { return HostShape.Extents(P); }
        public void DeleteThisPad() { P.Layer.Pads.Remove(P); }
        public EDrill GetDrill() { return new EDrill(P.Layer.ToolListNum, P.Tool); }

        // Attributes
        public bool GetPointBooleanAttribute(int attr) { return P.Attributes.ContainsKey(((GCB_ATTRIB)attr).ToString()); }
        public string GetPointCommentAttribute() { return HostShape.Attr(P, HostShape.Comment); }
        public void SetPointCommentAttribute(string s) { P.Attributes[HostShape.Comment] = s; }
        public string GetRefDesAttribute() { return HostShape.Attr(P, HostShape.RefDes); }
        public void SetRefDesAttribute(string s) { P.Attributes[HostShape.RefDes] = s; }
        public void SetPinNumNameAttribute(string s) { P.Attributes[HostShape.PinNumName] = s; }
        public void DelPointAttributes() { P.Attributes.Clear(); }
        public string GetX2AttributeComponent() { return HostShape.Attr(P, ".C"); }
        public bool GetX2AttributePartPinName(out string refdes, out string pin)
        {
            string[] v = HostShape.Attr(P, ".P").Split(',');
            refdes = v[0];
            pin = v.Length > 1 ? v[1] : "";
            return P.Attributes.ContainsKey(".P");
        }
    }

    public partial class ETraceList
    {
        HostTrace T { get { return Current; } }
        public bool First() { GoBeforeFirst(); return Next(); }
        /// <summary>The list is on a layer of the job.</summary>
        public bool IsValid() { return Layer != null; }
        public bool GotoThisTrace(int featureId) { return GoTo(t => t.Id == featureId); }
        public int FeatureId { get { return T.Id; } }
        public bool IsMarked { get { return T.Marked; } set { T.Marked = value; } }
        public bool IsArc { get { return T.IsArc; } }
        public bool ArcIsClockwise { get { return T.Clockwise; } }
        public double ArcCenterX { get { return T.CenterX; } }
        public double ArcCenterY { get { return T.CenterY; } }
        public double ArcDegrees { get { return T.Degrees; } }
        public bool LineHasAttributes { get { return T.Attributes.Count > 0; } }
        public int TraceNetNum { get { return T.Net; } }
        public int TraceToolCompCode { get { return T.ToolCompCode; } }
        public int TraceToolNum { get { return T.Tool; } }
        public double xStart { get { return T.X1; } }
        public double yStart { get { return T.Y1; } }
        public double xEnd { get { return T.X2; } }
        public double yEnd { get { return T.Y2; } }
        public EDatalayer GetDataLyr() { return new EDatalayer { LayerID = layerId }; }
        public string GetLineCommentAttribute() { return HostShape.Attr(T, HostShape.Comment); }
        /// <summary>False when the trace has no attribute of that name; value is then left alone.</summary>
        public bool GetLineUserAttribute(string key, ref string value)
        {
            if (!T.Attributes.ContainsKey(key)) return false;
            value = T.Attributes[key];
            return true;
        }
        public ERect GetTraceExtents() { return HostShape.Extents(T); }
        public void DeleteThisTrace() { T.Layer.Traces.Remove(T); }
    }

    public partial class EPartList
    {
        HostPart P { get { return Current; } }
        HostPin Pin(int pin) { return P.Pins[pin - 1]; }
        public bool GotoThisPart(int featureId) { return GoTo(p => p.Id == featureId); }
        public int FeatureId { get { return P.Id; } }
        public EDatalayer GetDataLyr() { return new EDatalayer { LayerID = layerId }; }
        public bool IsMarked { get { return P.Marked; } set { P.Marked = value; } }
        public string RefDes { get { return P.RefDes; } set { P.RefDes = value; } }
        public string PartNumber { get { return P.PartNumber; } set { P.PartNumber = value; } }
        public string PartMachineParam { get { return P.MachineParam; } set { P.MachineParam = value; } }
        public GCB_PART_TYPE PartType { get { return P.Type; } }
        public int PackageType { get { return P.PackageType; } }
        public int PackageNumPins { get { return P.Pins.Count; } }
        public int PartFeeder { get { return P.Feeder; } set { P.Feeder = value; } }
        public int PartFidGroup { get { return P.FidGroup; } }
        public double Rotation { get { return P.Rotation; } set { P.Rotation = value; } }
        public double x { get { return P.X; } }
        public double y { get { return P.Y; } }
        public int ComponentIndex { get { return P.ComponentIndex; } }
        public int PackageIndex { get { return P.PackageIndex; } }
        public ERect GetPartExtents() { return HostShape.Extents(P); }
        // Pins are numbered from 1.
        public EPoint GetPartPinLocation(int pin) { return new EPoint(new EDistance(Pin(pin).X), new EDistance(Pin(pin).Y)); }
        public string GetPartPinName(int pin) { return Pin(pin).Name; }
        public ERect GetPartPinExtent(int pin) { return HostShape.Box(Pin(pin).X, Pin(pin).Y, Pin(pin).Width, Pin(pin).Height); }
        public int GetPartPinShape(int pin) { return Pin(pin).Shape; }
    }

    public partial class EStepAndRepeatList
    {
        /// <summary>The list is on a layer of the job.</summary>
        public bool IsValid { get { return Layer != null; } }
        public bool IsMarked { get { return Current.Marked; } }
        public GCB_STEP_AND_REPEAT_CONDITION Condition { get { return Current.Condition; } }
        public double XOffset { get { return Current.XOffset; } }
        public double YOffset { get { return Current.YOffset; } }
    }
}
