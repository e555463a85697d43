// Stand-in for the host program: the native core's data-layer, DFM checker and DFM error
// functions, on the one in-memory job. A null layer (an id the job does not know) gives 0.
using System.Linq;
using WeldeNor;

/// <summary>
/// Every data-layer call resolves its pointer through Native.Layer and reads or writes the returned
/// HostLayer, so all state lives in HostJob and its layer objects rather than in this class. The
/// pad and trace list getters hand back one shared block each and overwrite its count on every
/// call, so a pointer from an earlier call reports the count of the layer asked about last. Tool,
/// pad and trace numbers are held one higher on HostLayer and reduced by one here, and setting the
/// max pad number stores n + 1, so a get after a set of n returns n. The DFM functions ignore the
/// checker pointer and all act on HostJob.Dfm, so every checker shares one set of checks and
/// settings. Parameters sit in one flat array, two slots per parameter, so the third parameter with
/// outer = 1 is Params[5]. Error records keep their fields inline, and create resets every field to
/// its default.
/// </summary>
public static unsafe class CifDataManager
{
    static readonly void* db = Native.Alloc(4);
    static readonly CGCPadList* padList = (CGCPadList*)Native.Alloc(4);
    static readonly CGCTraceList* traceList = (CGCTraceList*)Native.Alloc(4);

    public static void* getCifDB() { return db; }
    public static void* getCifUnit() { return db; }
    public static double UFromGCBToPhyUnit(void* dbOrUnit, long v) { return Native.ToJobUnits(v); }
    public static void* cppnew(ulong size) { return Native.Alloc(size); }
    public static void cppdelete(void* p, ulong size) { Native.Free(p); }

