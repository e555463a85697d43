using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WeldeNorHelper;
using Xunit;

namespace WeldeNor.Tests
{
    /// <summary>GCExtensions jobs B18-B35 on a job laid out with the stand-in, and the rules they rest on.</summary>
    public class GCExtensionsFeatureTests
    {
        /// <summary>
        /// First data layer of the group that the layer's group text names.
        /// </summary>
        static EDatalayer DL(HostLayer l) { return new ELayerGroup(l.GroupText).GetFirstLayer(); }

        static ELayerGroup LG(HostLayer l) { return new ELayerGroup(l.GroupText); }

        /// <summary>
        /// Joins with newlines; passing a final "" yields the trailing newline that each report
        /// line ends with.
        /// </summary>
        static string Lines(params string[] l) { return string.Join(Environment.NewLine, l); }

        /// <summary>A new job with one data layer on a top circuit layer.</summary>
        static HostLayer TopLayer()
        {
            HostJob.Reset();
            return JobSetup.AddDataLayer(JobSetup.AddPhysicalLayer("Top", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.CIRCUIT), "Top");
        }

        /// <summary>
        /// A job in mils: a top signal layer in edit, a top mask layer, two top part layers (in that
        /// order); apertures round 30, round 20, round 50, square 30; nets "gnd" and "NONE".
        /// </summary>
        static HostLayer[] TestPadJob()
        {
            HostLayer s = TopLayer();
            // Units are mils, so aperture sizes 30, 20, 50 and 30 below are mils and reports print
            // them as such.
            HostJob.Units = (int)GCB_UNITS.MILS;
            s.Status = GCB_LAYER_EDIT_STATUS.EDIT;
            HostLayer m = JobSetup.AddDataLayer(JobSetup.AddPhysicalLayer("Mask", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.SOLDERMASK), "Mask");
            HostPhysicalLayer assy = JobSetup.AddPhysicalLayer("Assy", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.COMPONENT);
            HostLayer[] parts = { JobSetup.AddDataLayer(assy, "TH"), JobSetup.AddDataLayer(assy, "SMD") };
            // Both part layers are made part lists, so parts can be read from them.
            parts.ToList().ForEach(l => l.ToolListType = GCB_TOOL_LIST_TYPE.GCB_TOOL_PARTLIST);
            // Apertures become tools 1 to 4 in this order: round 30, round 20, round 50, square
            // 30.
            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_ROUND, 30);
            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_ROUND, 20);
            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_ROUND, 50);
            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_SQUARE, 30);
            // Nets are numbered from 1, so net 1 is gnd and net 2 is NONE.
            JobSetup.AddNet("gnd");
            JobSetup.AddNet("NONE");
            return new[] { s, m, parts[0], parts[1] };
        }

        /// <summary>A test point pad at (x, 0).</summary>
        static HostPad TestPad(HostLayer l, double x, int tool, int net = 1)
        {
            // net defaults to 1, which is gnd.
            HostPad p = JobSetup.AddPad(l, x, 0, net);
            p.Tool = tool;
            p.TestPoint = true;
            return p;
        }

        [Fact]
        public void B18_ZoomSelectedPadsAndJumpToPart()
        {
            HostLayer l = TopLayer();
            // From this version the zoom is left to the host's zoom-selected, with no window
            // computed.
            HostJob.Version = "22.1.0";
            HostPad pad = JobSetup.AddPad(l, 1, 1, marked: true);
            LG(l).ZoomSelectedPads();
            Assert.Equal(new[] { "ZoomExtents", "ZoomSelected", "ZoomOut" }, HostJob.Requests);
            HostJob.Requests.Clear();
            HostLayer parts = JobSetup.AddDataLayer(l.Physical, "Parts");
            HostPart u1 = JobSetup.AddPart(parts, "U1", 2, 3);
            // Jumping to a part sends the requests below, marks the part, unmarks the pad and
            // makes the part layer editable.
            DL(parts).GetParts().First().GfJumpToThisPart();
            Assert.Equal(new[] { "CarryCrosshair False", "JumpXY 2,3", "ZoomSelected" }, HostJob.Requests);
            Assert.True(u1.Marked && !pad.Marked && parts.IsEditable);
        }

        [Fact]
        public void B18_BeforeVersion19TheWindowIsTheMarkedPadsGrownBy20()
        {
            HostLayer l = TopLayer();
            // Before version 19 the window is computed from the marked pads.
            HostJob.Version = "18.0";
            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_ROUND, 2);
            JobSetup.AddPad(l, 10, 10, marked: true);
            JobSetup.AddPad(l, 30, 20, marked: true);
            JobSetup.AddPad(l, 99, 99);
            LG(l).ZoomSelectedPads();
            // Round 2 pads at 10,10 and 30,20 span 9..31 by 9..21; grown by 20 that gives -11,-11
            // to 51,41. The unmarked pad at 99,99 is ignored.
            Assert.Equal(new[] { "SetEditWindow -11,-11,51,41", "ZoomIn" }, HostJob.Requests);
        }

        [Fact]
        public void B19_DeleteAllPadsAndTracesOfTheGroup()
        {
            HostLayer a = TopLayer(), b = JobSetup.AddUnassignedLayer("U");
            JobSetup.AddPad(a, 1, 1);
            JobSetup.AddPad(a, 2, 2, marked: true);
            JobSetup.AddPad(b, 3, 3);
            JobSetup.AddTrace(a, 0, 0, 1, 1);
            JobSetup.AddTrace(b, 0, 0, 2, 2);
            // Group text for two layers is joined with a comma.
            ELayerGroup lg = new ELayerGroup(a.GroupText + "," + b.GroupText);
            // Deletion covers marked and unmarked pads on both layers.
            Assert.Equal(3, lg.DelAllPads());
            Assert.Equal(2, lg.DelAllTraces());
            Assert.Equal(0, a.Pads.Count + b.Pads.Count + a.Traces.Count + b.Traces.Count);
        }

        [Fact]
        public void B20_DrawBoxAndPad()
        {
            HostLayer l = TopLayer();
            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_ROUND, 0.01);
            EDatalayer dl = DL(l);
            // The box is drawn as four traces, one starting at each corner.
            Assert.Equal(PI_ERR.GCBERR_OK, dl.CreateBox(new ERect(0, 0, 2, 1)));
            Assert.Equal(new[] { "0,0", "0,1", "2,0", "2,1" }, l.Traces.Select(t => t.X1 + "," + t.Y1).OrderBy(s => s));
            // The square 0.05 aperture is added to list 1 after the round 0.01, becoming tool 2.
            Assert.True(dl.CreatePadNonCustom(new EDistance(3), new EDistance(4), 2, GCB_APER_TYPE.GCB_AT_SQUARE, 0.05));
            HostPad p = l.Pads.Single();
            Assert.Equal(new[] { 3.0, 4, 2, 2 }, new[] { p.X, p.Y, p.Net, p.Tool });
            Assert.Equal(0.05, HostJob.ApertureLists[1].Apers[1].Dim1);
        }

        [Fact]
        public void B21_ApertureListsAndPadRetooling()
        {
            HostLayer l = TopLayer();
            // The layer uses list 3, so list 1 stays unused.
            l.ToolListNum = 3;
            JobSetup.AddAper(3, GCB_APER_TYPE.GCB_AT_ROUND, 0.01);
            JobSetup.AddPad(l, 1, 1, marked: true);
            JobSetup.AddPad(l, 2, 2);
            EDatalayer dl = DL(l);
            Assert.Equal(3, dl.GetApertureList().Index);
            // Only the marked pad is retooled: the new square 0.02 becomes tool 2, and the return
            // value 1 is the number of pads changed.
            Assert.Equal(1, dl.NewToolPadWithCreate(GCB_APER_TYPE.GCB_AT_SQUARE, 0.02));
            Assert.Equal(new[] { 2, 1 }, l.Pads.Select(p => p.Tool));
            // An existing round 0.01 is found as index 1, so the list keeps two entries and none
            // is added.
            Assert.Equal(1, dl.GetApertureList().FindOrCreateNonCustom(GCB_APER_TYPE.GCB_AT_ROUND, 0.01, 0).Index);
            Assert.Equal(2, HostJob.ApertureLists[3].Apers.Count);
            Assert.Equal(1, GCExtensions.GetUnusedApertureList().Index);
            Assert.Equal(3, GCExtensions.GetAvailableApertureList().Index);
        }

        [Fact]
        public void B22_DrillRackAndDrillRetooling()
        {
            HostJob.Reset();
            HostLayer h = JobSetup.AddHoleRoutLayer("Drill");
            JobSetup.AddDrill(1, 0.03);
            JobSetup.AddDrill(1, 0.04);
            JobSetup.AddPad(h, 1, 1, marked: true);
            EDatalayer dl = DL(h);
            // 0.04 already exists as drill 2, so the marked pad takes tool 2 and no drill is
            // added.
            Assert.Equal(1, dl.NewToolDrillWithCreate(0.04));
            Assert.Equal(2, h.Pads[0].Tool);
            // 0.05 is missing and is appended as index 3.
            Assert.Equal(3, dl.GetDrillRack().FindOrCreateDrill(new EDistance(0.05)).Index);
            Assert.Equal(new[] { 0.03, 0.04, 0.05 }, HostJob.Racks[1].Drills);
            JobSetup.AddDrill(1, 0.05);
            // After a duplicate 0.05 is added, the search still returns the first match, 3.
            Assert.Equal(3, dl.GetDrillRack().FindOrCreateDrill(new EDistance(0.05)).Index);
        }

        [Fact]
        public void B23_CountAttributedFeaturesOnApertureLayersOnly()
        {
            HostLayer l = TopLayer(), h = JobSetup.AddHoleRoutLayer("Drill");
            JobSetup.AddPad(l, 1, 1).Attributes["Comment"] = "a";
            JobSetup.AddPad(l, 2, 2, marked: true).Attributes["Comment"] = "b";
            JobSetup.AddPad(l, 3, 3);
            JobSetup.AddTrace(l, 0, 0, 1, 1).Attributes["Comment"] = "c";
            JobSetup.AddPad(h, 1, 1).Attributes["Comment"] = "d";
            HostLayer n = JobSetup.AddUnassignedLayer("Notes");
            JobSetup.AddPad(n, 1, 1).Attributes["Comment"] = "e";
            // Two pads and one trace carry attributes; the marked flag plays no part in the count.
            Assert.Equal(3, LG(l).AttributeCount());
            // The pad on the unassigned Notes layer adds one to the count.
            Assert.Equal(4, new ELayerGroup(l.GroupText + "," + n.GroupText).AttributeCount());
            Assert.Equal(2, DL(l).AttributeCountPads());
            Assert.Equal(1, DL(l).AttributeCountTraces());
            // The drill layer's attributed pad is not counted.
            Assert.Equal(0, DL(h).AttributeCount());
        }

        [Fact]
        public void B24_PartsAsGCPartsWithTheirSide()
        {
            HostJob.Reset();
            HostLayer l = JobSetup.AddDataLayer(JobSetup.AddPhysicalLayer("Assy", GCB_PHYSLAYER_SIDE.BOTTOM, GCB_PHYSLAYER_TYPE.COMPONENT), "Parts");
            JobSetup.AddPart(l, "U1", 1, 2, new HostPin { Name = "A1", X = 1, Y = 2 });
            JobSetup.AddPart(l, "U2", 3, 4).Marked = true;
            EDatalayer dl = DL(l);
            // true restricts the result to marked parts.
            Part marked = dl.GetParts(true).Single();
            Assert.Equal("U2", marked.RefDes);
            // The side comes from the bottom physical layer the part layer sits on.
            Assert.Equal(BoardSide.Bot, marked.GetPartSide());
            GCPart u1 = dl.GetParts().First().AsGCPart();
            Assert.Equal("U1 Bot A1", u1.Refdes + " " + u1.Side + " " + u1.GCPartPins.Single().PinName);
            HostLayer u = JobSetup.AddUnassignedLayer("U");
            JobSetup.AddPart(u, "U3", 0, 0);
            // A part on an unassigned layer has no side.
            Assert.Equal(BoardSide.None, DL(u).GetParts().Single().AsGCPart().Side);
        }

        [Fact]
        public void B25_SelectPartsWithEmptyRefDesOrPartNumber()
        {
            HostJob.Reset();
            HostLayer l = JobSetup.AddUnassignedLayer("Parts");
            JobSetup.AddPart(l, "U1", 0, 0).PartNumber = "PN1";
            // A refdes of one space counts as empty.
            JobSetup.AddPart(l, " ", 1, 0).PartNumber = "PN2";
            JobSetup.AddPart(l, "U3", 2, 0).PartNumber = " ";
            EPartList pl = DL(l).CreatePartList();
            // Only the part with the blank refdes is selected.
            Assert.Equal(1, pl.SelectEmptyRefDes());
            Assert.Equal(new[] { false, true, false }, l.Parts.Select(p => p.Marked));
            Assert.Equal(1, pl.SelectEmptyPartNumber());
            Assert.True(l.Parts[2].Marked);
        }

        [Fact]
        public void B26_ImportCADXYCreatesPartsOfEachType()
        {
            HostJob.Reset();
            HostLayer l = JobSetup.AddUnassignedLayer("Parts");
            l.ToolListType = GCB_TOOL_LIST_TYPE.GCB_TOOL_PARTLIST;
            StringBuilder sb = new StringBuilder();
            // The layer is a part list, so every component is created and nothing is written to
            // sb.
            LG(l).ImportCADXY(sb, new List<IComponent>
            {
                new GCComponent("U1", 1, 2, 90, "SO8", BoardSide.Top, "PN1"),
                new GCComponent("F1", 3, 4, 0, "FID", BoardSide.Top, "", PartType.Fiducial),
                new GCComponent("O1", 5, 6, 0, "", BoardSide.Top, "", PartType.Offset)
            });
            Assert.Equal("", sb.ToString());
            Assert.True(l.IsEditable);
            // O1 has neither part number nor package, so both fields come out empty.
            Assert.Equal(new[] { "U1 1 2 90 PN1 SO8", "F1 3 4 0  FID", "O1 5 6 0  " }, l.Parts.Select(p => string.Join(" ", p.RefDes, p.X, p.Y, p.Rotation, p.PartNumber, p.Package)));
            // A fiducial becomes a fiducial part, and an offset becomes unknown.
            Assert.Equal(new[] { GCB_PART_TYPE.GCB_PT_COMPONENT, GCB_PART_TYPE.GCB_PT_FIDUCIAL, GCB_PART_TYPE.GCB_PT_UNKNOWN }, l.Parts.Select(p => p.Type).ToArray());
        }

        [Fact]
        public void ImportCADXYReportsEachPartItCouldNotCreate()
        {
            HostLayer l = TopLayer();
            StringBuilder sb = new StringBuilder();
            LG(l).ImportCADXY(sb, new List<IComponent> { new GCComponent("U1", 1, 2, 0, "SO8", BoardSide.Top), new GCComponent("U2", 3, 4, 0, "SO8", BoardSide.Top) });
            // A circuit layer is not a part list, so each part fails with GCBERR_BAD_LAYER. The
            // import goes on after the first failure and writes one line for each part.
            Assert.Equal(Lines("Error Creating Parts U1 : GCBERR_BAD_LAYER", "Error Creating Parts U2 : GCBERR_BAD_LAYER", ""), sb.ToString());
            Assert.Empty(l.Parts);
        }

        [Fact]
        public void B27_SelectTestablePadsReportsRejectsThenReducesSameNet()
        {
            HostLayer[] j = TestPadJob();
            HostLayer s = j[0], m = j[1];
            // Pads at 1000 to 6000: tools round 50, round 30, round 20, round 30, round 30, round
            // 30, and the last is SMD.
            TestPad(s, 1000, 3);
            TestPad(s, 2000, 1);
            TestPad(s, 3000, 2);
            TestPad(s, 4000, 1);
            TestPad(s, 5000, 1);
            TestPad(s, 6000, 1).SMD = true;
            foreach (int x in new[] { 1000, 2000, 3000, 5000 })
                JobSetup.AddPad(m, x, 0);
            // The mask pad at 4000 is square, and that pad is still reported as NoMask.
            JobSetup.AddPad(m, 4000, 0).Tool = 4;
            JobSetup.AddPart(j[3], "U5", 5000, 0);
            // The report does not begin with "old", so the builder is cleared before the report is
            // written.
            StringBuilder sb = new StringBuilder("old");
            Assert.Equal(3, LG(s).SelectTestablePads(LG(m), LG(j[3]), sb));
            // Only rejected pads are listed: 4000, 5000 under the part, and the SMD pad at 6000
            // with an empty Error. The three pads left out match the count of 3.
            Assert.Equal(Lines("X\tY\tNetName\tRoundSize\tError", "4000\t0\tgnd\t30\tNoMask", "5000\t0\tgnd\t30\tCoveredByPart", "6000\t0\tgnd\t30\t", ""), sb.ToString());
            // Each selected pad gets its net name in upper case as an attribute.
            Assert.Equal(new[] { "GND", "GND", "GND" }, s.Pads.SelectMany(p => p.Attributes.Values));
            // Reducing by same net leaves two of the three marked, those at 1000 and 2000.
            Assert.Equal(2, LG(s).SelectReducedSameNet());
            Assert.Equal(new[] { true, true, false, false, false, false }, s.Pads.Select(p => p.Marked));
        }

        [Fact]
        public void SolderMaskOpenFilterRejectReasons()
        {
            HostLayer[] j = TestPadJob();
            HostLayer s = j[0], m = j[1];
            for (int x = 1000; x <= 6000; x += 1000)
                TestPad(s, x, x == 2000 ? 2 : 1, x == 6000 ? 2 : 1);
            for (int x = 2000; x <= 6000; x += 1000)
                JobSetup.AddPad(m, x, 0);
            JobSetup.AddPart(j[3], "U3", 3000, 0);
            // J4 is a through-hole part on the TH layer.
            JobSetup.AddPart(j[2], "J4", 4000, 0).PackageType = (int)GCB_PACKAGE_TYPE.FBIS_PKG_THRU_HOLE;
            StringBuilder sb = new StringBuilder();
            Assert.Equal(1, LG(s).SelectTestablePads(LG(m), LG(j[3]), sb, GCExtensions.TestPadSelectSolderMaskOpenFilter));
            // Without a mask pad the result is NoMask, a round 20 pad fails the minimum, pads
            // under parts are rejected, and the NONE-net pad is listed with an empty Error. Only
            // 5000 passes, at pad index 4.
            Assert.Equal(Lines("X\tY\tNetName\tRoundSize\tError", "1000\t0\tgnd\t30\tNoMask", "2000\t0\tgnd\t20\tFailMinPad RoundSize = 20.00",
                "3000\t0\tgnd\t30\tCoveredByPart", "4000\t0\tgnd\t30\tTHPartPad", "6000\t0\tNONE\t30\t", ""), sb.ToString());
            Assert.True(s.Pads[4].Marked);
            StringBuilder err = new StringBuilder();
            // With a null mask and an empty part group, the filter accepts the pad and writes one
            // warning for each.
            Assert.True(GCExtensions.TestPadSelectSolderMaskOpenFilter(DL(s).GetPads().ElementAt(4), null, new ELayerGroup(""), err));
            Assert.Equal(Lines("TestPadSelectSolderMaskOpenOnlyFilter : There is Null Solder Mask!", "TestPadSelectSolderMaskOpenOnlyFilter : There is 0 Part Bom Layer!", ""), err.ToString());
        }

        [Fact]
        public void B29_RegisterPadsMovesTheRegisterPadFoundOnAMarkedPadOntoIt()
        {
            HostLayer l = TopLayer();
            HostLayer r = JobSetup.AddUnassignedLayer("register");
            // Round 0.5, so a pad within 0.25 of a marked pad's centre lies on it.
            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_ROUND, 0.5);
            HostPad a = JobSetup.AddPad(r, 1.125, 1);
            JobSetup.AddPad(l, 1, 1, marked: true);
            JobSetup.AddPad(r, 5, 5);
            HostPad b = JobSetup.AddPad(JobSetup.AddUnassignedLayer("register2"), 1, 1.125);
            // Pads on both register layers that sit 0.125 off the marked pad at 1,1 are moved onto
            // it; the pad at 5,5 is not.
            Assert.Equal(2, GCExtensions.RegisterPads(DL(l), new ELayerGroup("U.1,U.2")));
            Assert.Equal(new[] { 1.0, 1, 1, 1 }, new[] { a.X, a.Y, b.X, b.Y });
        }

        [Fact]
        public void B30_StepAndRepeatInfo()
        {
            HostLayer l = TopLayer();
            l.Steps.Add(new HostStep { Condition = GCB_STEP_AND_REPEAT_CONDITION.CONDITION_6, Marked = true, XOffset = 2, YOffset = 3 });
            l.Steps.Add(new HostStep { Condition = GCB_STEP_AND_REPEAT_CONDITION.CONDITION_2 });
            Func<List<StepAndRepeatInfo>, IEnumerable<string>> text = i => i.Select(s => string.Join(" ", s.Rotation, s.Mirror, s.IsMarked, s.XOffset, s.YOffset));
            // CONDITION_6 gives 90 degrees mirrored, and CONDITION_2 gives 180 unmirrored; the
            // offsets and mark are carried through.
            Assert.Equal(new[] { "90 True True 2 3", "180 False False 0 0" }, text(DL(l).GetStepAndRepeatInfoList()));
            // The list read directly and the one converted from the step-and-repeat list must
            // agree item for item.
            Assert.Equal(text(DL(l).GetStepAndRepeatInfoList()), text(DL(l).CreateStepAndRepeatList().AsStepAndRepeatInfoList()));
        }

        [Fact]
        public void B31_ProductVersionAndUnits()
        {
            HostJob.Reset();
            // The product name after the "gc-" prefix selects the product.
            HostJob.Product = "gc-" + GCApplicationProduct.PowerPlace;
            HostJob.Version = "22.1.0";
            Assert.Equal(GCApplicationProduct.PowerPlace, GCExtensions.GetGCApplicationProduct());
            Assert.Equal(new Version(22, 1, 0), GCExtensions.GetWeldeNorVersion());
            // 22.1.0 passes and 22.0.9 below does not, so the minimum lies above 22.0.9 and no
            // higher than 22.1.0.
            Assert.True(GCExtensions.MinVersionCheck());
            Assert.Equal(GCB_UNITS.MM, GCExtensions.ConvertUnitsToGCB_Units(Units.MM));
            // Right after Reset the unit text is Inches.
            Assert.Equal("Inches", GCExtensions.GetUnitText());
            HostJob.UnitChoice = (int)GCB_UNITS.MM;
            // SetJobUnit takes the host's unit choice and returns it, and the unit text follows
            // it.
            Assert.Equal(GCB_UNITS.MM, GCExtensions.SetJobUnit());
            Assert.Equal("MM", GCExtensions.GetUnitText());
            HostJob.Product = "other";
            HostJob.Version = "22.0.9";
            Assert.Equal(GCApplicationProduct.Unknown, GCExtensions.GetGCApplicationProduct());
            Assert.False(GCExtensions.MinVersionCheck());
        }

        [Fact]
        public void B32_ErrorCaptureAndExceptionDetails()
        {
            string d = GCExtensions.GetExceptionDetails(new Exception("outer", new InvalidOperationException("inner")));
            // Inner exceptions follow the outer message after a marker line.
            Assert.Matches("^Message : outer(.|\\n)*==>Has InnerException ...(.|\\n)*Message : inner", d);
            Assert.StartsWith("Exception is null", GCExtensions.GetExceptionDetails(null));
        }

        [Fact]
        public void B33_JobFilePathNameAndFolder()
        {
            HostJob.Reset();
            HostJob.JobFile = Path.GetTempFileName();
            Assert.Equal(HostJob.JobFile, GCExtensions.GetGWKFilePath());
            Assert.Equal(Path.GetFileName(HostJob.JobFile), GCExtensions.GetGWKFileName());
            Assert.Equal(Path.GetDirectoryName(HostJob.JobFile), GCExtensions.GetWorkDirectory());
            File.Delete(HostJob.JobFile);
            // Once the file is deleted the name comes back empty, so the name is given only for an
            // existing file.
            Assert.Equal("", GCExtensions.GetGWKFileName());
            // Under Mono the elevated check is true only for the root user.
            Assert.Equal(Environment.UserName == "root", GCExtensions.IsInElevatedPrivileges());
        }

        [Fact]
        public void B34_FontNames()
        {
            Assert.Equal("ARIAL BLACK", GCB_FONT.GCB_FONT_ARIAL_BLACK.FontName());
            Dictionary<GCB_FONT, string> names = GCExtensions.GetFontValName();
            // One name for each enum value.
            Assert.Equal(Enum.GetValues(typeof(GCB_FONT)).Length, names.Count);
            Assert.Equal("NORMAL", names[GCB_FONT.GCB_FONT_NORMAL]);
        }

        [Fact]
        public void B35_StringAndNumberHelpers()
        {
            Assert.Equal("bc", "abcdef".SubstringExactly(1, 2));
            // A length of 5 from index 4 runs past the end and is cut to the 2 characters left,
            // with no exception.
            Assert.Equal("ef", "abcdef".SubstringExactly(4, 5));
            // Commas, bars and spaces all separate numbers, and "x" is dropped.
            Assert.Equal(new[] { 1.0, 2, 3 }, GCExtensions.GetDoubles("1,2|x 3"));
            // An extension method can be called on a null string, and it returns true.
            Assert.True(((string)null).ISNullOrEmpty());
            Assert.False("a".ISNullOrEmpty());
        }
    }
}
