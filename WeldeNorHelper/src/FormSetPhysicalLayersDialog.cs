/*
 * Guesses each physical layer's side and type from substrings of its name when GO is pressed. Each
 * search looks only at layers that are still unassigned (side NONE or type UNDEF). The order of
 * calls in SetLayers therefore sets precedence, and within one run a later pattern never reassigns
 * a layer.
 */
using WeldeNor;
using System;
using System.Linq;
using System.Windows.Forms;
using static WeldeNorHelper.GCExtensions;

namespace WeldeNorHelper
{
    public partial class FormSetPhysicalLayersDialog : Form
    {
        public FormSetPhysicalLayersDialog()
        {
            InitializeComponent();
        }
        private void button1_Click(object sender, EventArgs e)
        {
            SetLayers();
        }

        /// <summary>
        /// Matching is case-insensitive, and the broad patterns run last: "t", "b" and "L"
        /// (compared as "l") catch whatever the longer names left. Example: "TopSM" gets TOP from
        /// "top" and SOLDERMASK from "sm"; "L2" gets CIRCUIT from "L". The returned counts are
        /// ignored here.
        /// </summary>
        private void SetLayers()
        {
            searchAndSetSide("top", GCB_PHYSLAYER_SIDE.TOP);
            searchAndSetSide("bot", GCB_PHYSLAYER_SIDE.BOTTOM);
            searchAndSetSide("inner", GCB_PHYSLAYER_SIDE.INNER);
            searchAndSetSide("t", GCB_PHYSLAYER_SIDE.TOP);
            searchAndSetSide("b", GCB_PHYSLAYER_SIDE.BOTTOM);

            searchAndSetType("paste", GCB_PHYSLAYER_TYPE.PASTEMASK);
            searchAndSetType("pm", GCB_PHYSLAYER_TYPE.PASTEMASK);
            searchAndSetType("mask", GCB_PHYSLAYER_TYPE.SOLDERMASK);
            searchAndSetType("sm", GCB_PHYSLAYER_TYPE.SOLDERMASK);
            searchAndSetType("silk", GCB_PHYSLAYER_TYPE.SILKSCREEN);
            searchAndSetType("ss", GCB_PHYSLAYER_TYPE.SILKSCREEN);
            searchAndSetType("circuit", GCB_PHYSLAYER_TYPE.CIRCUIT);
            searchAndSetType("L", GCB_PHYSLAYER_TYPE.CIRCUIT);
            searchAndSetType("inner", GCB_PHYSLAYER_TYPE.CIRCUIT);
        }
        /// <summary>
        /// Returns how many layers this pass changed, or zero if none matched; searchAndSetType
        /// works the same way for layer types.
        /// </summary>
        private int searchAndSetSide(string ContainsText, GCB_PHYSLAYER_SIDE side)
        {
            var targetlayers = GCExtensions.GetPhysicalLayerEnumerator(new EPhysicalLayers()).Where(a => a.Side == GCB_PHYSLAYER_SIDE.NONE).ToList().Where(t => t.Name.ToLower().Contains(ContainsText.ToLower())).ToList();

            targetlayers.ForEach(t => t.Side = side);

            return targetlayers.Count();
        }
        private int searchAndSetType(string ContainsText, GCB_PHYSLAYER_TYPE LayerType)
        {
            var targetlayers = GCExtensions.GetPhysicalLayerEnumerator(new EPhysicalLayers()).Where(a => a.LayerType == GCB_PHYSLAYER_TYPE.UNDEF).ToList().Where(t => t.Name.ToLower().Contains(ContainsText.ToLower())).ToList();

            targetlayers.ForEach(t => t.LayerType = LayerType);

            return targetlayers.Count();
        }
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
