// Stand-in for the host program: the native structs of its core and the plain memory and lookup
// behind them. A struct carries only what finds its state on the one in-memory job (HostJob).
global using static PIFunctions;

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using WeldeNor;

public struct CGCDataLayer { public int Id; }

/// <summary>An aperture list (Rack = 0) or a drill rack (Rack = 1); a rack is read as both.</summary>
public struct CGCToolList { public int Num, Rack; }
public struct CGCRack { public int Num, Rack; }

public struct CGCPadList { public int __count; }
public struct CGCTraceList { public int __count; }

/// <summary>A DFM error record; magnitude in internal units.</summary>
public struct PlugInDFMError
{
    public int Severity, Type, CheckID, Category, Fixed, Selected;
    public long Magnitude;
    public uint FeatureID1, FeatureID2;
}

/// <summary>Its records are kept by its address (Native.DfmLists).</summary>
public struct PlugInDFMErrorList { }

/// <summary>A net compare error record; X and Y in internal units.</summary>
public struct PlugInNetCompareError { public int RefNet, SignalNet, Type, Side, Matching, X, Y; }

/// <summary>Its records are kept by its address (Native.NetCompareLists).</summary>
public struct PlugInNetCompareErrorList { }

public struct GCBDFMChecker { }

public struct PointHandle { }

public unsafe struct NetCompareErrorListHandle { public PlugInNetCompareErrorList* List; }

public enum PolarityType { eNa = (int)GCB_LAYER_POLARITY.NA }

internal static unsafe class Native
{
    /// <summary>Internal units per job unit, by GCB_UNITS value (MILS, INCHES, MM, MICROMETERS).</summary>
    static readonly double[] PerUnit = { 100, 100000, 100000 / 25.4, 100 / 25.4 };
    static readonly Dictionary<int, IntPtr> layers = new Dictionary<int, IntPtr>();
    static readonly Dictionary<int, IntPtr> toolLists = new Dictionary<int, IntPtr>();
    internal static readonly Dictionary<IntPtr, HostDfmList> DfmLists = new Dictionary<IntPtr, HostDfmList>();
    internal static readonly Dictionary<IntPtr, HostNetCompareList> NetCompareLists = new Dictionary<IntPtr, HostNetCompareList>();

    internal static void* Alloc(ulong size)
    {
        IntPtr p = Marshal.AllocHGlobal((IntPtr)(long)size);
        for (ulong i = 0; i < size; i++) ((byte*)p)[i] = 0;
        return (void*)p;
    }

    internal static void Free(void* p)
    {
        if (p != null) Marshal.FreeHGlobal((IntPtr)p);
    }

    /// <summary>One stable block per layer id; null for an id the job does not know.</summary>
    internal static CGCDataLayer* Layer(uint id)
    {
        if (HostJob.Layer((int)id) == null) return null;
        IntPtr p;
        if (!layers.TryGetValue((int)id, out p))
        {
            p = (IntPtr)Alloc((ulong)sizeof(CGCDataLayer));
            ((CGCDataLayer*)p)->Id = (int)id;
            layers[(int)id] = p;
        }
        return (CGCDataLayer*)p;
    }

    internal static HostLayer Layer(CGCDataLayer* l)
    {
        return l == null ? null : HostJob.Layer(l->Id);
    }

    /// <summary>One stable block per aperture list or rack number.</summary>
    internal static void* ToolList(int num, bool rack)
    {
        int key = rack ? -num - 1 : num;
        IntPtr p;
        if (!toolLists.TryGetValue(key, out p))
        {
            p = (IntPtr)Alloc((ulong)sizeof(CGCToolList));
            ((CGCToolList*)p)->Num = num;
            ((CGCToolList*)p)->Rack = rack ? 1 : 0;
            toolLists[key] = p;
        }
        return (void*)p;
    }

    internal static HostToolList ToolList(CGCToolList* t)
    {
        return HostJob.ToolList(t->Rack != 0 ? HostJob.Racks : HostJob.ApertureLists, t->Num);
    }

    /// <summary>Internal units to the job's units.</summary>
    internal static double ToJobUnits(long v)
    {
        return v / PerUnit[HostJob.Units];
    }
}

/// <summary>A DFM error list: each record is its own block, so that an EDFMErr can wrap it.</summary>
internal class HostDfmList
{
    public List<IntPtr> Records = new List<IntPtr>();
    public int Run;
}

/// <summary>A net compare error list: its records and its two colours.</summary>
internal class HostNetCompareList
{
    public List<PlugInNetCompareError> Errs = new List<PlugInNetCompareError>();
    public int RefColor = -1, SignalColor = -1;
}
