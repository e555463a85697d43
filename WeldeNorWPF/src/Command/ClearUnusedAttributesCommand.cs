/*
 * Menu command that asks for confirmation and then calls Gf.GarbageColletion followed by
 * Gf.RedisplayAllWindows. It is enabled only while LayerGroupTokenBuilder.AllLayersGroup holds at
 * least one layer.
 */
namespace WeldeNorHelper.Command
{
    public class ClearUnusedAttributesCommand : RelayCommand
    {
        #region Constructors

        public ClearUnusedAttributesCommand() : base(o => ExecuteAction(o), o => CanExecuteAction(o))
        {
            MenuHeader = "Clear Attributes";
            MenuToolTip = "Clear Unused Attributes";
        }


        private static bool CanExecuteAction(object o) => (LayerGroupTokenBuilder.AllLayersGroup().Count > 0) ? true : false;

        private static void ExecuteAction(object o)
        {
            WindowAsk dlgAsk = new WindowAsk(null)
            { Question = "Please confirm to remove attributes for for the job" };

            // ShowDialog returns a nullable bool, so closing the window as well as cancelling
            // counts as declining.
            if (dlgAsk.ShowDialog() == true)
            {
                WeldeNor.Gf.GarbageColletion();
                WeldeNor.Gf.RedisplayAllWindows();
            }
        }
        #endregion

    }

}
