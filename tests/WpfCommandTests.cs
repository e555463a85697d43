/*
 * Runs the commands and the part view model against an in-memory host job built with JobSetup, not
 * a live host. HostJob is reached through static members, so every test calls Reset before
 * building its own layers, pads, traces and parts. A command's layer pick prompt takes its reply
 * from HostJob.LayerPickAnswers. If no reply is queued, the pick counts as cancelled and the
 * command changes nothing. The tests then check marks, attributes and the requests logged in
 * HostJob.Requests.
 */
using System.Linq;
using WeldeNorHelper;
using WeldeNorHelper.Command;
using WeldeNorHelper.Model;
using WeldeNorHelper.Viewmodel;
using Xunit;

namespace WeldeNor.Tests
{
    /// <summary>What of WeldeNorWPF runs without WPF types: the commands D4, D9 and D10, and
    /// the part list of D14.</summary>
    public class WpfCommandTests
    {
        /// <summary>
        /// Creates a physical layer and a data layer of the same name. Tests pass its GroupText as
        /// a pick reply, and a comma-separated list of these picks several layers.
        /// </summary>
        static HostLayer NewLayer(string name, GCB_LAYER_EDIT_STATUS status = GCB_LAYER_EDIT_STATUS.EDIT)
        {
            HostLayer l = JobSetup.AddDataLayer(JobSetup.AddPhysicalLayer(name), name);
            l.Status = status;
            return l;
        }

        [Fact]
        public void D4_RemovePadAttributesFromTheMarkedPadsOfThePickedLayers()
        {
            HostJob.Reset();
            HostLayer picked = NewLayer("Top"), other = NewLayer("Bot");
            HostPad marked = JobSetup.AddPad(picked, 1, 1, marked: true), unmarked = JobSetup.AddPad(picked, 2, 2), elsewhere = JobSetup.AddPad(other, 3, 3, marked: true);
            foreach (HostPad p in new[] { marked, unmarked, elsewhere }) p.Attributes["Comment"] = "C" + p.Id;
            RemovePadAttributesCommand cmd = new RemovePadAttributesCommand();
            Assert.True(cmd.CanExecute(null));
            // Only the marked pad on the picked layer loses its attributes. The unmarked pad and
            // the marked pad on the unpicked layer each keep their single attribute.
            HostJob.LayerPickAnswers.Enqueue(picked.GroupText);
            cmd.Execute(null);
            Assert.Empty(marked.Attributes);
            Assert.Single(unmarked.Attributes);
            Assert.Single(elsewhere.Attributes);
        }

        [Fact]
        public void D9_ReversePadSelectionOnThePickedLayers()
        {
            HostJob.Reset();
            HostLayer picked = NewLayer("Top"), other = NewLayer("Bot");
            HostPad a = JobSetup.AddPad(picked, 1, 1, marked: true), b = JobSetup.AddPad(picked, 2, 2), c = JobSetup.AddPad(other, 3, 3);
            SelectedPadReverse cmd = new SelectedPadReverse();
            Assert.True(cmd.CanExecute(null));
            // Both layers are picked. On Top, the marked pad a becomes unmarked and the unmarked
            // pad b becomes marked.
            HostJob.LayerPickAnswers.Enqueue(picked.GroupText + "," + other.GroupText);
            cmd.Execute(null);
            // A layer with nothing marked is left as it was.
            Assert.Equal(new[] { false, true, false }, new[] { a.Marked, b.Marked, c.Marked });
            // Once the marks change, the command asks the host to redraw every window.
            Assert.Contains("RedisplayAllWindows", HostJob.Requests);
        }

