// Stand-in for the host program: the native core's PI_* functions (environment, tool lists,
// net list results, net compare errors), on the one in-memory job. 003 calls them unqualified
// through the global using static in NativeCore.cs, so its public members are the PI_* functions only.
using System;
using System.Linq;
using WeldeNor;

public static unsafe class PIFunctions
{
    static readonly void* environment = Native.Alloc(4);

    // Environment
    public static void* PI_getENVIRONMENT() { return environment; }
    public static uint PI_GetGCBUnits(void* env) { return (uint)HostJob.Units; }
    public static void PI_ENVIRONMENTSetGCBUnits(void* env, uint units) { HostJob.Units = (int)units; }
    public static uint PI_GetGCBEditMode(void* env) { return (uint)HostJob.EditMode; }
    public static void PI_ENVIRONMENTSetGCBEditMode(void* env, uint mode) { HostJob.EditMode = (int)mode; }

    // Aperture lists and racks
    public static uint PI_GetUnits(CGCToolList* t) { return (uint)Native.ToolList(t).Units; }
    public static void PI_SetUnits(CGCToolList* t, uint units, int flag) { Native.ToolList(t).Units = (GCB_UNITS)units; }
    public static void PI_UnloadCGCToolList(CGCToolList* t, int flag) { Native.ToolList(t).Apers.Clear(); }
    public static void PI_UnloadCGCRack(CGCRack* r, int flag) { Native.ToolList((CGCToolList*)r).Drills.Clear(); }

    // Net list results: the job's nets
    public static void* PI_GetENetListResults() { return environment; }
    public static int PI_ENetListResultsNNets(void* r) { return HostJob.Nets.Count; }
    public static int PI_ENetListResultsNPlaneNets(void* r) { return HostJob.Nets.Count(n => n.Plane); }
    public static int PI_ENetListResultsNActiveNets(void* r) { return HostJob.Nets.Count(n => n.Active); }
    public static void PI_ENetListResultsClearNames(void* r) { HostJob.Nets.ForEach(n => n.Name = ""); }

    // Net compare error records: the fields live in the record itself.
    public static void* PI_new(uint size) { return Native.Alloc(size); }
    public static void PI_delete(void* p, uint size) { Native.Free(p); }
    public static PlugInNetCompareError* PI_NetCompareError(PlugInNetCompareError* e) { *e = new PlugInNetCompareError(); return e; }
    public static void PI_NetCompareErrorDestroy(PlugInNetCompareError* e) { }
    public static PlugInNetCompareError* PI_CastToPINetCompareErrorInterface(PlugInNetCompareError* e) { return e; }
    public static int PI_NetCompareErrorRefNetNum(PlugInNetCompareError* e) { return e->RefNet; }
    public static int PI_NetCompareErrorSignalNetNum(PlugInNetCompareError* e) { return e->SignalNet; }
    public static int PI_GetNetCompareErrType(PlugInNetCompareError* e) { return e->Type; }
    public static int PI_GetNetCompareSignalSide(PlugInNetCompareError* e) { return e->Side; }
    public static int PI_IsMatchingNetOrPinMap(PlugInNetCompareError* e) { return e->Matching; }
    public static int PI_GetNetCompareErrXPnt(PlugInNetCompareError* e) { return e->X; }
    public static int PI_GetNetCompareErrYPnt(PlugInNetCompareError* e) { return e->Y; }
    public static PointHandle PI_TransNew() { return new PointHandle(); }
    public static double PI_XPoint(PointHandle h, int v) { return Native.ToJobUnits(v); }
    public static double PI_YPoint(PointHandle h, int v) { return Native.ToJobUnits(v); }

    // Net compare error lists, kept by their block's address; a null list is an empty one.
    // Records are numbered from 0. The job's net compare errors (HostJob.NetCompareErrors) are
    // the host's results.
    static HostNetCompareList List(PlugInNetCompareErrorList* l)
    {
        HostNetCompareList h;
        return l != null && Native.NetCompareLists.TryGetValue((IntPtr)l, out h) ? h : new HostNetCompareList();
    }

    static int Count(PlugInNetCompareErrorList* l, GCB_NETCOMPARE_RESULT_TYPE t) { return List(l).Errs.Count(e => e.Type == (int)t); }

