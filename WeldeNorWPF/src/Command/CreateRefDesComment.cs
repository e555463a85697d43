/*
 * Menu command that asks for exactly one component outline layer and then exactly one
 * reference-designator layer, and passes both single-layer groups to
 * ComponentOutline.CreateRefdesCommentonPadOutlineLayer. Both groups start from
 * LayerGroupTokenBuilder.NewLayerGroupEditable, and each pick dialog sets its own group.
 */
using WeldeNorHelper.Utilities;
using System;

namespace WeldeNorHelper.Command
{
    /// <summary>
    /// Create Refdes Comment on Component Outlines Padu Layer
    /// </summary>
    public class CreateRefDesComment : RelayCommand
    {
        #region Constructors

        public CreateRefDesComment() : base(o => ExecuteAction(o), o => CanExecuteAction(o))
        {
            MenuHeader = "Create Pad Refdes Attrib";
            MenuToolTip = "Create Component Outline Pad Reference Designator Layer";
        }

        /// <summary>
        /// Always enabled, unlike the sibling commands that check for layers before enabling.
        /// </summary>
        public static Boolean CanExecuteAction(object parameter) { return true; }
        public static void ExecuteAction(object parameter) { CreateReferenceDesComment(); }
        #endregion

        private static void CreateReferenceDesComment()
        {

            WeldeNor.ELayerGroup _layerGroupOutline = LayerGroupTokenBuilder.NewLayerGroupEditable();
            WeldeNor.ELayerGroup _layerGroupLocation = LayerGroupTokenBuilder.NewLayerGroupEditable();
            if (_layerGroupOutline.SetFromUserLayerPickDialog("Select 1 Component Outline Layer"))
            {
                // A pick of zero or several layers stops here with a message before the second
                // dialog opens, while cancelling either dialog ends the command without any
                // message.
                if (_layerGroupOutline.Count == 1)
                {
                    if (_layerGroupLocation.SetFromUserLayerPickDialog("Select a Refdes Reference Layer"))
                    {
                        // Only a second group of exactly one layer reaches ComponentOutline, and
                        // the outline group is already known to hold one.
                        if (_layerGroupLocation.Count == 1)
                            ComponentOutline.CreateRefdesCommentonPadOutlineLayer(_layerGroupOutline, _layerGroupLocation);
                        else
                            System.Windows.MessageBox.Show("Select only 1 Reference Refdes Data Layer");
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show("Select only 1 Pad Data layer");
                }
            }

        }
    }
}
