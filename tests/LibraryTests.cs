/*
 * Covers the remaining helper classes (comment tokens, part snapshots, placement records,
 * reference nets, layer-group expressions, placement-program output, nets, polygons,
 * step-and-repeat, text apertures, drills, outlines, selection and angles) against jobs built with
 * JobSetup. Each test calls HostJob.Reset first, or uses no job at all, so it builds exactly the
 * layers, apertures, nets and parts its assertions count. The helpers reach a host layer through
 * its group text, so library calls act on the same host objects the asserts then read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WeldeNorHelper;
using WeldeNorHelper.MCOUT;
using WeldeNorHelper.Utilities;
using Xunit;

namespace WeldeNor.Tests
{
    /// <summary>The rest of WeldeNorHelper (jobs C6-C26) on a job laid out with JobSetup.</summary>
    public class LibraryTests
    {
        /// <summary>
        /// Builds the group from the host layer's group text, so library calls see the layer
        /// JobSetup made.
        /// </summary>
        static ELayerGroup Group(HostLayer l) { return new ELayerGroup(l.GroupText); }

        /// <summary>
        /// First data layer of that group; for a single-layer group this is the layer itself.
        /// </summary>
        static EDatalayer View(HostLayer l) { return Group(l).GetFirstLayer(); }

        /// <summary>
        /// Pins are 1 by 1, so a part's pin box is each pin centre ±0.5.
        /// </summary>
        static HostPin Pin(string name, double x, double y) { return new HostPin { Name = name, X = x, Y = y, Width = 1, Height = 1 }; }

        /// <summary>A data layer on a new physical layer of that side and type.</summary>
        static HostLayer Layer(string name, GCB_PHYSLAYER_SIDE side, GCB_PHYSLAYER_TYPE type)
        {
            // Each call makes its own physical layer, so two calls with the same side and type
            // give two separate layers.
            return JobSetup.AddDataLayer(JobSetup.AddPhysicalLayer(name, side, type), name);
        }

        [Fact]
        public void C6_CommentTokens()
        {
            // Commas, spaces and slashes all split the text, and the comma followed by a space
            // yields an empty token between A and b.
            var c = new CommentAttrib("A, b/C");
            Assert.Equal(new[] { "A", "", "b", "C" }, c.ToArray());
            // The lookup ignores case by default; passing true makes B miss b.
            Assert.True(c.HasString("B"));
            Assert.False(c.HasString("B", true));
            c.Remove("");
            c.Add("D");
            c.Remove("b");
            // Tokens are joined with '/', and A//C/D still holds one empty token after the two
            // removals and the added D.
            Assert.Equal("A//C/D", c.ToString());
            // A null comment gives an empty string instead of throwing.
            Assert.Equal("", new CommentAttrib(null).ToString());
        }

        [Fact]
        public void C7_PartSnapshotAndWriteBack()
        {
            HostJob.Reset();
            HostLayer l = Layer("Top parts", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.COMPONENT);
            HostPart hp = JobSetup.AddPart(l, "R1", 10, 10, Pin("1", 9, 10), Pin("2", 11, 10));
            hp.MachineParam = "Speed:5";
            // AsGCPart takes a snapshot of the host part; the side comes from the top component
            // layer and the pins keep their order.
            GCPart p = View(l).GetParts().First().AsGCPart();
            Assert.Equal(BoardSide.Top, p.Side);
            Assert.Equal(new[] { "1", "2" }, p.GCPartPins.Select(n => n.PinName));
            // The machine parameter Speed:5 has no DATUM entry, so the part is not a datum.
            Assert.False(p.IsDatum);
            // These updates write through to the host part: the refdes is trimmed to R2 and
            // rotation 450 is stored as 90.
            p.UpdateRefDes(" R2 ");
            p.UpdatePartNumber("RES");
            p.UpdateRotation(450);
            p.MarkPart();
            Assert.Equal(new object[] { "R2", "RES", 90.0, true }, new object[] { hp.RefDes, hp.PartNumber, hp.Rotation, hp.Marked });
            // With false only the snapshot changes; the host keeps R2.
            p.UpdateRefDes("R3", false);
            Assert.Equal("R3", p.Refdes);
            Assert.Equal("R2", hp.RefDes);
        }

        [Fact]
        public void C7_PartOutlineCoveredPadsAndRotation()
        {
            HostJob.Reset();
            HostLayer l = Layer("Top parts", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.COMPONENT);
            JobSetup.AddPart(l, "R1", 10, 10, Pin("1", 9, 10), Pin("2", 11, 10));
            HostLayer outline = JobSetup.AddUnassignedLayer("Outline");
            HostLayer pads = JobSetup.AddUnassignedLayer("Pads");
            JobSetup.AddPad(pads, 10, 10);
            JobSetup.AddPad(pads, 11, 10);
            GCPart p = View(l).GetParts().First().AsGCPart();
            // The two 1 by 1 pins span x 8.5..11.5 and y 9.5..10.5; the 0.5 margins widen that to
            // 8..12 by 9..11, drawn as four traces.
            p.CreatePartOutline(Group(outline), 0.5, 0.5, GCPart.OutlineType.TRACE);
            Assert.Equal(4, outline.Traces.Count);
            Assert.Equal(new[] { 8.0, 9.0, 12.0, 11.0 },
                new[] { outline.Traces.Min(t => t.X1), outline.Traces.Min(t => t.Y1), outline.Traces.Max(t => t.X1), outline.Traces.Max(t => t.Y1) });
            // The PAD outline adds one pad covering the same box and no traces, so the trace count
            // stays at four.
            p.CreatePartOutline(Group(outline), 0.5, 0.5, GCPart.OutlineType.PAD);
            Assert.Equal(4, outline.Traces.Count);
            ERect padBox = View(outline).GetPads().Single().GetPadExtents();
            Assert.Equal(new[] { 8.0, 9.0, 12.0, 11.0 }, new[] { padBox.xMin, padBox.yMin, padBox.xMax, padBox.yMax });
            // The outline pad covers R1 on the parts layer and gets its refdes as the RefDes
            // attribute.
            ComponentOutline.CreateRefdesCommentonPadOutlineLayer(Group(outline), Group(l));
            Assert.Equal("R1", outline.Pads.Single().Attributes["RefDes"]);
            // Of the two pads on the Pads layer, only the one at (10,10) is returned.
            Assert.Equal(new[] { 10.0 }, p.GetPadCoveredByThis(View(pads)).Select(d => d.x));
            // Rotating 90 degrees about the origin moves (10,10) to (-10,10) in the snapshot,
            // while the host part keeps X 10.
            p.RotatePart(90, new EPoint(new EDistance(0), new EDistance(0)));
            Assert.Equal(-10, p.X, 3);
            Assert.Equal(10, p.Y, 3);
            Assert.Equal(90, p.Rotation.Value);
            Assert.Equal(10, l.Parts[0].X);
        }

        [Fact]
        public void C8_BulkRefDesEditsAndDatums()
        {
            HostJob.Reset();
            HostLayer l = Layer("Top parts", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.COMPONENT);
            foreach (string r in new[] { "R1", "C1", "R2", "" })
            {
                JobSetup.AddPart(l, r, 0, 0).PartNumber = "PN" + r;
            }
            // C1 is the datum and R2 the only marked part.
            l.Parts[1].MachineParam = "DATUM:True";
            l.Parts[2].Marked = true;
            List<GCPart> parts = View(l).GetParts().AsGCPartLIst();
            // Only R2 is cleared although R1 also matches ^R, since with true the call works on
            // marked parts; R2's part number is cleared with it.
            Assert.Equal(1, parts.ClearRefDes("^R", true));
            Assert.Equal(new[] { "R1", "C1", "", "" }, l.Parts.Select(p => p.RefDes));
            Assert.Equal("", l.Parts[2].PartNumber);
            // The two parts left with an empty refdes get _Unkown0 and _Unkown1 in list order, and
            // the call returns 2.
            Assert.Equal(2, parts.AutoSetRefDes());
            Assert.Equal(new[] { "R1", "C1", "_Unkown0", "_Unkown1" }, l.Parts.Select(p => p.RefDes));
            // C1's DATUM:True parameter makes it the only datum.
            Assert.Equal(new[] { "C1" }, parts.GetDatums().Select(p => p.Refdes));
        }

        [Fact]
        public void C9_FeedersSidesSelectionAndDatum()
        {
            HostJob.Reset();
            HostLayer l = Layer("Top parts", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.COMPONENT);
            foreach (string pn in new[] { "R2", " C1", "R2" })
            {
                JobSetup.AddPart(l, "X", 0, 0).PartNumber = pn;
            }
            List<GCPart> parts = View(l).GetParts().AsGCPartLIst();
            // Parts with the same part number share a feeder: both R2 parts get 2, C1 gets 1, and
            // all three are counted.
            Assert.Equal(3, GlobalFunctions.AutoSetFeeders(parts, true));
            Assert.Equal(new[] { 2, 1, 2 }, l.Parts.Select(p => p.Feeder));
            // Side parsing reads the text: Bottom side is Bot, top/bot resolves to Top, and text
            // naming no side gives None.
            Assert.Equal(BoardSide.Bot, GlobalFunctions.ParseBoardSide("Bottom side"));
            Assert.Equal(BoardSide.Top, GlobalFunctions.ParseBoardSide("top/bot"));
            Assert.Equal(BoardSide.None, GlobalFunctions.ParseBoardSide("x"));

            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_ROUND, 1);
            HostLayer reference = JobSetup.AddUnassignedLayer("Reference");
            HostLayer target = JobSetup.AddUnassignedLayer("Target");
            JobSetup.AddPad(reference, 5, 5, marked: true);
            JobSetup.AddPad(reference, 9, 9);
            JobSetup.AddPad(target, 5, 5);
            JobSetup.AddPad(target, 9, 9);
            // With the flag true only the marked reference pad at (5,5) counts, so only the target
            // pad at (5,5) becomes marked.
            Assert.Equal(1, GlobalFunctions.SelectPadsfromReference(Group(target), View(reference), true));
            Assert.Equal(new[] { true, false }, target.Pads.Select(p => p.Marked));

            HostJob.UserOriginX = 3;
            HostJob.CursorX = 7;
            // Saving the datum leaves the cursor at 7; after the origin is cleared, restoring puts
            // the saved origin 3 back.
            GlobalFunctions.SaveDatumAbs();
            Assert.Equal(7, HostJob.CursorX);
            HostJob.UserOriginX = 0;
            GlobalFunctions.ResetDatumToSaved();
            Assert.Equal(3, HostJob.UserOriginX);
        }

        [Fact]
        public void C10_PlacementRecords()
        {
            HostJob.Reset();
            HostJob.Units = (int)GCB_UNITS.MILS;
            // The constructor fills refdes, position, rotation, package and side; part number
            // defaults to empty, type to Component and units to MM even though the job is in mils.
            var c = new GCComponent("R1", 1, 2, 90, "0603", BoardSide.Top);
            Assert.Equal(new object[] { "", PartType.Component, Units.MM, 1.0, 90.0 }, new object[] { c.PartNumber, c.CompType, c.Unit, c.x, c.Theta });
            // A null X reads back as 0 through x.
            Assert.Equal(0.0, new GCComponent { X = null }.x);
            HostLayer l = Layer("Bot parts", GCB_PHYSLAYER_SIDE.BOTTOM, GCB_PHYSLAYER_TYPE.COMPONENT);
            HostPart u1 = JobSetup.AddPart(l, "U1", 4, 5);
            u1.Rotation = 180;
            u1.PartNumber = "IC";
            JobSetup.AddPart(l, "F1", 0, 0).Type = GCB_PART_TYPE.GCB_PT_FIDUCIAL;
            // Converting from parts takes units from the job (mils) and side from the bottom
            // layer, and turns the fiducial part type into PartType.Fiducial.
            List<GCComponent> fromParts = View(l).GetParts().AsGCPartLIst().Select(p => p.ToGCComponent()).ToList();
            var fromPart = fromParts[0];
            Assert.Equal(new object[] { "U1", 4.0, 180.0, BoardSide.Bot, Units.MILS, "IC", PartType.Component }, new object[] { fromPart.RefDes, fromPart.x, fromPart.Theta, fromPart.CompSide, fromPart.Unit, fromPart.PartNumber, fromPart.CompType });
            Assert.Equal(PartType.Fiducial, fromParts[1].CompType);

            // IPC356Component defaults to mils and an empty part number.
            var ipc = new IPC356Component { RefDes = "TP1.2" };
            Assert.Equal(Units.MILS, ipc.Unit);
            Assert.Equal("", ipc.PartNumber);
            // 1.2 counts as numeric only, while TP1.2 and TP12 do not.
            Assert.False(ipc.RefDesISNumOnly());
            // Marking it a test pad also sets part number TESTPOINT, which then counts as an
            // alternative part number.
            ipc.SetAsTestPad();
            Assert.Equal(PartType.TestPad, ipc.CompType);
            Assert.Equal("TESTPOINT", ipc.PartNumber);
            Assert.True(ipc.HasAltPartNumber);
            Assert.False(new IPC356Component { RefDes = "TP12" }.RefDesISNumOnly());
            Assert.True(new IPC356Component { RefDes = "1.2" }.RefDesISNumOnly());
        }

        /// <summary>Top circuit pads at (2,0), (12,0), (7,8) on nets GND, VCC, GND, and the top
        /// reference-net layer's pads for U1 pins 1 and 2, test pad TP1 and a via on them.</summary>
        static HostLayer ReferenceNetJob()
        {
            HostJob.Reset();
            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_ROUND, 2);
            int gnd = JobSetup.AddNet("GND"), vcc = JobSetup.AddNet("VCC");
            HostLayer circuit = Layer("Top", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.CIRCUIT);
            HostLayer refNet = JobSetup.AddUnassignedLayer("TOP Reference Net Points");
            string[] pins = { "U1,1", "U1,2", "TP1,1", "via,1" };
            // The fourth point, the via at (20,20), gets a GND circuit pad and a reference pad
            // like the others.
            double[][] at = { new[] { 2.0, 0 }, new[] { 12.0, 0 }, new[] { 7.0, 8 }, new[] { 20.0, 20 } };
            for (int i = 0; i < pins.Length; i++)
            {
                // Index 1 (U1 pin 2 at (12,0)) is on VCC and reference net N2; the other three are
                // on GND and N1.
                JobSetup.AddPad(circuit, at[i][0], at[i][1], i == 1 ? vcc : gnd);
                HostPad p = JobSetup.AddPad(refNet, at[i][0], at[i][1]);
                // The .P attribute holds refdes and pin separated by a comma.
                p.Attributes[".P"] = pins[i];
                p.RefNetName = i == 1 ? "N2" : "N1";
            }
            return refNet;
        }

        [Fact]
        public void C11_ReferenceNetsBecomePartLayerWithPartsAndTestPads()
        {
            HostLayer refNet = ReferenceNetJob();
            JobSetup.AddPad(refNet, 0, 0).Attributes[".P"] = "U2,1";
            JobSetup.AddPad(refNet, 10, 0).Attributes[".P"] = "U2,2";
            JobSetup.AddPad(refNet, 10, 4).Attributes[".P"] = "U2,3";
            var ipc = new IPC356ReferenceNet();
            Assert.False(ipc.HasBotReferenceNet);
            // The new part layer is appended last among the unassigned layers; the via's reference
            // pad yields no part.
            ipc.CreatePartLayers();
            HostLayer parts = HostJob.Unassigned.Last();
            Assert.StartsWith("IPC356 Part - ", parts.Name);
            Assert.Equal(new[] { "U1", "TP1", "U2" }, parts.Parts.Select(p => p.RefDes));
            Assert.Equal(GCB_PART_TYPE.GCB_PT_COMPONENT, parts.Parts[0].Type);
            // TP1 becomes a test pad with part number TESTPOINT, while U1 and U2 get the component
            // type and empty part numbers.
            Assert.Equal(GCB_PART_TYPE.GCB_PT_TESTPAD, parts.Parts[1].Type);
            Assert.Equal(new[] { "", "TESTPOINT", "" }, parts.Parts.Select(p => p.PartNumber));
            // Each part sits at the centre of its pins' box: U1 at (7,0) between (2,0) and (12,0),
            // TP1 on its single pin (7,8), and U2 at (5,2) from x 0..10 and y 0..4, not at the pin
            // average (6.67,1.33).
            Assert.Equal(new[] { 7.0, 0, 7, 8, 5, 2 }, parts.Parts.SelectMany(p => new[] { p.X, p.Y }));
        }

        [Fact]
        public void C11_ReportHasHeaderAndRowPerPin()
        {
            ReferenceNetJob();
            // A bottom reference pad with no net name and no bottom circuit layer behind it, so
            // its row has empty net and circuit columns.
            JobSetup.AddPad(JobSetup.AddUnassignedLayer("BOTTOM Reference Net Points"), 3, 3).Attributes[".P"] = "R9,1";
            var ipc = new IPC356ReferenceNet();
            Assert.True(ipc.HasTopCircuit);
            Assert.False(ipc.HasBotCircuit);
            var sb = new StringBuilder();
            ipc.RefNetReport(sb);
            string[][] rows = sb.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Select(r => r.Split('\t')).ToArray();
            // One header row plus one row per reference pin, four on top and one on the bottom,
            // each with nine tab-separated columns.
            Assert.Equal(6, rows.Length);
            Assert.All(rows, r => Assert.Equal(9, r.Length));
            Assert.Equal("Circuit Y", rows[0][8]);
            // Row 2 is U1 pin 2: the comma in U1,2 becomes a dot, followed by reference net N2 and
            // position 12, 0; after column 4, which is not checked, come side Top and the circuit
            // pad's net VCC and position.
            Assert.Equal(new[] { "U1.2", "N2", "12", "0" }, rows[2].Take(4));
            Assert.Equal(new[] { "Top", "VCC", "12", "0" }, rows[2].Skip(5));
            Assert.Equal("via.1", rows[4][0]);
            Assert.Equal(new[] { "R9.1", "", "3", "3", "Bot", "", "", "" }, rows[5].Take(4).Concat(rows[5].Skip(5)));
        }

        [Fact]
        public void C12_LayerGroupExpressions()
        {
            HostJob.Reset();
            Layer("Top parts", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.COMPONENT);
            Layer("Bot parts", GCB_PHYSLAYER_SIDE.BOTTOM, GCB_PHYSLAYER_TYPE.COMPONENT);
            var b = new LayerGroupTokenBuilder(LayerGroupToken.PARTS, LayerGroupToken.TOP);
            // AND joins the tokens with a space, OR with a comma.
            Assert.Equal("PARTS TOP", b.ToStringAND());
            Assert.Equal("PARTS,TOP", b.ToStringOR());
            // ToString keeps the explicit OR token, giving PARTS,BOT.
            Assert.Equal("PARTS,BOT", b.Remove(LayerGroupToken.TOP).Add(LayerGroupToken.LogicalOR).Add(LayerGroupToken.BOT).ToString());
            Assert.Equal("Top parts", LayerGroupTokenBuilder.GetPartTop().GetFirstLayer().Name);
            // TOP or BOT matches both part layers; the job has no circuit layers, so the top
            // circuit group is empty.
            Assert.Equal(2, LayerGroupTokenBuilder.NewLayerGroupOR(LayerGroupToken.TOP, LayerGroupToken.BOT).Count);
            Assert.Equal(0, LayerGroupTokenBuilder.GetCircuitTop().Count);
        }

        [Fact]
        public void C13_PlacementProgramForThreeParts()
        {
            HostJob.Reset();
            HostLayer top = Layer("Top parts", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.COMPONENT);
            HostLayer bot = Layer("Bot parts", GCB_PHYSLAYER_SIDE.BOTTOM, GCB_PHYSLAYER_TYPE.COMPONENT);
            // D1 is the datum: it never appears in the program, and the top placements are
            // measured from it.
            JobSetup.AddPart(top, "D1", 2, 1).MachineParam = "DATUM:True";
            JobSetup.AddPart(top, "R1", 12, 5).PartNumber = "RES";
            HostPart c1 = JobSetup.AddPart(top, "C1", 4, 3);
            c1.PartNumber = "CAP";
            c1.Rotation = 90;
            HostPart u1 = JobSetup.AddPart(bot, "U1", 12, 5);
            u1.PartNumber = "IC";
            u1.Rotation = 180;
            // Two fiducials in group 1, both on the top layer.
            foreach (double x in new[] { 1.0, 20 })
            {
                HostPart fid = JobSetup.AddPart(top, "F", x, 1);
                fid.Type = GCB_PART_TYPE.GCB_PT_FIDUCIAL;
                fid.FidGroup = 1;
            }
            // One step-and-repeat offset on the bottom layer, which becomes the second line of
            // that program.
            bot.Steps.Add(new HostStep { XOffset = 5, YOffset = 6 });
            string path = Path.GetTempFileName();
            var err = new StringBuilder();

            // The first generator, run on the top parts, returns 3, matching BLOCK 00003: the
            // offset line plus R1 and C1.
            Assert.Equal(3, new PanasertMV2F().GenerateOutput(Group(top), path, err));
            string text = File.ReadAllText(path);
            Assert.Contains("BLOCK = 00003", text);
            Assert.Contains("MACHINE = MVIIF" + Environment.NewLine + "MNAME = MV2F", text);
            Assert.Contains("N0001X0Y0W0V0Z1PN()C()M000020T000000/0;offset -OF-", text);
            // R1 at (12,5) less the datum (2,1) is (10,4), written times 100 as X1000Y400; C1
            // gives (2,2) as X200Y200, with rotation 90 as W90 and V9000.
            Assert.Contains("N0002X1000Y400W0V0Z3PN(" + "RES".PadRight(20) + ")C(R1      )M000000T000000/0;", text);
            Assert.Contains("N0003X200Y200W90V9000Z2PN(" + "CAP".PadRight(20) + ")C(C1      )M000000T000000/0;", text);
            Assert.DoesNotContain("D1", text);
            // Fiducial coordinates are written as placed, (1,1) and (20,1), not relative to the
            // datum.
            Assert.Contains("N0001M1(1,1,00000000)M2(20,1,00000000)L1(0,0)", text);
            Assert.Equal("", err.ToString());

            // The second generator, run on the bottom parts, has no datum, so the step offset
            // (5,6) is written as X500Y600.
            Assert.Equal(3, new PanasertMV2VB().GenerateOutput(Group(bot), path, err));
            text = File.ReadAllText(path);
            Assert.Contains("N0002X500Y600W0V0Z1PN()C()M000100T000000/0;pcb revise -PF-", text);
            // U1 at (12,5) appears as X-1200Y500, with x negated on the bottom side and rotation
            // 180 as W180 and V18000.
            Assert.Contains("N0003X-1200Y500W180V18000Z1PN(" + "IC".PadRight(20) + ")C(U1      )M000000T000000/0;", text);
            // The bottom layer has no fiducials, so a warning goes to err while the program is
            // still written.
            Assert.Contains("Fiducial is less than 1. Min 2 fiducials", err.ToString());
            File.Delete(path);
        }

        [Fact]
        public void C13_BadPathIsReportedOnItsOwnLine()
        {
            HostJob.Reset();
            var err = new StringBuilder();
            Assert.Equal(0, new PanasertMV2F().GenerateOutput(new ELayerGroup(), "", err));
            // An empty path writes nothing, returns 0, and starts err with the message followed by
            // a bare \n.
            Assert.StartsWith("File Path Error: \n", err.ToString());
        }

        [Fact]
        public void C14_NetListCsvOfTwoNets()
        {
            HostJob.Reset();
            JobSetup.AddNet("GND");
            JobSetup.AddNet(" VCC ");
            var nets = new NetList();
            // The CSV trims net names, while the dictionary keeps the stored key ' VCC '.
            Assert.Equal("1,GND" + Environment.NewLine + "2,VCC" + Environment.NewLine, nets.GetNetsCSV().ToString());
            Assert.Equal(2, nets.GetNetsDictionary()[" VCC "].NetNum);
            Assert.Equal(new[] { "1", "2" }, nets.GetNetListCount().Select(n => n.NetNumString));
            NetListCount count = nets.GetNetListCountDictionary()["GND"];
            count.IncCount();
            Assert.Equal(1, count.Count);

            HostJob.Reset();
            JobSetup.AddPad(Layer("Top", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.CIRCUIT), 0, 0).RefNetName = "N1";
            JobSetup.AddPad(Layer("Bot", GCB_PHYSLAYER_SIDE.BOTTOM, GCB_PHYSLAYER_TYPE.CIRCUIT), 0, 0).RefNetName = "N2";
            JobSetup.AddPad(Layer("Top mask", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.SOLDERMASK), 0, 0).RefNetName = "N3";
            // Only pads on circuit layers contribute reference nets, so the soldermask pad's N3 is
            // absent.
            Assert.Equal(new[] { "N1", "N2" }, new NetList().GetNets().Select(n => n.NetName));
        }

        [Fact]
        public void C16_PolygonFromTraces()
        {
            HostJob.Reset();
            HostLayer l = JobSetup.AddUnassignedLayer("Polygons");
            // The layer draws traces with the polygon-contour aperture, so the box drawn next is
            // read back as a polygon.
            l.TraceAperNum = JobSetup.AddAper(1, GCB_APER_TYPE.GCB_APER_POLYGON_CONTOUR, 0);
            // An unfilled clockwise box from (0,0) to (4,2) becomes four traces forming one
            // closed, valid polygon.
            View(l).CreateBox(new EDistance(0), new EDistance(0), new EDistance(4), new EDistance(2), GCB_DIRECTION.GCB_CW, GCB_BOX_TYPE.GCB_UNFILLED_RECT, new EDistance());
            PolygonInfo poly = View(l).GetPolygons().Single();
            Assert.True(poly.IsValid);
            Assert.True(poly.IsClosed);
            Assert.False(poly.IsOverlapped);
            Assert.Equal(4, poly.Lines.Count);
            // Marking the polygon marks every trace on the layer, and unmarking clears them all.
            poly.MarkPolygon();
            Assert.All(l.Traces, t => Assert.True(t.Marked));
            poly.UnMarkPolygon();
            Assert.All(l.Traces, t => Assert.False(t.Marked));
        }

        [Fact]
        public void C17_StepAndRepeatEntries()
        {
            HostJob.Reset();
            HostLayer l = JobSetup.AddUnassignedLayer("Panel");
            // Condition 6 reads as rotation 90 with mirror, condition 2 as rotation 180 without;
            // the offsets pass through unchanged.
            l.Steps.Add(new HostStep { Condition = GCB_STEP_AND_REPEAT_CONDITION.CONDITION_6, XOffset = 5, YOffset = 6 });
            l.Steps.Add(new HostStep { Condition = GCB_STEP_AND_REPEAT_CONDITION.CONDITION_2 });
            List<StepAndRepeatInfo> steps = View(l).GetStepAndRepeatInfoList();
            Assert.Equal(new object[] { 90, true, 5.0, 6.0 }, new object[] { steps[0].Rotation, steps[0].Mirror, steps[0].XOffset, steps[0].YOffset });
            Assert.Equal(new object[] { 180, false }, new object[] { steps[1].Rotation, steps[1].Mirror });
            // A null step gives rotation 0.
            Assert.Equal(0, new StepAndRepeatInfo(null).Rotation);
        }

        [Fact]
        public void C18_TextApertureDescription()
        {
            HostJob.Reset();
            HostLayer l = JobSetup.AddUnassignedLayer("Text");
            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_ROUND, 1);
            // A comma-separated text description: the text AB, then line height 0.1, rotation 90
            // and mirror 1 as the 4th, 7th and 8th fields, with units mm last.
            new EALists()[1][1].SetCustom(GCB_APER_TYPE.GCB_APER_SHAPE_CUSTOM_DESCR, "T, 'AB' ,F1,0.1,0.2,0.01,90,1,0,1,1,mm");
            JobSetup.AddPad(l, 0, 0);
            Pad p = View(l).GetPads().Single();
            Assert.Equal("AB", p.Text);
            TextProperties tp = p.GetTextProperties();
            Assert.True(tp.IsValid);
            Assert.Equal(new object[] { 90.0, true, 0.1, GCB_UNITS.MM }, new object[] { tp.Rotation, tp.Mirror, tp.LineHeight, tp.Unit });
            tp.Text = "XY";
            tp.Mirror = false;
            // SetAper writes the description back with the new text, the spaces around the quotes
            // dropped, and the mirror field set to 0.
            tp.SetAper(p);
            Assert.Equal("T,'XY',F1,0.1,0.2,0.01,90,0,0,1,1,mm", HostJob.ApertureLists[1].Apers[0].CustomName);
            // A description with only the type and the text is invalid and leaves rotation at 0.
            Assert.False(new TextProperties("T,'AB'").IsValid);
            Assert.Equal(0, new TextProperties("T,'AB'").Rotation);
        }

        [Fact]
        public void C19_TraceWrapperAndSnapshot()
        {
            HostJob.Reset();
            int vcc = JobSetup.AddNet("Vcc");
            HostLayer l = JobSetup.AddUnassignedLayer("Lines");
            JobSetup.AddTrace(l, 0, 0, 1, 0, vcc);
            JobSetup.AddTrace(l, 0, 0, 3, 4, vcc);
            Trace t2 = View(l).GetTraces().ElementAt(1);
            // The second trace runs from (0,0) to (3,4), so its length is 5.
            Assert.Equal(5, t2.GetTraceLength().Value);
            TraceInfo ti = t2.AsTraceInfo();
            // The snapshot keeps the net name as stored, Vcc, while GetNetName(false) returns VCC.
            Assert.Equal(new object[] { "Vcc", l.GroupText, 5.0 }, new object[] { ti.TraceNetName, ti.LayerGroupText, ti.GetTraceLength() });
            Assert.Equal("VCC", t2.GetNetName(false));
            Assert.Equal(l.Traces[1].Id, ti.GetTrace().FeatureId);
            // The snapshot finds its host trace by feature id; once that trace is removed, the
            // lookup returns null.
            ti.MarkTrace(true);
            Assert.True(l.Traces[1].Marked);
            l.Traces.RemoveAt(1);
            Assert.Null(ti.GetTraceFromID(Group(l)));
        }

        [Fact]
        public void C20_DrillPitchAndGap()
        {
            HostJob.Reset();
            HostLayer l = JobSetup.AddHoleRoutLayer("Drill");
            // Drill list 1 holds tool 1 at 0.4 and tool 2 at 0.6; the second pad uses tool 2.
            JobSetup.AddDrill(1, 0.4);
            JobSetup.AddDrill(1, 0.6);
            JobSetup.AddPad(l, 0, 0);
            JobSetup.AddPad(l, 3, 4).Tool = 2;
            // Being present is enough to mark the pad as a slot drill, even with an empty value.
            l.Pads[1].Attributes["GCB_ATTRIB_DRL_SLOT"] = "";
            List<DrillInfo> d = View(l).GetPads().Select(p => new DrillInfo(p)).ToList();
            Assert.Equal(new[] { 0.4, 0.6 }, d.Select(x => x.DrillDiameter.Value));
            Assert.Equal(new[] { false, true }, d.Select(x => x.IsSlotDrill));
            // The centres (0,0) and (3,4) are 5 apart; the gap subtracts both radii, 5 − 0.2 − 0.3
            // = 4.5.
            Assert.Equal(5.0, d[0].CalculateDrillCentreDistance(d[1]).Value);
            Assert.Equal(5.0, d[0].DrillCentreToCentreDist(d[1]).Value);
            Assert.Equal(4.5, d[0].CalculateDrillGAPDistance(d[1]).Value, 9);
            Assert.Equal(4.5, d[0].DrillGAPDist(d[1]).Value, 9);
        }

        [Fact]
        public void C22_OutlinePadsGetRefDesAndGapReport()
        {
            HostJob.Reset();
            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_SQUARE, 2);
            HostLayer outline = JobSetup.AddUnassignedLayer("Outline");
            HostLayer parts = Layer("Top parts", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.COMPONENT);
            JobSetup.AddPad(outline, 0, 0);
            JobSetup.AddPad(outline, 5, 0);
            JobSetup.AddPart(parts, "U1", 0, 0);
            JobSetup.AddPart(parts, "U2", 5, 1);
            // Each outline pad is a 2 by 2 square; U1 sits at the centre of the first and U2 at
            // (5,1) on the edge of the second, and both get their refdes.
            ComponentOutline.CreateRefdesCommentonPadOutlineLayer(Group(outline), Group(parts));
            Assert.Equal(new[] { "U1", "U2" }, outline.Pads.Select(p => p.Attributes["RefDes"]));
            var sb = new StringBuilder("old");
            // The report replaces the builder's old contents with a header and one row per pair of
            // pads.
            ComponentOutline.GeneratePadGAPReport(Group(outline), sb);
            // The gap is the centre distance 5 less both half-widths of 1, giving 3.
            Assert.Equal("Refdes1 \tx1 \ty1 \tRefdes2 \tx2 \ty2 \tGap [Inches]" + Environment.NewLine + "U1\t0\t0\tU2\t5\t0\t3" + Environment.NewLine, sb.ToString());
        }

        [Fact]
        public void C22_TextInsidePadGivesRefDes()
        {
            HostJob.Reset();
            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_SQUARE, 2);
            // AddAper returns the new tool number, here 2, and that aperture is then turned into
            // the text C7.
            int text = JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_ROUND, 0.5);
            new EALists()[1][text].SetCustom(GCB_APER_TYPE.GCB_APER_SHAPE_CUSTOM_DESCR, "T,'C7',F1,0.1,0.2,0.01,0,0,0,1,1,INCHES");
            HostLayer outline = JobSetup.AddUnassignedLayer("Outline");
            HostLayer silk = JobSetup.AddUnassignedLayer("Silk");
            JobSetup.AddPad(outline, 0, 0);
            JobSetup.AddPad(outline, 9, 0);
            JobSetup.AddPad(silk, 0.2, 0.2).Tool = text;
            // The text pad at (0.2,0.2) lies inside the outline pad at (0,0), which gets C7; the
            // pad at (9,0) covers no text and gets an empty RefDes.
            ComponentOutline.CreateRefdesCommentonPadOutlineLayer(Group(outline), Group(silk));
            Assert.Equal(new[] { "C7", "" }, outline.Pads.Select(p => p.Attributes["RefDes"]));
        }

        [Fact]
        public void C23_UnselectPadsCoveredBy()
        {
            HostJob.Reset();
            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_ROUND, 1);
            HostLayer selected = JobSetup.AddUnassignedLayer("Selected");
            HostLayer cover = JobSetup.AddUnassignedLayer("Cover");
            JobSetup.AddPad(selected, 0, 0, marked: true);
            JobSetup.AddPad(selected, 10, 0, marked: true);
            JobSetup.AddPad(selected, 20, 0);
            JobSetup.AddPad(cover, 0.5, 0);
            JobSetup.AddPad(cover, 20, 0);
            // The marked pad at (0,0) overlaps the cover pad at (0.5,0) and is unmarked; (10,0)
            // has no cover, and (20,0) is covered but was never marked, so the count is 1.
            Assert.Equal(1, SelectionUtility.UnSelectPadsCoveredBy(Group(selected), Group(cover)));
            Assert.Equal(new[] { false, true, false }, selected.Pads.Select(p => p.Marked));
        }

        [Fact]
        public void C26_AngleAndBox()
        {
            // Angles wrap into 0 up to 360 and round to two decimals: 725.456 − 720 = 5.456 gives
            // 5.46.
            Assert.Equal(5.46, new Angle(725.456).Value);
            // Sums and differences wrap too: 350 + 20 = 370 becomes 10, and 10 − 30 = −20 becomes
            // 340.
            Assert.Equal(10, (new Angle(350) + new Angle(20)).Value);
            Assert.Equal(340, (new Angle(10) - new Angle(30)).Value);
            Assert.Equal(new[] { 270.0, 0 }, new[] { new Angle(-90).Value, new Angle(360).Value });
            // The reverse of 90 is 270.
            Assert.Equal(270, new Angle(90).ReverseAngle());
            // A 4 by 2 box centred on (5,5) spans (3,4) to (7,6).
            ERect r = new Box(4, 2).GetBoxRectFromCentre(5, 5);
            Assert.Equal(new[] { 3.0, 4, 7, 6 }, new[] { r.xMin, r.yMin, r.xMax, r.yMax });
        }
    }
}
