/*
 * Extension and helper methods wrap the WeldeNor layer, pad, trace, part, aperture, drill and
 * geometry objects so callers can use them as LINQ sequences and one-line operations. Most walks
 * go through the library's 1-based indexers or list cursors (GoBeforeFirst, then Next), exposed as
 * lazy IEnumerable sequences. Larger helpers are built on those sequences: selection by net,
 * marking, edit-status changes, extents, registration and test-pad filtering. Many calls that
 * return a PI_ERR store it in the shared GCErr property, whose setter passes each code to
 * LogGCError, so GCErrorMessage reads back the latest status. Layer groups are built and merged as
 * comma-joined layer-group text, and rectangle helpers treat an all-zero ERect as empty while
 * accumulating extents. Several helpers move the canvas cursor or change marks and edit status as
 * side effects, so the order of calls matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Principal;
using System.Runtime.CompilerServices;
using WeldeNor;
using System.Windows;
using System.Windows.Media;
using System.IO;
using System.Security;
using System.Reflection;

namespace WeldeNorHelper
{

    /// <summary>
    /// All members are static and most are extension methods; the only mutable state is the last
    /// error code in _gcErr, read and written through GCErr.
    /// </summary>
    public static class GCExtensions
    {
        /// <summary>
        /// Fault names written into a filter's error text through ToString, one per line; the
        /// filters below write NoMask, CoveredByPart, THPartPad and FailMinPad, never None.
        /// </summary>
        enum TestableFault
        {
            None,
            NoMask,
            CoveredByPart,
            THPartPad,
            FailMinPad
        }

        /// <summary>
        /// Minimum RoundSize, in mils, for TestPadSelectSolderMaskOpenFilter; it is converted to
        /// job units before comparing, so it becomes 0.025 when the job unit is inches.
        /// </summary>
        private const double TestPadMinSizeMil = 25d;
        private const double TestPadSizeRecommendedMil = 30d;

        /// <summary>
        /// Last error code stored through GCErr. It starts as GCBERR_OK and is shared by every
        /// caller, so each new assignment overwrites the code left by an earlier call.
        /// </summary>
        private static WeldeNor.PI_ERR _gcErr = PI_ERR.GCBERR_OK;
     

        /// <summary>
        /// Lowest host version accepted by MinVersionCheck; System.Version compares component by
        /// component, so 22.1.0 and 23.0 pass while 22.0.9 fails.
        /// </summary>
        public static readonly Version MinVersion = new Version("22.1.0");

        /// <summary>
        /// Creates one part per component from its X, Y, Theta, reference designator, part number,
        /// package and mapped part type. A failing CreateParts call adds a line to sbErr and the
        /// loop goes on. An exception ends the loop at that component, and parts created before it
        /// stay.
        /// </summary>
        public static void ImportCADXY(this WeldeNor.ELayerGroup lg, StringBuilder sbErr, List<IComponent> compList)
        {
            // A null sbErr is replaced with a local builder so the appends below need no null
            // checks; text written to that local builder does not reach the caller.
            if (sbErr == null)
                sbErr = new StringBuilder();

            try
            {

                // The group's layers are put in edit status before any part is created, and they
                // stay in edit status after the import.
                lg.Edit();
                foreach (IComponent comp in compList)
                {
                    // The result of each part is checked separately, so one failure is recorded
                    // and the import continues. Each message is on its own line.
                    PI_ERR perr = lg.CreateParts(comp.X, comp.Y, comp.Theta, comp.RefDes, comp.PartNumber, comp.PackageName, 0, "",
                        comp.CompType.ToGCBPartType() );

                    if(perr != PI_ERR.GCBERR_OK)
                    {
                        sbErr.AppendFormat("Error Creating Parts {0} : {1}", comp.RefDes, perr.ToString()).AppendLine();
                    }

                }

            }
            catch(Exception e)
            {
                // The exception text comes from GetExceptionDetails, so it includes message,
                // source, stack trace and every inner exception.
                sbErr.AppendLine("Exception importing CADXY:\n " + GetExceptionDetails(e));
            }
        }

        /// <summary>
        /// Yields the group's data layers lazily through the 1-based indexer, from 1 to Count
        /// inclusive. A null group yields nothing instead of throwing. Count is read again on every
        /// step, so changing the group during a walk changes the range.
        /// </summary>
        public static IEnumerable<EDatalayer> GetLayerGroupEnumerator(this ELayerGroup gcLayerGroup)
        {
            if (gcLayerGroup != null)
            {
                for (int i = 1; i <= gcLayerGroup.Count; i++)
                {
                    yield return (EDatalayer)gcLayerGroup[i];
                }
            }
        }
        /// <summary>
        /// Collects the distinct physical layers behind the group's data layers, in the order they
        /// are first seen.
        /// </summary>
        public static List<EPhysicalLayer> GetPhyLayers(this ELayerGroup gcLayerGroup)
        {
            EPhysicalLayers gcPhyLayers = new EPhysicalLayers();
            List<EPhysicalLayer> PhyLayers = new List<EPhysicalLayer>();

            foreach (EDatalayer l in gcLayerGroup.GetLayerGroupEnumerator())
            {
                int phyNum = 0;
                GCB_LAYER_TYPE type = GCB_LAYER_TYPE.GCB_LAYERTYPE_PHYS;
                // GetPhysicalLayerNum returns the physical number and writes the layer's real type
                // back through ref, so the PHYS value set above is only a seed.
                phyNum = l.GetPhysicalLayerNum(ref type);
                // nDup counts collected layers whose Value equals this number, so two data layers
                // on one physical layer add that physical layer once.
                int nDup = PhyLayers.Where(pl => pl.Value == phyNum).Count();
                // Layers whose written-back type is not physical are skipped, even though
                // GetPhysicalLayerNum returned a number for them.
                if (type == GCB_LAYER_TYPE.GCB_LAYERTYPE_PHYS && nDup == 0)
                    PhyLayers.Add(gcPhyLayers[phyNum] as EPhysicalLayer);
            }

            return PhyLayers;
        }
        /// <summary>
        /// Returns, in group order, the data layers whose written-back type is hole/rout.
        /// </summary>
        public static List<EDatalayer> GetHoleRouteLayers(this ELayerGroup gcLayerGroup)
        {
            List<EDatalayer> HRLayers = new List<EDatalayer>();
            foreach (EDatalayer dl in gcLayerGroup.GetLayerGroupEnumerator())
            {
                GCB_LAYER_TYPE layerType = GCB_LAYER_TYPE.GCB_LAYERTYPE_HOLES_ROUT;
                // The returned number is ignored; only the type written back through ref decides.
                dl.GetPhysicalLayerNum(ref layerType);
                if (layerType == GCB_LAYER_TYPE.GCB_LAYERTYPE_HOLES_ROUT)
                    HRLayers.Add(dl);
            }
            return HRLayers;
        }

        /// <summary>
        /// Returns the data layers whose written-back type is unassigned; the hole/rout seed below
        /// is replaced by the call.
        /// </summary>
        public static List<EDatalayer> GetUnassignedLayers(this ELayerGroup gcLayerGroup)
        {
            List<EDatalayer> UnLayers = new List<EDatalayer>();
            foreach (EDatalayer dl in gcLayerGroup.GetLayerGroupEnumerator())
            {
                GCB_LAYER_TYPE layerType = GCB_LAYER_TYPE.GCB_LAYERTYPE_HOLES_ROUT;
                dl.GetPhysicalLayerNum(ref layerType);
                if (layerType == GCB_LAYER_TYPE.GCB_LAYERTYPE_UNASSIGNED)
                    UnLayers.Add(dl);
            }
            return UnLayers;
        }

        /// <summary>
        /// Each call builds a new ELayerGroup from the EDITABLE token text; GetVisibleLayers below
        /// does the same with VISIBLE.
        /// </summary>
        public static WeldeNor.ELayerGroup GetEditedLayers()
        {
            return new ELayerGroup("EDITABLE");
        }

        public static WeldeNor.ELayerGroup GetVisibleLayers()
        {
            return new ELayerGroup("VISIBLE");
        }
        
        /// <summary>
        /// PARTS and EDITABLE are combined by ToStringAND into one group text; GetVisiblePartLayer
        /// does the same with VISIBLE in place of EDITABLE.
        /// </summary>
        public static WeldeNor.ELayerGroup GetEditablePartLayer()
        {
            LayerGroupTokenBuilder lgtb = new LayerGroupTokenBuilder(new LayerGroupToken[]
            {
                LayerGroupToken.PARTS,
                LayerGroupToken.EDITABLE
            });
            return new ELayerGroup(lgtb.ToStringAND());
        }

        public static WeldeNor.ELayerGroup GetVisiblePartLayer()
        {
            LayerGroupTokenBuilder lgtb = new LayerGroupTokenBuilder(new LayerGroupToken[]
            {
                LayerGroupToken.PARTS,
                LayerGroupToken.VISIBLE
            });
            return new ELayerGroup(lgtb.ToStringAND());
        }

        /// <summary>
        /// Goes through GetDataLayer, so an empty group throws instead of returning null.
        /// </summary>
        public static EDatalayer GetFirstLayer(this ELayerGroup lg)
        {
            return lg.GetDataLayer(1);
        }

        /// <summary>
        /// Returns the data layer at a 1-based index. Any index below 1 throws with the zero
        /// message. An index above Count throws with both numbers: index 3 on a two-layer group
        /// reports 3 and 2.
        /// </summary>
        public static EDatalayer GetDataLayer(this ELayerGroup lg , int index)
        {
            if (index > 0)
            {
                if (index <= lg.Count)
                {
                    return lg[index] as EDatalayer;
                }
                else
                    throw new Exception("Index of " + index.ToString() + "  is greater than the lg count of " + lg.Count.ToString());
            }
            else
                throw new Exception("Index cannot be zero!");
        }

        /// <summary>
        /// Part layers are those whose tool list type is part list (see IsPartLayer); group order
        /// is kept.
        /// </summary>
        public static List<EDatalayer> GetBOMLayers(this ELayerGroup lg)
        {
            List<EDatalayer> BOMLayers = new List<EDatalayer>();
            foreach(EDatalayer dl in lg.GetLayerGroupEnumerator())
            {
                if (dl.IsPartLayer())
                    BOMLayers.Add(dl);
            }

            return BOMLayers;
        }

        /// <summary>
        /// Filters the layer walk by exact edit status and copies the matches into a list, so which
        /// layers are in it is fixed at the time of the call.
        /// </summary>
        public static List<EDatalayer> GetLayerByEditStatus(this ELayerGroup lg, GCB_LAYER_EDIT_STATUS status)
        {
            return lg.GetLayerGroupEnumerator().Where(l => l.EditStatus == status).ToList();
        }

        /// <summary>
        /// Visible here means edit or view. Edit layers come first, then view layers, so group
        /// order is not kept across the two states.
        /// </summary>
        public static List<EDatalayer> GetVisibleLayers(this ELayerGroup lg)
        {
            List<EDatalayer> VisLayers = new List<EDatalayer>();

            VisLayers.AddRange(lg.GetLayerByEditStatus(GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_EDIT));
            VisLayers.AddRange(lg.GetLayerByEditStatus(GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_VIEW));
            return VisLayers;
        }

        public static List<EDatalayer> GetHiddenLayersOnly(this ELayerGroup lg)
        {
            return lg.GetLayerByEditStatus(GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_HIDE);
        }

        public static List<EDatalayer> GetEditLayersOnly(this ELayerGroup lg)
        {
            return lg.GetLayerByEditStatus(GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_EDIT);
        }

        public static List<EDatalayer> GetViewLayers(this ELayerGroup lg)
        {
            return lg.GetLayerByEditStatus(GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_VIEW);
        }

        /// <summary>
        /// Selects by each layer's IsDrillRout property, not by tool list type as IsHoleRoutLayer
        /// does.
        /// </summary>
        public static List<EDatalayer> GetDrillLayers(this ELayerGroup lg)
        {
            return lg.GetLayerGroupEnumerator().Where(x => x.IsDrillRout).ToList();
        }

        /// <summary>
        /// Builds a new group of only the layers that report marked data. Each AddDataLayer call
        /// rebuilds the group text, and when no layer qualifies the new group stays empty.
        /// </summary>
        public static ELayerGroup GetLayersWithSelectedDataOnly(this ELayerGroup lg)
        {
            ELayerGroup outLG = new ELayerGroup();
            foreach (EDatalayer dl in lg.GetLayerGroupEnumerator())
            {
                if (dl.HasMarkedData)
                    outLG.AddDataLayer(dl);
            }

            return outLG;
        }

        public static void Hide(this ELayerGroup lg)
        {
            lg.SetEditStatus(GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_HIDE);
        }

        public static void Edit(this ELayerGroup lg)
        {
            lg.SetEditStatus(GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_EDIT);
        }

        /// <summary>
        /// Makes this group the only editable set. Every editable layer in the whole job that the
        /// group does not include drops to view status, then all of the group's layers are set to
        /// edit.
        /// </summary>
        public static void EditOnlyTheseLayers(this ELayerGroup lg)
        {
            foreach(EDatalayer dl in LayerGroupTokenBuilder.AllLayersGroup().GetLayerGroupEnumerator())
            {
                if(dl.IsEditable() && !lg.IncludesLayer(dl.LayerGroupText))
                {
                    dl.View();
                }
            }

            // Runs after the loop, so layers of the group that were hidden or in view also end up
            // in edit status.
            lg.Edit();
        }

        public static void View(this ELayerGroup lg)
        {
            lg.SetEditStatus(GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_VIEW);
        }

        /// <summary>
        /// Marks pads on every layer whose net number is in NetNum and sums the per-layer counts
        /// from SelectSamePadNet. Pads already marked are counted again, and no mark is removed. A
        /// null or empty group returns 0.
        /// </summary>
        public static int SelectPadByNet(this ELayerGroup lg, List<int> NetNum)
        {
            int tPad = 0;

            if (lg != null && lg.Count > 0)
            {
                foreach (EDatalayer l in lg.GetLayerGroupEnumerator())
                {
                    tPad = tPad + l.SelectSamePadNet(NetNum);
                }
            }

            return tPad;
        }

        /// <summary>
        /// Reduces the reference pads to their distinct net numbers and selects every pad on those
        /// nets across the group. A null or empty reference list returns 0 and leaves marks as they
        /// are.
        /// </summary>
        public static int SelectSameNetPads(this ELayerGroup lg, List<Pad> ReferencePadList)
        {
            int tPad = 0;
            List<int> NetNum = new List<int>();

            if (ReferencePadList != null)
            {

                NetNum = ReferencePadList.Select(x => x.PadNetNum).Distinct().ToList();

                if (NetNum.Count > 0)
                {
                    tPad = SelectPadByNet(lg, NetNum);
                }
            }

            return tPad;
        }

        /// <summary>
        /// Zooms to marked data. From host major version 19 the built-in zoom calls are used.
        /// Before that, the marked pads' extents are collected and padded by the boundary on every
        /// side.
        /// </summary>
        public static void ZoomSelectedPads(this ELayerGroup lg , EDistance Boundary = null)
        {
            // GetWeldeNorVersion parses the host's version text, so text that System.Version
            // cannot parse throws here.
            if(GetWeldeNorVersion().Major >= 19)
            {
                // Zoom to extents, then to selection; the extra ZoomOut runs only when the host
                // reports marked parts or pads.
                WeldeNor.Gf.ZoomExtents();
                WeldeNor.Gf.ZoomSelected();
                if(WeldeNor.Gf.GCBNumMarkedPartsAndPads > 0)
                WeldeNor.Gf.ZoomOut();
            }
            else
            {
                var ERBounds = new ERect();
                ERBounds.SetEmpty();
                EDistance boundary;
                // Without a Boundary the margin is an EDistance of 5 * 4 = 20, added on every
                // side.
                boundary = (Boundary ?? new EDistance(5 * 4));

                foreach (var datalayer in lg.GetLayerGroupEnumerator())
                {
                    foreach (var pad in datalayer.GetPads(true))
                    {
                        // UpdateValues seeds the box from the first pad's extents when all four
                        // bounds are zero, then widens it for each later marked pad.
                        ERBounds.UpdateValues(pad.GetPadExtents());
                    }
                }

                // The edit window is the pad box grown by the margin: a box of (100,100)-(200,150)
                // with margin 20 becomes (80,80)-(220,170).
                WeldeNor.Gf.SetEditWindow((ERBounds.xMin - boundary.ToDouble()).ToEDistance(),
                    (ERBounds.yMin - boundary.ToDouble()).ToEDistance(),
                    (ERBounds.xMax + boundary.ToDouble()).ToEDistance(),
                    (ERBounds.yMax + boundary.ToDouble()).ToEDistance());
                WeldeNor.Gf.ZoomIn();
            }
        }

        /// <summary>
        /// Deletes each trace on the group's layers and returns the number of DeleteThisTrace calls
        /// made; each call is counted whatever its outcome.
        /// </summary>
        public static int DelAllTraces(this ELayerGroup lg)
        {
            int delItems = 0;

            foreach(var datalayer in lg.GetLayerGroupEnumerator())
            {
                foreach ( Trace t in datalayer.GetTraces())
                {
                    t.DeleteThisTrace();
                    delItems++;
                }
            }

            return delItems;
        }

        /// <summary>
        /// Deletes each pad on the group's layers and returns the number of DeleteThisPad calls,
        /// counted the same way as in DelAllTraces.
        /// </summary>
        public static int DelAllPads(this ELayerGroup lg)
        {
            int delItems = 0;

            foreach(var datalayer in lg.GetLayerGroupEnumerator())
            {
                foreach(var pad in datalayer.GetPads())
                {
                    pad.DeleteThisPad();
                    delItems++;
                }
            }

            return delItems;
        }

        /// <summary>
        /// Rebuilds the group text as a comma-joined list of the current trimmed layer texts, plus
        /// DataLayer's trimmed text when no entry equals it. The joined text goes through a new
        /// ELayerGroup, and that group's Text is what lg receives.
        /// </summary>
        public static void AddDataLayer(this ELayerGroup lg , EDatalayer DataLayer)
        {
            List<String> LayerGroups = new List<string>();

            foreach (var dl in lg.GetLayerGroupEnumerator())
            {
                LayerGroups.Add(dl.LayerGroupText.Trim());
            }

            // For example, entries A and B with a new layer C give A,B,C, while adding B again
            // leaves A,B.
            if (LayerGroups.Where(t => t == DataLayer.LayerGroupText).Count() == 0)
                LayerGroups.Add(DataLayer.LayerGroupText.Trim());

            string[] sarr = LayerGroups.ToArray();

            ELayerGroup OutputLayerGroup = new ELayerGroup(string.Join(",", sarr));
            lg.Text = OutputLayerGroup.Text;
        }

        public static void AddPhyLayer(this ELayerGroup lg , EPhysicalLayer PhyLayer)
        {
            // Physical layers are appended comma-separated to the existing group text.
            lg.Text = (lg.Text + "," + PhyLayer.LayerGroup).TrimStart(',');
        }

        /// <summary>
        /// Marked pads only, as PadInfo copies built from each pad.
        /// </summary>
        public static List<PadInfo> GetSelectedPads(this ELayerGroup lg)
        {
            return lg.GetPads(true);
        }

        public static List<TraceInfo> GetSelectedTrace(this ELayerGroup lg)
        {
            return lg.GetTraces(true);
        }


        /// <summary>
        /// Copies each pad into a PadInfo. With SelectedOnly false the flagless GetPads overload
        /// takes every pad; passing false to the flagged overload would keep only unmarked pads.
        /// </summary>
        public static List<PadInfo> GetPads(this ELayerGroup lg , Boolean SelectedOnly= false)
        {
            var pList = new List<PadInfo>();
            foreach(var l in lg.GetLayerGroupEnumerator())
            {
                IEnumerable<Pad> iPad;
                if(SelectedOnly)
                {
                    iPad = l.GetPads(SelectedOnly);
                }
                else
                {
                    iPad = l.GetPads();
                }
                
                foreach (var p in iPad)
                {
                    pList.Add(new PadInfo(p));
                }
            }
            return pList;
        }

        /// <summary>
        /// Same rule as GetPads: with SelectedOnly false every trace is taken, not just unmarked
        /// ones.
        /// </summary>
        public static List<TraceInfo> GetTraces(this ELayerGroup lg , bool SelectedOnly = false)
        {
            List<TraceInfo> tList = new List<TraceInfo>();

            foreach(var l in lg.GetLayerGroupEnumerator())
            {
                foreach(var t in SelectedOnly ? l.GetTraces(true) : l.GetTraces())
                {
                    tList.Add(new TraceInfo(t));
                }
            }

            return tList;
        }

        /// <summary>
        /// Returns pads found by each layer's bounded pad list for rt. With SelectedOnly true the
        /// list is asked for marked pads, and IsMarked is checked again before a pad is kept. A
        /// null group or rectangle gives an empty list.
        /// </summary>
        public static List<PadInfo> GetPadsBoundedBy(this ELayerGroup lg, ERect rt, bool SelectedOnly = false)
        {
            List<PadInfo> pList = new List<PadInfo>();

            if(lg!= null && rt != null)
            foreach(var l in lg.GetLayerGroupEnumerator())
            {
                    foreach(var p in l.CreateBoundedPadList(rt , SelectedOnly).GetPadEnumerator())
                    {
                        if(SelectedOnly)
                        {
                            if(p.IsMarked)
                            {
                                pList.Add(new PadInfo(p));
                            }
                        }
                        else
                        {
                            pList.Add(new PadInfo(p));
                        }
                    }
            }

            return pList;
        }

        /// <summary>
        /// Inverts pad marks per layer; layers without marked data stay as they are (see the
        /// data-layer ReverseMarkedPad).
        /// </summary>
        public static void ReverseMarkedPad( this ELayerGroup lg)
        {
            foreach(var l in lg.GetLayerGroupEnumerator())
            {
                l.ReverseMarkedPad();
            }
        }

        /// <summary>
        /// Inverts trace marks per layer under the same rule as ReverseMarkedPad.
        /// </summary>
        public static void ReverseMarkedTracea(this ELayerGroup lg)
        {
            foreach (var l in lg.GetLayerGroupEnumerator())
            {
                l.ReverseMarkedTraces();
            }
        }

        /// <summary>
        /// Sums per-layer matches over pads and traces for the trimmed net name; the plain and
        /// regex rules are those of the data-layer SelectByNetName. A null NetName throws at Trim.
        /// </summary>
        public static int SelectNetName(this ELayerGroup lg, string NetName , Boolean CaseSensitive = false , Boolean UseRegEx = false)
        {
            int numSelected = 0;

            foreach(var l in lg.GetLayerGroupEnumerator())
            {
                numSelected = numSelected + l.SelectByNetName (NetName.Trim() , CaseSensitive , UseRegEx);
            }
            return numSelected;
        }

        /// <summary>
        /// Clears pad, trace and part marks on each layer through the data-layer UnmarkAll.
        /// </summary>
        public static void UnmarkAll(this ELayerGroup lg)
        {
            foreach(var l in lg.GetLayerGroupEnumerator())
            {
                l.UnmarkAll();
            }
        }

        public static void UnmarkPads(this ELayerGroup lg)
        {
            foreach (var l in lg.GetLayerGroupEnumerator())
            {
                l.UnmarkAllPads();
            }
        }

        public static void UnmarkTraces(this ELayerGroup lg)
        {
            foreach (var l in lg.GetLayerGroupEnumerator())
            {
                l.UnmarkAllTraces();
            }
        }

        /// <summary>
        /// Marks traces and pads on each layer; on part layers parts are marked instead of pads.
        /// </summary>
        public static void MarkAll(this ELayerGroup lg)
        {
            foreach (var l in lg.GetLayerGroupEnumerator())
            {
                l.MarkAll();
            }
        }

        /// <summary>
        /// Returns true once a layer reports marked data; the next step sees the flag and stops the
        /// walk. An empty group returns false.
        /// </summary>
        public static Boolean HasMarkedData(this ELayerGroup lg)
        {
            var HasMarked = false;

            foreach (var l in lg.GetLayerGroupEnumerator())
            {
                if (HasMarked)
                    break;

                if (l.HasMarkedData)
                    HasMarked = true;
            }

            return HasMarked;
        }

        /// <summary>
        /// Marks, or with bSelect false unmarks, every pad in the group whose NetName equals pi's
        /// exactly, and returns those pads.
        /// </summary>
        public static List<PadInfo> MarkPadSameNet(this ELayerGroup lg , PadInfo pi , Boolean bSelect = true)
        {
            var ListPads = lg.GetPads().Where(p => p.NetName == pi.NetName).ToList<PadInfo>();

            ListPads.ForEach(s => s.MarkPad(bSelect));

            return ListPads;
        }

        /// <summary>
        /// Trace version of MarkPadSameNet, comparing TraceNetName exactly.
        /// </summary>
        public static List<TraceInfo> MarkTraceSameNet(this ELayerGroup lg, TraceInfo ti, Boolean bSelect = true)
        {
            var ListTraces = lg.GetTraces().Where(t => t.TraceNetName == ti.TraceNetName).ToList<TraceInfo>();

            ListTraces.ForEach(s => s.MarkTrace(bSelect));

            return ListTraces;
        }

        /// <summary>
        /// True when any layer has a part-list tool list; every layer is read even after a match.
        /// </summary>
        public static Boolean HasBOMLayer(this ELayerGroup lg)
        {
            bool bHasBOM = false;
            foreach(var l in lg.GetLayerGroupEnumerator())
            {
                if (l.IsPartLayer())
                    bHasBOM = true;
            }
            return bHasBOM;
        }

        public static Boolean HasDrillRoutLayer(this ELayerGroup lg)
        {
            bool bHasRoutDrill = false;
            foreach (var l in lg.GetLayerGroupEnumerator())
            {
                if (l.IsDrillRout)
                {
                    bHasRoutDrill = true;
                    break;
                }
            }

            return bHasRoutDrill;
        }

        public static Boolean HasAperLayer(this ELayerGroup lg)
        {
            bool bHasAperLayers = false;

            foreach (var l in lg.GetLayerGroupEnumerator())
            {
                if(l.IsAperLayer())
                {
                    bHasAperLayers = true;
                    break;
                }
            }

            return bHasAperLayers;
        }

        /// <summary>
        /// True unless some layer is not in edit status; an empty group also returns true.
        /// </summary>
        public static Boolean HasOnlyEditableLayers(this ELayerGroup lg)
        {
            bool bEditOnly = true;
            foreach(var l in lg.GetLayerGroupEnumerator())
            {
                if(l.IsEditable() == false)
                {
                    bEditOnly = false;
                    break;
                }
            }

            return bEditOnly;
        }

        /// <summary>
        /// True when every layer is a part layer; an empty group also returns true.
        /// </summary>
        public static bool ContainsAllBOMLayers(this ELayerGroup lg)
        {
            bool bAllBOM = true;
            foreach (var l in lg.GetLayerGroupEnumerator())
            {
                if(!l.IsPartLayer())
                {
                    bAllBOM = false;
                    break;
                }
            }
            return bAllBOM;
        }

        /// <summary>
        /// Builds a new group of only part layers. The text is trimmed only when one or more layers
        /// were added; with none, the empty group is returned as constructed.
        /// </summary>
        public static ELayerGroup GetBOMLayersOnly(this ELayerGroup lg)
        {
            ELayerGroup outLG = new ELayerGroup();
            foreach(var l in lg.GetLayerGroupEnumerator())
            {
                if (l.IsPartLayer())
                    outLG.AddDataLayer(l);
            }

            if (outLG.Count > 0)
                outLG.Text = outLG.Text.Trim();

            return outLG;
        }

        /// <summary>
        /// Unions the extents of marked pads and marked traces over layers that report marked data.
        /// With nothing marked, the result keeps whatever SetEmpty left in it.
        /// </summary>
        public static ERect SelectedExtents(this ELayerGroup lg)
        {
            ERect ExtOut = new ERect();
            ExtOut.SetEmpty();

            foreach(var l in lg.GetLayerGroupEnumerator())
            {
                if(l.HasMarkedData)
                {
                    foreach (var p in l.GetPads(true))
                    {
                        ExtOut.UpdateValues(p.GetPadExtents());
                    }

                    foreach(var t in l.GetTraces(true))
                    {
                        ExtOut.UpdateValues(t.GetTraceExtents());
                    }
                }
            }

            return ExtOut;
        }

        /// <summary>
        /// Sums AttributeCount per layer; only aperture layers of physical or unassigned type add
        /// anything (see the data-layer overload). An empty group returns 0 without walking.
        /// </summary>
        public static int AttributeCount(this ELayerGroup lg)
        {
            int iCount = 0;
            if(lg.Count > 0)
            {
                foreach(var l in lg.GetLayerGroupEnumerator())
                {
                    iCount += l.AttributeCount();
                }
            }

            return iCount;
        }

        public static bool IsEmpty(this ELayerGroup lg)
        {
            return lg.Count == 0;
        }

        public static bool IsNotEmpty(this ELayerGroup lg)
        {
            return !lg.IsEmpty();
        }

        /// <summary>
        /// Draws a filled, clockwise box from rt's corners with a zero distance as the last
        /// argument, stores the result code in GCErr and returns it.
        /// </summary>
        public static PI_ERR CreateBox(this EDatalayer lg , ERect rt)
        {
            GCErr = lg.CreateBox(rt.xMin.ToEDistance(), rt.yMin.ToEDistance(), rt.xMax.ToEDistance(), rt.yMax.ToEDistance() ,
                GCB_DIRECTION.GCB_DIR_CLOCKWISE, GCB_BOX_TYPE.GCB_BT_FILL, 0.0.ToEDistance());

            return GCErr;

        }

        /// <summary>
        /// Replaces every string of sToSearch with sToReplaceWith in data-layer and physical-layer
        /// names, trimming after each replacement. Replacements run in array order, so an earlier
        /// one can create or remove a match for a later one.
        /// </summary>
        public static void ReplaceLGLayerName(this ELayerGroup lyrs, string[] sToSearch , string sToReplaceWith , bool bRemoveEmptyLayer = false)
        {
            foreach (EDatalayer l in lyrs.GetLayerGroupEnumerator())
            {
                foreach (var sx in sToSearch)
                {
                    l.Name = l.Name.Replace(sx, sToReplaceWith).Trim();
                }

            }

            // Physical layers come from GetPhyLayers, so each one is renamed once even when
            // several of the group's data layers share it.
            foreach(var phy in lyrs.GetPhyLayers() )
            {
                foreach(var sx in sToSearch )
                {
                    phy.Name = phy.Name.Replace(sx, sToReplaceWith).Trim();
                }
            }

            // Layers without data are ordered by GetDataLayerIndex from highest to lowest; they
            // are deleted only when bRemoveEmptyLayer is true.
            var lstDataLayers = lyrs.GetLayerGroupEnumerator().Where(x => x.HasData == false).OrderByDescending(p => p.GetDataLayerIndex()).ToList();

            if(lstDataLayers.Count > 0)
            {
                foreach(var dl in lstDataLayers)
                {
                    if(bRemoveEmptyLayer && dl.HasData == false)
                    {
                        dl.Delete();
                    }
                }
            }

        }

        /// <summary>
        /// Strips the two copy and paste prefixes from every data-layer and physical-layer name by
        /// replacing them with an empty string. Empty layers are kept because bRemoveEmptyLayer
        /// stays false.
        /// </summary>
        public static void CleanDataLayerNames(this ELayerGroup lyrs)
        {

            string[] saStrings = { "Copy of ", "Pasted from " };

            string repWith = "";
                lyrs.ReplaceLGLayerName(saStrings, repWith );
            



        }

        /// <summary>
        /// Builds a new group from the layers. With HasMarkedDataOnly only layers with marked data
        /// go in, and AddDataLayer skips a layer whose text is already present.
        /// </summary>
        public static ELayerGroup ToElayerGroup(this IEnumerable<EDatalayer> dlyrs , bool HasMarkedDataOnly = false)
        {
            ELayerGroup out_lg = new ELayerGroup();

            foreach(var dl in dlyrs)
            {
                if (HasMarkedDataOnly)
                {
                    if (dl.HasMarkedData)
                        out_lg.AddDataLayer(dl);
                }
                else
                    out_lg.AddDataLayer(dl);
            }

            return out_lg;
        }

        /// <summary>
        /// Counts traces over the group, all of them or only marked ones. Each layer's count walks
        /// a new trace list from CreateTraceList.
        /// </summary>
        public static int TotalTraces(this ELayerGroup lg, bool MarkedOnly = false)
        {
            int TotalTraces = 0;

            foreach(var dl in lg.GetLayerGroupEnumerator())
            {
                TotalTraces = TotalTraces + (MarkedOnly ? dl.GetTraces(true) : dl.GetTraces()).Count<Trace>();
            }

            return TotalTraces;

        }

        public static int TotalPads(this ELayerGroup lg, bool MarkedOnly = false)
        {
            int TotalPads = 0;

            foreach (var dl in lg.GetLayerGroupEnumerator())
            {
                TotalPads = TotalPads + (MarkedOnly ? dl.GetPads(true) : dl.GetPads()).Count<Pad>();
            }

            return TotalPads;

        }

        /// <summary>
        /// Last error code for the whole class. Every assignment passes the value to LogGCError,
        /// GCBERR_OK included, and LogGCError does nothing for that value.
        /// </summary>
        public static PI_ERR GCErr
        {
            get
            {
                return _gcErr;
            }
            set
            {
                _gcErr = value;
                LogGCError(_gcErr);
            }
        }

        /// <summary>
        /// Reads product name and version text from the host and parses the version with
        /// System.Version. Text that is not a dotted number, such as an empty string, throws.
        /// </summary>
        public static Version GetWeldeNorVersion()
        {

            string p = "";
            string v = "";

            WeldeNor.Gf.GetGCProductInfo(ref p, ref v);

            return new Version(v);
        }

        public static Boolean MinVersionCheck()
        {
            if (GetWeldeNorVersion() >= MinVersion)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Maps the host's product name to GCApplicationProduct by exact match after upper-casing.
        /// Any other name, an empty one included, gives Unknown.
        /// </summary>
        public static GCApplicationProduct GetGCApplicationProduct()
        {
            string GCProductName = "";
            string GCProductVersion = "";

            WeldeNor.Gf.GetGCProductInfo(ref GCProductName, ref GCProductVersion);

            switch (GCProductName.ToUpper())
            {
                case "GC-POWERSTATION":
                    return GCApplicationProduct.PowerStation;

                case "GC-CAMEDIT":
                    return GCApplicationProduct.CAMEdit;

                case "GC_PREVUEPLUS":
                    return GCApplicationProduct.PrevuePlus;

                case "GC-POWERPLACE":
                    return GCApplicationProduct.PowerPlace;

                default:
                    return GCApplicationProduct.Unknown;
            }
        }

        /// <summary>
        /// Plain enum casts: the result is right only while Units and GCB_UNITS give each unit the
        /// same numeric value. The two methods below cast the other way.
        /// </summary>
        public static GCB_UNITS ConvertUnitsToGCB_Units(Units u)
        {
            return (GCB_UNITS)u;
        }

        public static Units ConvertGCB_UnitsToUnits(GCB_UNITS u)
        {
            return (Units)u;
        }
        public static Units ToUnits(this GCB_UNITS u)
        {
            return (Units)u;
        }
        /// <summary>
        /// Each read returns a newly constructed EPhysicalLayers; the two properties below do the
        /// same for hole/rout and unassigned layers.
        /// </summary>
        public static EPhysicalLayers PhysicalLayers
        {
            get
            {
                return new EPhysicalLayers();
            }
        }

        public static EHoleRoutLayers HoleRoutLayers
        {
            get
            {
                return new EHoleRoutLayers();
            }
        }

        public static EUnassignedLayers UnassignedLayers
        {
            get
            {
                return new EUnassignedLayers();
            }
        }

        /// <summary>
        /// True when the current Windows identity is in the built-in Administrators role; the
        /// identity is disposed after the check.
        /// </summary>
        public static Boolean IsInElevatedPrivileges()
        {
            Boolean elevated = false;

            using (var identity = WindowsIdentity.GetCurrent())
            {
                elevated = new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }

            return elevated;
        }

        /// <summary>
        /// Returns the physical layers from index 1 to NLayers, each cast to EPhysicalLayer.
        /// </summary>
        public static List<EPhysicalLayer> GetAllPhysicalLayers(this EPhysicalLayers Phylyrs)
        {
            List<EPhysicalLayer> RetPhys = new List<EPhysicalLayer>();

            for (int i = 1; i <= Phylyrs.NLayers; i++)
            {
                RetPhys.Add(Phylyrs[i] as EPhysicalLayer);
            }

            return RetPhys;
        }

        public static IEnumerable<EPhysicalLayer> GetPhysicalLayerEnumerator(this EPhysicalLayers PhyLyrs)
        {
            for(int i =1 ; i <= PhyLyrs.NLayers ; i++)
            {
                yield return PhyLyrs[i] as EPhysicalLayer;
            }
        }

        /// <summary>
        /// Hides every data layer under every physical layer and returns the total number of data
        /// layers set. EditAll and ViewAll below work the same way.
        /// </summary>
        public static int HideAll(this EPhysicalLayers PhyLyrs)
        {
            int numLayers = 0;
            foreach(EPhysicalLayer phly in PhyLyrs.GetPhysicalLayerEnumerator())
            {
                numLayers += phly.HideAllDataLayers();
            }

            return numLayers;
        }

        public static int EditAll(this EPhysicalLayers PhyLyrs)
        {
            int numLayers = 0;
            foreach (EPhysicalLayer phly in PhyLyrs.GetPhysicalLayerEnumerator())
            {
                numLayers += phly.EditAllDataLayers();
            }

            return numLayers;
        }

        public static int ViewAll(this EPhysicalLayers PhyLyrs)
        {
            int numLayers = 0;
            foreach (EPhysicalLayer phly in PhyLyrs.GetPhysicalLayerEnumerator())
            {
                numLayers += phly.ViewAllDataLayers();
            }

            return numLayers;
        }

        /// <summary>
        /// Sets one status on all data layers under all physical layers. The count is of data
        /// layers visited, not of layers whose status actually changed.
        /// </summary>
        public static int SetAllEditStatus(this EPhysicalLayers PhyLyrs, GCB_LAYER_EDIT_STATUS editStatus)
        {
            int numLayers = 0;
            foreach (EPhysicalLayer phly in PhyLyrs.GetPhysicalLayerEnumerator())
            {
                numLayers += phly.SetAllDataLayerEditStatus(editStatus);
            }
            return numLayers;
        }

        /// <summary>
        /// Every data layer in edit status under each physical layer is switched to view.
        /// </summary>
        public static void SetAllEditDataLayersToView(this EPhysicalLayers PhyLyrs)
        {
            foreach (EPhysicalLayer phly in PhyLyrs.GetPhysicalLayerEnumerator())
            {
                phly.SetEditDataLayersToView();
            }
        }

        /// <summary>
        /// Only data layers reached through physical layers are examined, each checked for edit
        /// status.
        /// </summary>
        public static List<EDatalayer> GetEditedDataLayers(this EPhysicalLayers PhyLyrs)
        {
            List<EDatalayer> EditedDL = new List<EDatalayer>();

            foreach(EPhysicalLayer phyl in PhyLyrs.GetPhysicalLayerEnumerator().ToList())
            {
                foreach(EDatalayer dl in phyl.GetDataLayerEnumerator())
                {
                    if(dl.EditStatus == GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_EDIT)
                        EditedDL.Add(dl);
                }
            }

            return EditedDL;
        }

        /// <summary>
        /// Adds a physical layer after insertAtpos and judges success by whether Count grew. The
        /// out layer is built for position insertAtpos + 1, which is 4 when appending to three
        /// layers. On failure it is a default EPhysicalLayer and false is returned.
        /// </summary>
        public static Boolean NewPhysicalLayer(out EPhysicalLayer phyLayer, int nInsertAfter = 0)
        {
            EPhysicalLayers phyLayers = new EPhysicalLayers();
            bool bRetVal = false;
            int numPhyLayers = phyLayers.Count;
            int insertAtpos = nInsertAfter;
            // An nInsertAfter of 0 or past the end appends at the end; a value inside the range
            // inserts after that layer. The new layer is assumed to sit at insertAtpos + 1.
            if (nInsertAfter == 0)
            {
                insertAtpos = numPhyLayers;
            }
            else if (nInsertAfter > numPhyLayers)
            {
                insertAtpos = numPhyLayers;
            }

             // The add's code goes to GCErr, but success is decided by the count check below.
             GCErr = phyLayers.AddNewPhysicalLayer(insertAtpos);

            if (phyLayers.Count > numPhyLayers)
            {
                phyLayer = new EPhysicalLayer((insertAtpos + 1));
                bRetVal = true;
            }
            else
            {
                phyLayer = new EPhysicalLayer();
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Parses the layer-group text after its first character as the index. A remainder of 12
        /// gives 12, and a non-numeric remainder gives 0. An empty LayerGroup throws from
        /// Substring(1).
        /// </summary>
        public static int GetIndex(this EPhysicalLayer PhyLyr)
        {
            string numberText = PhyLyr.LayerGroup.Substring(1);
            int index = 0;

            if (int.TryParse(numberText, out index))
                return index;
            else
                return 0;
        }

        /// <summary>
        /// Creates a new physical layer at position 1, renames it to the given name and sets its layer type.
        /// Returns the new physical layer, or null if it could not be created.
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="PhyType"></param>
        /// <returns></returns>
        public static EPhysicalLayer CreateNewPhysicalLayerFrom1st(this EPhysicalLayers phylyrs, string Name, GCB_PHYSLAYER_TYPE PhyType)
        {
            // Position 0 adds the layer before all others, so the new layer is read back at index
            // 1 before being renamed and typed.
            if (phylyrs.AddNewPhysicalLayer(0) == PI_ERR.GCBERR_OK)
            {
                EPhysicalLayer myNewPhyLayer = phylyrs[1] as EPhysicalLayer;
                myNewPhyLayer.Name = Name;
                myNewPhyLayer.LayerType = PhyType;

                return myNewPhyLayer;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a list of zero or one physical layer, so callers test Count instead of null.
        /// </summary>
        public static List<EPhysicalLayer> GetPhysicalLayersByGUID(string GUID)
        {
            List<EPhysicalLayer> PhyList = new List<EPhysicalLayer>();

            IPhysicalLayer pl = new EPhysicalLayers().GetPhysicalLayerByGUID(GUID);
            if(pl != null)
            {
                PhyList.Add(pl as EPhysicalLayer);
            }

            return PhyList;
        }

        /// <summary>
        /// Retrieves the error string of a GC error other than GCBERR_OK.
        /// 
        /// Gf Routines:
        /// Gf.RetrieveErrString(PI_ERR err)
        /// </summary>
        /// <param name="err"></param>
        public static void LogGCError(PI_ERR err , [CallerMemberName] string callerName = null)
        {
            // Only codes other than GCBERR_OK reach Gf.RetrieveErrString.
            if(err != PI_ERR.GCBERR_OK)
                Gf.RetrieveErrString(err);
        }

        /// <summary>
        /// Text for the code currently held in GCErr, as returned by Gf.RetrieveErrString.
        /// </summary>
        public static string GCErrorMessage()
        {
            return Gf.RetrieveErrString(GCErr);
        }

        /// <summary>
        /// Yields data layers 1 through NDataLayers lazily; NDataLayers is read again on every
        /// step.
        /// </summary>
        public static IEnumerable<EDatalayer> GetDataLayerEnumerator(this EPhysicalLayer PhyLyr)
        {
            for(int i = 1; i <= PhyLyr.NDataLayers ; i++)
            {
                yield return PhyLyr.GetNthDataLayer(i) as EDatalayer;
            }
        }

        /// <summary>
        /// Returns null for a null physical layer or one with Count 0; otherwise data layer 1.
        /// GetLastDataLayer below uses Count as the last index.
        /// </summary>
        public static EDatalayer GetFirstDataLayer(this EPhysicalLayer PhyLyr)
        {
            EDatalayer dl = null;
            if(PhyLyr != null && PhyLyr.Count > 0)
            {
                dl = PhyLyr.GetNthDataLayer(1) as EDatalayer;
            }
            return dl;
        }

        public static EDatalayer GetLastDataLayer(this EPhysicalLayer PhyLyr)
        {
            EDatalayer dl = null;
            if(PhyLyr != null && PhyLyr.Count > 0)
            {
                dl = PhyLyr.GetNthDataLayer(PhyLyr.Count) as EDatalayer;
            }
            return dl;
        }

        /// <summary>
        /// Sets every data layer of this physical layer to EditStatus and returns how many were
        /// set. The hide, edit and view helpers below call it.
        /// </summary>
        public static int SetAllDataLayerEditStatus(this EPhysicalLayer PhyLyr, GCB_LAYER_EDIT_STATUS EditStatus)
        {
            int numLayers = 0;
            foreach(var dl in PhyLyr.GetDataLayerEnumerator())
            {
                dl.EditStatus = EditStatus;
                numLayers++;
            }
            return numLayers;
        }

        public static int HideAllDataLayers(this EPhysicalLayer PhyLyr)
        {
            return PhyLyr.SetAllDataLayerEditStatus(GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_HIDE);
        }

        public static int EditAllDataLayers(this EPhysicalLayer PhyLyr)
        {
            return PhyLyr.SetAllDataLayerEditStatus(GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_EDIT);
        }

        public static int ViewAllDataLayers(this EPhysicalLayer PhyLyr)
        {
            return PhyLyr.SetAllDataLayerEditStatus(GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_VIEW);
        }

        /// <summary>
        /// The matching layers are copied with ToList before any status changes, so the lazy filter
        /// that reads EditStatus has finished first.
        /// </summary>
        public static void SetEditDataLayersToView(this EPhysicalLayer PhyLyr)
        {
            PhyLyr.GetDataLayers(x => x.EditStatus == GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_EDIT).ToList().ForEach(y => y.EditStatus = GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_VIEW);
        }

        /// <summary>
        /// Exact match on physical layer type; the next method also requires an exact side match.
        /// </summary>
        public static List<EPhysicalLayer> GetLayersByType(this EPhysicalLayers PhyLyrs , GCB_PHYSLAYER_TYPE layerType)
        {
            return PhyLyrs.GetPhysicalLayerEnumerator().Where(a => a.LayerType == layerType).ToList();
        }

        public static List<EPhysicalLayer> GetLayersByTypeAndSide(this EPhysicalLayers PhyLyrs , GCB_PHYSLAYER_TYPE layerType, GCB_PHYSLAYER_SIDE side)
        {
            return PhyLyrs.GetPhysicalLayerEnumerator().Where(a => a.LayerType == layerType && a.Side == side).ToList();
        }

        public static IEnumerable<EDatalayer> GetDataLayers(this EPhysicalLayer PhyLyr, Func<EDatalayer, Boolean> criteria)
        {
            return PhyLyr.GetDataLayerEnumerator().Where(criteria);
        }

        public static List< EDatalayer> GetDataLayers(this EPhysicalLayer PhyLyr)
        {
            return PhyLyr.GetDataLayerEnumerator().ToList();
        }

        /// <summary>
        /// True when one or more data layers are in edit status. The view and hide checks below
        /// follow the same pattern.
        /// </summary>
        public static Boolean HasDataLayersInEdit(this EPhysicalLayer PhyLyr)
        {
            if (PhyLyr.GetDataLayers(b => b.EditStatus == GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_EDIT).Count() > 0)
                return true;
            else
                return false;
        }

        public static Boolean HasDataLayersInView(this EPhysicalLayer PhyLyr)
        {
            if (PhyLyr.GetDataLayers(b => b.EditStatus == GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_VIEW).Count() > 0)
                return true;
            else
                return false;
        }

        public static Boolean HasDataLayersInHide(this EPhysicalLayer PhyLyr)
        {
            if (PhyLyr.GetDataLayers(b => b.EditStatus == GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_HIDE).Count() > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// A group built from the physical layer's own group text.
        /// </summary>
        public static ELayerGroup ToLayerGroup(this EPhysicalLayer PhyLyr)
        {
            return new ELayerGroup(PhyLyr.LayerGroup);
        }

        /// <summary>
        /// Adds a data layer after insertPos and returns the layer at insertPos + 1. An InsertAfter
        /// of zero, below zero or past the end appends: with 3 data layers an InsertAfter of 5
        /// gives insertPos 3 and returns layer 4.
        /// </summary>
        public static EDatalayer NewDataLayer(this EPhysicalLayer PhyLyr , int InsertAfter = 0)
        {
            int insertPos = 0;

            if (InsertAfter <= 0)
                insertPos = PhyLyr.NDataLayers;
            else
                if (InsertAfter > PhyLyr.NDataLayers)
                insertPos = PhyLyr.NDataLayers;
            else
                insertPos = InsertAfter;

            // The code goes only to GCErr; the layer at insertPos + 1 is read back whatever the
            // code is.
            GCErr = PhyLyr.AddNewDataLayerAfterNth(insertPos);

            return PhyLyr.GetNthDataLayer(insertPos + 1) as EDatalayer;
        }

        /// <summary>
        /// Same position rules as NewDataLayer, but adds a scratch data layer and does not store
        /// the result code.
        /// </summary>
        public static EDatalayer NewScratchDataLayer(this EPhysicalLayer PhyLyr , int InsertAfter = 0)
        {
            int insertPos = InsertAfter;

            if (InsertAfter <= 0 || InsertAfter > PhyLyr.NDataLayers)
                insertPos = PhyLyr.NDataLayers;

            PhyLyr.AddNewScratchDataLayerAfterNth(insertPos);
            return PhyLyr.GetNthDataLayer(insertPos + 1) as EDatalayer;
        }

        /// <summary>
        /// Maps the physical side to BoardSide; the all-sides value and any unlisted value give
        /// None. ToBoardSide maps the enum the same way.
        /// </summary>
        public static BoardSide GetBoardSide(this EPhysicalLayer PhyLyr)
        {
            BoardSide LayerSide = BoardSide.None;
            switch (PhyLyr.Side)
            {
                case GCB_PHYSLAYER_SIDE.GCB_PHYSLAYER_SIDE_TOP:
                    {
                        LayerSide = BoardSide.Top;
                        break;
                    }
                case GCB_PHYSLAYER_SIDE.GCB_PHYSLAYER_SIDE_BOT:
                    {
                        LayerSide = BoardSide.Bot;
                        break;
                    }
                case GCB_PHYSLAYER_SIDE.GCB_PHYSLAYER_SIDE_INL:
                    {
                        LayerSide = BoardSide.Inner;
                        break;
                    }
                case GCB_PHYSLAYER_SIDE.GCB_PHYSLAYER_SIDE_ALL:
                    {
                        LayerSide = BoardSide.None;
                        break;
                    }
                default:
                    {
                        LayerSide = BoardSide.None;
                        break;
                    }

            }

            return LayerSide;
        }

        /// <summary>
        /// Appends each physical layer's group text through AddPhyLayer, giving one comma-joined
        /// group in list order.
        /// </summary>
        public static ELayerGroup ToLayerGroup(this List<EPhysicalLayer> ListPhyLayers)
        {
            ELayerGroup LgOut = new ELayerGroup();
            foreach (EPhysicalLayer phy in ListPhyLayers)
            {
                LgOut.AddPhyLayer(phy);
            }

            return LgOut;

        }

        /// <summary>
        /// The physical layer's group text with .New appended; CopyDataLayerToNewTarget passes it
        /// as the copy target.
        /// </summary>
        public static String NewLayerLGText(this EPhysicalLayer phy)
        {
            return phy.LayerGroup + ".New";
        }

        public static void Hide(this EDatalayer dataLayer)
        {
            dataLayer.EditStatus = GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_HIDE;
        }

        public static void Edit(this EDatalayer dataLayer)
        {
            dataLayer.EditStatus = GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_EDIT;
        }

        public static void View(this EDatalayer dataLayer)
        {
            dataLayer.EditStatus = GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_VIEW;
        }

        /// <summary>
        /// Keeps pads whose mark equals IsMarked, so false yields only unmarked pads. ToList runs
        /// the pad-list cursor to its end before the caller sees any pad.
        /// </summary>
        public static IEnumerable<Pad> GetPads(this EDatalayer dataLayer, Boolean IsMarked)
        {
            var padList = dataLayer.CreatePadList();

            return padList.GetPadEnumerator().Where(a => a.IsMarked == IsMarked).ToList();
        }

        /// <summary>
        /// Returns the lazy cursor walk, so nothing is read until the caller iterates.
        /// </summary>
        public static IEnumerable<Pad> GetPads(this EDatalayer dataLayer)
        {                                    
            var padList = dataLayer.CreatePadList();

            return padList.GetPadEnumerator();
        }

        /// <summary>
        /// Distinct tool numbers of marked pads, comma-joined in first-seen order. Marked pads with
        /// tools 12, 10 and 12 give 12,10; with no marked pads the result is an empty string.
        /// </summary>
        public static String GetSelectedPadsToolNumbers(this EDatalayer datalayer)
        {
            string toolNumbers = "";
            List<string> sTools = new List<string>();

            foreach (var p in datalayer.GetPads(true))
            {
                if (!sTools.Contains(p.PadToolNum.ToString()))
                    sTools.Add(p.PadToolNum.ToString());
            }

            if (sTools.Count > 0)
                toolNumbers = string.Join(",", sTools);

            return toolNumbers;
        }

        public static IEnumerable<Trace> GetTraces(this EDatalayer datalayer, Boolean IsMarked)
        {
            var tList = datalayer.CreateTraceList();

            // A false argument returns only unmarked traces, not all traces. Use the overload
            // without the flag to get every trace.
            return tList.GetTraceEnumerator().Where(a => a.IsMarked == IsMarked).ToList();
        }

        public static IEnumerable<Trace> GetTraces(this EDatalayer datalayer)
        {
            var tList = datalayer.CreateTraceList();

            return tList.GetTraceEnumerator();
        }
        
        /// <summary>
        /// Unlike the flagged GetPads and GetTraces, false here returns every part, not just
        /// unmarked ones.
        /// </summary>
        public static IEnumerable<Part> GetParts(this EDatalayer datalayer, Boolean IsMarked)
        {
            return datalayer.GetParts(x => (IsMarked) ? x.IsMarked : true);
        }

        /// <summary>
        /// A null filter returns the unfiltered part enumerator; otherwise the filter is applied
        /// lazily as the caller iterates.
        /// </summary>
        public static IEnumerable<Part> GetParts(this EDatalayer datalayer, Func<Part , Boolean> filter = null)
        {
            if (filter is null)
                return datalayer.CreatePartList().GetPartEnumerator();
            else
                return datalayer.CreatePartList().GetPartEnumerator().Where(filter);
        }
        public static IEnumerable<Pad> GetPadsInRECT(this EDatalayer dl , ERect rect , Boolean MarkedOnly = false)
        {
            var padList = dl.CreateBoundedPadList(rect, MarkedOnly);
            // A pad is kept only if the query rectangle fully contains its extents.
            return padList.GetPadEnumerator().Where(a => new RectangleGeometry(rect.ToWindowsRect()).FillContains(new RectangleGeometry(a.GetPadExtents().ToWindowsRect()))).ToList();
            
        }

        /// <summary>
        /// Keeps only traces whose extents lie wholly inside rect, as GetPadsInRECT does with pads,
        /// so a trace crossing the edge is dropped.
        /// </summary>
        public static IEnumerable<Trace> GetTracesInRECT(this EDatalayer dl , ERect rect , Boolean MarkedOnly = false)
        {
            ETraceList traceList = dl.CreateBoundedTraceList(rect, MarkedOnly);
            return traceList.GetTraceEnumerator().Where(a => new RectangleGeometry(rect.ToWindowsRect()).FillContains(new RectangleGeometry(a.GetTraceExtents().ToWindowsRect()))).ToList();
        }

        /// <summary>
        /// Walks the step-and-repeat list with its cursor and copies each entry's condition, mark
        /// and offsets into a StepAndRepeatInfo. A null list gives an empty result.
        /// </summary>
        public static List<StepAndRepeatInfo> GetStepAndRepeatInfoList(this EDatalayer dl)
        {
            var RetInfo = new List<StepAndRepeatInfo>();
            var StepList = dl.CreateStepAndRepeatList();

            if(StepList != null)
            {
                StepList.GoBeforeFirst();
                while(StepList.Next())
                {

                    GCB_STEP_AND_REPEAT_CONDITION condition = StepList.Condition;
                    Boolean isMarked = StepList.IsMarked;
                    double xOffset = StepList.XOffset;
                    double yOffset = StepList.YOffset;

                    StepAndRepeatInfo sri = new StepAndRepeatInfo()
                    {
                        Condition = condition,
                        IsMarked = isMarked,
                        XOffset = xOffset,
                        YOffset = yOffset
                    };

                    RetInfo.Add(sri);

                }
            }

            return RetInfo;
        }

        /// <summary>
        /// Aperture layers return the aperture list numbered by ToolListNum. Rack layers return the
        /// freshly constructed EAList from above, and any other tool list type throws.
        /// </summary>
        public static EAList GetApertureList(this EDatalayer dl)
        {
            EALists apertureLists = new EALists();
            EAList apertureList = new EAList();
            switch (dl.ToolListType)
            {
                case GCB_TOOL_LIST_TYPE.GCB_TOOL_APERTURE:
                    apertureList = apertureLists[dl.ToolListNum];
                    break;

                case GCB_TOOL_LIST_TYPE.GCB_TOOL_RACK:
                    break;

                default:
                    apertureList = null;
                    throw new Exception("Cannot get Aperture List for non Aperturelist Layer Type.");
            }

            return apertureList;
        }

        /// <summary>
        /// Only rack layers have a drill rack, looked up by ToolListNum; any other layer throws.
        /// </summary>
        public static ERack GetDrillRack(this EDatalayer dl)
        {
            ERack rack;
            if (dl.ToolListType == GCB_TOOL_LIST_TYPE.GCB_TOOL_RACK)
            {
                rack = ERacks.get_ThisRack(dl.ToolListNum);
            }
            else
            {
                rack = null;
                throw new Exception("Cannot get Drill Rack from non Drill Layer Type.");
            }
            return rack;
        }

        /// <summary>
        /// A layer counts as hole/rout here when its tool list is a drill rack.
        /// </summary>
        public static Boolean IsHoleRoutLayer(this EDatalayer dl)
        {
            bool isHoleRout;
            if (dl.ToolListType == GCB_TOOL_LIST_TYPE.GCB_TOOL_RACK)
            {
                isHoleRout = true;
            }
            else
            {
                isHoleRout = false;
            }

            return isHoleRout;
        }

        public static Boolean IsEditable(this EDatalayer dl)
        {
            return dl.EditStatus == GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_EDIT;
        }

        public static Boolean IsHidden(this EDatalayer dl)
        {
            return dl.EditStatus == GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_HIDE;
        }

        /// <summary>
        /// Visible means view status only: edit layers return false here, unlike the group
        /// GetVisibleLayers.
        /// </summary>
        public static Boolean IsVisible(this EDatalayer dl)
        {
            return dl.EditStatus == GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_VIEW;
        }

        public static Boolean IsPartLayer(this EDatalayer dl)
        {
            bool isPartLayer;
            if (dl.ToolListType == GCB_TOOL_LIST_TYPE.GCB_TOOL_PARTLIST)
            {
                isPartLayer = true;
            }
            else
            {
                isPartLayer = false;
            }
            return isPartLayer;
        }

        public static Boolean IsAperLayer(this EDatalayer dl)
        {
            bool isAperLayer;
            if (dl.ToolListType == GCB_TOOL_LIST_TYPE.GCB_TOOL_APERTURE)
            {
                isAperLayer = true;
            }
            else
            {
                isAperLayer = false;
            }
            return isAperLayer;
        }

        /// <summary>
        /// The hole/rout seed is replaced by the type GetPhysicalLayerNum writes back.
        /// </summary>
        public static GCB_LAYER_TYPE GetLayerType(this EDatalayer dl)
        {
            GCB_LAYER_TYPE layerType = GCB_LAYER_TYPE.GCB_LAYERTYPE_HOLES_ROUT;
            dl.GetPhysicalLayerNum(ref layerType);
            return layerType;
        }

        /// <summary>
        /// Uses the number from GetPhysicalLayerNum as an index into a new EPhysicalLayers. An
        /// index the collection rejects throws to the caller.
        /// </summary>
        public static EPhysicalLayer GetPhysicalLayer(this EDatalayer dl)
        {
            GCB_LAYER_TYPE layerType = GCB_LAYER_TYPE.GCB_LAYERTYPE_PHYS;
            int phyNum = dl.GetPhysicalLayerNum(ref layerType);

            EPhysicalLayers phyLayers = new EPhysicalLayers();
            try
            {
                return phyLayers[phyNum] as EPhysicalLayer;
            }
            catch (Exception badIndex)
            {
                throw badIndex;
            }
        }

        public static GCB_PHYSLAYER_TYPE GetPhysicalLayerType(this EDatalayer dl)
        {
            var phyLayer = dl.GetPhysicalLayer();

            return phyLayer.LayerType;
        }

        public static GCB_PHYSLAYER_SIDE GetPhysicalLayerSide(this EDatalayer dl)
        {
            var phyLayer = dl.GetPhysicalLayer();

            return phyLayer.Side;
        }

        /// <summary>
        /// Reads the number after the last dot of LayerGroupText. Text ending in .4 gives 4; text
        /// without a dot, or with a non-numeric tail, gives 0.
        /// </summary>
        public static int GetDataLayerIndex(this EDatalayer dl)
        {
            var groupParts = dl.LayerGroupText.Split('.');
            int index = 0;

            if (groupParts.Count<string>() > 1)
                int.TryParse(groupParts.Last(), out index);


            return index;
        }

        /// <summary>
        /// Returns a list of zero or one data layer, so callers test Count instead of null.
        /// </summary>
        public static List<EDatalayer> GetDataLayerByGUID(string GUID)
        {
            List<EDatalayer> dlList = new List<EDatalayer>();

            EDatalayer foundDL = EDatalayer.GetDataLayerByGUID(GUID);
            if (foundDL != null)
                dlList.Add(foundDL);

            return dlList;
        }

        /// <summary>
        /// On part layers the parts are marked in place of pads, and the method returns early.
        /// </summary>
        public static void MarkAllPads(this EDatalayer dl)
        {
            if(dl.IsPartLayer())
            {
                dl.GetParts(null).ToList().ForEach(p => p.IsMarked = true);
                return;
            }
            else
            dl.GetPads().ToList().ForEach(x => x.IsMarked = true);
        }

        /// <summary>
        /// Layers that are not part layers are left unchanged.
        /// </summary>
        public static void MarkAllParts(this EDatalayer dl)
        {
            if (dl.IsPartLayer())
                dl.GetParts(null).ToList().ForEach(p => p.IsMarked = true);
        }

        public static void MarkAllTraces(this EDatalayer dl)
        {
            dl.GetTraces().ToList().ForEach(x => x.IsMarked = true);
        }

        public static void MarkAll(this EDatalayer dl)
        {
            dl.MarkAllPads();
            dl.MarkAllTraces();
        }

        /// <summary>
        /// Unmarks marked pads only when the layer reports marked data.
        /// </summary>
        public static void UnmarkAllPads(this EDatalayer dl)
        {
            if (dl.HasMarkedData)
                dl.GetPads(true).ToList().ForEach(x => x.IsMarked = false);
        }

        public static void UnMarkAllParts(this EDatalayer dl)
        {
            if(dl.HasMarkedData && dl.IsPartLayer())
                dl.GetParts(null).ToList().ForEach(p => p.IsMarked = false);
        }

        public static void UnmarkAllTraces(this EDatalayer dl)
        {
            if (dl.HasMarkedData)
                dl.GetTraces(true).ToList().ForEach(x => x.IsMarked = false);
        }

        /// <summary>
        /// Clears pads first, then traces, then parts.
        /// </summary>
        public static void UnmarkAll(this EDatalayer dl)
        {
            dl.UnmarkAllPads();
            dl.UnmarkAllTraces();
            dl.UnMarkAllParts();
        }

        /// <summary>
        /// Builds a search box around PadLoc with Pad.RECTFromPOint and returns the pads the
        /// bounded list finds in it; Marked limits the search to marked pads.
        /// </summary>
        public static List<Pad> GetPadListInLayer(this EDatalayer lyr, EPoint PadLoc, double selectWindow = 0.01, bool Marked = false)
        {
            ERect searchRect = Pad.RECTFromPOint(PadLoc, selectWindow);

            EPadList epl = lyr.CreateBoundedPadList(searchRect, Marked);

            return epl.GetPadEnumerator().ToList();
            
        }

        public static List<PadInfo> GetPadInfoInLayer(this EDatalayer lyr, EPoint PadLoc, double selectWindow = 0.01, bool Marked = false)
        {
            ERect searchRect = Pad.RECTFromPOint(PadLoc, selectWindow);

            EPadList epl = lyr.CreateBoundedPadList(searchRect, Marked);

            List<PadInfo> padInfos = new List<PadInfo>();
            foreach (var e in epl.GetPadEnumerator())
            {
                padInfos.Add(e.AsPadInfo());
            }
            return padInfos;
        }

        /// <summary>
        /// Marks pads whose net number is in netnum and counts them. Other marks stay as they are,
        /// and matching pads that were already marked are counted too.
        /// </summary>
        public static int SelectSamePadNet(this EDatalayer lyr, List<int> netnum)
        {
            int SelectedPads = 0;
            var p_list = lyr.GetPads();
            foreach (Pad p in p_list)
            {
                if (netnum.Contains(p.PadNetNum))
                {
                    p.IsMarked = true;
                    SelectedPads++;
                }
            }

            return SelectedPads;
        }

        /// <summary>
        /// Finds or creates a non-custom aperture with the given type and sizes, then moves every
        /// marked pad on the layer to it. Returns the number of pads changed, or 0 when no aperture
        /// is returned.
        /// </summary>
        public static int NewToolPadWithCreate(this EDatalayer lyr, GCB_APER_TYPE aperType, double dim1 = 0 , double dim2 = 0)
        {
            int newPads = 0;

            EAper Ap = lyr.GetApertureList().FindOrCreateNonCustom(aperType, dim1, dim2);
            if (Ap != null)
            {


                foreach (var p in lyr.GetPads(true))
                {
                    p.PadToolNum = Ap.Index;
                    newPads++;
                }
            }

            return newPads;
        }

        /// <summary>
        /// Only rack layers change: every marked pad takes the drill of this diameter found or
        /// added by FindOrCreateDrill. Other layers return 0.
        /// </summary>
        public static int NewToolDrillWithCreate(this EDatalayer lyr , double dim)
        {
            int newPads = 0;
            if (lyr.ToolListType == GCB_TOOL_LIST_TYPE.GCB_TOOL_RACK)
            {
                
                EDrill drill = lyr.GetDrillRack().FindOrCreateDrill(dim.ToEDistance());

                foreach (var p in lyr.GetPads(true))
                {
                    p.PadToolNum = drill.Index;
                    newPads++;
                }
            }

            return newPads;
        }

        /// <summary>
        /// Flips every pad's mark when the layer reports marked data, so marked and unmarked swap.
        /// A layer with nothing marked stays as it is rather than becoming fully marked.
        /// </summary>
        public static void ReverseMarkedPad(this EDatalayer lyr)
        {
            if (lyr.HasMarkedData)
            {
                foreach (var p in lyr.GetPads())
                {
                    p.IsMarked = !p.IsMarked;
                }
            }
        }

        public static void ReverseMarkedTraces(this EDatalayer lyr)
        {
            if (lyr.HasMarkedData)
            {
                foreach (var p in lyr.GetTraces())
                {
                    p.IsMarked = !p.IsMarked;
                }
            }
        }

        /// <summary>
        /// Marks pads, then traces, whose net names match, and returns the total marked. Names come
        /// from GetNetName with the same case flag, and a null or empty NetName marks nothing.
        /// </summary>
        public static int SelectByNetName(this EDatalayer lyr, String NetName, Boolean CaseSensitive = false, Boolean UseRegEx = false)
        {
            // For a regex, the pattern is used as given and matched ignoring case when
            // CaseSensitive is false. Plain matches compare whole upper-cased names.
            string FindString = (UseRegEx) ? NetName : (CaseSensitive) ? NetName : NetName.ToUpper();

            int NumFound = 0;

            if (!string.IsNullOrEmpty(NetName))
            {
                foreach (Pad p in lyr.GetPads())
                {
                    string CompString = p.GetNetName(CaseSensitive);

                    if (UseRegEx)
                    {
                        try
                        {
                            // Regex.IsMatch finds the pattern anywhere in the name unless it is
                            // anchored, so a pattern of CLK also matches CLK_A.
                            if (Regex.IsMatch(CompString, FindString, (CaseSensitive) ? RegexOptions.None : RegexOptions.IgnoreCase))
                            {
                                p.IsMarked = true;
                                NumFound++;
                            }
                        }
                        catch (Exception regexError)
                        {
                            // An invalid pattern throws on its first use; break ends this pad
                            // scan, the trace scan below ends the same way, and the count reached
                            // so far is returned.
                            break;
                        }


                        continue;
                    }


                    // Plain matching is whole-string equality, with both sides upper-cased when
                    // CaseSensitive is false.
                    if (CompString == FindString)
                    {
                        p.IsMarked = true;
                        NumFound++;
                    }
                }

                foreach (Trace t in lyr.GetTraces())
                {
                    string CompString = t.GetNetName(CaseSensitive);

                    if (UseRegEx)
                    {
                        try
                        {
                            if (Regex.IsMatch(CompString, FindString, (CaseSensitive) ? RegexOptions.None : RegexOptions.IgnoreCase))
                            {
                                t.IsMarked = true;
                                NumFound++;
                            }
                        }
                        catch (Exception regexError)
                        {
                            break;
                        }


                        continue;
                    }


                    if (CompString == FindString)
                    {
                        t.IsMarked = true;
                        NumFound++;
                    }
                }
            }

            return NumFound;

        }

        /// <summary>
        /// Adds an aperture after iAper, or after the last one when iAper is 0, and returns the
        /// aperture at newAper + 1. With 10 apertures and iAper 0 it is read at 11. If NApers did
        /// not change, null is returned.
        /// </summary>
        public static EAper AddAper(this EDatalayer dl, int iAper = 0)
        {
            EAper a;

            EAList alist = dl.GetApertureList();

            int n = alist.NApers;
            int newAper = (iAper == 0) ? n : iAper;

            alist.AddAper(newAper);
            if (alist.NApers == n)
                a = null;
            else
                a = alist[newAper + 1];

            return a;
        }

        /// <summary>
        /// Counts pads and traces that carry attributes, but only on aperture layers of unassigned
        /// or physical type. nAtt reaches 2 only when both tests pass, and every other layer
        /// returns 0.
        /// </summary>
        public static int AttributeCount(this EDatalayer dl)
        {
            int count = 0;
            int nAtt = 0;
            switch (dl.GetLayerType())
            {
                case GCB_LAYER_TYPE.GCB_LAYERTYPE_UNASSIGNED:
                case GCB_LAYER_TYPE.GCB_LAYERTYPE_PHYS:
                    nAtt++;
                    break;
            }

            if (dl.IsAperLayer())
                nAtt++;

            if (nAtt == 2)
            {
                foreach (Pad p in dl.GetPads())
                {
                    if (p.PadHasAttributes)
                        count++;
                }

                foreach (Trace t in dl.GetTraces())
                {
                    if (t.LineHasAttributes)
                        count++;
                }

            }

            return count;
        }

        /// <summary>
        /// Pad-only form of AttributeCount with the same layer rule.
        /// </summary>
        public static int AttributeCountPads(this EDatalayer dl)
        {
            int count = 0;
            int nAtt = 0;
            switch (dl.GetLayerType())
            {
                case GCB_LAYER_TYPE.GCB_LAYERTYPE_UNASSIGNED:
                case GCB_LAYER_TYPE.GCB_LAYERTYPE_PHYS:
                    nAtt++;
                    break;
            }

            if (dl.IsAperLayer())
                nAtt++;

            if (nAtt == 2)
            {
                foreach (Pad p in dl.GetPads())
                {
                    if (p.PadHasAttributes)
                        count++;
                }

            }

            return count;
        }
        
        /// <summary>
        /// Trace-only form of AttributeCount with the same layer rule.
        /// </summary>
        public static int AttributeCountTraces(this EDatalayer dl)
        {
            int count = 0;
            int nAtt = 0;
            switch (dl.GetLayerType())
            {
                case GCB_LAYER_TYPE.GCB_LAYERTYPE_UNASSIGNED:
                case GCB_LAYER_TYPE.GCB_LAYERTYPE_PHYS:
                    nAtt++;
                    break;
            }

            if (dl.IsAperLayer())
                nAtt++;

            if (nAtt == 2)
            {
                foreach (Trace t in dl.GetTraces())
                {
                    if (t.LineHasAttributes)
                        count++;
                }

            }

            return count;
        }

        /// <summary>
        /// Get Polygons in the Datalayer.  Filter by Trace .IsPolygon()
        /// </summary>
        /// <param name="dl"></param>
        /// <returns></returns>
        public static List<PolygonInfo> GetPolygons(this EDatalayer dl , Boolean MarkedOnly = false)
        {
            // Groups polygon traces into chains, in trace-list order.
            List<PolygonInfo> polyList = new List<PolygonInfo>();

            // tempPoly is the chain being built; a polygon trace joins it when it starts exactly
            // where the chain's last trace ended.
            PolygonInfo tempPoly = null;
            foreach(Trace pl in MarkedOnly ? dl.GetTraces(true) : dl.GetTraces())
            {
                if (pl.IsPolygon())
                {
                    var ti = pl.AsTraceInfo();

                    if (tempPoly == null)
                    {
                        tempPoly = new PolygonInfo();
                        tempPoly.Lines.Add(ti);
                    }
                    else
                    {
                        EPoint ep = tempPoly.Lines.Last<TraceInfo>().ToEndPoint();
                        EPoint bp = ti.ToStartPoint();

                        // Exact double comparison: a trace ending at (1,2) chains with one
                        // starting at (1,2), but not with one starting at (1,2.0001).
                        if (ep.x.Value == bp.x.Value && ep.y.Value == bp.y.Value)
                            tempPoly.Lines.Add(ti);
                        else
                        {
                            polyList.Add(tempPoly);
                            tempPoly = new PolygonInfo();
                            tempPoly.Lines.Add(ti);
                        }
                    }

                }
                else
                {
                    // A non-polygon trace closes any open chain.
                    if (tempPoly != null)
                    {
                        polyList.Add(tempPoly);
                        tempPoly = null;
                    }
                }
            }
            // The last open chain is added after the walk.
            if (tempPoly != null)
            {
                polyList.Add(tempPoly);
                tempPoly = null;
            }

            return polyList;
        }

        /// <summary>
        /// Returns an ELayerGroup holding this data layer, so ELayerGroup methods can be used on it.
        /// </summary>
        /// <param name="dl"></param>
        /// <returns></returns>
        public static ELayerGroup ToLayerGroup(this EDatalayer dl)
        {
            return new ELayerGroup(dl.LayerGroupText);
        }

        /// <summary>
        /// Create a new Pad in a scratch or regular layer.  Does not create a channel to a target layer.
        /// </summary>
        /// <param name="eX"></param>
        /// <param name="eY"></param>
        /// <param name="NetNum"></param>
        /// <param name="aperType"></param>
        /// <param name="dim1"></param>
        /// <param name="dim2"></param>
        /// <returns></returns>
        public static Boolean CreatePadNonCustom(this EDatalayer lyr , EDistance eX, EDistance eY,
            int NetNum, GCB_APER_TYPE aperType, double dim1, double dim2 = 0, bool bDoNotSearch = false)
        {
            // GetApertureList throws for layers that are neither aperture nor rack. bDoNotSearch
            // true skips reuse and always adds a new aperture.
            var alist = lyr.GetApertureList();
            var ap = alist.FindOrCreateNonCustom(aperType, dim1, dim2, bDoNotSearch);

            // CreatePad takes only position and net, so the aperture is set on the layer just
            // before it. The code is kept in GCErr, and true is returned only for GCBERR_OK.
            lyr.PadAperNum = ap.Index;
            GCErr = lyr.CreatePad(eX, eY, NetNum);


            return GCErr == PI_ERR.GCBERR_OK;
        }

        public static void GetPanelInformation(this EDatalayer lyr)
        {
            EStepAndRepeatList sar = lyr.CreateStepAndRepeatList();
        }

        /// <summary>
        /// Copies the layer, with the chosen data action and content flags, to PhyLyr's .New group
        /// text. It then takes PhyLyr's last data layer as the copy and gives it the source name.
        /// Returns null when PhyLyr is null or the copy fails.
        /// </summary>
        public static EDatalayer CopyDataLayerToNewTarget(this EDatalayer dlyr, EPhysicalLayer PhyLyr,
            GCB_LOADED_DATA_ACTION lda = GCB_LOADED_DATA_ACTION.GCB_DATA_APPEND, bool IncludePadsParts = true , bool IncludeTraces = true)
        {

            EDatalayer copiedLayer = null;
            if (PhyLyr != null)
            {
                if (dlyr.Copy(PhyLyr.NewLayerLGText(), lda, IncludePadsParts, IncludeTraces) == PI_ERR.GCBERR_OK)
                {
                    copiedLayer = PhyLyr.GetLastDataLayer();
                    copiedLayer.Name = dlyr.Name;
                }
            }

            return copiedLayer;


        }

        /// <summary>
        /// Yields unassigned layers 1 through NLayers lazily.
        /// </summary>
        public static IEnumerable<EDatalayer> GetDataLayersEnumerator(this EUnassignedLayers UnLyrs)
        {
            for(int i = 1 ; i <= UnLyrs.NLayers ; i++)
            {
                yield return UnLyrs[i] as EDatalayer;
            }
        }


        public static int HideAll(this EUnassignedLayers UnLyrs)
        {
            return UnLyrs.SetAllEditStatus(GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_HIDE);
        }

        public static int EditAll(this EUnassignedLayers UnLyrs)
        {
            return UnLyrs.SetAllEditStatus(GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_EDIT);
        }

        public static int ViewAll(this EUnassignedLayers UnLyrs)
        {
            return UnLyrs.SetAllEditStatus(GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_VIEW);
        }

        /// <summary>
        /// Sets the status on every unassigned layer and returns how many were set; HideAll,
        /// EditAll and ViewAll above call it.
        /// </summary>
        public static int SetAllEditStatus(this EUnassignedLayers UnLyrs , GCB_LAYER_EDIT_STATUS editStatus)
        {
            int numLayers = 0;
            foreach(var dl in UnLyrs.GetDataLayersEnumerator())
            {
                dl.EditStatus = editStatus;
                numLayers++;
            }
            return numLayers;
        }

        /// <summary>
        /// Create a new unassigned for layer at position at end of list.
        /// </summary>
        /// <param name="unlyr"></param>
        /// <returns></returns>
        public static Boolean CreateNewUnassignedLayer(out EDatalayer unlyr, int LayerAt = 0)
        {
            EUnassignedLayers unLayers = new EUnassignedLayers();
            Boolean bRetVal = false;
            int insertAtpos = 0;

            // A LayerAt of 0 or past the end appends; any other value, a negative one included, is
            // passed on unchanged.
            if (LayerAt == 0 || LayerAt > unLayers.NLayers)
            { insertAtpos = unLayers.NLayers; }
            else {insertAtpos = LayerAt;}

            GCErr = unLayers.AddNewUnassignedLayer(insertAtpos);
            if (GCErr == PI_ERR.GCBERR_OK)
            {
                // The new layer is read at insertAtpos + 1, so appending to 4 layers reads layer
                // 5. On failure the out value is null.
                unlyr = unLayers[insertAtpos + 1] as EDatalayer;
                bRetVal = true;
            }
            else
                unlyr = null;

            return bRetVal;
        }

        /// <summary>
        /// Creates a new unassigned layer at given position on unassigned layers list.  
        /// </summary>
        /// <param name="UnLyrs"></param>
        /// <param name="LayerAt"></param>
        /// <returns></returns>
        public static EDatalayer NewUnassignedLayer(this EUnassignedLayers UnLyrs, int LayerAt = 0)
        {
            int insertAtpos = 0;

            // Same position rule as CreateNewUnassignedLayer, but the add's result is not checked
            // and the layer at insertAtpos + 1 is returned either way.
            if (LayerAt == 0 || LayerAt > UnLyrs.NLayers)
            { insertAtpos = UnLyrs.NLayers; }
            else { insertAtpos = LayerAt; }

            UnLyrs.AddNewUnassignedLayer(insertAtpos);
            return UnLyrs[insertAtpos +1] as EDatalayer;
        }

        public static EDatalayer NewUnassignedBOMLayer(this EUnassignedLayers UnLyrs, string LayerName, int LayerAt = 0)
        {
            var udl = UnLyrs.NewUnassignedLayer(LayerAt);
            // The layer becomes a part-list layer on part list 1, with the create action when
            // tools are too few, before it is named.
            udl.SetToolList(GCB_TOOL_LIST_TYPE.GCB_TOOL_PARTLIST, 1, GCB_TOO_FEW_TOOLS_ACTION.GCB_TFTA_CREATE);
            udl.Name = LayerName;

            return udl;

        }

        /// <summary>
        /// Scratch-layer form of NewUnassignedLayer with the same position rule.
        /// </summary>
        public static EDatalayer NewUnassignedScratchLayer (this EUnassignedLayers UnLyrs, int LayerAt = 0)
        {
            int insertAtpos = 0;

            if (LayerAt == 0 || LayerAt > UnLyrs.NLayers)
            { insertAtpos = UnLyrs.NLayers; }
            else { insertAtpos = LayerAt; }

            UnLyrs.AddNewUnassignedScratchLayer(insertAtpos);
            return UnLyrs[insertAtpos + 1] as EDatalayer;


        }

        public static IEnumerable<EDatalayer> GetHoleRoutLayersEnumerator(this EHoleRoutLayers HRLyrs)
        {
            for (int i = 1; i <= HRLyrs.NLayers; i++)
            {
                yield return HRLyrs[i] as EDatalayer;
            }
        }

        public static int HideAll(this EHoleRoutLayers HRLyrs)
        {
            return HRLyrs.SetAllEditStatus(GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_HIDE);
        }

        public static int ViewAll(this EHoleRoutLayers HRLyrs)
        {
            return HRLyrs.SetAllEditStatus(GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_VIEW);
        }

        public static int EditAll(this EHoleRoutLayers HRLyrs)
        {
            return HRLyrs.SetAllEditStatus(GCB_LAYER_EDIT_STATUS.GCB_LAYSTAT_EDIT);
        }

        public static int SetAllEditStatus(this EHoleRoutLayers HLLyrs, GCB_LAYER_EDIT_STATUS editStatus)
        {
            int numLayers = 0;
            foreach (var dl in HLLyrs.GetHoleRoutLayersEnumerator())
            {
                dl.EditStatus = editStatus;
                numLayers++;
            }
            return numLayers;
        }

        /// <summary>
        /// Hole/rout form of NewUnassignedLayer with the same position rule.
        /// </summary>
        public static EDatalayer NewHoleRouteLayer(this EHoleRoutLayers HLRLyrs, int LayerAt = 0)
        {
            int insertAtpos = 0;

            if (LayerAt == 0 || LayerAt > HLRLyrs.NLayers)
            { insertAtpos = HLRLyrs.NLayers; }
            else { insertAtpos = LayerAt; }

            HLRLyrs.AddNewHoleRoutLayer(insertAtpos);
            return HLRLyrs[insertAtpos + 1] as EDatalayer;
        }

        public static EDatalayer CopyToHoleRouteLayer(this EHoleRoutLayers HLRLyrs, EDatalayer lyr , int LayerAt = 0)
        {
            // Positions below NLayers are used as given, so 0 puts the copy first; anything at or
            // above NLayers appends. The source is identified by the index parsed by
            // GetDataLayerIndex.
            int insertAtpos = (LayerAt < HLRLyrs.NLayers) ? LayerAt : HLRLyrs.NLayers;

            HLRLyrs.CopyMthHoleRoutLayerAfterNth(lyr.GetDataLayerIndex(), insertAtpos);

            return HLRLyrs[insertAtpos + 1] as EDatalayer;
        }

        /// <summary>
        /// Yields the same list object once per entry. Its properties describe the entry under the
        /// cursor, so read each value before the walk moves on; storing the yielded object keeps
        /// only the cursor.
        /// </summary>
        public static IEnumerable<EStepAndRepeatList> GetStepAndRepeatListEnumerator(this EStepAndRepeatList stepAndRepeatList)
        {
            if (stepAndRepeatList != null)
            {
                stepAndRepeatList.GoBeforeFirst();
                while (stepAndRepeatList.Next())
                {
                    yield return stepAndRepeatList;
                }
            }
        }

        /// <summary>
        /// Turns a IEnumerable GC StepAndRepeatList into a List<StepAndRepeatInfo>
        /// </summary>
        /// <param name="stepRepeatList"></param>
        /// <returns></returns>
        public static List<StepAndRepeatInfo> AsStepAndRepeatInfoList(this EStepAndRepeatList stepRepeatList)
        {
            List<StepAndRepeatInfo> RetList = new List<StepAndRepeatInfo>();

            // A null or invalid list gives an empty result; each entry is copied into its own
            // StepAndRepeatInfo while the cursor is on it.
            if (stepRepeatList != null)
            {
                if (stepRepeatList.IsValid)
                {
                    stepRepeatList.GoBeforeFirst();
                    while (stepRepeatList.Next())
                    {
                        RetList.Add(new StepAndRepeatInfo(stepRepeatList));
                    }
                }
            }

            return RetList;
        }

        /// <summary>
        /// Converts a EStepAndRepeatList into its StepAndRepeatInfo instance
        /// </summary>
        /// <param name="stepAndRepeatList"></param>
        /// <returns></returns>
        public static StepAndRepeatInfo AsStepAndRepeatInfo(this EStepAndRepeatList stepAndRepeatList)
        {
            // A null list gives a default StepAndRepeatInfo rather than null.
            StepAndRepeatInfo stepRet = new StepAndRepeatInfo();
            if (stepAndRepeatList != null)
            {
                stepRet = new StepAndRepeatInfo(stepAndRepeatList);
            }

            return stepRet;
        }


        /// <summary>
        /// Hides every layer in the VISIBLE token group.
        /// </summary>
        public static void HideAllLayers()
        {
            var lg = LayerGroupTokenBuilder.NewLayerGroup(new LayerGroupToken[]
            {LayerGroupToken.VISIBLE});
            lg.Hide();
        }

        /// <summary>
        /// EPartList extension to return an IEnumerable of type Part instead of EPart.
        /// 
        /// </summary>
        /// <param name="gcPartList"></param>
        /// <returns></returns>
        public static IEnumerable<Part> GetPartEnumerator(this EPartList gcPartList)
        {
            // GoBeforeFirst resets the list's cursor, so a new walk of the same list restarts it;
            // each Part is built from the entry under the cursor.
            if (gcPartList != null)
            {
                gcPartList.GoBeforeFirst();
                while (gcPartList.Next())
                {
                    yield return new Part(gcPartList);
                }
            }
        }

        /// <summary>
        /// Use this instead of the EPartList.GotoThisPart method since it uses ambiguous int type Index or Address for compiler.
        /// 
        /// Jumps to Part. Jump to this part within its EPartList instead of the EDatalayer.GotoThisPart() method.
        /// 
        /// </summary>
        /// <param name="partlist"></param>
        /// <param name="part"></param>
        public static void GotoThisPart(this EPartList partlist,  Part part)
        {
            // Goes to the part by its FeatureId.
            partlist.GotoThisPart(part.FeatureId);
        }

        /// <summary>
        /// Unmarks every part and returns how many parts the list had; MarkAll below does the
        /// reverse.
        /// </summary>
        public static int UnMarkAll(this EPartList gcPartList)
        {
            var l = gcPartList.GetPartEnumerator().ToList();
            l.ForEach(a => a.IsMarked = false);

            return l.Count;
        }

        public static int MarkAll(this EPartList gcPartList)
        {
            var l = gcPartList.GetPartEnumerator().ToList();
            l.ForEach(a => a.IsMarked = true);

            return l.Count;
        }

        /// <summary>
        /// Gets the current part of the EPartList as a GCPart.
        /// </summary>
        /// <param name="gcPartList"></param>
        /// <returns></returns>
        public static GCPart GetGCPart(this EPartList gcPartList)
        {
            // Built from the entry under the list's cursor.
            return new GCPart(gcPartList);
        }

        /// <summary>
        /// Gets the EPartList Board Side (Top, Bot, NONE)
        /// </summary>
        /// <param name="gcPartList"></param>
        /// <returns></returns>
        public static BoardSide GetPartSide(this EPartList gcPartList)
        {
            // Side of the physical layer that holds the list's data layer, mapped through
            // ToBoardSide.
            return gcPartList.GetDataLyr().GetPhysicalLayer().Side.ToBoardSide();
        }

        /// <summary>
        /// Filter out Parts based on criteria.
        /// </summary>
        /// <param name="gcPartList"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public static int SelectParts(this EPartList gcPartList, Func<EPartList, Boolean> filter)
        {
            // Marks the parts the filter accepts and counts them; rejected parts keep their
            // current mark.
            int nSelected = 0;
            foreach (Part p in gcPartList.GetPartEnumerator())
            {
                if(filter(p))
                {
                    p.IsMarked = true;
                    nSelected++;
                }
            }

            return nSelected;
        }

        /// <summary>
        /// Selects EPartList parts with empty RefDes text.
        /// </summary>
        /// <param name="gcPartList"></param>
        /// <returns></returns>
        public static int SelectEmptyRefDes(this EPartList gcPartList)
        {
            // Trim runs before the empty test, so a RefDes of only spaces counts as empty.
            return gcPartList.SelectParts(x => string.IsNullOrEmpty(x.RefDes.Trim()));
        }

        /// <summary>
        /// Selects EPartList parts with empty Part Number text.
        /// </summary>
        /// <param name="gcPartList"></param>
        /// <returns></returns>
        public static int SelectEmptyPartNumber(this EPartList gcPartList)
        {
            // Same rule as SelectEmptyRefDes, applied to PartNumber.
            return gcPartList.SelectParts(x => string.IsNullOrEmpty(x.PartNumber.Trim()));
        }

        /// <summary>
        /// 
        /// Jumps to Part. Use this method over the other method since you dont have to declare the datalayer.
        /// 
        /// Locate part in X Y and zooms on EDatalayer that holds part. If other layers are selected , they remain as part is selected.
        /// 
        /// Marks Part as Selected/ Part in Edit state for layer holding this part.
        /// </summary>
        /// <param name="gcPartList"></param>
        public static void GfJumpToThisPart(this EPartList gcPartList)
        {
            EDatalayer dl = gcPartList.GetDataLyr();

            // Order matters: Gf.Unmark runs first, the part's layer is set to edit, the part is
            // marked, then the cursor jumps to the part's x and y. ZoomSelected then frames the
            // marked data.
            Gf.Unmark();
            dl.Edit();
            gcPartList.IsMarked = true;
            Gf.CarryCrosshair(false);
            Gf.JumpXY(gcPartList.x.ToEDistance(), gcPartList.y.ToEDistance());

            Gf.ZoomSelected();
        }

        /// <summary>
        /// Yields packages 1 through NPackages.
        /// </summary>
        public static IEnumerable<EPackage> GetPackageListEnumerator(this EPackageList epl)
        {
            for(int i = 1 ; i <= epl.NPackages ; i++)
            {
                yield return epl[i];
            }
        }

        /// <summary>
        /// Looks up the part's PackageIndex in a new EPackageList; GetComponent below does the same
        /// with ComponentIndex in a new EBOM.
        /// </summary>
        public static EPackage GetPackage(this Part p)
        {
            return (new EPackageList())[p.PackageIndex];
        }

        public static EComponent GetComponent(this Part p)
        {
            return (new EBOM())[p.ComponentIndex];
        }


        /// <summary>
        /// Yields components 1 through NComponents.
        /// </summary>
        public static IEnumerable<EComponent> GetBOMEnumerator(this EBOM bom)
        {
            for (int i = 1; i <= bom.NComponents; i++)
            {
                yield return bom[i];
            }
        }


        /// <summary>
        /// Same cursor rule as GetPartEnumerator: GoBeforeFirst restarts the walk, and each Pad is
        /// built from the entry under the cursor.
        /// </summary>
        public static IEnumerable<Pad> GetPadEnumerator(this EPadList gcPadList)
        {
            if (gcPadList != null)
            {
                gcPadList.GoBeforeFirst();
                while (gcPadList.Next())
                {
                    yield return new Pad(gcPadList);
                }
            }
        }

        /// <summary>
        /// Marks every pad and returns the pad count; UnMarkAll below clears them the same way.
        /// </summary>
        public static int MarkAll(this EPadList gcPadList)
        {
            var l = gcPadList.GetPadEnumerator().ToList();
            l.ForEach(a => a.IsMarked = true);

            return l.Count;
        }

        public static int UnMarkAll(this EPadList gcPadList)
        {
            var l = gcPadList.GetPadEnumerator().ToList();
            l.ForEach(a => a.IsMarked = false);

            return l.Count;
        }

        /// <summary>
        /// Converts each pad from the list's cursor walk with AsPadInfo.
        /// </summary>
        public static List<PadInfo> GetPadInfoList(this EPadList pdl)
        {
            var PadInfoList = new List<PadInfo>();

            foreach(var p in pdl.GetPadEnumerator())
            {
                PadInfoList.Add(p.AsPadInfo());
            }

            return PadInfoList;
        }

        public static List<PadInfo> AsPadInfoList(this List<Pad> pl)
        {
            var padInfoList = new List<PadInfo>();

            foreach(var p in pl)
            {
                padInfoList.Add(new PadInfo(p));
            }

            return padInfoList;
        }

        /// <summary>
        /// Same cursor rule for traces: each Trace is built from the entry under the cursor.
        /// </summary>
        public static IEnumerable<Trace> GetTraceEnumerator(this ETraceList gcTraceList)
        {
            if (gcTraceList != null)
            {
                gcTraceList.GoBeforeFirst();
                while (gcTraceList.Next())
                {
                    yield return new Trace(gcTraceList);
                }
            }
        }

        /// <summary>
        /// Private. Use the ETraceList Extension not EDatalayer.
        /// 
        /// Marks all items in Trace List.
        /// </summary>
        /// <param name="gcTraceList"></param>
        /// <returns></returns>
        private static int MarkAll(this ETraceList gcTraceList)
        {
            var l = gcTraceList.GetTraceEnumerator().ToList();
            l.ForEach(a => a.IsMarked = true);

            return l.Count;
        }

        /// <summary>
        /// Private. Use the ETraceList Extension not EDatalayer.
        /// 
        /// UnMarks all items in Trace List.
        /// </summary>
        /// <param name="gcTraceList"></param>
        /// <returns></returns>
        private static int UnMarkAll(this ETraceList gcTraceList)
        {
            var l = gcTraceList.GetTraceEnumerator().ToList();
            l.ForEach(a => a.IsMarked = false);

            return l.Count;
        }

        /// <summary>
        /// Gets the trace line Net Name. Option to return Cased String or to ToUpper the string.
        /// </summary>
        /// <param name="t"></param>
        /// <param name="CaseSensative"></param>
        /// <returns></returns>
        public static string GetNetName(this Trace t, Boolean CaseSensative)
        {


            // Looks up the name by the trace's net number and trims it; with the flag false the
            // name is upper-cased.
            ENetListResults netList = new ENetListResults();
            string netName = netList.GetNetName(t.TraceNetNum).Trim();
            if (CaseSensative)
                return netName;
            else
                return netName.ToUpper();
        }

        public static List<TraceInfo> GetTraceInfoList(this ETraceList tl)
        {
            var til = new List<TraceInfo>();
            tl.GetTraceEnumerator().ToList().ForEach(s => til.Add(s.AsTraceInfo()));

            return til;
        }

        /// <summary>
        /// Pairs each 1-based net number with its name. A null list, or one with no nets, yields
        /// nothing.
        /// </summary>
        public static IEnumerable<KeyValuePair<int, string>> GetNetListResultEnumerator(this ENetListResults nets)
        {
            if (nets != null && nets.NNets > 0)
            {
                for (int i = 1; i <= nets.NNets; i++)
                {
                    yield return new KeyValuePair<int, string>(i, nets.GetNetName(i));
                }
            }
        }

        /// <summary>
        /// Yields apertures 1 through Count.
        /// </summary>
        public static IEnumerable<EAper> GetAListEnumerator(this EAList ApertureList)
        {
            for (int index = 1; index <= ApertureList.Count; index++)
            {
                yield return ApertureList[index];
            }
        }

        /// <summary>
        /// Return an existing, to handle blank aperture, or create a new EAper given a list and its properties.
        /// 
        /// If search is unsuccessfull, one will be created.
        /// </summary>
        /// <param name="alist"></param>
        /// <param name="apertype"></param>
        /// <param name="dim1"></param>
        /// <param name="dim2"></param>
        /// <param name="bDonotSearch"></param>
        public static EAper FindOrCreateNonCustom( this EAList alist, GCB_APER_TYPE apertype, double dim1, double dim2 ,bool bDonotSearch = false)
        {
            EAper ap = null;
            if (!bDonotSearch)
            {
                // Reuse needs exact equality of type and both sizes, so 0.01 and 0.0100001 are
                // different apertures.
                var matches = alist.GetAListEnumerator().Where(x => x.Type == apertype && x.Dim1 == dim1 && x.Dim2 == dim2);

                if (matches.Count() > 0)
                    ap = matches.First();
            }

            if (ap == null)
            {

                int nAper = alist.NApers;
                // Adding after the current count appends. The new aperture is taken as the last
                // one and given its shape only if NApers grew; otherwise null is returned.
                alist.AddAper(alist.NApers);
                if (nAper != alist.NApers)
                {

                    ap = alist[alist.NApers];
                    ap.SetNonCustom(apertype, dim1, dim2);
                }

            }

            return ap;
        }

        public static EAper FindOrCreateNonCustom(this EAList alist, EAper ap , Boolean bDonotSearch = false)
        {
            return alist.FindOrCreateNonCustom(ap.Type, ap.Dim1, ap.Dim2, bDonotSearch);
        }

        public static EAper NewAper(this EAList alist)
        {
            EAper ap = null;

            // Appends an aperture and returns the last one only if NApers grew; otherwise null.
            var n = alist.NApers;
            alist.AddAper(alist.NApers);

            if (n < alist.NApers)
                ap = alist[alist.NApers];

            return ap;

        }

        /// <summary>
        /// Finds the first Unused, Empty, Always selectable aperture List in GC.  It returns a reference. You can use the reference to extend it and do Aperture 
        /// Maniupulations on this list.  It will be persistent after script exit.
        /// 
        /// When you update a reference, it should update automatically.  Alternatively you can call GetAlist() again to force an update of the aperture list 
        /// within your EAList instance.
        /// 
        /// </summary>
        /// <returns></returns>
        public static EAList GetUnusedApertureList()
        {
            // Scans aperture list slots 1 to 128 and returns the first empty one; if none is
            // empty, the freshly constructed EAList is returned.
            EALists apertureLists = new EALists();

            EAList apertureList = new EAList();
            for (int i = 1; i <= 128 ; i++)
            {
                if (apertureLists[i].IsEmpty)
                {
                    apertureList = apertureLists[i];
                    break;
                }
            }
            return apertureList;
        }

        /// <summary>
        /// Finds the first aperture List that has any data in it. Ignores undefined apertures lists. 
        /// </summary>
        /// <returns></returns>
        public static EAList GetAvailableApertureList()
        {
            // Same scan as GetUnusedApertureList, returning the first slot that is not empty.
            EALists apertureLists = new EALists();

            EAList apertureList = new EAList();
            for (int i = 1; i <= 128; i++)
            {
                if (!apertureLists[i].IsEmpty)
                {
                    apertureList = apertureLists[i];
                    break;
                }
            }
            return apertureList;
        }

        /// <summary>
        /// Yields drills 1 through Count.
        /// </summary>
        public static IEnumerable<EDrill> GetRackEnumerator(this ERack Rack)
        {
            for (int i = 1; i <= Rack.Count; i++)
            {
                yield return Rack[i];
            }
        }

        /// <summary>
        /// Finds(Based on Diameter) an existing drill, or creates a new drill from a rack. ERacks Routine.
        /// </summary>
        /// <param name="rack"></param>
        /// <param name="diam"></param>
        public static EDrill FindOrCreateDrill(this ERack rack, EDistance diam)
        {
            EDrill drill = null;

            // Reuse needs exact equality of the diameter values.
            IEnumerable<EDrill> dList = rack.GetRackEnumerator().Where(x => x.Diam.Value == diam.Value);
            // An existing drill is reused if one or more drills in the rack have this diameter.
            // If there are none, another drill is added at the end.
            if (dList.Count<EDrill>() > 0)
            {
                drill = dList.First<EDrill>();
            }
            else
            {

                // AddDrill after NDrills appends; the new drill is read back at the updated
                // NDrills and given the diameter.
                rack.AddDrill(rack.NDrills);
                drill = rack[rack.NDrills];
                drill.Diam = diam;
            }

            return drill;
        }



        /// <summary>
        /// EXT. Conversion from a Number Data Type to a Gerber Flash Class Data Type EDistance
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static EDistance ToEDistance(this double d)
        {
            return new EDistance(d);
        }

        /// <summary>
        /// EXT. Conversion from a Gerber Flash Class Data Type EDistance to a Number Data Type Double
        /// </summary>
        /// <param name="ed"></param>
        /// <returns></returns>
        public static double ToDouble(this EDistance ed)
        {
            // A null EDistance converts to 0.
            if (ed != null)
                return ed.Value;
            else
                return 0;
        }

        public static EDistance SetEDistance(this EDistance ed, double val, GCB_UNITS unit)
        {
            // Converts val from unit into the current job unit and stores it; ed itself is
            // returned, so calls can be chained.
            ed.Value = Gf.ConvertUnits(val, unit, Gf.JobUnit);
            return ed;
        }

        /// <summary>
        /// Given an ERect Object, Returns ERect geometrical center.
        /// </summary>
        /// <param name="rt"></param>
        /// <returns></returns>
        public static EPoint GetCentrePoint(this ERect rt)
        {
            EPoint pt = new EPoint();
            if (rt.IsValid())
            {

                // Midpoint per axis: xMin 2 and xMax 6 give x = 4. An invalid rectangle returns
                // the default EPoint unchanged.
                pt.x = new EDistance((rt.xMax - rt.xMin) / 2 + rt.xMin);
                pt.y = new EDistance((rt.yMax - rt.yMin) / 2 + rt.yMin);
            }

            return pt;
        }

        public static double GetExtentsArea( this ERect rt)
        {
            // Uses absolute side lengths, so reversed bounds still give a non-negative area: sides
            // 3 and 4 give 12.
            return SizeX(rt) * SizeY(rt);
        }

        public static ERect UpdateValues(this ERect rt, EPoint pt)
        {
            return UpdateValues(rt, pt.x.ToDouble(), pt.y.ToDouble());
        }

        public static ERect UpdateValues(this ERect rt , double x , double y)
        {
            // An all-zero rectangle is treated as empty, and the first point seeds it.
            if (rt.xMin == 0 && rt.xMax == 0 && rt.yMin == 0 && rt.yMax == 0)
            {
                rt.xMin = rt.xMax = x;
                rt.yMin = rt.yMax = y;
            }
            else
            {
                // For example, a box seeded at (5,5) and updated with (2,8) becomes (2,5)-(5,8). A
                // box holding only the point (0,0) is also all zero, so the next point reseeds it
                // instead of widening it.
                if (x > rt.xMax)
                    rt.xMax = x;
                if (x < rt.xMin)
                    rt.xMin = x;
                if (y > rt.yMax)
                    rt.yMax = y;
                if (y < rt.yMin)
                    rt.yMin = y;
            }

            return rt;
        }

        /// <summary>
        /// Moves each side outward by the given amounts, so negative values shrink the box:
        /// (0,0)-(10,10) grown by 1 and 2 becomes (-1,-2)-(11,12).
        /// </summary>
        public static ERect Grow( this ERect rt , double xGrow , double yGrow)
        {
            rt.xMin = rt.xMin - xGrow;
            rt.yMin = rt.yMin - yGrow;
            rt.xMax = rt.xMax + xGrow;
            rt.yMax = rt.yMax + yGrow;

            return rt;
        }

        /// <summary>
        /// Given an ERect object, updates it extents by comparing the passed in object's x, y extents.
        /// </summary>
        /// <param name="rt"></param>
        /// <param name="urt"></param>
        /// <returns></returns>
        public static ERect UpdateValues(this ERect rt, ERect urt)
        {
            // Same empty rule as the point overload: an all-zero rt takes urt's bounds, otherwise
            // each bound widens to include urt.
            if (rt.xMin == 0 && rt.xMax == 0 && rt.yMin == 0 && rt.yMax == 0)
            {
                rt.xMin = urt.xMin;
                rt.yMin = urt.yMin;
                rt.xMax = urt.xMax;
                rt.yMax = urt.yMax;
            }
            else
            {
                if (urt.xMax > rt.xMax)
                    rt.xMax = urt.xMax;
                if (urt.xMin < rt.xMin)
                    rt.xMin = urt.xMin;
                if (urt.yMax > rt.yMax)
                    rt.yMax = urt.yMax;
                if (urt.yMin < rt.yMin)
                    rt.yMin = urt.yMin;
            }

            return rt;
        }

        /// <summary>
        /// Given an ERect object, returns its X Size
        /// </summary>
        /// <param name="rt"></param>
        /// <returns></returns>
        public static double SizeX(this ERect rt)
        {
            return System.Math.Abs(rt.xMax - rt.xMin);
        }

        /// <summary>
        /// Given an ERect object, returns its Y Size
        /// </summary>
        /// <param name="rt"></param>
        /// <returns></returns>
        public static double SizeY(this ERect rt)
        {
            return System.Math.Abs(rt.yMax - rt.yMin);
        }

        /// <summary>
        /// Given an EPoint object, creates a new ERect object.
        /// </summary>
        /// <param name="rt"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static ERect SetFromPoint(this ERect rt , EPoint pt)
        {
            // The result is a new zero-size rectangle at pt, built without reading rt.
            return new ERect(pt.x.Value, pt.y.Value, pt.x.Value, pt.y.Value);
        }

        /// <summary>
        /// Given an ERect object will return the conversion from Local User Coordinate into Absolute Value Coordinates
        /// </summary>
        /// <param name="rt"></param>
        /// <returns></returns>
        public static ERect UserCoordinateToAbs(this ERect rt)
        {
            // Each corner is shifted by the user-to-absolute offset; each of the two conversions
            // moves the canvas cursor (see UserCoordinateToAbsoulte).
            var x = rt.xMin.ToEDistance();
            var y = rt.yMin.ToEDistance();

            var x2 = rt.xMax.ToEDistance();
            var y2 = rt.yMax.ToEDistance();

            EPoint abPoint = UserCoordinateToAbsoulte(new EPoint(x,y));
            EPoint abPoint2 = UserCoordinateToAbsoulte(new EPoint(x2, y2));

            return new ERect(abPoint.x.ToDouble(), abPoint.y.ToDouble(), abPoint2.x.ToDouble(), abPoint2.y.ToDouble());
        }

        /// <summary>
        /// Given an EPoint Object, return an ERect with the size and anchored around the EPoint.
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public static ERect ToERect(this EPoint pt, double size)
        {
            // size is a half-width: the point (10,5) with size 2 gives (8,3)-(12,7), a box 4 wide
            // and 4 high.
            double x = pt.x.Value - size;
            double x2 =pt.x.Value + size;

            double y = pt.y.Value - size;
            double y2 = pt.y.Value + size;


            return new ERect(x,y,x2,y2);
        }

        /// <summary>
        /// Given an EPoint Object, return an ERect with the size and anchored around the EPoint.
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="sizeX"></param>
        /// <param name="sizeY"></param>
        /// <returns></returns>
        public static ERect ToERect(this EPoint pt, double sizeX, double sizeY)
        {
            double x = pt.x.Value - sizeX;
            double x2 = pt.x.Value + sizeX;

            double y = pt.y.Value - sizeY;
            double y2 = pt.y.Value + sizeY;

            return new ERect(x, y, x2, y2);
        }

        /// <summary>
        /// Given an EPoint , finds the Pad under that point it is not near them. Can run against marked items and use SelectionWindow
        /// to limit scanning area. SelectWindow is an ERect with two points that is the size of the search area around the EPoint.
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="lg"></param>
        /// <param name="MarkedOnly"></param>
        /// <param name="SelectionWindow"></param>
        /// <returns></returns>
        public static List<Pad> GetPadsUnderPoint(this EPoint pt , ELayerGroup lg , Boolean MarkedOnly = false , ERect SelectionWindow = null)
        {
            // The default search box is 0.01 inch converted to job units, used as a half-width
            // around pt.
            EDistance ed = new EDistance().SetEDistance(0.01, GCB_UNITS.GCB_UNIT_INCH);
            ERect eROI;

            if (SelectionWindow != null)
                eROI = SelectionWindow;
            else
                eROI = pt.ToERect(ed.ToDouble());

            RectangleGeometry ROI = new RectangleGeometry(eROI.ToWindowsRect());

            List<Pad> pList = new List<Pad>();
            foreach(var dl in lg.GetLayerGroupEnumerator())
            {
                // The bounded list narrows the candidates per layer; the test below keeps a pad
                // only when its centre point lies in the box.
                var boundedPads = dl.CreateBoundedPadList(eROI, MarkedOnly);

                foreach(var p in boundedPads.GetPadEnumerator())
                {
                    if (ROI.FillContains(p.ToEPoint().ToSystemWindowsPoint()))
                        pList.Add(p);
                }
            }
            return pList;
        }

        public static List<PadInfo> GetPadInfosUnderPoint(this EPoint pt, ELayerGroup lg, Boolean MarkedOnly = false, ERect SelectionWindow = null)
        {
            // Same search as GetPadsUnderPoint, returning PadInfo copies.
            EDistance ed = new EDistance().SetEDistance(0.01, GCB_UNITS.GCB_UNIT_INCH);
            ERect eROI;

            if (SelectionWindow != null)
                eROI = SelectionWindow;
            else
                eROI = pt.ToERect(ed.ToDouble());

            RectangleGeometry ROI = new RectangleGeometry(eROI.ToWindowsRect());

            List<PadInfo> pList = new List<PadInfo>();
            foreach (var dl in lg.GetLayerGroupEnumerator())
            {
                var boundedPads = dl.CreateBoundedPadList(eROI, MarkedOnly);

                foreach (var p in boundedPads.GetPadEnumerator())
                {
                    if (ROI.FillContains(p.ToEPoint().ToSystemWindowsPoint()))
                        pList.Add(p.AsPadInfo());
                }
            }
            return pList;
        }

        public static List<Trace> GetTracessUnderPoint(this EPoint pt, ELayerGroup lg, Boolean MarkedOnly = false, ERect SelectionWindow = null)
        {
            EDistance ed = new EDistance().SetEDistance(0.01, GCB_UNITS.GCB_UNIT_INCH);
            ERect eROI;

            if (SelectionWindow != null)
                eROI = SelectionWindow;
            else
                eROI = pt.ToERect(ed.ToDouble());

            RectangleGeometry ROI = new RectangleGeometry(eROI.ToWindowsRect());

            List<Trace> tList = new List<Trace>();
            foreach (var dl in lg.GetLayerGroupEnumerator())
            {
                var boundedTraces = dl.CreateBoundedTraceList(eROI, MarkedOnly);

                foreach (var t in boundedTraces.GetTraceEnumerator())
                {
                    // A trace is kept when its start or end point lies in the box, so a trace
                    // crossing the box with both ends outside is dropped.
                    if (ROI.FillContains(t.StartToEPoint().ToSystemWindowsPoint()) || ROI.FillContains(t.EndToEPoint().ToSystemWindowsPoint()))
                        tList.Add(t);
                }
            }
            return tList;
        }

        public static List<TraceInfo> GetTraceInfosUnderPoint(this EPoint pt, ELayerGroup lg, Boolean MarkedOnly = false, ERect SelectionWindow = null)
        {
            EDistance ed = new EDistance().SetEDistance(0.01, GCB_UNITS.GCB_UNIT_INCH);
            ERect eROI;

            if (SelectionWindow != null)
                eROI = SelectionWindow;
            else
                eROI = pt.ToERect(ed.ToDouble());

            RectangleGeometry ROI = new RectangleGeometry(eROI.ToWindowsRect());

            List<TraceInfo> tList = new List<TraceInfo>();
            foreach (var dl in lg.GetLayerGroupEnumerator())
            {
                var boundedTraces = dl.CreateBoundedTraceList(eROI, MarkedOnly);

                foreach (var t in boundedTraces.GetTraceEnumerator())
                {
                    if (ROI.FillContains(t.StartToEPoint().ToSystemWindowsPoint()) || ROI.FillContains(t.EndToEPoint().ToSystemWindowsPoint()))
                        tList.Add(t.AsTraceInfo());
                }
            }
            return tList;
        }

        /// <summary>
        /// Converts to a WPF point for the RectangleGeometry containment tests above.
        /// </summary>
        private static System.Windows.Point ToSystemWindowsPoint(this EPoint pt)
        {
            return new System.Windows.Point(pt.x.ToDouble(), pt.y.ToDouble());
        }
        /// <summary>
        /// Given two EPoints, finds the difference between the two and returns p1 - p2 EPoint as a result.
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static EPoint Substract(this EPoint pt , EPoint point)
        {
            // Component-wise difference: (5,7) minus (2,3) gives (3,4).
            double xDiff = pt.x.ToDouble() - point.x.ToDouble();
            double yDiff = pt.y.ToDouble() - point.y.ToDouble();

            return new EPoint(xDiff.ToEDistance(), yDiff.ToEDistance());
        }

        public static EPoint Add(this EPoint pt, EPoint point)
        {
            double xSum = pt.x.ToDouble() + point.x.ToDouble();
            double ySum = pt.y.ToDouble() + point.y.ToDouble();

            return new EPoint(xSum.ToEDistance(), ySum.ToEDistance());
        }


        /// <summary>
        /// Updates EPoint to the Gerber Canvas User Coordinate of the mouse cursor
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static EPoint SetToCursorUser(this EPoint pt)
        {
            // Sets pt in place to the cursor's user coordinates and returns it;
            // SetToCursorAbsolute does the same with absolute coordinates.
            double x = Gf.CursorUserX();
            double y = Gf.CursorUserY();

             pt.set(x, y);

            return pt;
        }

        /// <summary>
        /// Updates EPoint to the Gerber Canvas Absolute Coordinate of the mouse cursor
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static EPoint SetToCursorAbsolute(this EPoint pt)
        {
            double x = Gf.CursorAbsX();
            double y = Gf.CursorAbsY();

            pt.set(x, y);

            return pt;
        }

        /// <summary>
        /// Returns a string for display in a format of EPoint .x and .y. (and seperator)
        /// </summary>
        /// <param name="pt"></param>
        public static string ToStringCoordinate(this EPoint pt , string FormatString = "{0}\t{1}")
        {
            // FormatString receives pt.x and pt.y as arguments 0 and 1; the default separates them
            // with a tab.
            return string.Format( FormatString, pt.x, pt.y);
        }

        /// <summary>
        /// Given an EPoint Object , returns true if EPoint .x and .y are = to 0.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static bool IsZero(EPoint pt)
        {
            // Exact zero test on both values.
            return (pt.x.Value == 0 && pt.y.Value == 0);
        }

        /// <summary>
        /// Given an another EPoint, find the length in sq getUnit (double)
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static double Distance(this EPoint pt , EPoint point)
        {
            // Euclidean distance: (0,0) to (3,4) gives 5. DistanceE below returns the same value
            // as an EDistance.
            double diffx = System.Math.Pow(pt.x.ToDouble() - point.x.ToDouble() , 2);
            double diffy = System.Math.Pow(pt.y.ToDouble() - point.y.ToDouble(), 2);

            return System.Math.Sqrt(diffx + diffy);
        }

        public static double CalcAngle(this EPoint pt, EPoint EndPoint)
        {
            double dX = EndPoint.x.ToDouble() - pt.x.ToDouble();
            double dY = EndPoint.y.ToDouble() - pt.y.ToDouble();

            // Atan2 gives radians from -π to π, measured from the positive x axis; (0,0) to (1,1)
            // gives about 0.785, which CalcAngleDeg turns into 45.
            return System.Math.Atan2(dY, dX);
        }

        public static double CalcAngleDeg(this EPoint pt, EPoint EndPoint)
        {
            return pt.CalcAngle(EndPoint) * 180 / System.Math.PI;
        }

        /// <summary>
        /// Given an another EPoint, find the length in sq getUnit (EDistance)
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="point"></param>
        /// <returns></returns>
        public static EDistance DistanceE(this EPoint pt, EPoint point)
        {
            double diffx = System.Math.Pow(pt.x.ToDouble() - point.x.ToDouble(), 2);
            double diffy = System.Math.Pow(pt.y.ToDouble() - point.y.ToDouble(), 2);

            return (System.Math.Sqrt(diffx + diffy)).ToEDistance();
        }

        public static Boolean IsSamePoint(this EPoint ot, EPoint point)
        {
            // Exact equality of both coordinates, with no tolerance.
            return ot.x.ToDouble() == point.x.ToDouble() && ot.y.ToDouble() == point.y.ToDouble();
        }

        public static EPoint PointDifference(this EPoint pt, EPoint ptOther)
        {
            var difference = new EPoint();

            // A null ptOther leaves the default EPoint.
            if (ptOther != null)
            {
                difference.set(pt.x.ToDouble() - ptOther.x.ToDouble(), pt.y.ToDouble() - ptOther.y.ToDouble());
            }

            return difference;
        }

        /// <summary>
        /// Converts User Coordinates to the canvas absolute coordinate system and gets it translational offset, then adds the current pint value to the offset returning absolute
        /// coordinates of the system.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public static EPoint UserCoordinateToAbsoulte(this EPoint pt)
        {
            // Jumping the cursor to user (0,0) and reading its absolute position gives the offset
            // between the two systems, which is added to pt. The cursor is left at that spot.
            Gf.JumpXY(new EDistance(), new EDistance());
            EPoint gfPoint = new EPoint(Gf.CursorAbsX().ToEDistance(), Gf.CursorAbsY().ToEDistance());

            return pt.Add(gfPoint);

        }

        public static EPoint ToEPoint(this Pad p)
        {
            return new EPoint(p.x.ToEDistance(), p.y.ToEDistance());
        }

        /// <summary>
        /// Given a List of Pads find the Pad nearest to an EPoint.
        /// </summary>
        /// <param name="pl"></param>
        /// <param name="pt"></param>
        public static Pad GetNearestPad(this List<Pad> pl, EPoint pt)
        {
            // Returns the pad nearest pt, or null for an empty list. A zero distance ends the
            // search at once. Only a strictly smaller distance replaces the current pad, so ties
            // keep the earlier one.
            Pad returnPad = null;
            double? returnDistance = null;

            foreach (var p in pl)
            {
                if (returnPad == null)
                    returnPad = p;

                EDistance dis = pt.DistanceE(p.ToEPoint());

                if (dis.Value == 0)
                {
                    returnPad = p;
                    break;
                }

                if (!returnDistance.HasValue)
                    returnDistance = dis.ToDouble();
                else
                {
                    if (dis.Value < returnDistance)
                    {
                        returnPad = p;
                        returnDistance = dis.ToDouble();
                    }
                }
            }

            return returnPad;
        }

        public static PadInfo GetNearestPad(this List<PadInfo> pi, EPoint pt)
        {
            // Same nearest rule as the Pad overload, measured to PadInfo.ToPoint.
            PadInfo returnPad = null;
            double? returnDistance = null;

            foreach (var p in pi)
            {
                if (returnPad == null)
                    returnPad = p;

                EDistance dis = pt.DistanceE(p.ToPoint());

                if (dis.Value == 0)
                {
                    returnPad = p;
                    break;
                }

                if (!returnDistance.HasValue)
                    returnDistance = dis.ToDouble();
                else
                {
                    if (dis.Value < returnDistance)
                    {
                        returnPad = p;
                        returnDistance = dis.ToDouble();
                    }
                }
            }

            return returnPad;
        }

        public static PadInfo GetBestCoveragePad(this List<PadInfo> pi , EPoint pt)
        {
            // Picks the pad with the largest extents area; pads with null extents are skipped, and
            // ties keep the earlier pad. For areas 4, 9 and 9 the first 9 wins.
            ERect currentRect = new ERect(0, 0, 0, 0);
            PadInfo retPad = null;
            foreach(var p in pi)
            {
                ERect pExt = p.PadExtents;

                if (retPad == null && pExt != null)
                {
                    retPad = p;
                    currentRect = pExt;
                }
                else if(pExt != null && pExt.GetExtentsArea() > currentRect.GetExtentsArea())
                {
                    currentRect = pExt;
                    retPad = p;
                }
                    
            }
            return retPad;
        }

        public static TraceInfo GetNearestStartTrace(this List<TraceInfo> ti, EPoint pt )
        {
            // Same nearest rule as GetNearestPad, measured to each trace's start point;
            // GetNearestEndTrace below uses the end point.
            TraceInfo returnTrace = null;
            double? returnDistance = null;

            foreach(var p in ti)
            {
                if (returnTrace == null)
                    returnTrace = p;

                EDistance dis = pt.DistanceE(p.ToStartPoint() );

                if (dis.Value == 0)
                {
                    returnTrace = p;
                    break;
                }

                if (!returnDistance.HasValue)
                    returnDistance = dis.ToDouble();
                else
                {
                    if (dis.Value < returnDistance)
                    {
                        returnTrace = p;
                        returnDistance = dis.ToDouble();
                    }
                }
            }

            return returnTrace;
        }

        public static TraceInfo GetNearestEndTrace(this List<TraceInfo> ti, EPoint pt)
        {
            TraceInfo returnTrace = null;
            double? returnDistance = null;

            foreach (var p in ti)
            {
                if (returnTrace == null)
                    returnTrace = p;

                EDistance dis = pt.DistanceE(p.ToEndPoint());

                if (dis.Value == 0)
                {
                    returnTrace = p;
                    break;
                }

                if (!returnDistance.HasValue)
                    returnDistance = dis.ToDouble();
                else
                {
                    if (dis.Value < returnDistance)
                    {
                        returnTrace = p;
                        returnDistance = dis.ToDouble();
                    }
                }
            }

            return returnTrace;
        }

        /// <summary>
        /// Given a list of NetListCounts, returns a string representation in delimeter separated format (default tab).
        /// </summary>
        /// <param name="nl"></param>
        /// <returns></returns>
        public static string ToCSVString(this List<NetListCount> nl, string delimeter = "\t")
        {
            // Each row holds NetName, NetNum and Count, each followed by the delimiter, so a row
            // ends with a delimiter before the line break. For example, N1, 3 and 2 with a tab
            // give N1, 3, 2 and a trailing tab.
            StringBuilder sb = new StringBuilder();

            foreach(var n in nl)
            {
                sb.Append(n.NetName);
                sb.Append(delimeter);
                sb.Append(n.NetNum);
                sb.Append(delimeter);
                sb.Append(n.Count);
                sb.Append(delimeter);
                sb.AppendLine();
            }

            return sb.ToString();
        }

        /// <summary>
        /// Converts GCB_FONT into its Human readable name
        /// </summary>
        /// <param name="font"></param>
        /// <returns></returns>
        public static string FontName(this GCB_FONT font)
        {
            // Any font value not listed below gives Unknown.
            string retval = "";
            switch (font)
            {
                case GCB_FONT.GCB_FONT_NORMAL:
                    {
                        retval = "NORMAL";
                        break;
                    }
                case GCB_FONT.GCB_FONT_FONT2:
                    {
                        retval = "FONT2";
                        break;
                    }
                case GCB_FONT.GCB_FONT_FONT3:
                    {
                        retval = "FONT3";
                        break;
                    }
                case GCB_FONT.GCB_FONT_ARIAL:
                    {
                        retval = "ARIAL";
                        break;
                    }
                case GCB_FONT.GCB_FONT_ARIAL_BLACK:
                    {
                        retval = "ARIAL BLACK";
                        break;
                    }
                case GCB_FONT.GCB_FONT_COMIC_SANS_MS:
                    {
                        retval = "COMIC SANS MS";
                        break;
                    }
                case GCB_FONT.GCB_FONT_COURIER_NEW:
                    {
                        retval = "COURIER NEW";
                        break;
                    }
                case GCB_FONT.GCB_FONT_GARAMOND:
                    {
                        retval = "GARAMOND";
                        break;
                    }
                case GCB_FONT.GCB_FONT_GEORGIA:
                    {
                        retval = "GEORGIA";
                        break;
                    }
                case GCB_FONT.GCB_FONT_HAETTENSCHWEILER:
                    {
                        retval = "HAETTENSCHWEILER";
                        break;
                    }
                case GCB_FONT.GCB_FONT_IMPACT:
                    {
                        retval = "IMPACT";
                        break;
                    }
                case GCB_FONT.GCB_FONT_LUCIDA_SANS:
                    {
                        retval = "LUCIDA SANS";
                        break;
                    }
                case GCB_FONT.GCB_FONT_PALATINO:
                    {
                        retval = "PALATINO";
                        break;
                    }
                case GCB_FONT.GCB_FONT_TAHOMA:
                    {
                        retval = "TAHOMA";
                        break;
                    }
                case GCB_FONT.GCB_FONT_TIMES_NEW_ROMAN:
                    {
                        retval = "TIMES NEW ROMAN";
                        break;
                    }
                case GCB_FONT.GCB_FONT_TREBUCHET_MS:
                    {
                        retval = "TREBUCHET MS";
                        break;
                    }
                case GCB_FONT.GCB_FONT_VERDANA:
                    {
                        retval = "VERDANA";
                        break;
                    }
                case GCB_FONT.GCB_FONT_TXT:
                    {
                        retval = "TXT";
                        break;
                    }
                case GCB_FONT.GCB_FONT_COMPLEX:
                    {
                        retval = "COMPLEX";
                        break;
                    }
                case GCB_FONT.GCB_FONT_SIMPLEX:
                    {
                        retval = "SIMPLEX";
                        break;
                    }
                case GCB_FONT.GCB_FONT_GOTHICE:
                    {
                        retval = "GOTHICE";
                        break;
                    }
                case GCB_FONT.GCB_FONT_ITALICS:
                    {
                        retval = "ITALICS";
                        break;
                    }
                case GCB_FONT.GCB_FONT_ITALICC:
                    {
                        retval = "ITALICC";
                        break;
                    }
                case GCB_FONT.GCB_FONT_ITALICT:
                    {
                        retval = "ITALICT";
                        break;
                    }
                case GCB_FONT.GCB_FONT_ROMANS:
                    {
                        retval = "ROMANS";
                        break;
                    }
                case GCB_FONT.GCB_FONT_ROMANT:
                    {
                        retval = "ROMANT";
                        break;
                    }
                case GCB_FONT.GCB_FONT_ROMAND:
                    {
                        retval = "ROMAND";
                        break;
                    }
                case GCB_FONT.GCB_FONT_MONOTEXT:
                    {
                        retval = "MONOTEXT";
                        break;
                    }
                case GCB_FONT.GCB_FONT_STYLU:
                    {
                        retval = "STYLU";
                        break;
                    }
                case GCB_FONT.GCB_FONT_ISOCP:
                    {
                        retval = "ISOCP";
                        break;
                    }
                case GCB_FONT.GCB_FONT_STENCIL1:
                    {
                        retval = "STENCIL1";
                        break;
                    }
                case GCB_FONT.GCB_FONT_STENCIL2:
                    {
                        retval = "STENCIL2";
                        break;
                    }
                case GCB_FONT.GCB_FONT_STENCIL3:
                    {
                        retval = "STENCIL3";
                        break;
                    }
                case GCB_FONT.GCB_FONT_CODE128:
                    {
                        retval = "CODE128";
                        break;
                    }
                case GCB_FONT.GCB_FONT_STENCIL:
                    {
                        retval = "STENCIL";
                        break;
                    }

                case GCB_FONT.GCB_FONT_DOUBLE_LINE_STENCIL:
                    {
                        retval = "DOUBLE LINE STENCIL";
                        break;
                    }
                case GCB_FONT.GCB_FONT_MINGLIU:
                    {
                        retval = "MINGLIU";
                        break;
                    }
                case GCB_FONT.GCB_FONT_PMINGLIU:
                    {
                        retval = "PMINGLIU";
                        break;
                    }
                case GCB_FONT.GCB_FONT_ARIAL_NARROW:
                    {
                        retval = "ARIAL NARROW";
                        break;
                    }
                case GCB_FONT.GCB_FONT_TTF_TOT:
                    {
                        retval = "GCF_TTF_TOT";
                        break;
                    }

                default:
                    retval = "Unknown";
                    break;
            }

            return retval;
        }

        public static Dictionary<GCB_FONT, string> GetFontValName()
        {
            Dictionary<GCB_FONT, string> outD = new Dictionary<GCB_FONT, string>();
            // Enum.GetValues lists every value; if two font names shared one numeric value, Add
            // would throw on the second.
            foreach(GCB_FONT gfEnum in Enum.GetValues(typeof(GCB_FONT) ) )
            {
                outD.Add(gfEnum, gfEnum.FontName() );
            }

            return outD;
        }

        /// <summary>
        /// Retrieves the Net Name given a Net Number.
        /// </summary>
        /// <param name="netNum"></param>
        /// <returns></returns>
        public static string GetNetName(int netNum)
        {
            // A net number of 0 or below returns an empty string without a lookup.
            if (netNum > 0)
            {
                var nets = new ENetListResults();
                return nets.GetNetName(netNum);
            }
            else
                return "";
        }

        public static int? GetNetNum(string netname)
        {
            // A null or empty name returns null without a lookup.
            if (!string.IsNullOrEmpty(netname))
            {
                ENetListResults netList = new ENetListResults();
                return netList.GetNetNum(netname);
            }
            else
                return null;
        }


        /// <summary>
        /// For each marked pad of ReferenceLayer, moves the first pad found within its extents on each register layer to the marked pad's location.
        /// Returns the number of pads moved.
        /// </summary>
        /// <param name="ReferenceLayer"></param>
        /// <param name="RegisterLayers"></param>
        /// <returns></returns>
        public static int RegisterPads(EDatalayer ReferenceLayer, ELayerGroup RegisterLayers)
        {
            int RegisterablePads = 0;

            if (ReferenceLayer != null)
            {
                foreach (var pd_ref in ReferenceLayer.CreatePadList().GetPadEnumerator().ToList())
                {
                    if (pd_ref.IsMarked)
                    {
                        // Candidates are searched on the register layers with the marked pad's
                        // extents.
                        var testList = RegisterLayers.GetLayerGroupEnumerator().Select(l => l.CreateBoundedPadList(pd_ref.GetPadExtents(), false).GetPadEnumerator().FirstOrDefault()).Where(p => p != null).ToList();
                        // Only the first candidate found on each register layer is moved, taking
                        // the reference pad's x and y, and each move counts once.
                        foreach (var pd in testList)
                        {
                            pd.x = pd_ref.x;
                            pd.y = pd_ref.y;

                            RegisterablePads++;
                        }

                    }
                }

            }

            return RegisterablePads;
        }

        public static Rect ToWindowsRect(this ERect rt)
        {
            // Width and height are max minus min. WPF Rect rejects negative sizes, so xMax must
            // not be below xMin, nor yMax below yMin.
            return new Rect()
            {
                X = rt.xMin,
                Y = rt.yMin,
                Width = rt.xMax - rt.xMin,
                Height = rt.yMax - rt.yMin

            };
        }

        /// <summary>
        /// Outputs all exception properties and inner exception properties
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static string GetExceptionDetails(Exception ex)
        {
            // Appends message, source and stack trace, then recurses into the inner exception
            // chain. Errors while formatting are caught and discarded, and the text gathered so
            // far is returned.
            StringBuilder sb = new StringBuilder();
            try
            {
                if (ex != null)
                {
                    sb.AppendLine("Message : " + ex.Message);
                    sb.AppendLine(" Source: " + ex.Source);
                    sb.AppendLine(" StackTrace: " + ex.StackTrace);

                    if (ex.InnerException != null)
                    {
                        sb.AppendLine("==>Has InnerException ...");
                        sb.Append(GetExceptionDetails(ex.InnerException));
                    }
                }
                else
                {
                    sb.AppendLine("Exception is null");
                }
            }
            catch (Exception iex)
            {

            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the directory of where .NET Framework GC Extensions.dlls are running within.
        /// </summary>
        /// <returns></returns>
        public static string GetExtensionsDirectory()
        {
            // GetCallingAssembly is the assembly that called this method, so the folder depends on
            // the caller.
            return Path.GetDirectoryName(Assembly.GetCallingAssembly().Location);
        }

        public static string GetGWKDirectory()
        {
            // Parent folder of GetExtensionsDirectory.
            return Path.GetDirectoryName(GetExtensionsDirectory());
        }

        public static string GetWorkDirectory()
        {
            // Folder of the currently open file, from Gf.GetCurrentGWKFilePath.
            return Path.GetDirectoryName(Gf.GetCurrentGWKFilePath());
        }

        public static string GetGWKFilePath()
        {
            return Gf.GetCurrentGWKFilePath();
        }
 
        public static string GetGWKFileName()
        {
            // Returns the file name only when the file exists on disk; otherwise an empty string.
            FileInfo fi = new FileInfo(GetGWKFilePath());
            
            if (fi.Exists)
            {
                return fi.Name;
            }

            return "";
        }

        public static bool NotNullOrEmpty(this string s)
        {
            return !string.IsNullOrEmpty(s);
        }

        public static bool ISNullOrEmpty(this string s)
        {
            return string.IsNullOrEmpty(s);
        }

        public static List<double> GetDoubles(string s)
        {
            List<double> retVals = new List<double>();

            // Splits on comma, pipe and space, and keeps tokens that parse as doubles under the
            // current culture. "1.5, x|2" gives 1.5 and 2; the empty token between comma and space
            // and the x are skipped.
            var numerics = s.Split(new char[] { ',', '|', ' ' });
            double outDouble = 0;
            foreach(var num in numerics)
            {
                if(double.TryParse(num , out outDouble))
                {
                    retVals.Add(outDouble);
                }
            }

            return retVals;

        }

        /// <summary>
        /// Extends the GC Enum GCB_PHYSLAYER_SIDE to BoardSide
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static BoardSide ToBoardSide(this GCB_PHYSLAYER_SIDE s)
        {
            // Same mapping as GetBoardSide; the all-sides value and any unlisted value give None.
            BoardSide d = BoardSide.None;
            switch (s)
            {
                case GCB_PHYSLAYER_SIDE.GCB_PHYSLAYER_SIDE_BOT:
                    d = BoardSide.Bot;
                    break;

                case GCB_PHYSLAYER_SIDE.GCB_PHYSLAYER_SIDE_INL:
                    d = BoardSide.Inner;
                    break;

                case GCB_PHYSLAYER_SIDE.GCB_PHYSLAYER_SIDE_TOP:
                    d = BoardSide.Top;
                    break;

                case GCB_PHYSLAYER_SIDE.GCB_PHYSLAYER_SIDE_ALL:
                default:
                    d = BoardSide.None;
                    break;
            }

            return d;
        }

        /// <summary>
        /// Selects the pads lying under the pins of parts that have no part number, and tags them with
        /// the part's reference designator and pin name.
        /// </summary>
        /// <param name="lg"></param>
        /// <param name="lgPart"></param>
        /// <param name="sbErr"></param>
        /// <param name="MarkedOly"></param>
        /// <returns></returns>
        public static int SelectUnmountPads(this ELayerGroup lg , ELayerGroup lgPart , StringBuilder sbErr , Boolean MarkedOly = false)
        {
            int retCount = 0;

            foreach (var partLayer in lgPart.GetLayerGroupEnumerator())
            {
                foreach (var p in partLayer.GetParts(MarkedOly))
                {
                    // Only parts with a null or empty PartNumber are used; their pins run from 1
                    // to PackageNumPins.
                    if (string.IsNullOrEmpty(p.PartNumber))
                    {
                        for (int i = 1; i <= p.PackageNumPins; i++)
                        {
                            string DesignatorDefault = "";
                            string PinDefault = "";
                            DesignatorDefault = p.RefDes;
                            PinDefault = p.GetPartPinName(i);

                            // Every pad under the pin location on any layer of lg is tagged and
                            // marked, so a pad lying under two pins is counted twice.
                            foreach (var pd in p.GetPartPinLocation(i).GetPadsUnderPoint(lg))
                            {
                                pd.SetRefDesAttribute(DesignatorDefault);
                                pd.SetPinNumNameAttribute(PinDefault);

                                pd.IsMarked = true;

                                retCount++;
                            }
                        }
                    }
                }
            }

            return retCount;
        }

        /// <summary>
        /// Marks the pads of editable layers that pass the filter (TestPadSelectDefaultFilter by default).
        /// Pads that fail are listed in sbErr.
        /// </summary>
        /// <param name="lg"></param>
        /// <param name="filter"></param>
        /// <param name="sbErr"></param>
        /// <returns></returns>
        public static int SelectTestablePads(this ELayerGroup lg, ELayerGroup lgSolderMask, ELayerGroup lgPart ,StringBuilder sbErr ,
            Func<Pad , ELayerGroup, ELayerGroup , StringBuilder , bool > Filter = null)
        {
            int ret = 0;

            var filterMethod = Filter;

            if (sbErr == null)
                sbErr = new StringBuilder();

            // The caller's builder is cleared and starts with a header row. Each report row ends
            // its line.
            sbErr.Clear();
            sbErr.AppendLine("X\tY\tNetName\tRoundSize\tError");
            if (filterMethod == null)
                filterMethod = TestPadSelectDefaultFilter;


            foreach (var l in lg.GetLayerGroupEnumerator())
            {
                // Only layers in edit status are scanned; other layers of lg are ignored.
                if (l.IsEditable())
                {
                    foreach (var p in l.GetPads())
                    {
                        int retPad = 0;
                        StringBuilder genErr = new StringBuilder();
                        // IsTestablePad runs the filter. genErr collects this pad's fault lines,
                        // and its trailing line break is trimmed before it fills the Error column.
                        if (p.IsTestablePad(filterMethod, lgSolderMask, lgPart, genErr))
                        {
                            retPad++;
                        }
                        else
                        {
                            var pinfo = p.AsPadInfo();
                            sbErr.AppendLine(string.Format("{0}\t{1}\t{2}\t{3}\t{4}", pinfo.X, pinfo.Y, pinfo.NetName, pinfo.RoundSize,genErr.ToString().TrimEnd()));
                        }

                        if (retPad > 0)
                        {
                            // Passing pads are marked and counted; failing pads keep their mark
                            // and get a report row.
                            p.IsMarked = true;
                            ret++;
                        }
                    }
                }
            }

            return ret;
        }

        public static int SelectReducedSameNet(this ELayerGroup lg , int minNum = 2)
        {
            int numPads = 0;

            List<PadInfo> PadList = new List<PadInfo>();

            if(lg.Count > 0)
            {
                PadList = lg.GetPads(true);

                if(PadList.Count > 0)
                {
                    // Nets are grouped by number and name, while NetPads below collects pads by
                    // number alone.
                    var NumberedPads = PadList.GroupBy(o => new { o.PadNetNum, o.NetName }).Select(g => new { netnum = g.Key.PadNetNum, Name = g.Key.NetName, Count = g.Count() });

                    // Only nets with more than minNum marked pads are changed. The largest pads by
                    // RoundSize stay marked and the rest are unmarked. For example, with minNum 2
                    // and marked pads of 40, 30 and 20 on one net, the 20 pad is unmarked. The
                    // number of pads that stay marked is returned.
                    if(NumberedPads.Count() > 0)
                    {
                        foreach(var nn in NumberedPads)
                        {
                            //take total pads in nn
                            var NetPads = PadList.Where(x => x.PadNetNum == nn.netnum).OrderByDescending(y => y.RoundSize);

                            //only reduce nets that have more than minNum pads
                            if(NetPads.Count() > minNum)
                            {
                                int numPadOut = 0;
                                foreach( var pt in NetPads )
                                {
                                    if(numPadOut < minNum)
                                    {
                                        pt.MarkPad(true);
                                        numPadOut = numPadOut + 1;
                                    }
                                    else
                                    {
                                        pt.MarkPad(false);
                                    }
                                }
                            }

                            // Every net adds min(pads, minNum), so a net with 1 pad and minNum 2
                            // adds 1 and keeps its mark.
                            numPads += System.Math.Min(NetPads.Count(), minNum);
                            
                        }
                    }
                }
            }

            return numPads;

        }

        public static Boolean TestPadSelectDefaultFilter( Pad p, ELayerGroup SolderMask , ELayerGroup Part  , StringBuilder Err)
        {
            bool returnBool = false;

            StringBuilder sbErr = (Err != null) ? Err : new StringBuilder();

            EDatalayer eSolderMaskDL = null;
            EDatalayer ePartDL = null;


            // Only the first layer of SolderMask is checked.
            if (SolderMask != null && SolderMask.Count > 0)
            {
                eSolderMaskDL = SolderMask.GetFirstLayer();
            }

            if (Part != null && Part.Count > 0)
            {
                // The first part layer of Part is used; GetFirstLayer throws when Part holds no
                // part layer.
                ePartDL = Part.GetBOMLayersOnly().GetFirstLayer();
            }

            // Plane test points pass this stage outright; any other pad must be a test point that
            // is not SMD.
            if (p.IsPlaneTP)
            {
                returnBool = true;
            }
            else
                returnBool = (p.IsTestPoint && !p.IsSMDPad);

            if (returnBool && eSolderMaskDL != null)
            {
                // The pad needs one or more round-aperture features touching it on the solder mask
                // layer; otherwise NoMask is written and the pad fails.
                var cp = p.GetPadCoveredByThisTouching(eSolderMaskDL);
                if (cp.Where(pd => pd.GetPadAper().Type == GCB_APER_TYPE.GCB_AT_ROUND).Count() > 0)
                    returnBool = true;
                else
                {
                    sbErr.AppendLine(TestableFault.NoMask.ToString());
                    returnBool = false;
                }
            }



            if (returnBool && ePartDL != null)
            {
                // Any part on the part layer touching the pad fails it with CoveredByPart.
                var cp = p.GetPartCoveredByThisTouching(ePartDL);
                if (cp.Count() > 0)
                {
                    sbErr.AppendLine(TestableFault.CoveredByPart.ToString());
                    returnBool = false;
                }
                else
                    returnBool = true;

            }

            // Passing pads get a point-comment attribute set to the trimmed net name from
            // GetNetName(false).
            if (returnBool)
                p.SetPointCommentAttribute(p.GetNetName(false).Trim());

            return returnBool;
        }

        public static Boolean TestPadSelectSolderMaskOpenFilter(Pad p, ELayerGroup SolderMask, ELayerGroup Part, StringBuilder Err)
        {
            bool returnBool = false;

            StringBuilder sbErr = (Err != null) ? Err : new StringBuilder();

            EDatalayer eSolderMaskDL = null;
            EDatalayer ePartDL = null;
            EDatalayer eThPartDL = null;

            EDistance minSize = new EDistance();
            minSize = minSize.SetEDistance(TestPadMinSizeMil, GCB_UNITS.GCB_UNIT_MILS);

            // A missing solder mask or part layer only adds a note and skips that check, so the
            // pad can still pass.
            if (SolderMask != null)
            {
                if (SolderMask.Count > 0)
                    eSolderMaskDL = SolderMask.GetFirstLayer();
                else
                    sbErr.AppendLine("TestPadSelectSolderMaskOpenOnlyFilter : There is 0 Solder Mask!");
            }
            else
                sbErr.AppendLine("TestPadSelectSolderMaskOpenOnlyFilter : There is Null Solder Mask!");

            if (Part != null)
            {
                if (Part.Count > 0)
                {
                    var bLG = Part.GetBOMLayersOnly();

                    if (bLG.Count > 0)
                    {
                        ePartDL = bLG.GetFirstLayer();

                        // A top-side part layer pairs with the LAYERS_TOP_6T_L1 token and any
                        // other side with LAYERS_BOT_7B_L16; the first part layer in that AND
                        // group is then searched for through-hole parts.
                        var sideToken = (ePartDL.GetPhysicalLayerSide() == GCB_PHYSLAYER_SIDE.GCB_PHYSLAYER_SIDE_TOP) ? LayerGroupToken.LAYERS_TOP_6T_L1 : LayerGroupToken.LAYERS_BOT_7B_L16;

                        var thPartLayers = LayerGroupTokenBuilder.NewLayerGroupAND(new LayerGroupToken[] { LayerGroupToken.PARTS, sideToken }).GetBOMLayersOnly();
                        if(thPartLayers.Count > 0 )
                        {
                            eThPartDL = thPartLayers.GetFirstLayer();
                        }
                        
                    }
                }
                else
                    sbErr.AppendLine("TestPadSelectSolderMaskOpenOnlyFilter : There is 0 Part Bom Layer!");
            }
            else
                sbErr.AppendLine("TestPadSelectSolderMaskOpenOnlyFilter : There is Null Part Layer!!");

            var bSolderMaskCover = false;
            var bPartMaskCover = false;
            var bMinSize = false;

            //if there is solder mask open layer
            if(eSolderMaskDL != null)
            {
                // Unlike the default filter, any touching mask feature counts, whatever its
                // aperture; none at all means NoMask.
                bSolderMaskCover = p.GetPadCoveredByThisTouching(eSolderMaskDL).Count() == 0;

                if (bSolderMaskCover)
                    sbErr.AppendLine(TestableFault.NoMask.ToString());
                else
                {
                    // With mask contact, RoundSize is compared with the 25-mil minimum converted
                    // to job units. A smaller pad fails with FailMinPad and its size to two
                    // decimals.
                    if (p.AsPadInfo().RoundSize < minSize.Value)
                    {
                        bMinSize = true;
                        sbErr.AppendLine(TestableFault.FailMinPad.ToString() + " RoundSize = " + p.AsPadInfo().RoundSize.ToString("0.00"));
                    }
                }
            }
            
            if(ePartDL != null)
            {
                // A touching part on the first part layer fails the pad; otherwise any
                // through-hole part touching it on the side layer found above fails it with
                // THPartPad.
                bPartMaskCover = p.GetPartCoveredByThisTouching(ePartDL).Count() > 0;

                if (bPartMaskCover)
                    sbErr.AppendLine(TestableFault.CoveredByPart.ToString());
                else
                {
                    if (eThPartDL != null)
                    {
                        foreach(GCPart thPart in p.GetPartCoveredByThisTouching(eThPartDL))
                        {
                            if (thPart.IsThruHole)
                            {
                                bPartMaskCover = true;
                                break;
                            }
                        }

                        if(bPartMaskCover)
                            sbErr.AppendLine(TestableFault.THPartPad.ToString());
                    }

                }
            }
                        
            // The pad passes only if none of the three failures was set.
            returnBool = !(bSolderMaskCover || bPartMaskCover || bMinSize);

            if(returnBool)
            {
                // A passing pad still fails when IsCovered is true, when its net number is 0, or
                // when its upper-cased net name contains NONE. Only pads past all three get the
                // net-name comment.
                if (!p.IsCovered)
                {
                    if (p.GetNetNum() != 0 && !p.GetNetName(false).ToUpper().Contains("NONE"))
                        p.SetPointCommentAttribute(p.GetNetName(false).Trim());
                    else
                        returnBool = false;
                }
                else
                    returnBool = false;
            }

            return returnBool;
        }


        /// <summary>
        /// Gets the current User Unit Text
        /// </summary>
        /// <returns></returns>
        public static string GetUnitText()
        {
            // Text of the current job unit, from Gf.GetUnitString.
            return Gf.GetUnitString(Gf.JobUnit);
        }

        /// <summary>
        /// Prompts the User to Choose the Unit System, updates and returns GC.Jobunit
        /// </summary>
        /// <returns></returns>
        public static GCB_UNITS SetJobUnit()
        {
            // ChooseUnits starts from the current job unit and its text; the returned int is cast
            // to GCB_UNITS and stored as the new job unit.
            string unitText = Gf.GetUnitString(Gf.JobUnit);
            Gf.JobUnit = (GCB_UNITS)Gf.ChooseUnits((int)Gf.JobUnit, ref unitText);
            return Gf.JobUnit;
        }

        /// <summary>
        /// Makes a Copy of the Part instance and returns a GCPart.
        /// 
        /// Gets EPartList name , placment, reference designators and comments.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public static GCPart AsGCPart(this Part p)
        {
            return new GCPart(p);
        }

        public static List<GCPart> AsListGCPart(this List<Part> pl)
        {
            var gcpl = new List<GCPart>();
            // Each Part is converted through AsGCPart, keeping list order.
            pl.ForEach(p => gcpl.Add(AsGCPart(p)));

            return gcpl;
        }


        /// <summary>
        /// Converts a List of EDatalayer into a version that can be concantenated in layergroup format.
        /// 
        /// Delimeter by "," by default.
        /// </summary>
        /// <param name="slg"></param>
        /// <returns></returns>
        public static ELayerGroup ToELayerGroup(this List<EDatalayer> slg , string LGDelimeter = ",")
        {
            // Joins each layer's group text with LGDelimeter into one group; no text is trimmed or
            // deduplicated.
            List<string> lg = new List<string>();
            slg.ForEach(dl => lg.Add(dl.LayerGroupText));
            return new ELayerGroup(string.Join(LGDelimeter, lg));
        }

        /// <summary>
        /// Parses a list of EDatalayer and resets their editstatus on each layer in list.
        /// </summary>
        /// <param name="slg"></param>
        /// <param name="status"></param>
        public static void SetEditStatus(this List<EDatalayer> slg, GCB_LAYER_EDIT_STATUS status)
        {
            // Sets one edit status on every layer of the list.
            slg.ForEach(dl => dl.EditStatus = status);
        }

        /// <summary>
        /// Substring that returns the rest of the string when start + len reaches past its end.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="start"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string SubstringExactly(this string s , int start , int len)
        {

            // Returns the tail when start + len reaches the end: "ABCDEF" with start 2 and len 10
            // gives "CDEF", with len 2 "CD". A start past the length still throws from Substring.
            if(s.Length <= len + start)
            {
                return s.Substring(start);
            }
            else
            {
                return s.Substring(start, len);
            }
        }

        public static void SetOriginForUserCoor(EPoint pt)
        {
            // Same cursor jump to (0,0) as UserCoordinateToAbsoulte, done before ZeroUser is
            // called with pt's coordinates.
            Gf.JumpXY(new EDistance(), new EDistance());
            Gf.ZeroUser(pt.x, pt.y);
        }

        public static GCB_PART_TYPE ToGCBPartType(this PartType pt)
        {
            // Offset and Unknown map to the unknown part type, as does any value not listed.
            switch (pt)
            {
                case PartType.Fiducial:
                    { return GCB_PART_TYPE.GCB_PT_FIDUCIAL; }
                case PartType.Component:
                    { return GCB_PART_TYPE.GCB_PT_COMPONENT; }
                case PartType.Offset:
                case PartType.Unknown:
                default:
                    { return GCB_PART_TYPE.GCB_PT_UNKNOWN; }
                case PartType.TestPad:
                    { return GCB_PART_TYPE.GCB_PT_TESTPAD; }
                 
            }
        }
       
    }
}
