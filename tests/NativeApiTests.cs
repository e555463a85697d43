/*
 * xUnit tests that drive the wrapper classes (aperture lists, drill racks, DFM checkers and
 * errors, net compare errors, data layers, layer collections, globals, net lists, measures)
 * against the static HostJob state. Each test first calls HostJob.Reset, then builds job content
 * through JobSetup or by writing HostJob fields directly. It then reads the data back through the
 * wrapper, checking values, the job state the wrapper wrote, and the text queued in
 * HostJob.Messages. A wrapper that points at nothing still answers its calls with defaults, and
 * each such call queues a message.
 */
using System.Linq;
using Xunit;

namespace WeldeNor.Tests
{
    /// <summary>The API part of WeldeNor (jobs A1-A16) on the host stand-in.</summary>
    public class NativeApiTests
    {
        /// <summary>
        /// Indexes a fresh EUnassignedLayers collection with nth and casts the result to
        /// EDatalayer; the tests pass 1 for the first layer added, so the index is 1-based.
        /// </summary>
        static EDatalayer Unassigned(int nth) { return (EDatalayer)new EUnassignedLayers()[nth]; }

        /// <summary>
        /// Projects host layers to their names, so tests can compare a whole layer order with one
        /// array.
        /// </summary>
        static string[] Names(System.Collections.Generic.IEnumerable<HostLayer> layers) { return layers.Select(l => l.Name).ToArray(); }

        [Fact]
        public void A1_ApertureListAccessUnitsUnload()
        {
            // Every test that touches HostJob resets it first, because the job, the messages and
            // the units are static and shared between tests.
            HostJob.Reset();
            JobSetup.AddAper(3, GCB_APER_TYPE.GCB_AT_ROUND, 0.01);
            JobSetup.AddAper(3, GCB_APER_TYPE.GCB_AT_SQUARE, 0.02);
            EAList al = new EALists()[3];
            Assert.True(al.IsInitialized);
            Assert.Equal(3, al.Index);
            // al[2] is the second aperture added, the square one, so the item indexer is 1-based.
            Assert.Equal(GCB_APER_TYPE.GCB_AT_SQUARE, al[2].Type);
            Assert.Equal(GCB_UNITS.INCHES, al.DisplayUnits);
            al.DisplayUnits = GCB_UNITS.MM;
            // Units live in the job, not in the wrapper: a list fetched again through
            // get_ThisList(3) sees the MM just set.
            Assert.Equal(GCB_UNITS.MM, EALists.get_ThisList(3).DisplayUnits);
            al.Unload();
            Assert.Equal(0, al.Count);
            // Unload empties the list but keeps its display units.
            Assert.Equal(GCB_UNITS.MM, al.DisplayUnits);
            Assert.Empty(HostJob.Messages);
        }

        [Fact]
        public void A1_ListIndexOutside1To128IsReportedAndReadsInches()
        {
            HostJob.Reset();
            // 128 is the top valid list number and reports nothing.
            Assert.True(new EAList(128).IsInitialized);
            Assert.Empty(HostJob.Messages);
            HostJob.ToolList(HostJob.ApertureLists, 129).Units = GCB_UNITS.MM;
            EAList bad = new EAList(129);
            // The job's list 129 is set to MM, yet the invalid wrapper reads INCHES and its MILS
            // write leaves the job value at MM.
            Assert.Equal(GCB_UNITS.INCHES, bad.DisplayUnits);
            bad.DisplayUnits = GCB_UNITS.MILS;
            Assert.Equal(GCB_UNITS.MM, HostJob.ApertureLists[129].Units);
            Assert.False(new EAList(0).IsInitialized);
            Assert.Equal(new[] { "Invalid EAList object." }, HostJob.Messages.Distinct());
            // The invalid list number is refused on the upper side (129) and the lower side (0);
            // the calls on those wrappers queue three messages, all with the same text.
            Assert.Equal(3, HostJob.Messages.Count);
        }

