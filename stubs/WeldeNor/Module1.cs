// Stand-in for the host program: the native core's DFM error list functions. A list is kept by
// its block's address (Native.DfmLists); a null list is an empty one. Indexes are 0-based, but
// remove, mark and unmark take them 1-based; an index out of range is ignored. The job's DFM
// errors (HostJob.Dfm.Errors) are the host's grid.
using System;
using System.Collections.Generic;
using System.Linq;
using WeldeNor;

public static unsafe class Module1
{
    public static void* @new(ulong size) { return Native.Alloc(size); }

    /// <summary>Frees the block and drops the list kept at it; its records stay, as EDFMErr objects may wrap them.</summary>
    public static void delete(void* p, ulong size)
    {
        Native.DfmLists.Remove((IntPtr)p);
        Native.Free(p);
    }

    /// <summary>Makes dst a deep copy of src.</summary>
    public static PlugInDFMErrorList* ele(PlugInDFMErrorList* dst, PlugInDFMErrorList* src)
    {
        Native.DfmLists[(IntPtr)dst] = new HostDfmList { Run = src == null ? 0 : List(src).Run };
        eov(dst, src);
        return dst;
    }

    public static PlugInDFMErrorList* ell() { return null; }

    static HostDfmList List(void* l) { return Native.Kept(Native.DfmLists, l); }

    static PlugInDFMError* Record(PlugInDFMErrorList* l, int nth)
    {
        List<IntPtr> r = List(l).Records;
        return nth >= 0 && nth < r.Count ? (PlugInDFMError*)r[nth] : null;
    }

    /// <summary>Replaces the list's records with copies of errs.</summary>
    static int Fill(PlugInDFMErrorList* l, IEnumerable<PlugInDFMError> errs)
    {
        List(l).Records.Clear();
        return Add(List(l).Records, errs);
    }

    static int Add(List<IntPtr> records, IEnumerable<PlugInDFMError> errs)
    {
        foreach (PlugInDFMError e in errs.ToList())
        {
            PlugInDFMError* p = (PlugInDFMError*)Native.Alloc((ulong)sizeof(PlugInDFMError));
            *p = e;
            records.Add((IntPtr)p);
        }
        return 0;
    }

    static List<PlugInDFMError> Values(void* l) { return List(l).Records.Select(p => *(PlugInDFMError*)p).ToList(); }

    public static int gix(PlugInDFMErrorList* l) { return List(l).Records.Count; }
    public static int gir(PlugInDFMErrorList* l) { return List(l).Run; }
    public static void gis(PlugInDFMErrorList* l, int run) { List(l).Run = run; }
    public static void* gje(PlugInDFMErrorList* l) { return l; }

    /// <summary>Appends copies of src's records to dst.</summary>
    public static void eov(void* dst, void* src) { Add(List(dst).Records, Values(src)); }

    /// <summary>Removes records first..last; last -1 is the end.</summary>
    public static void eqz(void* v, long first, long last)
    {
        List<IntPtr> r = List(v).Records;
        int end = last < 0 ? r.Count : (int)Math.Min(last, r.Count);
        if (first >= 0 && first < end) r.RemoveRange((int)first, end - (int)first);
    }

    public static PlugInDFMError* gjf(PlugInDFMErrorList* l, int nth) { return Record(l, nth); }
    public static void gjd(PlugInDFMErrorList* l, int nth) { if (Record(l, nth - 1) != null) List(l).Records.RemoveAt(nth - 1); }
    public static void gjc(PlugInDFMErrorList* l, int nth) { PlugInDFMError* e = Record(l, nth - 1); if (e != null) e->Selected = 1; }
    public static void gjb(PlugInDFMErrorList* l, int nth) { PlugInDFMError* e = Record(l, nth - 1); if (e != null) e->Selected = 0; }
    public static void gja(PlugInDFMErrorList* l) { foreach (IntPtr p in List(l).Records) ((PlugInDFMError*)p)->Selected = 1; }
    public static void giz(PlugInDFMErrorList* l) { foreach (IntPtr p in List(l).Records) ((PlugInDFMError*)p)->Selected = 0; }

    /// <summary>Writes the list back to the job's DFM errors.</summary>
    public static int giw(PlugInDFMErrorList* l) { HostJob.Dfm.Errors = Values(l); return 0; }
    public static int giv(PlugInDFMErrorList* l) { return Fill(l, HostJob.Dfm.Errors); }
    public static int giu(PlugInDFMErrorList* l, uint checkId) { return Fill(l, HostJob.Dfm.Errors.Where(e => e.CheckID == checkId)); }
    public static int git(PlugInDFMErrorList* l, int category) { return Fill(l, HostJob.Dfm.Errors.Where(e => e.Category == category)); }
    public static void giq(PlugInDFMErrorList* l, bool selected) { Fill(l, HostJob.Dfm.Errors.Where(e => !selected || e.Selected != 0)); }

    /// <summary>Marks the list's errors of a check fixed; true when there were any.</summary>
    public static bool gin(PlugInDFMErrorList* l, uint checkId)
    {
        bool any = false;
        foreach (IntPtr p in List(l).Records)
        {
            PlugInDFMError* e = (PlugInDFMError*)p;
            if (e->CheckID != checkId) continue;
            e->Fixed = 1;
            any = true;
        }
        return any;
    }

    /// <summary>Renumbers feature ids o1 to n1 and o2 to n2; returns the records changed.</summary>
    public static int gio(PlugInDFMErrorList* l, int o1, int n1, int o2, int n2)
    {
        int count = 0;
        foreach (IntPtr p in List(l).Records)
        {
            PlugInDFMError* e = (PlugInDFMError*)p;
            bool hit = e->FeatureID1 == (uint)o1 || e->FeatureID2 == (uint)o2;
            if (e->FeatureID1 == (uint)o1) e->FeatureID1 = (uint)n1;
            if (e->FeatureID2 == (uint)o2) e->FeatureID2 = (uint)n2;
            if (hit) count++;
        }
        return count;
    }

    /// <summary>The records hold no layer ids, so none needs updating.</summary>
    public static int gjg(PlugInDFMErrorList* l) { return 0; }
}
