/*
 * Menu command that opens a new WindowSearch with Show, so the window does not block the caller.
 * It is enabled while LayerGroupTokenBuilder.NewLayerGroupEditable yields at least one layer.
 */
using WeldeNorHelper.View;


namespace WeldeNorHelper.Command
{
    public class SearchCommand : RelayCommand
    {
        #region Constructors

        public SearchCommand() : base(o => ExecuteAction(o), o => CanExecuteAction(o))
        {
            MenuHeader = "Search";
            MenuToolTip = "Search Attributes, NetName, Parts";
        }

        private static bool CanExecuteAction(object o) => (LayerGroupTokenBuilder.NewLayerGroupEditable().Count > 0) ? true : false;
        private static void ExecuteAction(object o) => new WindowSearch().Show();

        #endregion

    }
}