        [Fact]
        public void A2_DrillRackAccessUnitsUnload()
        {
            HostJob.Reset();
            JobSetup.AddDrill(2, 0.03);
            JobSetup.AddDrill(2, 0.04);
            ERack rack = ERacks.get_ThisRack(2);
            Assert.True(rack.IsInitialized);
            // rack[2] is the second drill added (0.04), the same 1-based indexing as aperture
            // lists.
            Assert.Equal(0.04, rack[2].Diam.Value);
            rack.DisplayUnits = GCB_UNITS.MILS;
            // A rack fetched through a new ERacks sees the MILS units set on the first wrapper, so
            // units are stored in the job.
            Assert.Equal(GCB_UNITS.MILS, new ERacks()[2].DisplayUnits);
            rack.Unload();
            Assert.Equal(0, rack.Count);
            Assert.Equal(GCB_UNITS.MILS, rack.DisplayUnits);
            Assert.False(new ERack(129).IsInitialized);
            // Only the ERack(129) access reports; the valid rack 2 calls before it queue nothing.
            Assert.Equal("Invalid ERack object.", HostJob.Messages.Single());
        }

        [Fact]
        public void A3_BomAndPackagesByIndex()
        {
            HostJob.Reset();
            HostJob.Components.AddRange(new[] { "C1", "C2" });
            HostJob.Packages.Add("0603");
            using (EBOM bom = new EBOM())
            using (EPackageList pl = new EPackageList())
            {
                // Counts come straight from the job's component and package lists; the using
                // blocks dispose both wrappers after use.
                Assert.Equal(2, bom.NComponents);
                Assert.Equal(1, pl.NPackages);
            }
        }

        [Fact]
        public void A4_DfmCheckerConfigureEnableRun()
        {
            HostJob.Reset();
            // Checks 7 and 8 are both registered under category 2, and check 7 has two parameters;
            // the remaining calls depend on this setup.
            JobSetup.AddDfmCheck(7, 2, 2);
            JobSetup.AddDfmCheck(8, 2);
            GCB_DFM_CATEGORY cat = (GCB_DFM_CATEGORY)2;
            GCB_DFM_CHECK check = (GCB_DFM_CHECK)7;
            EDFMChecker c = new EDFMChecker();
            c.MaxViaSize = new EDistance(0.05);
            c.MinPlaneSizeInSquareInch = new EDistance(0.5);
            c.DFMRun = 3;
            Assert.Equal(0.05, c.MaxViaSize.Value);
            Assert.Equal(0.5, c.MinPlaneSizeInSquareInch.Value);
            Assert.Equal(3, c.DFMRun);
            Assert.Equal(2, c.CheckCount(cat));
            // GetCheckID takes a 1-based position within the category: position 2 is check 8, the
            // second check added.
            Assert.Equal((GCB_DFM_CHECK)8, c.GetCheckID(cat, 2));
            c.EnableAllChecks(cat);
            // EnableAllChecks runs first so that the later reads show DisableCheck switching off
            // only check 7 while check 8 stays on.
            Assert.True(c.DisableCheck(check));
            Assert.False(c.IsCheckEnabled(check));
            Assert.True(c.IsCheckEnabled((GCB_DFM_CHECK)8));
            Assert.Equal(2, c.GetParamCount(check));
            Assert.True(c.Set2ndParam(check, new EDistance(0.01), true));
            // Set2ndParam succeeds but Set3rdParam fails, because check 7 has only two parameters.
            Assert.False(c.Set3rdParam(check, new EDistance(0.01), true));
            Assert.Equal(0.01, c.Get2ndParam(check, true).Value);
            // The bool selects one of two parameter sets: the value written with true reads back
            // 0.01 under true and 0 under false.
            Assert.Equal(0, c.Get2ndParam(check, false).Value);
            c.Execute(true, cat, false);
            // The job records the Execute arguments as text, with each bool as 1 or 0 and the
            // category as its number: true, 2, false gives "1 2 0".
            Assert.Equal("1 2 0", HostJob.Dfm.Executed.Single());
            Assert.Empty(HostJob.Messages);
            c.Execute(false, (GCB_DFM_CATEGORY)5, false);
            // Category 5 has no checks registered, so Execute fails and queues a message instead
            // of recording a run.
            Assert.Equal("Error running function Execute()", HostJob.Messages.Single());
            c.Dispose();
            // After Dispose the checker reports zero checks and queues an invalid-object message.
            Assert.Equal(0, c.CheckCount(cat));
            Assert.Equal("Invalid EDFMChecker object.", HostJob.Messages.Last());
        }

