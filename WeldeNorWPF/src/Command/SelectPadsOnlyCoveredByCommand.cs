/*
 * Menu command that marks source-layer pads covered by a second group of layers and unmarks the
 * rest. The user first picks source layers, which must all be editable and include no BOM or
 * drill/rout layer, and then picks the covering layers. Each failed check shows an error box and
 * stops the command. A pad is marked when GetPadCoveredByThisTouching against the covering group
 * returns a non-empty result. When the execute parameter is a Boolean it is passed to GetPads for
 * the source group; otherwise true is used.
 */
using System;

namespace WeldeNorHelper.Command
{
    public class SelectPadsOnlyCoveredByCommand : RelayCommand
    {
        #region Constructors

        public SelectPadsOnlyCoveredByCommand() : base(o => ExecuteAction(o), o => CanRunAction(o))
        {
            MenuHeader = "Select Pads Only Covered By";
            MenuToolTip = "Select Only The Pads That is Covered by";
        }

        private static bool CanRunAction(object o) => (LayerGroupTokenBuilder.NewLayerGroupEditable().Count > 0) ? true : false;

        private static void ExecuteAction(object o)
        {
            Boolean _IfVisiable = true;
            
            // Any non-Boolean parameter, including null, keeps the default true, so only a Boolean
            // false passed as the command parameter changes it.
            if(o !=null && (o is Boolean)) _IfVisiable = (Boolean)o;

            WeldeNor.ELayerGroup _layerGroupDataLayers = LayerGroupTokenBuilder.NewLayerGroupEditable() ;
            WeldeNor.ELayerGroup _layerGroupCovering = new WeldeNor.ELayerGroup();
            // GCExtensions.UnmarkTraces is applied to the starting editable group before the pick
            // dialog, so it takes effect even if the user then cancels.
            GCExtensions.UnmarkTraces(_layerGroupDataLayers);
            if (_layerGroupDataLayers.SetFromUserLayerPickDialog("Select SourceLayer"))
            {
                if (_layerGroupDataLayers.HasOnlyEditableLayers())
                {
                    Boolean _HasBOM = _layerGroupDataLayers.HasBOMLayer();
                    Boolean _HasDrillRout = _layerGroupDataLayers.HasDrillRoutLayer();
                    // A BOM or drill/rout layer among the sources aborts the whole command rather
                    // than being skipped.
                    if (_HasBOM == false && _HasDrillRout == false)
                    {
                        if (_layerGroupCovering.SetFromUserLayerPickDialog("Select Layer Covering"))
                        {
                            _layerGroupCovering.HasBOMLayer();
                            _layerGroupCovering.HasDrillRoutLayer();
                            _layerGroupCovering.HasAperLayer();
                            // A confirmed pick with no layers shows the CoveredBy error, while
                            // cancelling the covering dialog shows nothing.
                            if (_layerGroupCovering.Count > 0)
                            {
                                // Each PadInfo yields through GetPad the Pad whose mark is set
                                // below.
                                foreach (PadInfo _padInfo in GCExtensions.GetPads(_layerGroupDataLayers, _IfVisiable))
                                {
                                    Pad _WorkingPad = _padInfo.GetPad();
                                    // Every visited pad gets an explicit mark state, so earlier
                                    // marks are overwritten: a pad that was marked but is not
                                    // covered ends up unmarked.
                                    if (_WorkingPad.GetPadCoveredByThisTouching(_layerGroupCovering).Count > 0) _WorkingPad.IsMarked = true;
                                    else _WorkingPad.IsMarked = false;
                                }
                            }
                            else
                                System.Windows.MessageBox.Show("No Selected CoveredBy Layer", "Layer Selection Error", System.Windows.MessageBoxButton.OK,
                                   System.Windows.MessageBoxImage.Error);
                        }
                    }
                    else
                        System.Windows.MessageBox.Show("Select Only Pad Layer as Source Layers", "Layer Selection Error", System.Windows.MessageBoxButton.OK,
                            System.Windows.MessageBoxImage.Error);
                }
                else
                    System.Windows.MessageBox.Show("Select Only Editable Layers", "Layer Selection Error", System.Windows.MessageBoxButton.OK,
                            System.Windows.MessageBoxImage.Error);
            }
            // Runs on every path, including cancel and error paths.
            WeldeNor.Gf.RedisplayAllWindows();
        }
        #endregion

    }
}
