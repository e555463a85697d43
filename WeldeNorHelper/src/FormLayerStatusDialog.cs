/*
 * Dialog that sets the edit status (hidden, visible or editable) of board layers picked by type
 * and side checkboxes. The checkbox states are bound to application settings, so they persist
 * between uses. The Hide, View and Edit buttons go through UpdateLayers, which calls SetStatus
 * once per checked type and SetInnerLayerStatus for inner circuit layers. The "All" buttons skip
 * the checkboxes and call AllStatusSet. Each path builds new layer collections on every click and
 * ends by redrawing all windows so the change shows at once.
 */
using WeldeNor;
using WeldeNorHelper.Properties;
using System;
using System.Linq;
using System.Windows.Forms;
using static WeldeNorHelper.GCExtensions;

namespace WeldeNorHelper
{
    public partial class FormLayerStatusDialog : Form
    {
        public FormLayerStatusDialog()
        {
            InitializeComponent();
        }

		/// <summary>
		/// The checked types are applied one after another with the same side choice, and the Inner
		/// box ignores the side boxes. When no type box is checked nothing changes, but the windows
		/// are still redrawn.
		/// </summary>
		private void UpdateLayers(GCB_LAYER_EDIT_STATUS editstat)
        {
            if (cbParts.Checked)
                SetStatus(a => a.LayerType == GCB_PHYSLAYER_TYPE.COMPONENT, cbSideTop.Checked, cbSideBot.Checked, editstat);

            if (cbPaste.Checked)
                SetStatus(a => a.LayerType == GCB_PHYSLAYER_TYPE.PASTEMASK, cbSideTop.Checked, cbSideBot.Checked, editstat);

            if (cbMask.Checked)
                SetStatus(a => a.LayerType == GCB_PHYSLAYER_TYPE.SOLDERMASK, cbSideTop.Checked, cbSideBot.Checked, editstat);

            if (cbCircuit.Checked)
                SetStatus(a => a.LayerType == GCB_PHYSLAYER_TYPE.CIRCUIT, cbSideTop.Checked, cbSideBot.Checked, editstat);

            if (cbInner.Checked)
				SetInnerLayerStatus(editstat);

            Gf.RedisplayAllWindows();
        }

        /// <summary>
        /// Top and bottom are tested separately, so layers whose side is inner or none never match
        /// here. With both side flags false the call changes nothing.
        /// </summary>
        private void SetStatus(Func<EPhysicalLayer, bool> predicate, bool bTop, bool bBot, GCB_LAYER_EDIT_STATUS editStatus)
        {
            // Query the GC
            // Construct a new list
            var layers = new EPhysicalLayers().GetPhysicalLayerEnumerator().Where(predicate).ToList();

            // Loop on the new list
            if (bTop)
                layers.Where(a => a.Side == GCB_PHYSLAYER_SIDE.TOP).ToList().ForEach(s => s.SetAllDataLayerEditStatus(editStatus));

            if (bBot)
                layers.Where(a => a.Side == GCB_PHYSLAYER_SIDE.BOTTOM).ToList().ForEach(s => s.SetAllDataLayerEditStatus(editStatus));
        }

        private void SetInnerLayerStatus(GCB_LAYER_EDIT_STATUS editStatus)
        {
            new EPhysicalLayers().GetPhysicalLayerEnumerator()
                .Where(a => a.LayerType == GCB_PHYSLAYER_TYPE.CIRCUIT && a.Side == GCB_PHYSLAYER_SIDE.INNER)
                .ToList()
                .ForEach(s => s.SetAllDataLayerEditStatus(editStatus));
        }

        private void FormLayerStatusDialog_Load(object sender, EventArgs e)
        {

        }

		private void btnHideAll_Click(object sender, EventArgs e)
		{
            AllStatusSet(GCB_LAYER_EDIT_STATUS.HIDDEN);
		}

		private void btnEditAll_Click(object sender, EventArgs e)
		{
            AllStatusSet(GCB_LAYER_EDIT_STATUS.EDITABLE);
		}

		private void btnViewAll_Click(object sender, EventArgs e)
		{
            AllStatusSet(GCB_LAYER_EDIT_STATUS.VISIBLE);
		}

		/// <summary>
		/// Covers the physical, unassigned and hole/rout layer collections, whereas UpdateLayers
		/// touches physical layers only.
		/// </summary>
		private void AllStatusSet(GCB_LAYER_EDIT_STATUS editStatus)
        {
            new EPhysicalLayers().SetAllEditStatus(editStatus);
            new EUnassignedLayers().SetAllEditStatus(editStatus);
            new EHoleRoutLayers().SetAllEditStatus(editStatus);

            Gf.RedisplayAllWindows();
        }

		private void btnHide_Click(object sender, EventArgs e)
		{
            UpdateLayers(GCB_LAYER_EDIT_STATUS.HIDDEN);
		}

		private void btnView_Click(object sender, EventArgs e)
		{
            UpdateLayers(GCB_LAYER_EDIT_STATUS.VISIBLE);
		}

		private void btnEdit_Click(object sender, EventArgs e)
		{
            UpdateLayers(GCB_LAYER_EDIT_STATUS.EDITABLE);
		}

		/// <summary>
		/// Escape closes the form, and the key is still passed on to the base handler.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
            if (keyData == Keys.Escape)
            {
                this.Close();
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
	}
}