        [Fact]
        public void A5_DfmErrorRecordReadWriteClone()
        {
            HostJob.Reset();
            // Units are MILS here, and the job's raw magnitude of 500 reads back as 5.0 in those
            // units.
            HostJob.Units = (int)GCB_UNITS.MILS;
            JobSetup.AddDfmError(7, 2, 2, 4, 500, 11, 12);
            EDFMErrList list = new EDFMErrList();
            list.AcquireAllErrs();
            EDFMErr e = list.GetNthErr(1);
            Assert.Equal(GCB_DFM_SEVERITY.YELLOW, e.Severity);
            Assert.Equal((PI_DFM_ERR)4, e.Type);
            Assert.Equal(5.0, e.Magnitude);
            Assert.Equal((GCB_DFM_CHECK)7, e.CheckID);
            EDFMErr copy = e.Clone;
            // The clone is taken before these edits so that it can show independence; the edits
            // themselves go through to the job's error.
            e.Fixed = true;
            e.FeatureID1 = 20;
            e.Selected = true;
            e.Dispose();
            // A fresh GetNthErr(1) after the record's Dispose still shows the edits, so disposing
            // a record leaves the job's error in place.
            EDFMErr again = list.GetNthErr(1);
            Assert.True(again.Fixed && again.Selected);
            Assert.Equal(20, again.FeatureID1);
            // The clone kept its own values: not fixed, and feature IDs 11 and 12 as set up.
            Assert.False(copy.Fixed);
            Assert.Equal(11, copy.FeatureID1);
            Assert.Equal(12, copy.FeatureID2);
        }

        [Fact]
        public void A6_DfmErrorListAcquireAppendMarkRemove()
        {
            HostJob.Reset();
            JobSetup.AddDfmError(7, 2, 1, featureId1: 5);
            JobSetup.AddDfmError(8, 3, 1);
            JobSetup.AddDfmError(7, 3, 2);
            EDFMErrList list = new EDFMErrList();
            // Check 7 matches the first and third errors, giving two.
            Assert.Equal(PI_ERR.GCBERR_OK, list.AcquireCheckers((GCB_DFM_CHECK)7));
            Assert.Equal(2, list.NErrs);
            list.AcquireCatErrs((GCB_DFM_CATEGORY)3);
            // Category 3 also matches two (the second and third), so AcquireCatErrs replaces the
            // earlier contents rather than adding to them.
            Assert.Equal(2, list.NErrs);
            EDFMErrList all = new EDFMErrList();
            all.AcquireAllErrs();
            all.DFMRun = 4;
            // Append adds all three errors of all to list (2 + 3 = 5) and returns a separate list
            // holding the same five.
            EDFMErrList merged = list.Append(all);
            Assert.Equal(5, list.NErrs);
            Assert.Equal(5, merged.NErrs);
            Assert.Equal(4, all.Clone.DFMRun);
            list.RemoveAllErrs();
            Assert.Equal(0, list.NErrs);
            // Clearing list leaves merged at five, so the returned list does not share its storage
            // with list.
            Assert.Equal(5, merged.NErrs);
            Assert.True(all.UpdateFixedErrs((GCB_DFM_CHECK)8));
            // Only the first error has FeatureID1 5, so one record is changed to 6, as the check
            // on HostJob.Dfm.Errors[0] confirms below.
            Assert.Equal(1, all.UpdateNewID(5, 6, 99, 100));
            all.MarkAllErrs();
            // All three are marked, then the first is unmarked; UpdateToGWK writes those flags and
            // the fixed state back to the job.
            all.UnMarkErr(1);
            Assert.Equal(PI_ERR.GCBERR_OK, all.UpdateToGWK());
            list.GetErrFromGrid(true);
            // GetErrFromGrid(true) picks up the two still selected (the second and third); the
            // first of those is the check-8 error that UpdateFixedErrs set fixed.
            Assert.Equal(2, list.NErrs);
            Assert.True(list.GetNthErr(1).Fixed);
            Assert.Equal(6u, HostJob.Dfm.Errors[0].FeatureID1);
            all.Dispose();
            Assert.Equal(0, all.NErrs);
            // Dispose empties the list, and the following count read queues one invalid-object
            // message.
            Assert.Equal("Invalid EDFMErrList object.", HostJob.Messages.Single());
        }

