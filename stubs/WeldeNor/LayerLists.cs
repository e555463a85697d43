// Stand-in for the host program: its halves of the physical, hole/rout and unassigned layer
// lists, and the physical layer view, on the job's ordered layer lists. Indexes are 1-based; "after
// n" inserts at position n + 1 (n = 0: first).
using System;
using System.Collections.Generic;
using System.Linq;

namespace WeldeNor
{
    /// <summary>
    /// CopyMove checks both indexes before changing anything and otherwise returns
    /// GCBERR_BAD_INDEX. A copy inserts the clone at n. A move removes the item first and shifts
    /// the insert point down by one when the item lay at or before n, so it lands after what was
    /// the nth item: moving m = 1 after n = 3 in [A,B,C,D] gives [B,C,A,D]. EPhysicalLayer holds
    /// the layer object itself, so Value follows it when the list is reordered. A copied physical
    /// layer gets copies of its data layers, each pointed at the new owner.
    /// </summary>
    internal static class HostLayerLists
    {
        /// <summary>Copies (a clone at n + 1) or moves (after the original nth) the mth item.</summary>
        internal static PI_ERR CopyMove<T>(List<T> list, int m, int n, bool copy, Func<T, T> clone)
        {
            if (m < 1 || m > list.Count || n < 0 || n > list.Count) return PI_ERR.GCBERR_BAD_INDEX;
            T item = list[m - 1];
            if (copy)
            {
                list.Insert(n, clone(item));
            }
            else
            {
                list.RemoveAt(m - 1);
                list.Insert(m <= n ? n - 1 : n, item);
            }
            return PI_ERR.GCBERR_OK;
        }

        /// <summary>Adds a new data layer to list at position n + 1.</summary>
        internal static PI_ERR AddLayer(List<HostLayer> list, int n, HostLayer l)
        {
            if (n < 0 || n > list.Count) return PI_ERR.GCBERR_BAD_INDEX;
            list.Insert(n, HostJob.AddLayer(l));
            return PI_ERR.GCBERR_OK;
        }

        internal static IDatalayer View(List<HostLayer> list, int nth)
        {
            return nth >= 1 && nth <= list.Count ? new EDatalayer { LayerID = list[nth - 1].Id } : null;
        }
    }

    public partial class EPhysicalLayers
    {
        public int NLayers { get { return HostJob.Physical.Count; } }
        public int Count { get { return HostJob.Physical.Count; } }
        public IPhysicalLayer this[int nth] { get { return new EPhysicalLayer(nth); } }

        public PI_ERR AddNewPhysicalLayer(int after)
        {
            if (after < 0 || after > HostJob.Physical.Count) return PI_ERR.GCBERR_BAD_INDEX;
            HostJob.Physical.Insert(after, new HostPhysicalLayer());
            return PI_ERR.GCBERR_OK;
        }

        public IPhysicalLayer GetPhysicalLayerByGUID(string guid)
        {
            int n = HostJob.Physical.FindIndex(p => p.Guid == guid);
            return n < 0 ? null : new EPhysicalLayer(n + 1);
        }

        private PI_ERR CopyMoveMthPhysicalLayerAfterNthHelper(int m, int n, bool copy)
        {
            return HostLayerLists.CopyMove(HostJob.Physical, m, n, copy, p =>
            {
                HostPhysicalLayer c = new HostPhysicalLayer { Name = p.Name, Side = p.Side, Type = p.Type };
                foreach (HostLayer l in p.DataLayers)
                {
                    HostLayer d = l.Copy();
                    d.Physical = c;
                    c.DataLayers.Add(d);
                }
                return c;
            });
        }
    }

    /// <summary>A physical layer, by its position when made; "P{n}" is its layer group. A number
    /// that names no physical layer answers NONE and UNDEF for its side and type.</summary>
    public class EPhysicalLayer : IPhysicalLayer
    {
        readonly HostPhysicalLayer pl;
        public EPhysicalLayer() { }
        public EPhysicalLayer(int nth) { pl = HostJob.Physical.ElementAtOrDefault(nth - 1); }
        public int Value { get { return HostJob.Physical.IndexOf(pl) + 1; } }
        public string LayerGroup { get { return pl.GroupText; } }
        public string Name { get { return pl.Name; } set { pl.Name = value; } }
        public GCB_PHYSLAYER_SIDE Side { get { return pl?.Side ?? GCB_PHYSLAYER_SIDE.NONE; } set { pl.Side = value; } }
        public GCB_PHYSLAYER_TYPE LayerType { get { return pl?.Type ?? GCB_PHYSLAYER_TYPE.UNDEF; } set { pl.Type = value; } }
        public int Count { get { return pl.DataLayers.Count; } }
        public int NDataLayers { get { return pl.DataLayers.Count; } }
        public IDatalayer GetNthDataLayer(int nth) { return HostLayerLists.View(pl.DataLayers, nth); }
        public PI_ERR AddNewDataLayerAfterNth(int nth) { return HostLayerLists.AddLayer(pl.DataLayers, nth, new HostLayer { Kind = HostLayerKind.Physical, Physical = pl }); }
        public PI_ERR AddNewScratchDataLayerAfterNth(int nth) { return HostLayerLists.AddLayer(pl.DataLayers, nth, new HostLayer { Kind = HostLayerKind.Physical, Physical = pl, Scratch = true }); }
    }

    public partial class EHoleRoutLayers
    {
        public int NLayers { get { return HostJob.HoleRout.Count; } }
        public IDatalayer this[int nth] { get { return HostLayerLists.View(HostJob.HoleRout, nth); } }
        public PI_ERR AddNewHoleRoutLayer(int after) { return HostLayerLists.AddLayer(HostJob.HoleRout, after, new HostLayer { Kind = HostLayerKind.HoleRout, ToolListType = GCB_TOOL_LIST_TYPE.GCB_TOOL_RACK }); }
        private PI_ERR CopyMoveMthHoleRoutLayerAfterNthHelper(int m, int n, bool copy) { return HostLayerLists.CopyMove(HostJob.HoleRout, m, n, copy, l => l.Copy()); }
    }

    public partial class EUnassignedLayers
    {
        public int NLayers { get { return HostJob.Unassigned.Count; } }
        public IDatalayer this[int nth] { get { return HostLayerLists.View(HostJob.Unassigned, nth); } }
        private PI_ERR AddNewNormalOrScratchUnassignedLayerHelper(int after, bool scratch) { return HostLayerLists.AddLayer(HostJob.Unassigned, after, new HostLayer { Kind = HostLayerKind.Unassigned, Scratch = scratch }); }
        private PI_ERR CopyMoveMthUnassignedLayerAfterNthHelper(int m, int n, bool copy) { return HostLayerLists.CopyMove(HostJob.Unassigned, m, n, copy, l => l.Copy()); }
    }
}