    static void Acquire(PlugInNetCompareErrorList* l, GCB_NETCOMPARE_RESULT_TYPE t)
    {
        List(l).Errs = HostJob.NetCompareErrors.Where(e => t == GCB_NETCOMPARE_RESULT_TYPE.NONE || e.Type == (int)t).ToList();
    }

    public static PlugInNetCompareErrorList* PI_NetCompareErrorListEx(PlugInNetCompareErrorList* dst, PlugInNetCompareErrorList* src)
    {
        HostNetCompareList s = List(src);
        Native.NetCompareLists[(IntPtr)dst] = new HostNetCompareList { Errs = s.Errs.ToList(), RefColor = s.RefColor, SignalColor = s.SignalColor };
        return dst;
    }

    public static PlugInNetCompareErrorList* PI_NetCompareErrorListNull() { return null; }
    public static void PI_NetCompareErrorListDestroy(PlugInNetCompareErrorList* l) { Native.NetCompareLists.Remove((IntPtr)l); }
    public static int PI_NetCompareErrorListNAllErrs(PlugInNetCompareErrorList* l) { return List(l).Errs.Count; }
    public static int PI_NetCompareErrorListNOpenErrs(PlugInNetCompareErrorList* l) { return Count(l, GCB_NETCOMPARE_RESULT_TYPE.OPEN); }
    public static int PI_NetCompareErrorListNShortErrs(PlugInNetCompareErrorList* l) { return Count(l, GCB_NETCOMPARE_RESULT_TYPE.SHORT); }
    public static int PI_NetCompareErrorListNMissingErrs(PlugInNetCompareErrorList* l) { return Count(l, GCB_NETCOMPARE_RESULT_TYPE.MISSING); }
    public static int PI_NetCompareErrorListNExtraErrs(PlugInNetCompareErrorList* l) { return Count(l, GCB_NETCOMPARE_RESULT_TYPE.EXTRA); }
    public static int PI_GetCurrRefNetErrorColor(PlugInNetCompareErrorList* l) { return List(l).RefColor; }
    public static int PI_GetCurrSignalNetErrorColor(PlugInNetCompareErrorList* l) { return List(l).SignalColor; }
    public static void PI_NetCompareErrorListSetRefNetColor(PlugInNetCompareErrorList* l, int c) { List(l).RefColor = c; }
    public static void PI_NetCompareErrorListSetSignalNetColor(PlugInNetCompareErrorList* l, int c) { List(l).SignalColor = c; }
    public static NetCompareErrorListHandle PI_castToAError(PlugInNetCompareErrorList* l) { return new NetCompareErrorListHandle { List = l }; }
    /// <summary>Appends src's records to dst.</summary>
    public static void PI_NetCompareErrorListCopy(NetCompareErrorListHandle dst, NetCompareErrorListHandle src) { List(dst.List).Errs.AddRange(List(src.List).Errs.ToList()); }
    public static void PI_NetCompareErrorListRmvErr(PlugInNetCompareErrorList* l, int nth) { if (nth >= 0 && nth < List(l).Errs.Count) List(l).Errs.RemoveAt(nth); }
    /// <summary>Writes the list back to the job's net compare errors.</summary>
    public static void PI_NetCompareErrorListUpdateToGWK(PlugInNetCompareErrorList* l) { HostJob.NetCompareErrors = List(l).Errs.ToList(); }
    public static void PI_NetCompareErrorListGetAllErrs(PlugInNetCompareErrorList* l) { Acquire(l, GCB_NETCOMPARE_RESULT_TYPE.NONE); }
    public static void PI_NetCompareErrorListGetOpenErrs(PlugInNetCompareErrorList* l) { Acquire(l, GCB_NETCOMPARE_RESULT_TYPE.OPEN); }
    public static void PI_NetCompareErrorListGetShortErrs(PlugInNetCompareErrorList* l) { Acquire(l, GCB_NETCOMPARE_RESULT_TYPE.SHORT); }
    public static void PI_NetCompareErrorListGetMissingErrs(PlugInNetCompareErrorList* l) { Acquire(l, GCB_NETCOMPARE_RESULT_TYPE.MISSING); }
    public static void PI_NetCompareErrorListGetExtraErrs(PlugInNetCompareErrorList* l) { Acquire(l, GCB_NETCOMPARE_RESULT_TYPE.EXTRA); }
}