        [Fact]
        public void A6_RemoveAndMarkTakeTheSameOneBasedNthAsGetNthErr()
        {
            HostJob.Reset();
            JobSetup.AddDfmError(1, 2, 1);
            JobSetup.AddDfmError(2, 2, 1);
            JobSetup.AddDfmError(3, 2, 1);
            EDFMErrList list = new EDFMErrList();
            list.AcquireAllErrs();
            Assert.Equal((GCB_DFM_CHECK)1, list.GetNthErr(1).CheckID);
            list.MarkErr(1);
            list.MarkErr(2);
            list.UnMarkErr(1);
            // MarkErr and UnMarkErr use the same 1-based positions as GetNthErr: marking 1 and 2
            // and then unmarking 1 leaves only the second selected.
            Assert.Equal(new[] { false, true }, new[] { 1, 2 }.Select(n => list.GetNthErr(n).Selected));
            list.RemoveErr(1);
            // RemoveErr(1) drops the first error, so positions 1 and 2 now return checks 2 and 3.
            Assert.Equal(new[] { 2, 3 }, new[] { 1, 2 }.Select(n => (int)list.GetNthErr(n).CheckID));
        }

        [Fact]
        public void A7_NetCompareErrorRecord()
        {
            HostJob.Reset();
            PlugInNetCompareError found = JobSetup.AddNetCompareError(GCB_NETCOMPARE_RESULT_TYPE.SHORT, 3, 4, GCB_NETCOMPARE_SIDE.BOTTOM, true, 150000, 50000);
            ENetCompareErr e = JobSetup.NetCompareRecord(found);
            Assert.Equal(3, e.ReferenceNetNum);
            Assert.Equal(4, e.SignalNetNum);
            Assert.Equal(GCB_NETCOMPARE_RESULT_TYPE.SHORT, e.ErrType);
            Assert.Equal(GCB_NETCOMPARE_SIDE.BOTTOM, e.SignalSide);
            Assert.True(e.IsMatchingNet);
            // The raw point 150000, 50000 reads back as 1.5, 0.5.
            Assert.Equal(1.5, e.PointXY.x.Value);
            Assert.Equal(0.5, e.PointXY.y.Value);
            ENetCompareErr copy = e.Clone;
            e.Dispose();
            Assert.Equal(4, copy.SignalNetNum);
            // After Dispose the record reads ErrType NONE and queues one message, while the clone
            // keeps signal net 4.
            Assert.Equal(GCB_NETCOMPARE_RESULT_TYPE.NONE, e.ErrType);
            Assert.Equal("Invalid ENetCompareErr object.", HostJob.Messages.Single());
        }

        [Fact]
        public void A8_NetCompareErrorListCountsColoursRemove()
        {
            HostJob.Reset();
            JobSetup.AddNetCompareError(GCB_NETCOMPARE_RESULT_TYPE.OPEN);
            JobSetup.AddNetCompareError(GCB_NETCOMPARE_RESULT_TYPE.OPEN);
            JobSetup.AddNetCompareError(GCB_NETCOMPARE_RESULT_TYPE.SHORT);
            JobSetup.AddNetCompareError(GCB_NETCOMPARE_RESULT_TYPE.EXTRA);
            ENetCompareErrList opens = new ENetCompareErrList();
            opens.AcquireOpenErrs();
            // AcquireOpenErrs collects only the two OPEN errors, so the short count is zero.
            Assert.Equal(2, opens.NAllErrs);
            Assert.Equal(0, opens.NShortErrs);
            ENetCompareErrList all = new ENetCompareErrList();
            all.AcquireAllNetCompareErrs();
            // The counts follow the four errors set up: 4 in all, 2 open, 1 short, 0 missing and 1
            // extra.
            Assert.Equal(new[] { 4, 2, 1, 0, 1 }, new[] { all.NAllErrs, all.NOpenErrs, all.NShortErrs, all.NMissingErrs, all.NExtraErrs });
            ENetCompareErrList merged = opens.Append(all);
            Assert.Equal(6, opens.NAllErrs);
            // Net compare RemoveErr takes a 0-based index, unlike the DFM list; the count drops to
            // 5 while merged keeps 6.
            opens.RemoveErr(0);
            Assert.Equal(new[] { 5, 6 }, new[] { opens.NAllErrs, merged.NAllErrs });
            opens.SetCurrentRefNetColor((GCB_COLOR)5);
            opens.SetCurrentSignalNetColor((GCB_COLOR)7);
            ENetCompareErrList clone = opens.Clone;
            Assert.Equal((GCB_COLOR)5, clone.CurrentRefNetColor);
            Assert.Equal((GCB_COLOR)7, clone.CurrentSignalNetColor);
            // UpdateToGWK replaces the job's error list with the five entries left in opens.
            opens.UpdateToGWK();
            Assert.Equal(5, HostJob.NetCompareErrors.Count);
            opens.Dispose();
            // A disposed list reads zero counts and queues one message.
            Assert.Equal(0, opens.NOpenErrs);
            Assert.Equal("Invalid ENetCompareErrList object.", HostJob.Messages.Single());
        }

