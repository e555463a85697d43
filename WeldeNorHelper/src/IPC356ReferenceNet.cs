using WeldeNor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace WeldeNorHelper
{
    /// <summary>
    /// This class determines the XY of the components defined in the IPC356 Reference Net layer.
    /// The components are then placed onto the correct layer in the correct lyayer group. This would be 
    /// Part "Top/Bot" layer in the system layer group.
    /// 
    /// The TEST points will also have their test pad sizes into the "PARTNO" value
    /// </summary>
    public class IPC356ReferenceNet
    {
        const string topRefLyrDefaultName = "TOP Reference Net Points";

        const string botRefLyrDefaultName = "BOTTOM Reference Net Points";
        const string IPC356VIA = "VIA";

        /// <summary>
        /// Find the locations of the reference nets if they exist
        /// </summary>
        public IPC356ReferenceNet()
        {
            // get the layers
            foreach (EDatalayer lyr in GCExtensions.GetDataLayersEnumerator(new EUnassignedLayers()))
            {
                // Matching is exact and case-sensitive on the full layer name, so a renamed
                // reference layer leaves the property null and that side is skipped everywhere.
                if(lyr.Name == topRefLyrDefaultName)
                {
                    // If two unassigned layers carry the same name, the last one enumerated wins.
                    TopReferenceNet = GCExtensions.ToLayerGroup(lyr);
                }

                if(lyr.Name == botRefLyrDefaultName)
                {
                    BotReferenceNet = GCExtensions.ToLayerGroup(lyr);
                }
            }
            TopCircuitLayer = LayerGroupTokenBuilder.NewLayerGroupAND(LayerGroupToken.TOP, LayerGroupToken.SIGNAL);
            BotCircuitLayer = LayerGroupTokenBuilder.NewLayerGroupAND(LayerGroupToken.BOT, LayerGroupToken.SIGNAL);
        }

        public ELayerGroup TopReferenceNet { get; set; }
        public bool HasTopReferenceNet { get { return TopReferenceNet != null; } }

        public ELayerGroup BotReferenceNet { get; set; }
        public bool HasBotReferenceNet { get { return BotReferenceNet != null; } }

        public ELayerGroup TopCircuitLayer { get; set; }
        public bool HasTopCircuit { get => TopCircuitLayer != null && TopCircuitLayer.Count > 0; }

        public ELayerGroup BotCircuitLayer { get; set; }
        public bool HasBotCircuit { get => BotCircuitLayer != null && BotCircuitLayer.Count > 0; }

        /// <summary>
        /// A call to determine the Components that are listed inthe IPC356 Reference Net layer in
        /// each net of the reference net. the playiong a pad on a part layer with the x,y location
        /// and the Net name so we cann associate this to any other layers, circuit and/or the MDA data
        /// Also clear any existing layer that exists with the part layer and balnk the test pad value in the parnumber.
        /// </summary>
        public void CreatePartLayers()
        {
            // Each side is handled independently; a job with only a bottom reference layer still
            // gets its bottom part layer.
            if (HasTopReferenceNet)
            {
                CreatePartLayer(GCB_PHYSLAYER_SIDE.GCPS_TOP);
            }
            if(HasBotReferenceNet)
            {
                CreatePartLayer(GCB_PHYSLAYER_SIDE.GCPS_BOTTOM);
            }
        }

        public void RefNetReport(StringBuilder sbReport)
        {
            // write header
            sbReport.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}", "Part.Pin", "RefNet", "X", "Y", "Side", "Circuit Side", "CircuitNetName", "Circuit X", "Circuit Y");
            sbReport.AppendLine();
            
            // write contents
            if (HasTopReferenceNet)
            {
                RefNetLayerReport(GCB_PHYSLAYER_SIDE.GCPS_TOP, sbReport);
            }
            if(HasBotReferenceNet)
            {
                RefNetLayerReport(GCB_PHYSLAYER_SIDE.GCPS_BOTTOM, sbReport);
            }
        }

        /// <summary>
        /// Sides other than top and bottom leave hasRefLayer false, so nothing is created for them.
        /// </summary>
        private void CreatePartLayer(GCB_PHYSLAYER_SIDE side)
        {

            bool hasRefLayer = false;
            ELayerGroup RefNet = null;
            switch (side)
            {
                case GCB_PHYSLAYER_SIDE.GCPS_TOP:
                    hasRefLayer = HasTopReferenceNet;
                    RefNet = TopReferenceNet;
                    break;
                case GCB_PHYSLAYER_SIDE.GCPS_BOTTOM:
                    hasRefLayer = HasBotReferenceNet;
                    RefNet = BotReferenceNet;
                    break;
                default:
                    hasRefLayer = false;
                    break;
            }

            if (hasRefLayer)
            {
                // A new BOM layer is created on every call, named from the enum text, for example
                // "IPC356 Part - GCPS_TOP".
                EDatalayer tempPartLayer = GCExtensions.NewUnassignedBOMLayer(new EUnassignedLayers(), $"IPC356 Part - {side.ToString()}", 0);
                if (tempPartLayer != null)
                {
                    ELayerGroup ipcPartLayer = tempPartLayer.ToLayerGroup();

                    // Only the first layer of the reference group is read, so pads on any further
                    // layers in the group are ignored.
                    var comps = GetComponents(GCExtensions.GetFirstLayer(RefNet));
                    if (comps.Count > 0)
                    {
                        StringBuilder err = new StringBuilder();
                        GCExtensions.ImportCADXY(ipcPartLayer, err, comps.ToList<IComponent>());

                        // Imported parts are matched back to the source components by RefDes so
                        // test pads can carry the "TESTPOINT" part number onto the layer.
                        foreach (var pt in GCExtensions.GetParts(GCExtensions.GetFirstLayer(ipcPartLayer)))
                        {
                            // RefDes values are unique in comps because GetComponents merges pads
                            // by RefDes, so First is the only match.
                            var testPad = (from x in comps where (x.RefDes == pt.RefDes) select x).ToList();
                            if (testPad.Count > 0)
                            {
                                var tp = testPad.First();
                                if (tp.CompType == PartType.TestPad)
                                {
                                    pt.PartNumber = tp.PartNumber;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void RefNetLayerReport(GCB_PHYSLAYER_SIDE side, StringBuilder sbReport)
        {
            bool hasRefLayer = false;
            ELayerGroup RefNet = null;
            ELayerGroup CircuitLayer = null;
            string circuitSide = "";
            bool CheckCircuit = false;

            // A null builder leaves hasRefLayer false, so the method returns without writing
            // anything.
            if (sbReport != null)
            {
                switch (side)
                {
                    case GCB_PHYSLAYER_SIDE.GCPS_TOP:
                        hasRefLayer = HasTopReferenceNet;
                        RefNet = TopReferenceNet;
                        CircuitLayer = TopCircuitLayer;
                        circuitSide = "Top";
                        CheckCircuit = HasTopCircuit;
                        break;
                    case GCB_PHYSLAYER_SIDE.GCPS_BOTTOM:
                        hasRefLayer = HasBotReferenceNet;
                        RefNet = BotReferenceNet;
                        CircuitLayer = BotCircuitLayer;
                        circuitSide = "Bot";
                        CheckCircuit = HasBotCircuit;
                        break;
                    default:
                        hasRefLayer = false;
                        break;
                }
            }

            if (hasRefLayer)
            {
                foreach (Pad pad in GCExtensions.GetPads(GCExtensions.GetFirstLayer(RefNet)))
                {
                    string refdes;
                    string pinName;
                    // The success result is ignored here, so pads without a part/pin attribute are
                    // still reported, unlike in GetComponents.
                    pad.GetX2AttributePartPinName(out refdes, out pinName);
                    var netName = "";
                    var circuitX = "";
                    var circuitY = "";
                    if (CheckCircuit)
                    {
                        // Only circuit pads touching or covered by this pad are candidates; if
                        // none touch, the net and XY columns stay empty.
                        var pads = pad.GetPadCoveredByThisTouching(GCExtensions.GetFirstLayer(CircuitLayer));
                        if (pads.Count > 0)
                        {
                            // Among several touching circuit pads, the one whose centre is closest
                            // to this pad's centre supplies the net.
                            var nearestPad = pad.AsPadInfo().GetNearestPadCentreToCentre(pads);
                            netName = nearestPad.NetName;
                            circuitX = nearestPad.X.ToString();
                            circuitY = nearestPad.Y.ToString();
                        }
                    }

                    sbReport.AppendFormat("{0}.{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}",
                    refdes, pinName, pad.PadRefNetName, pad.x.ToString(), pad.y.ToString(),
                    side.ToString(), circuitSide, netName, circuitX, circuitY);
                    sbReport.AppendLine();
                }
            }
        }
        
        /// <summary>
        /// Go through the reference net layer and determine the 'Component' XY
        /// As well as the description, that is the NetName of the component.
        /// 
        /// The layer used is classified as the part layer and will import nicely
        /// But in order to firute that the layer is a Part layer we need to place it
        /// in the correct place in the CurrentJob.
        /// </summary>
        /// <param name="RefNetLyr"></param>
        private List<IPC356Component> GetComponents(EDatalayer RefNetLyr)
        {
            List<IPC356Component> comps = new List<IPC356Component>();
            BoardSide bs = BoardSide.None;
            // Side comes from the layer name, so "TOP Reference Net Points" gives Top; a name with
            // neither word leaves BoardSide.None.
            string RefNetString = RefNetLyr.Name.Trim().ToUpper();
            if (RefNetString.Contains("TOP"))
            {
                bs = BoardSide.Top;
            }
            else if (RefNetString.Contains("BOT"))
            {
                bs = BoardSide.Bot;
            }
            foreach (Pad pad in GCExtensions.GetPads(RefNetLyr))
            {
                // Pads without a part/pin attribute, with an empty refdes, or marked VIA in any
                // letter case are not components.
                if ((pad.GetX2AttributePartPinName(out string refdes, out string pin)) &&
                    (!string.IsNullOrEmpty(refdes)) && 
                    refdes.ToUpper() != IPC356VIA
                    )
                {
                    // Pads are grouped by exact, case-sensitive RefDes, so "r1" and "R1" become
                    // two components.
                    var cs = comps.Where(x => x.RefDes == refdes).ToList();
                    IPC356Component comp;
                    if (cs.Count > 0)
                    {
                        comp = cs.First();
                    }
                    else
                    {
                        comp = new IPC356Component()
                        {
                            RefDes = refdes,
                            Theta = 0,
                            CompType = PartType.Component,
                            CompSide = bs
                        };
                        comps.Add(comp);
                    }

                    var fcp = from cp in comp.IPCPins where cp.PinName == pin select cp;
                    // A repeated pin name keeps the first pad seen; later pads with that name are
                    // dropped and do not move the centre.
                    if (fcp.ToList().Count == 0)
                    {
                        IPC365ComponentPin compPin = new IPC365ComponentPin()
                        {
                            PinName = pin,
                            x = pad.x,
                            y = pad.y,
                            NetName = pad.PadRefNetName
                        };
                        comp.IPCPins.Add(compPin);
                    }
                }
            }
            foreach (IPC356Component comp in comps)
            {
                var centre = CalculateCentre(comp.IPCPins);
                comp.X = centre.x;
                comp.Y = centre.y;
                // A component with one pin becomes a test pad; zero pins cannot occur because a
                // component is only created when a pin is added.
                if (comp.IPCPins.Count == 0 || comp.IPCPins.Count == 1)
                {
                    // SetAsTestPad leaves existing part information alone, so it only fills the
                    // "TESTPOINT" part number when none was set.
                    comp.SetAsTestPad();
                }
            }
            return comps;
        }

        private EPoint CalculateCentre(List<IPC365ComponentPin> pins)
        {
            ERect eRect = new ERect();
            EPoint ctr = new EPoint();
            // The centre is of the pin bounding box, not the mean: pins at (0,0), (10,0) and
            // (10,4) give (5,2).
            if (pins.Count > 1)
            {
                eRect.Set(pins.Min(p => p.x), pins.Min(p => p.y), pins.Max(p => p.x), pins.Max(p => p.y));
                ctr = eRect.GetCentrePoint();
            }
            else if (pins.Count == 1)
            {
                IPC365ComponentPin p = pins.First();
                // With no pins the default EPoint is returned unchanged.
                ctr = new EPoint(p.X, p.Y);
            }
            return ctr;
        }
    }
}
