/*
 * Menu command that calls GCExtensions.UnmarkAll on each picked layer whose HasMarkedData is set.
 * Its starting group comes from NewLayerGroupVisible, and the redisplay runs only when the
 * confirmed pick holds at least one layer.
 */
namespace WeldeNorHelper.Command
{
    public class UnSelectAllIncludeViewHiddenCommand : RelayCommand
    {
        #region Constructors

        public UnSelectAllIncludeViewHiddenCommand() : base(o => ExecuteAction(o), o => CanRunAction(o))
        {
            MenuHeader = "UnselectAll Data";
            MenuToolTip = "UnselectAll Data On Selected Layers Includes Hidden or View layers";
        }

        /// <summary>
        /// Enabled only while Gf.GCBNumMarkedLayers is above zero.
        /// </summary>
        private static bool CanRunAction(object o) => (WeldeNor.Gf.GCBNumMarkedLayers > 0) ? true:false;

        private static void ExecuteAction(object o)
        {
            WeldeNor.ELayerGroup _layerGroup = LayerGroupTokenBuilder.NewLayerGroupVisible();

            if (_layerGroup.SetFromUserLayerPickDialog("Select Layers to Process"))
            {
                if (_layerGroup.Count > 0)
                {
                    foreach (WeldeNor.EDatalayer _layer in GCExtensions.GetLayerGroupEnumerator(_layerGroup))
                    {
                        // Layers without marked data get no UnmarkAll call.
                        if (_layer.HasMarkedData)
                            GCExtensions.UnmarkAll(_layer);
                    }

                    WeldeNor.Gf.RedisplayAllWindows();
                }
            }
        }
    }
    #endregion

}