        [Fact]
        public void A9_DataLayerPropertiesAndStatus()
        {
            HostJob.Reset();
            HostLayer h = JobSetup.AddUnassignedLayer("U");
            h.ToolListNum = 4;
            h.Polarity = GCB_LAYER_POLARITY.NEGATIVE;
            h.Unplated = true;
            h.OffsetX = 200000;
            h.PadColor = 6;
            // One pad on net 1 gives the layer net data; the unplated flag set above then makes
            // plating read MIXED.
            JobSetup.AddPad(h, 1, 1, net: 1);
            EDatalayer dl = Unassigned(1);
            Assert.Equal(4, dl.ToolListNum);
            Assert.Equal(GCB_TOOL_LIST_TYPE.GCB_TOOL_APERTURE, dl.ToolListType);
            Assert.True(dl.HasNetData);
            Assert.False(dl.IsDrillRout);
            Assert.Equal(GCB_LAYER_POLARITY.NEGATIVE, dl.Polarity);
            Assert.Equal(GCB_LAYER_PLATING.MIXED, dl.Plating);
            // The raw OffsetX of 200000 reads as 2.0, the same scale as the net compare points.
            Assert.Equal(2.0, dl.Xoffset.Value);
            Assert.Equal(0.0, dl.Yoffset.Value);
            Assert.Equal((GCB_COLOR)6, dl.PadColor);
            Assert.Equal(GCB_LAYER_EDIT_STATUS.VIEW, dl.EditStatus);
            // EditStatus starts at VIEW and keeps each value written, EDIT and then HIDDEN.
            dl.EditStatus = GCB_LAYER_EDIT_STATUS.EDIT;
            Assert.Equal(GCB_LAYER_EDIT_STATUS.EDIT, dl.EditStatus);
            dl.EditStatus = GCB_LAYER_EDIT_STATUS.HIDDEN;
            Assert.Equal(GCB_LAYER_EDIT_STATUS.HIDDEN, dl.EditStatus);
            Assert.Empty(HostJob.Messages);
        }

        [Fact]
        public void A9_IsEmptyAndHasDataOnEmptyFilledAndInvalidLayers()
        {
            HostJob.Reset();
            JobSetup.AddUnassignedLayer("empty");
            HostPad pad = JobSetup.AddPad(JobSetup.AddUnassignedLayer("pads"), 1, 1);
            EDatalayer empty = Unassigned(1), filled = Unassigned(2);
            Assert.True(empty.IsEmpty);
            Assert.False(empty.HasData);
            Assert.False(filled.IsEmpty);
            Assert.True(filled.HasData);
            Assert.False(filled.HasMarkedData);
            pad.Marked = true;
            // HasMarkedData follows the Marked flag of the job's pad without fetching the layer
            // again.
            Assert.True(filled.HasMarkedData);
            HostPart part = JobSetup.AddPart(JobSetup.AddUnassignedLayer("parts"), "U1", 0, 0);
            Assert.False(Unassigned(3).HasMarkedData);
            part.Marked = true;
            // Marked parts count too, not only pads.
            Assert.True(Unassigned(3).HasMarkedData);
            Assert.Empty(HostJob.Messages);
            EDatalayer invalid = new EDatalayer();
            Assert.False(invalid.IsEmpty);
            Assert.False(invalid.HasData);
            // An unbound EDatalayer reads false for both IsEmpty and HasData and queues a message.
            Assert.Equal("PI message 12", HostJob.Messages.Last());
        }

