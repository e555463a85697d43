// Stand-in for the host program: its view, cursor, marking, unit and product functions, on the
// one in-memory job. Nothing is drawn or shown: a view or dialog request is recorded in
// HostJob.Requests, and a dialog's answer is the one set on the job beforehand. Feature
// coordinates are user coordinates; the cursor is kept in absolute ones.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace WeldeNor
{
    public static partial class Gf
    {
        /// <summary>Records a request as "{member} {args}".</summary>
        static void Ask(string args = "", [CallerMemberName] string member = "")
        {
            HostJob.Requests.Add((member + " " + args).Trim());
        }

        public static string RetrieveErrString(PI_ERR e) { return e.ToString(); }

        // Units: inches per unit and the unit's name, by GCB_UNITS value.
        static readonly double[] Inches = { 0.001, 1, 1 / 25.4, 1 / 25400.0 };
        static readonly string[] UnitNames = { "Mils", "Inches", "MM", "Microns" };
        public static GCB_UNITS JobUnit { get { return (GCB_UNITS)HostJob.Units; } set { HostJob.Units = (int)value; } }
        public static double ConvertUnits(double v, GCB_UNITS from, GCB_UNITS to) { return v * Inches[(int)from] / Inches[(int)to]; }
        public static string GetUnitString(GCB_UNITS u) { return UnitNames[(int)u]; }
        /// <summary>The unit chooser: the user's answer is HostJob.UnitChoice.</summary>
        public static int ChooseUnits(int current, ref string unitText)
        {
            Ask(current + " " + unitText);
            unitText = GetUnitString((GCB_UNITS)HostJob.UnitChoice);
            return HostJob.UnitChoice;
        }

        // Product and job
        public static void GetGCProductInfo(ref string product, ref string version) { product = HostJob.Product; version = HostJob.Version; }
        public static string GetCurrentGWKFilePath() { return HostJob.JobFile; }
        public static bool HasActiveJob() { return HostJob.Layers.Count > 0; }
        /// <summary>The stand-in has no main window.</summary>
        public static IntPtr GetAppMainWinHwnd() { return IntPtr.Zero; }

        // Cursor and user origin
        public static double CursorAbsX() { return HostJob.CursorX; }
        public static double CursorAbsY() { return HostJob.CursorY; }
        public static double CursorUserX() { return HostJob.CursorX - HostJob.UserOriginX; }
        public static double CursorUserY() { return HostJob.CursorY - HostJob.UserOriginY; }
        /// <summary>Puts the cursor on (x, y) in user coordinates.</summary>
        public static void JumpXY(EDistance x, EDistance y)
        {
            Ask(x.Value + "," + y.Value);
            HostJob.CursorX = HostJob.UserOriginX + x.Value;
            HostJob.CursorY = HostJob.UserOriginY + y.Value;
        }
        /// <summary>Puts the cursor on the part with this RefDes, or on its pin (pin 0: the part).</summary>
        public static void JumpPart(string refdes, short pin)
        {
            Ask(refdes + " " + pin);
            HostPart p = HostJob.AllLayers().SelectMany(l => l.Parts).FirstOrDefault(q => q.RefDes == refdes);
            if (p != null)
            {
                HostPin n = p.Pins.ElementAtOrDefault(pin - 1);
                JumpXY(new EDistance(n?.X ?? p.X), new EDistance(n?.Y ?? p.Y));
            }
        }
        /// <summary>Puts the user origin on absolute (x, y).</summary>
        public static void ZeroUser(EDistance x, EDistance y) { HostJob.UserOriginX = x.Value; HostJob.UserOriginY = y.Value; }

        // Marking
        static IEnumerable<HostFeature> Features(HostLayer l) { return l.Pads.Cast<HostFeature>().Concat(l.Traces).Concat(l.Parts); }
        /// <summary>Marks the pads and parts under the cursor on the layers of the layer group.</summary>
        public static void Mark(string layerGroupText)
        {
            double x = CursorUserX(), y = CursorUserY();
            foreach (HostLayer l in new ELayerGroup(layerGroupText).Layers())
            {
                l.Pads.Where(p => HostShape.Extents(p).Contains(x, y)).ToList().ForEach(p => p.Marked = true);
                l.Parts.Where(p => HostShape.Extents(p).Contains(x, y)).ToList().ForEach(p => p.Marked = true);
            }
        }
        public static void Unmark() { HostJob.AllLayers().SelectMany(Features).ToList().ForEach(f => f.Marked = false); }
        public static int GCBNumMarked { get { return HostJob.AllLayers().SelectMany(Features).Count(f => f.Marked); } }
        public static int GCBNumMarkedLayers { get { return HostJob.AllLayers().Count(l => Features(l).Any(f => f.Marked)); } }
        public static int GCBNumMarkedPartsAndPads { get { return HostJob.AllLayers().Sum(l => l.Pads.Count(p => p.Marked) + l.Parts.Count(p => p.Marked)); } }

        // View
        public static GCB_DRAW_STYLE GCBDrawStyle { get { return HostJob.DrawStyle; } set { HostJob.DrawStyle = value; } }
        public static bool GCBNegLayersBlack { get { return HostJob.NegLayersBlack; } set { HostJob.NegLayersBlack = value; } }
        public static bool IsBottomSideView() { return HostJob.BottomSideView; }
        /// <summary>Turns the view over.</summary>
        public static void ViewBottomSide() { HostJob.BottomSideView = !HostJob.BottomSideView; }
        public static void SetEditWindow(EDistance x1, EDistance y1, EDistance x2, EDistance y2) { Ask(x1.Value + "," + y1.Value + "," + x2.Value + "," + y2.Value); }
        public static void DisplayThisLocation(double x, double y) { Ask(x + "," + y); }
        public static void CarryCrosshair(bool carry) { Ask(carry.ToString()); }
        public static void SetDoNotUpdateView(bool b) { Ask(b.ToString()); }
        public static void ShowFloatDialog(string assemblyPath, string typeName, string title) { Ask(typeName + " " + title); }
        public static void GarbageColletion() { Ask(); }
        public static void RedisplayAllDataWindows() { Ask(); }
        public static void RedisplayAllWindows() { Ask(); }
        public static void RedisplayGraphicsWindow() { Ask(); }
        public static void UpdateGraphicsWindow() { Ask(); }
        public static void ZoomExtents() { Ask(); }
        public static void ZoomIn() { Ask(); }
        public static void ZoomOut() { Ask(); }
        public static void ZoomSelected() { Ask(); }
    }

    public static class EEditWindow
    {
        public static void Set(double x1, double y1, double x2, double y2) { Gf.SetEditWindow(new EDistance(x1), new EDistance(y1), new EDistance(x2), new EDistance(y2)); }
    }
}