        [Fact]
        public void D10_UnselectAllDataOnThePickedLayersHiddenOnesToo()
        {
            HostJob.Reset();
            // The Top layer is HIDDEN, and the command still clears its marks.
            HostLayer hidden = NewLayer("Top", GCB_LAYER_EDIT_STATUS.HIDDEN), other = NewLayer("Bot");
            HostPad pad = JobSetup.AddPad(hidden, 1, 1, marked: true), kept = JobSetup.AddPad(other, 2, 2, marked: true);
            HostTrace trace = JobSetup.AddTrace(hidden, 0, 0, 1, 1, marked: true);
            HostLayer partLayer = NewLayer("Parts");
            HostPart part = JobSetup.AddPart(partLayer, "U1", 0, 0);
            part.Marked = true;
            UnSelectAllIncludeViewHiddenCommand cmd = new UnSelectAllIncludeViewHiddenCommand();
            Assert.True(cmd.CanExecute(null));
            // Only the hidden layer and the part layer are picked, so the marked pad on Bot keeps
            // its mark.
            HostJob.LayerPickAnswers.Enqueue(hidden.GroupText + "," + partLayer.GroupText);
            cmd.Execute(null);
            Assert.False(pad.Marked || trace.Marked || part.Marked);
            Assert.True(kept.Marked);
            // Bot is the one layer that still holds marked data, so exactly one layer counts as
            // marked.
            Assert.Equal(1, Gf.GCBNumMarkedLayers);
        }

        [Fact]
        public void CommandsAreDisabledWithoutLayersOrMarks()
        {
            HostJob.Reset();
            // With no layers, the command is disabled. Adding a single unmarked pad is enough to
            // enable it.
            Assert.False(new RemovePadAttributesCommand().CanExecute(null));
            JobSetup.AddPad(NewLayer("Top"), 1, 1);
            Assert.True(new RemovePadAttributesCommand().CanExecute(null));
            // The reverse and unselect commands stay disabled while nothing is marked.
            Assert.False(new SelectedPadReverse().CanExecute(null));
            Assert.False(new UnSelectAllIncludeViewHiddenCommand().CanExecute(null));
        }

        [Fact]
        public void CancelledLayerPickChangesNothing()
        {
            HostJob.Reset();
            HostLayer top = NewLayer("Top");
            HostPad pad = JobSetup.AddPad(top, 1, 1, marked: true);
            pad.Attributes["Comment"] = "C1";
            // No reply is queued, so every command sees a cancelled pick and returns without
            // touching the pad or asking for a redraw.
            new RemovePadAttributesCommand().Execute(null);
            new SelectedPadReverse().Execute(null);
            new UnSelectAllIncludeViewHiddenCommand().Execute(null);
            Assert.True(pad.Marked);
            Assert.Single(pad.Attributes);
            Assert.DoesNotContain("RedisplayAllWindows", HostJob.Requests);
        }

        [Fact]
        public void D14_LoadPartsOfTheTopAndBottomPartLayersThroughTheFilter()
        {
            HostJob.Reset();
            HostLayer top = NewLayer("Top"), bot = NewLayer("Bot"), pads = NewLayer("Pads");
            JobSetup.AddPart(top, "R1", 1, 1);
            JobSetup.AddPart(top, "", 2, 2);
            JobSetup.AddPart(bot, "C1", 3, 3);
            JobSetup.AddPad(pads, 4, 4);
            // The top group also holds a pads layer with no parts, which adds nothing. Parts are
            // listed top first, then bottom, and the filter drops the part with an empty RefDes.
            GCPartViewModel vm = new GCPartViewModel(new ELayerGroup(top.GroupText + "," + pads.GroupText), new ELayerGroup(bot.GroupText));
            vm.LoadParts(p => p.RefDes != "");
            Assert.Equal(new[] { "R1", "C1" }, vm.PartItems.Select(p => p.Refdes));
            // A second load starts from an empty list.
            vm.LoadParts(p => p.RefDes != "");
            Assert.Equal(new[] { "R1", "C1" }, vm.PartItems.Select(p => p.Refdes));
        }

        [Fact]
        public void D14_PartModelRefDesWritesTheTrimmedRefDes()
        {
            HostJob.Reset();
            HostLayer top = NewLayer("Top");
            HostPart part = JobSetup.AddPart(top, "R1", 1, 1);
            part.PartNumber = "PN1";
            // The model wraps the first part found on the first layer of the group.
            GCPartModel model = new GCPartModel(new ELayerGroup(top.GroupText).GetFirstLayer().GetParts().First());
            // The setter trims the value and writes it through to the host part, leaving
            // PartNumber unchanged.
            model.RefDes = " R9 ";
            Assert.Equal("R9", model.RefDes);
            Assert.Equal(new[] { "R9", "PN1" }, new[] { part.RefDes, part.PartNumber });
        }
    }
}