        [Fact]
        public void A10_DataLayerItemLists()
        {
            HostJob.Reset();
            HostLayer pads = JobSetup.AddUnassignedLayer("pads");
            JobSetup.AddPad(pads, 1, 1);
            pads.Steps.Add(new HostStep());
            JobSetup.AddPart(JobSetup.AddUnassignedLayer("parts"), "U1", 1, 1);
            EDatalayer dp = Unassigned(1), dq = Unassigned(2);
            Assert.NotNull(dp.CreatePadList());
            Assert.NotNull(dp.CreateTraceList());
            // Each list is null when the layer has no items of that kind, yet a trace list comes
            // back even with no traces present.
            Assert.Null(dp.CreatePartList());
            Assert.Null(dq.CreatePadList());
            Assert.NotNull(dq.CreatePartList());
            // On the parts layer the bounded pad list is non-null although the plain CreatePadList
            // above returns null.
            Assert.NotNull(dq.CreateBoundedPadList(new ERect(0, 0, 2, 2), true));
            Assert.NotNull(dq.CreateBoundedPartList(new ERect(0, 0, 2, 2), false));
            Assert.Null(dp.CreateBoundedPartList(new ERect(0, 0, 2, 2), false));
            pads.Optimized = false;
            // Once Optimized is false, the bounded trace list is null.
            Assert.Null(dp.CreateBoundedTraceList(new ERect(0, 0, 2, 2), false));
            Assert.Null(new EDatalayer().CreateBoundedTraceList(new ERect(), false));
            Assert.NotNull(dp.CreateStepAndRepeatList());
            dp.ClearStepAndRepeatList();
            // Clearing the step-and-repeat list removes the job's steps as well.
            Assert.Empty(pads.Steps);
        }

        [Fact]
        public void A11_PhysicalLayerCopyMove()
        {
            HostJob.Reset();
            JobSetup.AddDataLayer(JobSetup.AddPhysicalLayer("Top"), "top pads");
            JobSetup.AddPhysicalLayer("Inner");
            JobSetup.AddPhysicalLayer("Bottom");
            using (EPhysicalLayers pls = new EPhysicalLayers())
            {
                // M and N are 1-based, and N = 0 means the front: copying the first layer after
                // the third appends a second Top.
                Assert.Equal(PI_ERR.GCBERR_OK, pls.CopyMthPhysicalLayerAfterNth(1, 3));
                Assert.Equal(new[] { "Top", "Inner", "Bottom", "Top" }, HostJob.Physical.Select(p => p.Name));
                // The copy gets its own data layers with new IDs.
                Assert.NotEqual(HostJob.Physical[0].DataLayers[0].Id, HostJob.Physical[3].DataLayers[0].Id);
                Assert.Equal(PI_ERR.GCBERR_OK, pls.MoveMthPhysicalLayerAfterNth(3, 0));
                // Moving the third layer (Bottom) after the 0th puts it first.
                Assert.Equal(new[] { "Bottom", "Top", "Inner", "Top" }, HostJob.Physical.Select(p => p.Name));
                // Only four layers exist, so M = 5 fails with a negative code.
                Assert.True(pls.MoveMthPhysicalLayerAfterNth(5, 0) < 0);
            }
        }

        [Fact]
        public void A12_HoleRoutLayerCopyMove()
        {
            HostJob.Reset();
            JobSetup.AddHoleRoutLayer("drill");
            JobSetup.AddHoleRoutLayer("rout");
            using (EHoleRoutLayers hr = new EHoleRoutLayers())
            {
                Assert.Equal(PI_ERR.GCBERR_OK, hr.CopyMthHoleRoutLayerAfterNth(2, 0));
                Assert.Equal(PI_ERR.GCBERR_OK, hr.MoveMthHoleRoutLayerAfterNth(2, 3));
                // Copying rout to the front gives rout, drill, rout; moving the second (drill)
                // after the third gives rout, rout, drill.
                Assert.Equal(new[] { "rout", "rout", "drill" }, Names(HostJob.HoleRout));
                // M = 0 names no layer, so the copy fails.
                Assert.True(hr.CopyMthHoleRoutLayerAfterNth(0, 1) < 0);
            }
        }