    // Data layers
    public static CGCDataLayer* PlugInDBGetDatalayer(void* db, uint id) { return Native.Layer(id); }
    /// <summary>The 0-based tool list index: EDatalayer.ToolListNum adds 1.</summary>
    public static uint PlugInDatalayerGetNumTools(CGCDataLayer* l) { HostLayer h = Native.Layer(l); return h == null ? 0 : (uint)(h.ToolListNum - 1); }
    public static uint PlugInDatalayerGetToolListType(CGCDataLayer* l) { HostLayer h = Native.Layer(l); return h == null ? 0 : (uint)h.ToolListType; }
    public static int PlugInDatalayerGetNumPart(CGCDataLayer* l) { return Native.Layer(l)?.Parts.Count ?? 0; }
    public static CGCPadList* PlugInDatalayerGetPadList(CGCDataLayer* l) { padList->__count = Native.Layer(l)?.Pads.Count ?? 0; return padList; }
    public static CGCTraceList* PlugInDatalayerGetTraceList(CGCDataLayer* l) { traceList->__count = Native.Layer(l)?.Traces.Count ?? 0; return traceList; }
    /// <summary>flags 16: the marked pads only.</summary>
    public static int GCBGetOriginalPadList(CGCDataLayer* l, uint flags, uint a, int b) { return Native.Layer(l)?.Pads.Count(p => flags != 16 || p.Marked) ?? 0; }
    public static int GCBGetOriginalTraceList(CGCDataLayer* l, uint flags, uint a, int b) { return Native.Layer(l)?.Traces.Count(t => flags != 16 || t.Marked) ?? 0; }
    /// <summary>Net data: a pad or trace on a net.</summary>
    public static int PlugInDatalayerIsBgeData(CGCDataLayer* l) { HostLayer h = Native.Layer(l); return h != null && (h.Pads.Any(p => p.Net != 0) || h.Traces.Any(t => t.Net != 0)) ? 1 : 0; }
    public static int PlugInDatalayerIsDrillRouteData(CGCDataLayer* l) { return Native.Layer(l)?.IsDrill == true ? 1 : 0; }
    public static uint PlugInDatalayerGetTraceColor(CGCDataLayer* l) { return (uint)(Native.Layer(l)?.TraceColor ?? 0); }
    public static uint PlugInDatalayerGetPadColor(CGCDataLayer* l) { return (uint)(Native.Layer(l)?.PadColor ?? 0); }
    public static int GCBLayerIsEditable(CGCDataLayer* l) { return Native.Layer(l)?.IsEditable == true ? 1 : 0; }
    public static int GCBLayerIsViewable(CGCDataLayer* l) { return Native.Layer(l)?.IsViewable == true ? 1 : 0; }
    public static void GCBLayerSetEdit(CGCDataLayer* l) { SetStatus(l, GCB_LAYER_EDIT_STATUS.EDIT); }
    public static void GCBLayerSetView(CGCDataLayer* l) { SetStatus(l, GCB_LAYER_EDIT_STATUS.VIEW); }
    public static void GCBLayerSetNonView(CGCDataLayer* l) { SetStatus(l, GCB_LAYER_EDIT_STATUS.HIDDEN); }
    static void SetStatus(CGCDataLayer* l, GCB_LAYER_EDIT_STATUS s) { HostLayer h = Native.Layer(l); if (h != null) h.Status = s; }
    public static int GCBLayerIsLocked(CGCDataLayer* l) { return Native.Layer(l)?.Locked == true ? 1 : 0; }
    public static void GCBLayerLock(CGCDataLayer* l, int lockIt) { HostLayer h = Native.Layer(l); if (h != null) h.Locked = lockIt != 0; }
    /// <summary>The pad aperture less one: EDatalayer.PadAperNum adds 1.</summary>
    public static uint PlugInDatalayerGetMaxPadNum(CGCDataLayer* l) { HostLayer h = Native.Layer(l); return h == null ? 0 : (uint)(h.PadAperNum - 1); }
    public static void PlugInDatalayerSetMaxPadNum(CGCDataLayer* l, uint n) { HostLayer h = Native.Layer(l); if (h != null) h.PadAperNum = (int)n + 1; }
    public static uint PlugInDatalayerGetMaxTraceNum(CGCDataLayer* l) { HostLayer h = Native.Layer(l); return h == null ? 0 : (uint)(h.TraceAperNum - 1); }
    public static int GCBLayerHasPlatedData(CGCDataLayer* l, uint a, uint b, int c) { return Native.Layer(l)?.Plated == true ? 1 : 0; }
    public static int GCBLayerHasUnplatedData(CGCDataLayer* l, uint a, uint b, int c) { return Native.Layer(l)?.Unplated == true ? 1 : 0; }
    public static uint PlugInDatalayerGetPolarity(CGCDataLayer* l) { return (uint)(Native.Layer(l)?.Polarity ?? 0); }
    public static int GCBLayerGetOffsetX(CGCDataLayer* l) { return (int)(Native.Layer(l)?.OffsetX ?? 0); }
    public static int GCBLayerGetOffsetY(CGCDataLayer* l) { return (int)(Native.Layer(l)?.OffsetY ?? 0); }
    /// <summary>A part layer is bound: it gets a part list, no pad or trace list.</summary>
    public static int PlugInDatalayerGetIsBound(CGCDataLayer* l) { return Native.Layer(l)?.IsPartLayer == true ? 1 : 0; }
    public static int PlugInDatalayerGetIsOptimized(CGCDataLayer* l) { return Native.Layer(l)?.Optimized == true ? 1 : 0; }
    public static void CifDBPlugInDatalayerClearStepAndRepeatList(CGCDataLayer* l) { Native.Layer(l)?.Steps.Clear(); }
    public static int PlugInDatalayerIsLogical(CGCDataLayer* l) { return Native.Layer(l)?.Kind == HostLayerKind.Unassigned ? 1 : 0; }
    public static int PlugInDatalayerIsPhysical(CGCDataLayer* l) { return Native.Layer(l)?.Kind == HostLayerKind.Physical ? 1 : 0; }
    /// <summary>1 when the layer is on physical layer n.</summary>
    public static int PlugInDatalayerGetSPTableIndex(CGCDataLayer* l, int n) { HostLayer h = Native.Layer(l); return h?.Physical != null && HostJob.Physical.IndexOf(h.Physical) + 1 == n ? 1 : 0; }

