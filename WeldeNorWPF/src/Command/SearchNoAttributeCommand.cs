/*
 * Menu command that marks every pad without attributes, as returned by GetPads, on the layers of
 * LayerGroupTokenBuilder.NewLayerGroupEditable. It uses no pick dialog and then reports how many
 * pads it marked.
 */
using System;

namespace WeldeNorHelper.Command
{
    public class SearchNoAttributeCommand : RelayCommand
    {
        #region Constructors

        public SearchNoAttributeCommand() : base(o => ExecuteAction(o), o => CanExecuteAction(o))
        {
            MenuHeader = "Select No Attribute Pads";
            MenuToolTip = "Select No Attrbibutes Pads";
        }

        private static bool CanExecuteAction(object o) => (LayerGroupTokenBuilder.NewLayerGroupEditable().Count > 0) ? true : false;

        private static void ExecuteAction(object o)
        {
            WeldeNor.ELayerGroup _layerGroup = LayerGroupTokenBuilder.NewLayerGroupEditable();
            int _counter = 0;
            if (_layerGroup.Count > 0)
            {
                foreach (WeldeNor.EDatalayer _layer in GCExtensions.GetLayerGroupEnumerator (_layerGroup))
                {
                    foreach (Pad _pad in GCExtensions.GetPads(_layer))
                    {
                        if (!_pad.PadHasAttributes)
                        {
                            // Pads with attributes are not unmarked, so marks from earlier
                            // selections stay. The counter adds every attribute-less pad,
                            // including one that was already marked.
                            _pad.IsMarked = true;
                            _counter++;
                        }
                    }
                }
            }

            WeldeNor.Gf.RedisplayAllWindows();
            // The count is shown even when the group was empty, in which case it reads 0.
            System.Windows.MessageBox.Show(String.Format("Pads Found w/o Attributes: {0}", _counter));
        }

        #endregion

    }
}
