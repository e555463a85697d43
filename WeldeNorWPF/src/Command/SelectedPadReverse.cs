/*
 * Menu command that lets the user pick layers from a group built from the AllEditable token and
 * passes them to GCExtensions.ReverseMarkedPad. The redisplay happens only after a confirmed pick.
 */
namespace WeldeNorHelper.Command
{
    public class SelectedPadReverse : RelayCommand
    {
        #region Constructors

        public SelectedPadReverse() : base(o => ExecuteAction(o), o => CanRunAction(o))
        {
            MenuHeader = "Reverse Pad Selection";
            MenuToolTip = "Reverse Selection Of Pads on editable layers.";
        }

        /// <summary>
        /// Enabled only while Gf.GCBNumMarkedPartsAndPads is above zero.
        /// </summary>
        private static bool CanRunAction(object o) => (WeldeNor.Gf.GCBNumMarkedPartsAndPads > 0) ? true : false;

        private static void ExecuteAction(object o)
        {
            // The starting group is built from the AllEditable token's ToStringAND text rather
            // than from NewLayerGroupEditable as the sibling commands do.
            WeldeNor.ELayerGroup _lg = new WeldeNor.ELayerGroup(new LayerGroupTokenBuilder(LayerGroupToken.AllEditable).ToStringAND());

            if (_lg.SetFromUserLayerPickDialog("Select Layers To Reverse Pads Selection"))
            {
                GCExtensions.ReverseMarkedPad(_lg);
                WeldeNor.Gf.RedisplayAllWindows();
            }

            
        }

        #endregion

    }
}
