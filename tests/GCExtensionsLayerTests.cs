/*
 * Exercises the layer, pad, trace, net, geometry and cursor extensions against a small in-memory
 * job that Layout builds. Every test that touches layers first calls Layout, which resets the
 * shared HostJob and refills the static handles, so no test sees another test's edits. The helpers
 * turn those HostLayer handles into EDatalayer and ELayerGroup objects, by GUID or by group text.
 * Group text names a data layer P<physical>.<index>, U.<index> when unassigned and H.<index> for
 * hole/rout, all one-based. "*" enumerates a, b, c, u, h in that order, and Status and most name
 * arrays rely on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeldeNorHelper;
using Xunit;
using S = WeldeNor.GCB_LAYER_EDIT_STATUS;

namespace WeldeNor.Tests
{
    /// <summary>GCExtensions jobs B1-B17 (layers, pads, traces, nets, geometry, cursor) on the host stand-in.</summary>
    public class GCExtensionsLayerTests
    {
        /// <summary>
        /// Handles to the layers Layout creates; they are static and replaced on every Layout call,
        /// so a test must call Layout before reading them.
        /// </summary>
        static HostPhysicalLayer top, bot;
        static HostLayer a, b, c, u, h;

        /// <summary>P1 "Top" (circuit): a, b; P2 "Bot" (solder mask): c; unassigned u; hole/rout h.</summary>
        static void Layout()
        {
            // Starts from an empty job so the layers below number from P1, U.1 and H.1 whatever
            // earlier tests created.
            HostJob.Reset();
            top = JobSetup.AddPhysicalLayer("Top", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.CIRCUIT);
            a = JobSetup.AddDataLayer(top, "a");
            b = JobSetup.AddDataLayer(top, "b");
            bot = JobSetup.AddPhysicalLayer("Bot", GCB_PHYSLAYER_SIDE.BOTTOM, GCB_PHYSLAYER_TYPE.SOLDERMASK);
            c = JobSetup.AddDataLayer(bot, "c");
            // u becomes U.1 and h becomes H.1; B7 relies on this when it expects U.2, U.3 and H.2
            // for the next new layers.
            u = JobSetup.AddUnassignedLayer("u");
            h = JobSetup.AddHoleRoutLayer("h");
        }

        /// <summary>
        /// Looks up the library's data layer through the host layer's GUID rather than its group
        /// text.
        /// </summary>
        static EDatalayer D(HostLayer l) { return EDatalayer.GetDataLayerByGUID(l.Guid); }
        /// <summary>
        /// "*" selects every data layer; Names and Status read it in the order a, b, c, u, h.
        /// </summary>
        static ELayerGroup All() { return new ELayerGroup("*"); }
        static string[] Names(IEnumerable<EDatalayer> l) { return l.Select(d => d.Name).ToArray(); }
        /// <summary>
        /// Edit status of all five layers in a, b, c, u, h order, so an expected array is checked
        /// position by position.
        /// </summary>
        static S[] Status() { return All().GetLayerGroupEnumerator().Select(d => d.EditStatus).ToArray(); }
        /// <summary>
        /// Builds an EPoint from plain numbers; XY and Box flatten results back into arrays so
        /// Assert.Equal compares them element by element.
        /// </summary>
        static EPoint Pt(double x, double y) { return new EPoint(new EDistance(x), new EDistance(y)); }
        static double[] XY(EPoint p) { return new[] { p.x.Value, p.y.Value }; }
        static double[] Box(ERect r) { return new[] { r.xMin, r.yMin, r.xMax, r.yMax }; }

        [Fact]
        public void B1_LayerGroupAccessAndComposition()
        {
            Layout();
            ELayerGroup lg = new ELayerGroup("P1");
            Assert.Equal(new[] { "a", "b" }, Names(lg.GetLayerGroupEnumerator()));
            // Adding u twice still lists it once: the text ends with a single U.1 after P1's two
            // layers.
            lg.AddDataLayer(D(u));
            lg.AddDataLayer(D(u));
            Assert.Equal("P1.1,P1.2,U.1", lg.Text);
            D(a).Edit();
            D(c).Edit();
            // EDITABLE starts as the edited layers a and c; adding physical layer 2, whose only
            // layer c is already present, leaves a, c with no duplicate.
            ELayerGroup editBot = new ELayerGroup("EDITABLE");
            editBot.AddPhyLayer(new EPhysicalLayer(2));
            Assert.Equal(new[] { "a", "c" }, Names(editBot.GetLayerGroupEnumerator()));
            // The marked pad on c lets the next two asserts tell the plain conversion apart from
            // the one limited to layers holding marked data.
            JobSetup.AddPad(c, 0, 0, marked: true);
            Assert.Equal("P1.1,P2.1", new[] { D(a), D(c) }.ToElayerGroup().Text);
            Assert.Equal("P2.1", new[] { D(a), D(c) }.ToElayerGroup(true).Text);
            // Physical layer 1 expands to its data layers a and b; a list of layers 1 and 2
            // expands in stack order to a, b, c.
            Assert.Equal(new[] { "a", "b" }, Names(new EPhysicalLayer(1).ToLayerGroup().GetLayerGroupEnumerator()));
            Assert.Equal(new[] { "a", "b", "c" }, Names(new List<EPhysicalLayer> { new EPhysicalLayer(1), new EPhysicalLayer(2) }.ToLayerGroup().GetLayerGroupEnumerator()));
            Assert.Equal("P1.2", D(b).ToLayerGroup().Text);
        }

        [Fact]
        public void B1_GroupIndexIsOneBasedAndThrowsAtZeroAndPastCount()
        {
            Layout();
            ELayerGroup lg = new ELayerGroup("P1");
            Assert.Equal("a", lg.GetFirstLayer().Name);
            Assert.Equal("b", lg.GetDataLayer(2).Name);
            // GetDataLayer is one-based: 1 is a and 2 is b, 0 throws, and 3 exceeds the count of 2
            // and throws with that count in the message.
            Assert.Equal("Index cannot be zero!", Assert.Throws<Exception>(() => lg.GetDataLayer(0)).Message);
            Assert.Contains("greater than the lg count of 2", Assert.Throws<Exception>(() => lg.GetDataLayer(3)).Message);
        }

        [Fact]
        public void B2_ClassifyDataLayer()
        {
            Layout();
            JobSetup.AddPart(b, "U1", 0, 0);
            // a holds no parts, so it classifies as an aperture layer; the part added to b above
            // makes b a part layer instead.
            Assert.True(D(a).IsAperLayer());
            Assert.False(D(a).IsPartLayer() || D(a).IsHoleRoutLayer());
            Assert.True(D(b).IsPartLayer());
            Assert.False(D(b).IsAperLayer());
            Assert.True(D(h).IsHoleRoutLayer());
            // Layer type follows how Layout created each layer: a under a physical layer, u
            // unassigned, h as hole/rout.
            Assert.Equal(new[] { GCB_LAYER_TYPE.GCB_LAYERTYPE_PHYS, GCB_LAYER_TYPE.GCB_LAYERTYPE_UNASSIGNED, GCB_LAYER_TYPE.GCB_LAYERTYPE_HOLES_ROUT },
                new[] { D(a).GetLayerType(), D(u).GetLayerType(), D(h).GetLayerType() });
            // b's physical layer is Top, so its name and type come from Top; c's side comes from
            // Bot.
            Assert.Equal("Top", D(b).GetPhysicalLayer().Name);
            Assert.Equal(GCB_PHYSLAYER_TYPE.CIRCUIT, D(b).GetPhysicalLayerType());
            Assert.Equal(GCB_PHYSLAYER_SIDE.BOTTOM, D(c).GetPhysicalLayerSide());
        }

        [Fact]
        public void B3_FilterAndTestGroupByLayerKind()
        {
            Layout();
            JobSetup.AddPart(b, "U1", 0, 0);
            JobSetup.AddPad(c, 0, 0, marked: true);
            ELayerGroup all = All();
            // With a part on b and a marked pad on c, each kind filter returns one layer: h for
            // hole/rout and drill, u for unassigned, b for BOM.
            Assert.Equal(new[] { "h" }, Names(all.GetHoleRouteLayers()));
            Assert.Equal(new[] { "u" }, Names(all.GetUnassignedLayers()));
            Assert.Equal(new[] { "b" }, Names(all.GetBOMLayers()));
            // The Only variant returns a group rather than a list, here P1.2 for b.
            Assert.Equal("P1.2", all.GetBOMLayersOnly().Text);
            Assert.Equal(new[] { "h" }, Names(all.GetDrillLayers()));
            Assert.True(all.HasBOMLayer() && all.HasDrillRoutLayer() && all.HasAperLayer() && all.HasMarkedData() && all.IsNotEmpty());
            // ContainsAllBOMLayers is false for the five-layer group yet true for the group of b
            // alone; nothing was edited, so HasOnlyEditableLayers is false.
            Assert.False(all.ContainsAllBOMLayers() || all.HasOnlyEditableLayers());
            Assert.True(new ELayerGroup("P1.2").ContainsAllBOMLayers());
            // Of the four listed layers only c, P2.1, carries marked data.
            Assert.Equal("P2.1", new ELayerGroup("P1.1,P1.2,P2.1,U.1").GetLayersWithSelectedDataOnly().Text);
        }

        [Fact]
        public void B3_GetPhyLayersCountsAPhysicalLayerOnce()
        {
            Layout();
            // a and b share Top, so Top appears once; u and h belong to no physical layer and add
            // nothing.
            Assert.Equal(new[] { "Top", "Bot" }, All().GetPhyLayers().Select(p => p.Name));
        }

        [Fact]
        public void B4_LayerVisibilityAndEditStatus()
        {
            Layout();
            // Editing P1 puts a and b in EDIT; with c hidden, the untouched u and h still count as
            // visible alongside the edited layers.
            new ELayerGroup("P1").Edit();
            D(c).Hide();
            Assert.Equal(new[] { "a", "b" }, Names(All().GetLayerByEditStatus(S.EDIT)));
            Assert.Equal(new[] { "a", "b", "u", "h" }, Names(All().GetVisibleLayers()));
            // HideAllLayers leaves the edited a and b in EDIT and hides only c, u and h.
            GCExtensions.HideAllLayers();
            Assert.Equal(new[] { S.EDIT, S.EDIT, S.HIDDEN, S.HIDDEN, S.HIDDEN }, Status());
            // These steps move b from EDIT to VIEW, show u again and hide a, so only b and u end
            // in VIEW.
            new ELayerGroup("P1.2").View();
            D(u).View();
            new ELayerGroup("P1.1").Hide();
            Assert.Equal(new[] { "b", "u" }, Names(All().GetViewLayers()));
        }

        [Fact]
        public void B4_EditOnlyTheseLayersPutsOtherEditableLayersInView()
        {
            Layout();
            D(a).Edit();
            D(c).Edit();
            D(h).Hide();
            // P2,U.* covers c and u, which become editable; the edited a drops to VIEW, b reads
            // VIEW, and the hidden h stays hidden.
            new ELayerGroup("P2,U.*").EditOnlyTheseLayers();
            Assert.Equal(new[] { S.VIEW, S.VIEW, S.EDIT, S.EDIT, S.HIDDEN }, Status());
        }

        [Fact]
        public void B5_BulkStatusOverLayerSets()
        {
            Layout();
            // Each bulk call returns how many data layers it set: 3 for a, b and c under the
            // physical layers, 1 for u, 1 for h.
            Assert.Equal(3, GCExtensions.PhysicalLayers.EditAll());
            Assert.Equal(1, GCExtensions.UnassignedLayers.HideAll());
            Assert.Equal(1, GCExtensions.HoleRoutLayers.EditAll());
            Assert.Equal(new[] { S.EDIT, S.EDIT, S.EDIT, S.HIDDEN, S.EDIT }, Status());
            // Hiding physical layer 1 changes a and b, leaving c as the only edited physical data
            // layer.
            Assert.Equal(2, new EPhysicalLayer(1).SetAllDataLayerEditStatus(S.HIDDEN));
            Assert.Equal(new[] { "c" }, Names(GCExtensions.PhysicalLayers.GetEditedDataLayers()));
            Assert.Equal(1, GCExtensions.HoleRoutLayers.SetAllEditStatus(S.VIEW));
            // ViewAll counts all three physical data layers, including the hidden a and b; u
            // belongs only to the unassigned set and stays hidden.
            Assert.Equal(3, GCExtensions.PhysicalLayers.ViewAll());
            Assert.Equal(new[] { S.VIEW, S.VIEW, S.VIEW, S.HIDDEN, S.VIEW }, Status());
        }

        [Fact]
        public void B6_PhysicalLayerStackQueries()
        {
            Layout();
            EPhysicalLayers pls = new EPhysicalLayers();
            // Physical layers enumerate in stack order, Top then Bot.
            Assert.Equal(new[] { "Top", "Bot" }, pls.GetPhysicalLayerEnumerator().Select(p => p.Name));
            Assert.Equal("Bot", pls.GetLayersByType(GCB_PHYSLAYER_TYPE.SOLDERMASK).Single().Name);
            // The only soldermask layer is on the bottom, so asking for a top soldermask yields an
            // empty result rather than throwing.
            Assert.Empty(pls.GetLayersByTypeAndSide(GCB_PHYSLAYER_TYPE.SOLDERMASK, GCB_PHYSLAYER_SIDE.TOP));
            EPhysicalLayer p1 = pls.GetLayersByTypeAndSide(GCB_PHYSLAYER_TYPE.CIRCUIT, GCB_PHYSLAYER_SIDE.TOP).Single();
            Assert.Equal(new[] { "a", "b" }, Names(p1.GetDataLayers()));
            D(b).Edit();
            // The predicate overload filters the data layers: after editing b, only b passes
            // IsEditable.
            Assert.Equal(new[] { "b" }, Names(p1.GetDataLayers(d => d.IsEditable())));
            Assert.Equal(new[] { BoardSide.Top, BoardSide.Bot }, pls.GetPhysicalLayerEnumerator().Select(p => p.GetBoardSide()).ToArray());
            // NewLayerGroup text for a layer not yet created on P1 uses New in place of the index.
            Assert.Equal("P1.New", p1.NewLayerLGText());
        }

        [Fact]
        public void B7_CreateAndCopyLayers()
        {
            Layout();
            JobSetup.AddPad(a, 1, 1);
            // With Top and Bot present, the new physical layer is appended as P3.
            Assert.True(GCExtensions.NewPhysicalLayer(out EPhysicalLayer p3));
            Assert.Equal("P3", p3.LayerGroup);
            p3.NewDataLayer().Name = "n";
            // The copy lands after n as P3.2 and brings a's pad along, so HasData is true.
            EDatalayer copy = D(a).CopyDataLayerToNewTarget(p3);
            Assert.Equal(new[] { "n", "a" }, Names(p3.GetDataLayers()));
            Assert.Equal("P3.2", copy.LayerGroupText);
            Assert.True(copy.HasData);
            // u already holds U.1, so new unassigned layers take U.2 and U.3, and the new
            // hole/rout layer follows h as H.2.
            EDatalayer bom = GCExtensions.UnassignedLayers.NewUnassignedBOMLayer("bom");
            Assert.Equal("U.2", bom.LayerGroupText);
            Assert.True(bom.IsPartLayer());
            Assert.Equal("U.3", GCExtensions.UnassignedLayers.NewUnassignedScratchLayer().LayerGroupText);
            Assert.Equal("H.2", GCExtensions.HoleRoutLayers.NewHoleRouteLayer().LayerGroupText);
            // Without an index the scratch layer is appended after a; with index 2 it goes after
            // the second layer, so s2 lands before s1: n, a, s2, s1.
            p3.NewScratchDataLayer().Name = "s1";
            p3.NewScratchDataLayer(2).Name = "s2";
            Assert.Equal(new[] { "n", "a", "s2", "s1" }, Names(p3.GetDataLayers()));
            // Index 2 inserts the new layer right after P2, so it takes P3 and pushes the earlier
            // p3 to P4; index 9 is past the end, so that layer is appended as P5.
            Assert.True(GCExtensions.NewPhysicalLayer(out EPhysicalLayer after2, 2));
            Assert.True(GCExtensions.NewPhysicalLayer(out EPhysicalLayer last, 9));
            // p3 now reads P4, so LayerGroup reflects the layer's current position, not the one it
            // was created at.
            Assert.Equal(new[] { "P3", "P4", "P5" }, new[] { after2.LayerGroup, p3.LayerGroup, last.LayerGroup });
        }

        [Fact]
        public void B8_CleanDataLayerNamesKeepsEmptyLayers()
        {
            Layout();
            // The Copy of and Pasted from prefixes are stripped from the data layer's name and
            // from its physical layer's name.
            a.Name = "Copy of a";
            top.Name = "Pasted from Top";
            new ELayerGroup("P1").CleanDataLayerNames();
            // a and b hold no data yet stay in the job: this call only renames.
            Assert.Equal(new[] { "a", "b", "c", "u", "h" }, Names(All().GetLayerGroupEnumerator()));
            Assert.Equal("Top", new EPhysicalLayer(1).Name);
        }

        [Fact]
        public void B8_ReplaceLGLayerNameRemovesEmptyLayersWhenAsked()
        {
            Layout();
            // x is an extra empty layer on Top; only b gets data.
            JobSetup.AddDataLayer(top, "x");
            JobSetup.AddPad(b, 0, 0);
            // Within P1 and U.* (a, b, x, u), b is renamed B and, with the flag true, the empty a,
            // x and u are removed; c and h lie outside the group and stay.
            new ELayerGroup("P1,U.*").ReplaceLGLayerName(new[] { "b" }, "B", true);
            Assert.Equal(new[] { "B", "c", "h" }, Names(All().GetLayerGroupEnumerator()));
        }

        [Fact]
        public void B9_CollectPads()
        {
            Layout();
            JobSetup.AddPad(a, 0, 0);
            // The marked pad uses tool 2, which GetSelectedPadsToolNumbers reports at the end.
            JobSetup.AddPad(a, 1, 1, marked: true).Tool = 2;
            JobSetup.AddPad(c, 5, 5);
            ELayerGroup all = All();
            Assert.Equal(3, all.TotalPads());
            Assert.Equal(1, all.TotalPads(true));
            // Pads come back layer by layer, a's before c's.
            Assert.Equal(new[] { 0.0, 1.0, 5.0 }, all.GetPads().Select(p => p.X));
            Assert.Equal(new[] { 1.0 }, all.GetSelectedPads().Select(p => p.X));
            // The rectangle runs from (0.5,0.5) to (6,6), so the pad at (0,0) is outside; with the
            // flag true only the marked pad at (1,1) remains.
            Assert.Equal(new[] { 1.0, 5.0 }, all.GetPadsBoundedBy(new ERect(0.5, 0.5, 6, 6)).Select(p => p.X));
            Assert.Equal(new[] { 1.0 }, all.GetPadsBoundedBy(new ERect(0.5, 0.5, 6, 6), true).Select(p => p.X));
            // CreatePadList covers a alone, so c's pad at x 5 is absent.
            Assert.Equal(new[] { 0.0, 1.0 }, D(a).CreatePadList().GetPadInfoList().Select(p => p.X));
            Assert.Equal("2", D(a).GetSelectedPadsToolNumbers());
        }

        [Fact]
        public void B10_CollectTraces()
        {
            Layout();
            JobSetup.AddTrace(a, 0, 0, 1, 0);
            JobSetup.AddTrace(a, 1, 0, 1, 1, marked: true);
            JobSetup.AddTrace(c, 2, 2, 3, 3);
            ELayerGroup all = All();
            // Traces are counted like pads: three in all, one marked, listed with a's first and
            // then c's.
            Assert.Equal(3, all.TotalTraces());
            Assert.Equal(1, all.TotalTraces(true));
            Assert.Equal(new[] { 0.0, 1.0, 2.0 }, all.GetTraces().Select(t => t.xStart));
            Assert.Equal(new[] { 1.0 }, all.GetSelectedTrace().Select(t => t.xStart));
            Assert.Equal(new[] { 0.0, 1.0 }, D(a).CreateTraceList().GetTraceInfoList().Select(t => t.xStart));
        }

        [Fact]
        public void B11_PolygonsFromTraceLines()
        {
            Layout();
            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_APER_POLYGON_CONTOUR, 0);
            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_ROUND, 0.01);
            // Four traces: the first two meet at (1,0), the third is switched to the round tool 2,
            // and the fourth stands apart.
            JobSetup.AddTrace(a, 0, 0, 1, 0, marked: true);
            JobSetup.AddTrace(a, 1, 0, 1, 1);
            JobSetup.AddTrace(a, 1, 1, 0, 0).Tool = 2;
            JobSetup.AddTrace(a, 5, 5, 6, 5);
            // The counts 2 and 1 cover three lines: the joined pair forms one polygon, the
            // isolated trace another, and the tool-2 trace is left out.
            Assert.Equal(new[] { 2, 1 }, D(a).GetPolygons().Select(p => p.Lines.Count));
            // With the flag true only the marked trace from (0,0) is used, giving one polygon of
            // one line.
            Assert.Equal(0.0, D(a).GetPolygons(true).Single().Lines.Single().xStart);
        }

        [Fact]
        public void B12_MarkUnmarkReverseAndSelectedExtents()
        {
            Layout();
            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_ROUND, 0.2);
            JobSetup.AddPad(a, 1, 1, marked: true);
            JobSetup.AddPad(a, 2, 2);
            JobSetup.AddTrace(a, 0, 0, 3, 0, marked: true);
            JobSetup.AddTrace(a, 0, 5, 3, 5);
            ELayerGroup lg = new ELayerGroup("P1.1");
            // The 0.2 round aperture adds 0.1 on each side: the marked trace (0,0)-(3,0) spans
            // -0.1..3.1 by -0.1..0.1 and the marked pad at (1,1) spans 0.9..1.1, so the union is
            // (-0.1,-0.1)-(3.1,1.1); unmarked items are ignored.
            Assert.Equal(new[] { -0.1, -0.1, 3.1, 1.1 }, Box(lg.SelectedExtents()));
            // Reversing flips each mark, so the first pad and trace become unmarked and the second
            // ones become marked.
            lg.ReverseMarkedPad();
            lg.ReverseMarkedTracea();
            Assert.Equal(new[] { false, true }, a.Pads.Select(p => p.Marked));
            Assert.Equal(new[] { false, true }, a.Traces.Select(t => t.Marked));
            lg.UnmarkAll();
            Assert.False(lg.HasMarkedData());
            lg.MarkAll();
            // MarkAll marks both pads and both traces: 2 + 2 = 4.
            Assert.Equal(4, lg.TotalPads(true) + lg.TotalTraces(true));
        }

        [Fact]
        public void B13_SelectByNet()
        {
            Layout();
            int gnd = JobSetup.AddNet("GND"), vcc = JobSetup.AddNet("VCC");
            JobSetup.AddPad(a, 0, 0, gnd);
            JobSetup.AddPad(a, 1, 1, vcc);
            JobSetup.AddPad(c, 2, 2, gnd);
            JobSetup.AddTrace(a, 0, 0, 1, 0, gnd, marked: true);
            JobSetup.AddTrace(a, 1, 1, 2, 1, vcc);
            ELayerGroup all = All();
            // The lowercase gnd still reaches the two GND pads and the GND trace, 3 items.
            Assert.Equal(3, all.SelectNetName("gnd"));
            // With false these calls unmark: first the GND trace alone, then the two GND pads,
            // after which nothing is marked.
            Assert.Single(all.MarkTraceSameNet(all.GetTraces()[0], false));
            Assert.Equal(2, all.MarkPadSameNet(all.GetPads()[0], false).Count);
            Assert.Equal(0, all.TotalPads(true) + all.TotalTraces(true));
            // Skipping a's first pad leaves the VCC pad, and selecting pads on the same net marks
            // only that pad.
            Assert.Equal(1, all.SelectSameNetPads(D(a).GetPads().Skip(1).ToList()));
            // Both net numbers together select all three pads.
            Assert.Equal(3, all.SelectPadByNet(new List<int> { gnd, vcc }));
            // The pattern ^vc reaches the VCC pad and the VCC trace, 2 items.
            Assert.Equal(2, all.SelectNetName("^vc", false, true));
        }

        [Fact]
        public void B14_NetLookUpsAndCsv()
        {
            HostJob.Reset();
            JobSetup.AddNet("GND");
            JobSetup.AddNet("VCC");
            // Nets are numbered from 1 in the order added; number 0 gives an empty name, and an
            // empty name gives null.
            Assert.Equal("VCC", GCExtensions.GetNetName(2));
            Assert.Equal("", GCExtensions.GetNetName(0));
            Assert.Equal(2, GCExtensions.GetNetNum("VCC"));
            Assert.Null(GCExtensions.GetNetNum(""));
            NetListCount n = new NetListCount(new NET(2, "VCC"));
            n.IncCount();
            // A row is name, number and count, each followed by the separator, then a newline.
            Assert.Equal("VCC;2;1;" + Environment.NewLine, new List<NetListCount> { n }.ToCSVString(";"));
        }

        [Fact]
        public void B15_NearestAndBestCoverage()
        {
            Layout();
            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_ROUND, 0.1);
            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_ROUND, 0.5);
            JobSetup.AddPad(a, 0, 0);
            JobSetup.AddPad(a, 3, 0).Tool = 2;
            JobSetup.AddPad(a, 1, 1);
            List<Pad> pads = D(a).GetPads().ToList();
            // From (2.5,0) the pad at (3,0) is 0.5 away, while (1,1) is about 1.8 away.
            Assert.Equal(3.0, pads.GetNearestPad(Pt(2.5, 0)).x);
            Assert.Equal(1.0, pads.AsPadInfoList().GetNearestPad(Pt(1, 1)).X);
            // For (0,0) GetBestCoveragePad returns the (3,0) pad, which has the larger 0.5
            // aperture, rather than the pad sitting on the point.
            Assert.Equal(3.0, pads.AsPadInfoList().GetBestCoveragePad(Pt(0, 0)).X);
            JobSetup.AddTrace(a, 0, 0, 1, 0);
            JobSetup.AddTrace(a, 2, 2, 4, 4);
            List<TraceInfo> traces = new ELayerGroup("P1.1").GetTraces();
            // From (2,1), the start (2,2) is 1 away and (0,0) about 2.24, so the second trace
            // wins; the ends (1,0) at about 1.41 and (4,4) at about 3.61 pick the first trace.
            Assert.Equal(2.0, traces.GetNearestStartTrace(Pt(2, 1)).xStart);
            Assert.Equal(0.0, traces.GetNearestEndTrace(Pt(2, 1)).xStart);
        }

        [Fact]
        public void B16_GeometryAndDistance()
        {
            ERect r = new ERect(0, 0, 4, 2);
            Assert.Equal(new[] { 2.0, 1.0 }, XY(r.GetCentrePoint()));
            // Each call returns the rect, so the calls chain: including point (5,-1) gives
            // (0,-1)-(5,2), including (-1,0)-(0,3) gives (-1,-1)-(5,3), and growing by 1 each way
            // gives (-2,-2)-(6,4).
            r.UpdateValues(5, -1).UpdateValues(new ERect(-1, 0, 0, 3)).Grow(1, 1);
            Assert.Equal(new[] { -2.0, -2.0, 6.0, 4.0 }, Box(r));
            // A point past one edge moves only that edge: x 6 extends xMax to 6, and y 0 is
            // already inside.
            Assert.Equal(new[] { -5.0, -5.0, 6.0, 5.0 }, Box(new ERect(-5, -5, 5, 5).UpdateValues(6, 0)));
            // The WPF Rect takes a corner, width and height: 8 by 6 from (-2,-2).
            Assert.Equal(new System.Windows.Rect(-2, -2, 8, 6), r.ToWindowsRect());
            Assert.Equal(5, Pt(0, 0).Distance(Pt(3, 4)));
            Assert.Equal(5, Pt(3, 4).DistanceE(Pt(0, 0)).Value);
            // The angle from (1,1) to (1,2) points straight up, π/2 radians.
            Assert.Equal(Math.PI / 2, Pt(1, 1).CalcAngle(Pt(1, 2)));
            Assert.Equal(2.5, 2.5.ToEDistance().Value);
            // The default format separates x and y with a tab and prints 2.0 as 2.
            Assert.Equal("1.5\t2", Pt(1.5, 2).ToStringCoordinate());
            Assert.Equal("3;-4", Pt(3, -4).ToStringCoordinate("{0};{1}"));
        }

        [Fact]
        public void B17_CursorAndUserOrigin()
        {
            HostJob.Reset();
            // With the user origin at (2,3) and the cursor at (5,5), the user cursor is (3,2), the
            // absolute cursor is (5,5), and user point (1,1) maps to absolute (3,4).
            GCExtensions.SetOriginForUserCoor(Pt(2, 3));
            HostJob.CursorX = 5;
            HostJob.CursorY = 5;
            Assert.Equal(new[] { 3.0, 2.0 }, XY(new EPoint().SetToCursorUser()));
            Assert.Equal(new[] { 5.0, 5.0 }, XY(new EPoint().SetToCursorAbsolute()));
            Assert.Equal(new[] { 3.0, 4.0 }, XY(Pt(1, 1).UserCoordinateToAbsoulte()));
        }
    }
}
