/*
 * Menu command that deletes point attributes from pads on the layers the user picks. Each picked
 * layer is walked through GCExtensions.GetLayerGroupEnumerator. Each pad that GetPads returns for
 * that layer, called with the flag true, has DelPointAttributes called on it when PadHasAttributes
 * is set.
 */
namespace WeldeNorHelper.Command
{
    public class RemovePadAttributesCommand : RelayCommand
    {
        #region Constructors

        public RemovePadAttributesCommand() : base(o => ExecuteAction(o), o => CanExecuteAction(o))
        {
            MenuHeader = "Remove Selected Pad Atrrib";
            MenuToolTip = "Remove Selected Pad Attributes";
        }

        private static bool CanExecuteAction(object o) => (LayerGroupTokenBuilder.AllLayersGroup().Count > 0) ? true : false;

        private static void ExecuteAction(object o)
        {

            WeldeNor.ELayerGroup _layerGroup = LayerGroupTokenBuilder.NewLayerGroupEditable();
            // A cancel, or a confirmed pick with no layers, leaves every pad as it is. This
            // command makes no redisplay call after deleting.
            if (_layerGroup.SetFromUserLayerPickDialog("Select Layers To Remove Attributes"))
            {
                if (_layerGroup.Count > 0)
                {
                    foreach (WeldeNor.EDatalayer _layer in GCExtensions.GetLayerGroupEnumerator(_layerGroup))
                    {
                        foreach (Pad _pad in GCExtensions.GetPads(_layer, true))
                        {
                            if (_pad.PadHasAttributes)
                            {
                                _pad.DelPointAttributes();
                            }
                        }
                    }
                }
            }
        }
        #endregion

    }
}
