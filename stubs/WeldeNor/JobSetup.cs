// Stand-in for the host program: lays out the one in-memory job (HostJob) for the tests and the
// example, as a user would have loaded it into the host.
namespace WeldeNor
{
    public static class JobSetup
    {
        public static HostPhysicalLayer AddPhysicalLayer(string name, GCB_PHYSLAYER_SIDE side = GCB_PHYSLAYER_SIDE.NONE, GCB_PHYSLAYER_TYPE type = GCB_PHYSLAYER_TYPE.UNDEF)
        {
            HostPhysicalLayer p = new HostPhysicalLayer { Name = name, Side = side, Type = type };
            HostJob.Physical.Add(p);
            return p;
        }

        static HostLayer Add(HostLayer l)
        {
            l.Id = HostJob.NewLayerId();
            HostJob.Layers[l.Id] = l;
            return l;
        }

        /// <summary>A data layer at the end of physical layer p.</summary>
        public static HostLayer AddDataLayer(HostPhysicalLayer p, string name)
        {
            HostLayer l = Add(new HostLayer { Name = name, Kind = HostLayerKind.Physical, Physical = p });
            p.DataLayers.Add(l);
            return l;
        }

        public static HostLayer AddUnassignedLayer(string name)
        {
            HostLayer l = Add(new HostLayer { Name = name, Kind = HostLayerKind.Unassigned });
            HostJob.Unassigned.Add(l);
            return l;
        }

        public static HostLayer AddHoleRoutLayer(string name)
        {
            HostLayer l = Add(new HostLayer { Name = name, Kind = HostLayerKind.HoleRout, ToolListType = GCB_TOOL_LIST_TYPE.GCB_TOOL_RACK });
            HostJob.HoleRout.Add(l);
            return l;
        }

        public static HostPad AddPad(HostLayer l, double x, double y, int net = 0, bool marked = false)
        {
            HostPad p = new HostPad { Id = HostJob.NewFeatureId(), Layer = l, X = x, Y = y, Net = net, Marked = marked, Tool = l.PadAperNum };
            l.Pads.Add(p);
            return p;
        }

        /// <summary>A part; its layer becomes a part layer.</summary>
        public static HostPart AddPart(HostLayer l, string refDes, double x, double y, params HostPin[] pins)
        {
            HostPart p = new HostPart { Id = HostJob.NewFeatureId(), Layer = l, RefDes = refDes, X = x, Y = y };
            p.Pins.AddRange(pins);
            l.ToolListType = GCB_TOOL_LIST_TYPE.GCB_TOOL_PARTLIST;
            l.Parts.Add(p);
            return p;
        }

        /// <summary>A net; returns its number.</summary>
        public static int AddNet(string name, bool plane = false, bool active = true)
        {
            HostJob.Nets.Add(new HostNet { Name = name, Plane = plane, Active = active });
            return HostJob.Nets.Count;
        }

        /// <summary>An aperture at the end of aperture list n; returns its index.</summary>
        public static int AddAper(int list, GCB_APER_TYPE type, double dim1, double dim2 = 0)
        {
            HostToolList t = HostJob.ToolList(HostJob.ApertureLists, list);
            t.Apers.Add(new HostAper { Type = type, Dim1 = dim1, Dim2 = dim2 });
            return t.Apers.Count;
        }

        /// <summary>A drill at the end of rack n; returns its index.</summary>
        public static int AddDrill(int rack, double diam)
        {
            HostToolList t = HostJob.ToolList(HostJob.Racks, rack);
            t.Drills.Add(diam);
            return t.Drills.Count;
        }

        public static HostDfmCheck AddDfmCheck(int id, int category, int paramCount = 0)
        {
            HostDfmCheck c = new HostDfmCheck { Id = id, Category = category, ParamCount = paramCount };
            HostJob.Dfm.Checks.Add(c);
            return c;
        }

        /// <summary>A DFM error the host found; magnitude in internal units (see UFromGCBToPhyUnit).</summary>
        public static void AddDfmError(int checkId, int category, int severity, int type = 0, long magnitude = 0, uint featureId1 = 0, uint featureId2 = 0)
        {
            HostJob.Dfm.Errors.Add(new PlugInDFMError { CheckID = checkId, Category = category, Severity = severity, Type = type, Magnitude = magnitude, FeatureID1 = featureId1, FeatureID2 = featureId2 });
        }

        /// <summary>A net compare error the host found; x and y in internal units.</summary>
        public static PlugInNetCompareError AddNetCompareError(GCB_NETCOMPARE_RESULT_TYPE type, int refNet = 0, int signalNet = 0, GCB_NETCOMPARE_SIDE side = GCB_NETCOMPARE_SIDE.TOP, bool matching = false, int x = 0, int y = 0)
        {
            PlugInNetCompareError e = new PlugInNetCompareError { Type = (int)type, RefNet = refNet, SignalNet = signalNet, Side = (int)side, Matching = matching ? 1 : 0, X = x, Y = y };
            HostJob.NetCompareErrors.Add(e);
            return e;
        }

        /// <summary>A net compare error record holding a copy of e.</summary>
        public static ENetCompareErr NetCompareRecord(PlugInNetCompareError e) { return new ENetCompareErr(e); }

        /// <summary>A trace from (x1, y1) to (x2, y2) with the layer's trace aperture.</summary>
        public static HostTrace AddTrace(HostLayer l, double x1, double y1, double x2, double y2, int net = 0, bool marked = false)
        {
            HostTrace t = new HostTrace { Id = HostJob.NewFeatureId(), Layer = l, X1 = x1, Y1 = y1, X2 = x2, Y2 = y2, Net = net, Marked = marked, Tool = l.TraceAperNum };
            l.Traces.Add(t);
            return t;
        }
    }
}
