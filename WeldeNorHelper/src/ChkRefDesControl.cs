/*
 * Lists the component parts of one board side in a grid; selecting a row moves the graphics view
 * to that part and speaks its reference designator. The Top and Bottom radio buttons set side and
 * call LoadParts. LoadParts binds the parts of that side's component layer to the grid through bs.
 * A row selection hands bs.Current to SelectComponent, which sets the edit window, jumps to the
 * part, zooms and starts the speech.
 */
using WeldeNor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Speech.Synthesis;
using System.Windows.Forms;

namespace WeldeNorHelper
{
    public partial class ChkRefDesControl : UserControl
    {
        EPartList partlist;
        EDatalayer PartDataLayer;
        List<EPhysicalLayer> PhyList;
        List<Part> parts = null;
        Part SelectedPart;
        /// <summary>
        /// Created by ActivateVoice. It is disposed and cleared after the first speech failure, and
        /// also disposed in Dispose.
        /// </summary>
        SpeechSynthesizer speaker;
        GCB_PHYSLAYER_SIDE side;
        Func<Part, bool> PartFilter;
        bool bVoice;
        /// <summary>
        /// Number of ZoomOut calls made after each ZoomIn when a part is selected; InitLocal sets
        /// it to 3.
        /// </summary>
        int zoomOutLevel;

        public ChkRefDesControl()
        {
            this.InitializeComponent();
            InitLocal();
        }

        private void InitLocal()
        {
            zoomOutLevel = 3;
            this.PartFilter = (a) => { return true; };
            PhyList = new EPhysicalLayers().GetLayersByType(GCB_PHYSLAYER_TYPE.GCB_LAYER_COMPONENT);
            side = GCB_PHYSLAYER_SIDE.GCB_SIDE_TOP;
            // Checking Top raises rbTop_CheckedChanged, which runs LoadParts, so side must already
            // be set. This happens before ActivateVoice, so speaker can still be null during the
            // first load.
            rbTop.Checked = true;
            ActivateVoice();
        }

        private void ActivateVoice()
        {
           speaker = new SpeechSynthesizer();
            speaker.Rate = 1; speaker.Volume = 100;
            speaker.SetOutputToDefaultAudioDevice();
        }

        private void LoadParts()
        {
            var lst = PhyList.Where((a) => {  return a.Side == side && a.GetDataLayers(b => b.ToolListType == GCB_TOOL_LIST_TYPE.GCB_LIST_COMPONENT).Any(); });
          
            // Count() and First() each run the layer query again. Only the first matching layer's
            // first component data layer is used.
            if (lst.Count() > 0)
            {
                 var partdatalayers =lst.First().GetDataLayers(a => { return a.ToolListType == GCB_TOOL_LIST_TYPE.GCB_LIST_COMPONENT; });
                PartDataLayer = partdatalayers.FirstOrDefault();
                if (PartDataLayer != null)
                {
                    this.partlist = PartDataLayer.CreatePartList();
                    // PartFilter accepts every part, so the grid shows the component list as it
                    // stood at load time.
                    parts = GCExtensions.GetPartEnumerator(partlist).Where(PartFilter).ToList();
                    bs.DataSource = new BindingList<Part>(parts);
                    bs.ResetBindings(false);
                }
                   
            }
            else
            {
                // When the side has no component layer, the grid is bound to an empty list, so
                // rows left over from the other side are cleared.
                MessageBox.Show("No Part Layer to process. Check the layer type and side.");
                partlist = null;
                parts = null;
                bs.DataSource = new BindingList<Part>();
                bs.ResetBindings(false);
            }
        }
        private void ChkRefDesControl_Load(object sender, EventArgs e)
        {
           
        }

        private void tsMain_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void rbTop_CheckedChanged(object sender, EventArgs e)
        {
            if (rbTop.Checked)
            {
                side = GCB_PHYSLAYER_SIDE.GCB_SIDE_TOP;
                LoadParts();
            }
        }

        private void rbBot_CheckedChanged(object sender, EventArgs e)
        {
            if (rbBot.Checked)
            {
                side = GCB_PHYSLAYER_SIDE.GCB_SIDE_BOTTOM;
                LoadParts();
            }
        }

        private void dgv_SelectionChanged(object sender, EventArgs e)
        {
            if (dgv.SelectedRows.Count > 0)
            {
                // bs.Current follows the selected row, so it is the Part bound to that row.
                this.SelectedPart = (Part)bs.Current;
                SelectComponent(this.SelectedPart);
            }
        }

        private void SelectComponent(Part part)
        {
            if (part != null)
            {

                ERect partRect = part.GetPartExtents();
                EEditWindow.Set(partRect.xMin, partRect.yMin, partRect.xMax, partRect.yMax);
                Gf.JumpXY(new EDistance(part.x), new EDistance(part.y));
                Gf.ZoomIn();
                // Zooms in once on the part, then out zoomOutLevel times, which is 3 with the
                // default.
                ZoomOutLevel();
                bs.ResetCurrentItem();
                if (speaker != null)
                {
                    try
                    {
                        // Pending speech is cancelled so that quick row changes speak only the
                        // latest reference designator. Any speech error disposes the synthesizer
                        // and leaves later selections silent.
                        speaker.SpeakAsyncCancelAll();
                        speaker.SpeakAsync(part.RefDes);
                    }
                    catch (Exception)
                    {
                        speaker.Dispose();
                        speaker = null;
                    }
                }
            }
        }

        private void ZoomOutLevel()
        {
            // A zoomOutLevel of zero or less makes no ZoomOut call.
            for (int i = zoomOutLevel; i > 0; i--)
            {
                Gf.ZoomOut();
            }
        }
        private void splitContainer1_Panel1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
