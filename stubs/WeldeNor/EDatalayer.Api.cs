// Stand-in for the host program: its half of the data layer API (name, group text, copy, pads,
// boxes, tool list, deletion), on the layer of the job with this id.
using System.Collections.Generic;
using System.Linq;

namespace WeldeNor
{
    public partial class EDatalayer
    {
        HostLayer Host { get { return HostJob.Layer(m_nId); } }

        public string Name { get { return Host.Name; } set { Host.Name = value; } }
        public string LayerGroupText { get { return Host.GroupText; } }
        public ELayerGroup CreateLayerGroup() { return new ELayerGroup(LayerGroupText); }

        /// <summary>The layer with this GUID; null when the job has none.</summary>
        public static EDatalayer GetDataLayerByGUID(string guid)
        {
            HostLayer l = HostJob.AllLayers().FirstOrDefault(d => d.Guid == guid);
            return l == null ? null : new EDatalayer { LayerID = l.Id };
        }

        /// <summary>Sets type to the layer's kind; returns its physical layer's number (0: none).</summary>
        public int GetPhysicalLayerNum(ref GCB_LAYER_TYPE type)
        {
            HostLayer l = Host;
            type = l.Kind == HostLayerKind.Physical ? GCB_LAYER_TYPE.GCB_LAYERTYPE_PHYS
                : l.Kind == HostLayerKind.Unassigned ? GCB_LAYER_TYPE.GCB_LAYERTYPE_UNASSIGNED : GCB_LAYER_TYPE.GCB_LAYERTYPE_HOLES_ROUT;
            return HostJob.Physical.IndexOf(l.Physical) + 1;
        }

        /// <summary>
        /// Copies this layer's pads and parts, and its traces, into the layers the target text names,
        /// emptied first for GCB_DATA_REPLACE. "P{n}.New" is a new data layer (this layer's settings,
        /// no features) at the end of physical layer n.
        /// </summary>
        public PI_ERR Copy(string target, GCB_LOADED_DATA_ACTION action, bool padsParts, bool traces)
        {
            HostLayer src = Host;
            List<HostPad> pads = src.Pads.ToList();
            List<HostPart> parts = src.Parts.ToList();
            List<HostTrace> lines = src.Traces.ToList();
            List<HostLayer> to = ELayerGroup.Layers(target);
            HostPhysicalLayer p = HostJob.Physical.FirstOrDefault(q => q.GroupText + ".New" == target);
            if (p != null)
            {
                HostLayer n = src.Copy();
                n.Kind = HostLayerKind.Physical;
                n.Physical = p;
                n.Pads.Clear(); n.Parts.Clear(); n.Traces.Clear(); n.Steps.Clear();
                p.DataLayers.Add(n);
                to.Add(n);
            }
            foreach (HostLayer l in to)
            {
                if (action == GCB_LOADED_DATA_ACTION.GCB_DATA_REPLACE) { l.Pads.Clear(); l.Parts.Clear(); l.Traces.Clear(); }
                if (padsParts)
                {
                    l.Pads.AddRange(pads.Select(f => (HostPad)f.CopyTo(l)));
                    l.Parts.AddRange(parts.Select(f => (HostPart)f.CopyTo(l)));
                }
                if (traces) l.Traces.AddRange(lines.Select(f => (HostTrace)f.CopyTo(l)));
            }
            return to.Count > 0 ? PI_ERR.GCBERR_OK : PI_ERR.GCBERR_BAD_LAYER;
        }

        /// <summary>A pad with the layer's pad aperture (PadAperNum).</summary>
        public PI_ERR CreatePad(EDistance x, EDistance y, int netNum)
        {
            HostLayer l = Host;
            l.Pads.Add(new HostPad { Id = HostJob.NewFeatureId(), Layer = l, X = x.Value, Y = y.Value, Net = netNum, Tool = l.PadAperNum });
            return PI_ERR.GCBERR_OK;
        }

        /// <summary>Takes the layer out of the job.</summary>
        public PI_ERR Delete()
        {
            HostLayer l = Host;
            (l.Physical?.DataLayers ?? (l.Kind == HostLayerKind.Unassigned ? HostJob.Unassigned : HostJob.HoleRout)).Remove(l);
            HostJob.Layers.Remove(l.Id);
            return PI_ERR.GCBERR_OK;
        }

        /// <summary>The layer's tool list becomes aperture list, rack or part list n (a tool list is made on first use).</summary>
        public PI_ERR SetToolList(GCB_TOOL_LIST_TYPE t, int n, GCB_TOO_FEW_TOOLS_ACTION a)
        {
            Host.ToolListType = t;
            Host.ToolListNum = n;
            return PI_ERR.GCBERR_OK;
        }

        /// <summary>A box of four traces with the layer's trace aperture (TraceAperNum), whatever its type and width.</summary>
        public PI_ERR CreateBox(EDistance x1, EDistance y1, EDistance x2, EDistance y2, GCB_DIRECTION dir, GCB_BOX_TYPE boxType, EDistance width)
        {
            AddBox(Host, x1.Value, y1.Value, x2.Value, y2.Value, dir);
            return PI_ERR.GCBERR_OK;
        }

        internal static void AddBox(HostLayer l, double x1, double y1, double x2, double y2, GCB_DIRECTION dir)
        {
            // The corners clockwise from (x1, y1); counter-clockwise runs each side backwards.
            double[] xs = { x1, x1, x2, x2 }, ys = { y1, y2, y2, y1 };
            for (int i = 0; i < 4; i++)
            {
                int a = i, b = (i + 1) % 4;
                if (dir != GCB_DIRECTION.GCB_CW) { a = b; b = i; }
                l.Traces.Add(new HostTrace { Id = HostJob.NewFeatureId(), Layer = l, X1 = xs[a], Y1 = ys[a], X2 = xs[b], Y2 = ys[b], Tool = l.TraceAperNum });
            }
        }
    }
}