        [Fact]
        public void A13_UnassignedLayersAddCopyMove()
        {
            HostJob.Reset();
            JobSetup.AddUnassignedLayer("a");
            using (EUnassignedLayers ul = new EUnassignedLayers())
            {
                Assert.Equal(PI_ERR.GCBERR_OK, ul.AddNewUnassignedLayer(0));
                Assert.Equal(PI_ERR.GCBERR_OK, ul.AddNewUnassignedScratchLayer(2));
                Assert.Equal(new[] { false, false, true }, HostJob.Unassigned.Select(l => l.Scratch));
                Assert.Equal(PI_ERR.GCBERR_OK, ul.CopyMthUnassignedLayerAfterNth(2, 3));
                Assert.Equal(PI_ERR.GCBERR_OK, ul.MoveMthUnassignedLayerAfterNth(4, 0));
                // The steps trace as follows: "", a; then "", a, scratch; copy the second after
                // the third: "", a, "", a; move the fourth to the front: a, "", a, "".
                Assert.Equal(new[] { "a", "", "a", "" }, Names(HostJob.Unassigned));
                Assert.True(ul.AddNewUnassignedLayer(9) < 0);
                // The refused add after position 9 leaves the count at four.
                Assert.Equal(4, HostJob.Unassigned.Count);
            }
        }

        [Fact]
        public void A14_UnitsOutsideMilsToMicrometersAreRefused()
        {
            HostJob.Reset();
            Globals.GCBUNITS = (int)GCB_UNITS.MICROMETERS;
            Globals.GCBUNITS = (int)GCB_UNITS.MILS;
            Assert.Empty(HostJob.Messages);
            Globals.GCBUNITS = (int)GCB_UNITS.MILS - 1;
            Globals.GCBUNITS = (int)GCB_UNITS.MICROMETERS + 1;
            // Values one below MILS and one above MICROMETERS are refused, so the last accepted
            // value, MILS, stays, and each refusal queues a message.
            Assert.Equal((int)GCB_UNITS.MILS, Globals.GCBUNITS);
            Assert.Equal(new[] { "PI message 5", "PI message 5" }, HostJob.Messages);
        }

        [Fact]
        public void A14_EditModeMapsNativeCodes()
        {
            HostJob.Reset();
            GCB_EDIT_MODE[] modes = { GCB_EDIT_MODE.PADS, GCB_EDIT_MODE.TRACES, GCB_EDIT_MODE.BOTH, GCB_EDIT_MODE.LAYERS };
            // Native codes 0 to 3 map to PADS, TRACES, BOTH and LAYERS, in both directions.
            for (int code = 0; code < 4; code++)
            {
                Globals.GCBEDITMODE = modes[code];
                Assert.Equal(code, HostJob.EditMode);
                Assert.Equal(modes[code], Globals.GCBEDITMODE);
            }
            HostJob.EditMode = 7;
            // The unlisted native code 7 reads as BOTH.
            Assert.Equal(GCB_EDIT_MODE.BOTH, Globals.GCBEDITMODE);
            Globals.GCBEDITMODE = (GCB_EDIT_MODE)9;
            // Writing an undefined mode leaves the native code at 7 and queues one message.
            Assert.Equal(7, HostJob.EditMode);
            Assert.Equal("Invalid Edit Mode.", HostJob.Messages.Single());
        }

        [Fact]
        public void A15_NetListResultsCountsAndNames()
        {
            HostJob.Reset();
            JobSetup.AddNet("GND", plane: true);
            JobSetup.AddNet("VCC");
            JobSetup.AddNet("SIG", active: false);
            using (ENetListResults nets = new ENetListResults())
            {
                // The three nets give 3 in total, 1 plane net (GND) and 2 active nets, since SIG
                // is inactive.
                Assert.Equal(new[] { 3, 1, 2 }, new[] { nets.NNets, nets.NPlaneNets, nets.NActiveNets });
                nets.ClearNames();
                // ClearNames keeps the net count.
                Assert.Equal(3, nets.NNets);
            }
        }

        [Fact]
        public void A16_MeasureCopyIsDeep()
        {
            // Takes no job data, so no reset is needed; new points and distances start at zero.
            EMeasure m = new EMeasure();
            Assert.Equal(0.0, m.SecondPoint.y.Value);
            m.FirstPoint.x.Value = 2;
            m.Distance.Value = 3;
            EMeasure copy = new EMeasure(m);
            m.FirstPoint.x.Value = 5;
            m.Distance.Value = 6;
            // The copy constructor copies deeply: changes to the original after copying leave the
            // copy at 2 and 3.
            Assert.Equal(2, copy.FirstPoint.x.Value);
            Assert.Equal(3, copy.Distance.Value);
            Assert.Equal(0.0, copy.Length.Value);
        }
    }
}