    // DFM checker: the settings and checks of the job (HostJob.Dfm). Checks are numbered from 1
    // within a category; category 0 is every check.
    public static GCBDFMChecker* GCBDFMCheckerCreate(void* db) { return (GCBDFMChecker*)Native.Alloc((ulong)sizeof(GCBDFMChecker)); }
    public static double GCBDFMCheckerGetMaxViaSize(GCBDFMChecker* c) { return HostJob.Dfm.MaxVia; }
    public static void GCBDFMCheckerSetMaxViaSize(GCBDFMChecker* c, double v) { HostJob.Dfm.MaxVia = v; }
    public static int GCBDFMCheckerRun(GCBDFMChecker* c) { return HostJob.Dfm.Run; }
    public static void GCBDFMCheckerSetRun(GCBDFMChecker* c, int v) { HostJob.Dfm.Run = v; }
    public static double GCBDFMCheckerGetMinPlaneSizeInSquaredInch(GCBDFMChecker* c) { return HostJob.Dfm.MinPlane; }
    public static void GCBDFMCheckerSetMinPlaneSizeInSquaredInch(GCBDFMChecker* c, double v) { HostJob.Dfm.MinPlane = v; }
    public static void GCBDFMCheckerSetDefaultParams(GCBDFMChecker* c, double p1, double p2, double p3) { HostJob.Dfm.Defaults = new[] { p1, p2, p3 }; }
    /// <summary>Records the run; 0 for a category with no checks.</summary>
    public static int GCBDFMCheckerExecute(GCBDFMChecker* c, int selected, int category, int useNet)
    {
        if (!HostJob.Dfm.InCategory(category).Any()) return 0;
        HostJob.Dfm.Executed.Add(selected + " " + category + " " + useNet);
        return 1;
    }
    public static uint GCBDFMCheckerGetCheck(GCBDFMChecker* c, int category, int nth) { return (uint)(HostJob.Dfm.InCategory(category).ElementAtOrDefault(nth - 1)?.Id ?? 0); }
    public static void GCBDFMCheckerEnableAll(GCBDFMChecker* c, int category) { foreach (HostDfmCheck k in HostJob.Dfm.InCategory(category)) k.Enabled = true; }
    public static void GCBDFMCheckerDisableAll(GCBDFMChecker* c, int category) { foreach (HostDfmCheck k in HostJob.Dfm.InCategory(category)) k.Enabled = false; }
    public static int GCBDFMCheckerEnable(GCBDFMChecker* c, uint id) { return SetEnabled(id, true); }
    public static int GCBDFMCheckerDisable(GCBDFMChecker* c, uint id) { return SetEnabled(id, false); }
    static int SetEnabled(uint id, bool on) { HostDfmCheck k = HostJob.Dfm.Check(id); if (k != null) k.Enabled = on; return k == null ? 0 : 1; }
    public static int GCBDFMCheckerIsEnabled(GCBDFMChecker* c, uint id) { return HostJob.Dfm.Check(id)?.Enabled == true ? 1 : 0; }
    public static int GCBDFMCheckerGetCheckNum(GCBDFMChecker* c, int category) { return HostJob.Dfm.InCategory(category).Count(); }
    public static int GCBDFMCheckerGetParamNum(GCBDFMChecker* c, uint id) { return HostJob.Dfm.Check(id)?.ParamCount ?? 0; }
    public static double GCBDFMCheckerGet1stParam(GCBDFMChecker* c, uint id, int outer) { return HostJob.Dfm.Check(id)?.Params[outer] ?? 0; }
    public static double GCBDFMCheckerGet2ndParam(GCBDFMChecker* c, uint id, int outer) { return HostJob.Dfm.Check(id)?.Params[2 + outer] ?? 0; }
    public static double GCBDFMCheckerGet3rdParam(GCBDFMChecker* c, uint id, int outer) { return HostJob.Dfm.Check(id)?.Params[4 + outer] ?? 0; }
    public static int GCBDFMCheckerSet1stParam(GCBDFMChecker* c, uint id, double v, int outer) { return SetParam(id, 0, v, outer); }
    public static int GCBDFMCheckerSet2ndParam(GCBDFMChecker* c, uint id, double v, int outer) { return SetParam(id, 1, v, outer); }
    public static int GCBDFMCheckerSet3rdParam(GCBDFMChecker* c, uint id, double v, int outer) { return SetParam(id, 2, v, outer); }
    /// <summary>1 when the check has parameter n (0-based); parameter values are [outer, inner] pairs.</summary>
    static int SetParam(uint id, int n, double v, int outer)
    {
        HostDfmCheck k = HostJob.Dfm.Check(id);
        if (k == null || n >= k.ParamCount) return 0;
        k.Params[2 * n + outer] = v;
        return 1;
    }

    // DFM error records: the fields live in the record itself.
    public static PlugInDFMError* PlugInDFMErrorCreate(PlugInDFMError* e) { *e = new PlugInDFMError(); return e; }
    public static PlugInDFMError* PlugInDFMErrGetRaw(PlugInDFMError* e) { return e; }
    public static int PlugInDFMErrGetSeverity(PlugInDFMError* e) { return e->Severity; }
    public static uint PlugInDFMErrGetType(PlugInDFMError* e) { return (uint)e->Type; }
    public static long PlugInDFMErrGetMagnitude(PlugInDFMError* e) { return e->Magnitude; }
    public static int PlugInDFMErrGetCheckID(PlugInDFMError* e) { return e->CheckID; }
    public static int PlugInDFMErrIsFixed(PlugInDFMError* e) { return e->Fixed; }
    public static void PlugInDFMErrSetIsFixed(PlugInDFMError* e, int v) { e->Fixed = v; }
    public static uint PlugInDFMErrGetFeatureID1(PlugInDFMError* e) { return e->FeatureID1; }
    public static uint PlugInDFMErrGetFeatureID2(PlugInDFMError* e) { return e->FeatureID2; }
    public static void PlugInDFMErrSetFeatureID1(PlugInDFMError* e, uint v) { e->FeatureID1 = v; }
    public static void PlugInDFMErrSetFeatureID2(PlugInDFMError* e, uint v) { e->FeatureID2 = v; }
    public static int PlugInDFMErrIsSelected(PlugInDFMError* e) { return e->Selected; }
    public static void PlugInDFMErrSelect(PlugInDFMError* e, int v) { e->Selected = v; }
}
