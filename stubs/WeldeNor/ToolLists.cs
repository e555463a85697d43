// Stand-in for the host program: its halves of the aperture list and drill rack classes, and
// the aperture and drill views, on the job's tool lists (HostJob.ApertureLists, HostJob.Racks).
using System.Collections.Generic;

namespace WeldeNor
{
    public partial class EAList
    {
        List<HostAper> Apers { get { return HostJob.ToolList(HostJob.ApertureLists, m_nAListNum).Apers; } }
        private unsafe void* GetAperList() { return Native.ToolList(m_nAListNum, false); }
        public int NApers { get { return Apers.Count; } }
        public int Count { get { return Apers.Count; } }
        public bool IsEmpty { get { return Apers.Count == 0; } }

        /// <summary>Inserts a new aperture after the nth (0 = first).</summary>
        public PI_ERR AddAper(int after)
        {
            if (after < 0 || after > Apers.Count) return PI_ERR.GCBERR_BAD_INDEX;
            Apers.Insert(after, new HostAper());
            return PI_ERR.GCBERR_OK;
        }
    }

    public partial class ERack
    {
        List<double> Drills { get { return HostJob.ToolList(HostJob.Racks, m_nRackNum).Drills; } }
        private unsafe void* GetRack() { return Native.ToolList(m_nRackNum, true); }
        public int NDrills { get { return Drills.Count; } }
        public int Count { get { return Drills.Count; } }

        /// <summary>Inserts a new drill after the nth (0 = first).</summary>
        public void AddDrill(int after)
        {
            if (after >= 0 && after <= Drills.Count) Drills.Insert(after, 0);
        }
    }

    /// <summary>The nth aperture of an aperture list.</summary>
    public class EAper
    {
        readonly int list, nth;
        public EAper(int aListNum, int nth) { list = aListNum; this.nth = nth; }
        HostAper Aper { get { return HostJob.ToolList(HostJob.ApertureLists, list).Apers[nth - 1]; } }
        public int Index { get { return nth; } }
        public GCB_APER_TYPE Type { get { return Aper.Type; } }
        public double Dim1 { get { return Aper.Dim1; } }
        public double Dim2 { get { return Aper.Dim2; } }
        public string CustomName { get { return Aper.CustomName; } }
        public void SetCustom(GCB_APER_TYPE t, string descr) { Aper.Type = t; Aper.CustomName = descr; }
        public void SetNonCustom(GCB_APER_TYPE t, double dim1, double dim2) { Aper.Type = t; Aper.Dim1 = dim1; Aper.Dim2 = dim2; Aper.CustomName = ""; }
    }

    /// <summary>The nth drill of a rack.</summary>
    public class EDrill
    {
        readonly int rack, nth;
        public EDrill(int rackNum, int nth) { rack = rackNum; this.nth = nth; }
        List<double> Drills { get { return HostJob.ToolList(HostJob.Racks, rack).Drills; } }
        public int Index { get { return nth; } }
        public EDistance Diam { get { return new EDistance(Drills[nth - 1]); } set { Drills[nth - 1] = value.Value; } }
    }
}
