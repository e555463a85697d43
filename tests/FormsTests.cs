/*
 * Tests four WinForms screens against the in-memory host job, driving each one through its private
 * controls rather than through user input. Each test resets the static HostJob and builds layers,
 * parts or pads through JobSetup. It then shows the screen and presses its buttons, ticks or grid
 * cells, which it reaches by reflection. Last, it checks the host requests, layer statuses, parts
 * or pads the screen leaves behind. Any message box a screen opens would block the test, so such
 * steps run inside Answer, which closes each box and returns its text for the assertion.
 * Layer-pick dialogs are answered ahead of time from HostJob.LayerPickAnswers, in the order they
 * are queued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Speech.Synthesis;
using System.Windows.Forms;
using WeldeNorHelper;
using Xunit;

namespace WeldeNor.Tests
{
    /// <summary>The WinForms screens (jobs C1-C4) under Mono and Xvfb, driven through their controls.</summary>
    public class FormsTests
    {
        /// <summary>A screen's private control (or Mono's message box text).</summary>
        static T Get<T>(object screen, string name) { return (T)screen.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen); }

        /// <summary>
        /// Get looks the field up on the screen's runtime type with NonPublic|Instance, so a
        /// private field declared in a base class is not found; a wrong name makes GetField return
        /// null and GetValue throw. PerformClick does nothing unless the button can be selected,
        /// which is why every screen is shown before it is clicked.
        /// </summary>
        static void Click(Form screen, string button) { Get<Button>(screen, button).PerformClick(); }

        /// <summary>Runs act, closing each message box it opens as a user would; returns their texts.</summary>
        static List<string> Answer(Action act)
        {
            // Texts of the boxes in the order they were closed; the caller compares the whole
            // list, so an extra or missing box fails the test.
            List<string> said = new List<string>();
            // Close may not yet have removed a box from OpenForms when the next tick comes, so Add
            // returning false stops a box from being recorded twice.
            HashSet<Form> closed = new HashSet<Form>();
            // Timer resolves to the WinForms timer, whose Tick runs on the UI thread. It keeps
            // firing inside the modal loop a message box runs while act is blocked, and 20 ms
            // keeps each wait short.
            Timer t = new Timer { Interval = 20 };
            // ToList takes a copy before any Close, because closing a form changes OpenForms while
            // it is being enumerated.
            t.Tick += (s, e) => Application.OpenForms.OfType<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && closed.Add(f)).ToList()
                .ForEach(f => { said.Add(Get<string>(f, "msgbox_text")); f.Close(); });
            t.Start();
            // act returns only once every box it opened has been closed by the timer, so no box is
            // left open after Stop.
            act();
            t.Stop();
            return said;
        }

        /// <summary>
        /// Builds a physical layer and one data layer of the same name on it; the data layer is
        /// what parts and pads are added to.
        /// </summary>
        static HostLayer Layer(string name, GCB_PHYSLAYER_SIDE side, GCB_PHYSLAYER_TYPE type)
        {
            return JobSetup.AddDataLayer(JobSetup.AddPhysicalLayer(name, side, type), name);
        }

        // C1: ChkRefDesControl

        static ChkRefDesControl ShowChkRefDes(Form host)
        {
            // The control loads only once its host form is shown, and that load fills the grid. It
            // can also pop a message box, which is why the no-layer test wraps this call in
            // Answer.
            ChkRefDesControl c = new ChkRefDesControl();
            host.Controls.Add(c);
            host.Show();
            return c;
        }

        /// <summary>
        /// Reads the RefDes column of every grid row in display order, so the assertions check both
        /// which parts are listed and their order.
        /// </summary>
        static string[] RefDesColumn(DataGridView dgv) { return dgv.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["RefDes"].Value).ToArray(); }

        [Fact]
        public void C1_RowChangeFramesJumpsZoomsAndSpeaksThePart()
        {
            // HostJob is static and shared, so every test starts from Reset.
            HostJob.Reset();
            HostLayer top = Layer("Top Parts", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.COMPONENT);
            JobSetup.AddPart(top, "C1", 1, 1);
            // Pin boxes are centred on X,Y: the first pin spans x 1.75..2.25 and y 3.75..4.25, the
            // second x 3.75..4.25 and y 3.5..4.5.
            JobSetup.AddPart(top, "R2", 3, 4, new HostPin { X = 2, Y = 4, Width = 0.5, Height = 0.5 }, new HostPin { X = 4, Y = 4, Width = 0.5, Height = 1 });
            using (Form host = new Form())
            {
                DataGridView dgv = Get<DataGridView>(ShowChkRefDes(host), "dgv");
                Assert.Equal(new[] { "C1", "R2" }, RefDesColumn(dgv));
                // Loading the grid may already have selected the first row and made requests, so
                // the logs are cleared to keep only the effects of the row change below.
                HostJob.Requests.Clear();
                SpeechSynthesizer.Spoken.Clear();
                // Setting CurrentCell moves the current row, which is what the control reacts to.
                dgv.CurrentCell = dgv.Rows[1].Cells[0];
                // The edit window is the union of the two pin boxes, 1.75,3.5 to 4.25,4.5; the
                // jump goes to the part's own X,Y, followed by one zoom in and three zoom outs.
                Assert.Equal(new[] { "SetEditWindow 1.75,3.5,4.25,4.5", "JumpXY 3,4", "ZoomIn", "ZoomOut", "ZoomOut", "ZoomOut" }, HostJob.Requests.Take(6));
                // Distinct lets the part name be spoken more than once; only R2 may be spoken.
                Assert.Equal(new[] { "R2" }, SpeechSynthesizer.Spoken.Distinct());
                // The cursor is left at the part's X, not at the pin window.
                Assert.Equal(3.0, HostJob.CursorX);
            }
        }

        [Fact]
        public void C1_SideTickListsThatSideAndRefDesCellEditsThePart()
        {
            HostJob.Reset();
            JobSetup.AddPart(Layer("Top Parts", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.COMPONENT), "C1", 1, 1);
            HostLayer bot = Layer("Bottom Parts", GCB_PHYSLAYER_SIDE.BOTTOM, GCB_PHYSLAYER_TYPE.COMPONENT);
            JobSetup.AddPart(bot, "U3", 5, 5);
            HostPart u4 = JobSetup.AddPart(bot, "U4", 6, 5);
            using (Form host = new Form())
            {
                ChkRefDesControl c = ShowChkRefDes(host);
                DataGridView dgv = Get<DataGridView>(c, "dgv");
                // Ticking the bottom radio button makes the grid list the bottom part layer's
                // parts in place of the top ones.
                Get<RadioButton>(c, "rbBot").Checked = true;
                Assert.Equal(new[] { "U3", "U4" }, RefDesColumn(dgv));
                // A value written to a RefDes cell is written back to the host part behind that
                // row.
                dgv.Rows[1].Cells["RefDes"].Value = "U9";
                Assert.Equal("U9", u4.RefDes);
            }
        }

        [Fact]
        public void C1_BottomTickListsTheBottomPartsOnAJobWithNoTopPartLayer()
        {
            HostJob.Reset();
            // This top component layer holds no parts, yet the control answers as if the top side
            // had no part layer.
            Layer("Top Pads", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.COMPONENT);
            JobSetup.AddPart(Layer("Bottom Parts", GCB_PHYSLAYER_SIDE.BOTTOM, GCB_PHYSLAYER_TYPE.COMPONENT), "U3", 5, 5);
            using (Form host = new Form())
            {
                ChkRefDesControl c = null;
                string[] noLayer = { "No Part Layer to process. Check the layer type and side." };
                // c is assigned inside the lambda because the control's creation and load raise
                // the message box that Answer must close.
                Assert.Equal(noLayer, Answer(() => c = ShowChkRefDes(host)));
                Get<RadioButton>(c, "rbBot").Checked = true;
                Assert.Equal(new[] { "U3" }, RefDesColumn(Get<DataGridView>(c, "dgv")));
                // Going back to the top side raises the same message again and leaves the grid
                // with no rows.
                Assert.Equal(noLayer, Answer(() => Get<RadioButton>(c, "rbTop").Checked = true));
                Assert.Empty(RefDesColumn(Get<DataGridView>(c, "dgv")));
            }
        }

        // C2: FormAlignPadsDialog

        [Fact]
        public void C2_AlignNowMovesTheRegisterPadsOntoTheMarkedReferencePads()
        {
            HostJob.Reset();
            // Aperture list 1, round 0.1, is the shape of every pad added below.
            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_ROUND, 0.1);
            HostLayer reference = Layer("Top", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.CIRCUIT);
            // Only marked reference pads pull register pads onto themselves.
            JobSetup.AddPad(reference, 1, 1, marked: true);
            JobSetup.AddPad(reference, 2, 2);
            HostPad near = JobSetup.AddPad(Layer("Paste", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.PASTEMASK), 1.02, 0.99);
            HostPad far = JobSetup.AddPad(Layer("Mask", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.SOLDERMASK), 2.01, 2);
            // Queued in the order the two pick buttons are clicked: the first answer becomes the
            // reference layer, the second the register layers.
            HostJob.LayerPickAnswers.Enqueue("P1.1");
            HostJob.LayerPickAnswers.Enqueue("P2.1,P3.1");
            FormAlignPadsDialog d = new FormAlignPadsDialog();
            d.Show();
            Click(d, "btnGetRefLayer");
            Click(d, "btnRegisterLayer");
            Assert.Equal("P1.1", Get<TextBox>(d, "tbReferenceLayer").Text);
            Assert.Equal("P2.1,P3.1", Get<TextBox>(d, "tbRegisterLayer").Text);
            // The near paste pad lies 0.02,0.01 from the marked pad at 1,1 and is the one pad
            // moved.
            Assert.Equal(new[] { "Total Pads modified: 1" }, Answer(() => Click(d, "btnAlign")));
            // The far mask pad lies as close to the unmarked pad at 2,2 and keeps its X, since
            // that reference pad is not marked.
            Assert.Equal(new[] { 1.0, 1.0, 2.01 }, new[] { near.X, near.Y, far.X });
            Assert.Contains("RedisplayGraphicsWindow", HostJob.Requests);
            Assert.True(d.IsDisposed);
        }

        [Fact]
        public void C2_AlignRefusesManyReferenceLayersAndNoRegisterLayer()
        {
            HostJob.Reset();
            JobSetup.AddAper(1, GCB_APER_TYPE.GCB_AT_ROUND, 0.1);
            JobSetup.AddPad(Layer("Top", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.CIRCUIT), 1, 1, marked: true);
            HostPad pad = JobSetup.AddPad(Layer("Paste", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.PASTEMASK), 1.02, 1);
            using (FormAlignPadsDialog d = new FormAlignPadsDialog())
            {
                d.Show();
                HostJob.LayerPickAnswers.Enqueue("P1.1,P2.1");
                HostJob.LayerPickAnswers.Enqueue("P2.1");
                Click(d, "btnGetRefLayer");
                Click(d, "btnRegisterLayer");
                // Two reference layers are refused, and no second message follows even though the
                // register layer given is valid.
                Assert.Equal(new[] { "Please select only one reference layer." }, Answer(() => Click(d, "btnAlign")));
                HostJob.LayerPickAnswers.Enqueue("P1.1");
                // Group text starting with U names unassigned layers (see the GCExtensions tests),
                // and this job has none, so there is nothing to register.
                HostJob.LayerPickAnswers.Enqueue("U.*");
                Click(d, "btnGetRefLayer");
                Click(d, "btnRegisterLayer");
                // The message carries a trailing space, and the comparison is exact.
                Assert.Equal(new[] { "Please select layers to register. " }, Answer(() => Click(d, "btnAlign")));
                Assert.Equal(1.02, pad.X);
                // A refused align leaves the dialog open and moves no pad.
                Assert.False(d.IsDisposed);
            }
        }

        // C3: FormLayerStatusDialog

        static readonly string[] Ticks = { "cbParts", "cbPaste", "cbMask", "cbCircuit", "cbInner", "cbSideTop", "cbSideBot" };

        /// <summary>
        /// Shows the dialog first and then sets every tick, so whatever ticks the dialog restored
        /// on load are overwritten with exactly the ones named.
        /// </summary>
        static FormLayerStatusDialog ShowLayerStatus(params string[] ticked)
        {
            FormLayerStatusDialog d = new FormLayerStatusDialog();
            d.Show();
            foreach (string t in Ticks)
            {
                Get<CheckBox>(d, t).Checked = ticked.Contains(t);
            }
            return d;
        }

        /// <summary>
        /// Statuses in AllLayers order, with the unassigned layer last in these jobs.
        /// </summary>
        static GCB_LAYER_EDIT_STATUS[] Statuses() { return HostJob.AllLayers().Select(l => l.Status).ToArray(); }

        [Fact]
        public void C3_HideViewEditSetTheTickedKindsAndSides()
        {
            HostJob.Reset();
            Layer("Top Parts", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.COMPONENT);
            Layer("Top Paste", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.PASTEMASK);
            Layer("Top Circuit", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.CIRCUIT);
            Layer("Inner", GCB_PHYSLAYER_SIDE.INNER, GCB_PHYSLAYER_TYPE.CIRCUIT);
            Layer("Bottom Circuit", GCB_PHYSLAYER_SIDE.BOTTOM, GCB_PHYSLAYER_TYPE.CIRCUIT);
            Layer("Bottom Mask", GCB_PHYSLAYER_SIDE.BOTTOM, GCB_PHYSLAYER_TYPE.SOLDERMASK);
            Layer("Bottom Parts", GCB_PHYSLAYER_SIDE.BOTTOM, GCB_PHYSLAYER_TYPE.COMPONENT);
            // The unassigned layer starts in edit, and it stays in edit through all three buttons,
            // so tick-driven buttons never touch it.
            JobSetup.AddUnassignedLayer("U").Status = GCB_LAYER_EDIT_STATUS.EDIT;
            const GCB_LAYER_EDIT_STATUS H = GCB_LAYER_EDIT_STATUS.HIDDEN, V = GCB_LAYER_EDIT_STATUS.VIEW, E = GCB_LAYER_EDIT_STATUS.EDIT;
            using (FormLayerStatusDialog d = ShowLayerStatus("cbParts", "cbCircuit", "cbSideTop"))
            {
                Click(d, "btnHide");
            }
            // Hide with parts, circuit and top ticked: only Top Parts and Top Circuit change. Top
            // Paste stays because paste is not ticked, Inner stays because inner is not ticked,
            // and the bottom layers stay because bottom is not ticked.
            Assert.Equal(new[] { H, V, H, V, V, V, V, E }, Statuses());
            using (FormLayerStatusDialog d = ShowLayerStatus("cbMask", "cbInner", "cbSideBot"))
            {
                Click(d, "btnEdit");
            }
            // Edit with mask, inner and bottom ticked: Bottom Mask needs both its kind and its
            // side ticked, while Inner changes on the inner tick alone. Bottom Circuit stays in
            // view because circuit is not ticked.
            Assert.Equal(new[] { H, V, H, E, V, E, V, E }, Statuses());
            using (FormLayerStatusDialog d = ShowLayerStatus(Ticks))
            {
                Click(d, "btnView");
            }
            // With every tick set, view reaches all seven physical-side layers, including the two
            // hidden earlier.
            Assert.Equal(new[] { V, V, V, V, V, V, V, E }, Statuses());
            // Each of the three button presses asks the host once to redisplay all windows.
            Assert.Equal(3, HostJob.Requests.Count(r => r == "RedisplayAllWindows"));
        }

        [Fact]
        public void C3_TicksAreKeptInTheSettings()
        {
            HostJob.Reset();
            // The first dialog is disposed right after its ticks are set.
            using (ShowLayerStatus("cbPaste", "cbSideBot"))
            {
            }
            using (FormLayerStatusDialog d = new FormLayerStatusDialog())
            {
                // The second dialog is never shown, yet it already carries those ticks, so they
                // are read back when it is constructed.
                Assert.Equal(new[] { "cbPaste", "cbSideBot" }, Ticks.Where(t => Get<CheckBox>(d, t).Checked));
            }
        }

        [Fact]
        public void C3_AllButtonsSetEveryLayerSet()
        {
            HostJob.Reset();
            Layer("Top", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.CIRCUIT);
            Layer("Undefined", GCB_PHYSLAYER_SIDE.NONE, GCB_PHYSLAYER_TYPE.UNDEF);
            JobSetup.AddUnassignedLayer("U");
            JobSetup.AddHoleRoutLayer("H");
            // No ticks are set, so the All buttons act on every layer whatever the ticks:
            // undefined, unassigned and hole/rout layers alike.
            using (FormLayerStatusDialog d = ShowLayerStatus())
            {
                foreach (var b in new[] { Tuple.Create("btnEditAll", GCB_LAYER_EDIT_STATUS.EDIT), Tuple.Create("btnHideAll", GCB_LAYER_EDIT_STATUS.HIDDEN), Tuple.Create("btnViewAll", GCB_LAYER_EDIT_STATUS.VIEW) })
                {
                    Click(d, b.Item1);
                    // Each All button is checked right after its own click, so it also overrides
                    // the status left by the previous button.
                    Assert.All(Statuses(), s => Assert.Equal(b.Item2, s));
                }
            }
        }

        // C4: FormSetPhysicalLayersDialog

        [Fact]
        public void C4_GoSetsSideAndTypeFromTheNames()
        {
            HostJob.Reset();
            string[] names = { "Top Paste", "Bottom Solder Mask", "Inner Split Plane", "GBL", "GTO", "Silk" };
            foreach (string n in names)
            {
                // These layers get only a name; Go must derive side and type from it.
                JobSetup.AddPhysicalLayer(n);
            }
            // This layer already has a side and type that contradict its name, and Go keeps them.
            HostPhysicalLayer set = JobSetup.AddPhysicalLayer("Bottom Paste", GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_TYPE.SILKSCREEN);
            using (FormSetPhysicalLayersDialog d = new FormSetPhysicalLayersDialog())
            {
                d.Show();
                Click(d, "btnGo");
            }
            // Physical keeps the layers in the order they were added, so the seven expected values
            // line up with the six names and then the preset layer.
            Assert.Equal(new[]
            {
                GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_SIDE.BOTTOM, GCB_PHYSLAYER_SIDE.INNER, GCB_PHYSLAYER_SIDE.BOTTOM, GCB_PHYSLAYER_SIDE.TOP, GCB_PHYSLAYER_SIDE.NONE, GCB_PHYSLAYER_SIDE.TOP
            }, HostJob.Physical.Select(p => p.Side).ToArray());
            Assert.Equal(new[]
            {
                GCB_PHYSLAYER_TYPE.PASTEMASK, GCB_PHYSLAYER_TYPE.SOLDERMASK, GCB_PHYSLAYER_TYPE.CIRCUIT, GCB_PHYSLAYER_TYPE.CIRCUIT, GCB_PHYSLAYER_TYPE.UNDEF, GCB_PHYSLAYER_TYPE.SILKSCREEN, GCB_PHYSLAYER_TYPE.SILKSCREEN
            }, HostJob.Physical.Select(p => p.Type).ToArray());
        }
    }
}
