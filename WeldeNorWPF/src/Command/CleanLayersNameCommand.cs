/*
 * Menu command that rewrites text in layer names. Running it starts from the layer group that
 * LayerGroupTokenBuilder.LayersWithNameCopyOf builds for "Copy of" and lets the user narrow it in
 * a pick dialog. It then gets a search set and a replacement in one of two ways. Without Shift it
 * uses the fixed prefixes "Copy of " and "Pasted from " with an empty replacement. With Shift it
 * asks for one search string and one replacement through two WindowAsk dialogs. The chosen strings
 * and the picked group go to GCExtensions.ReplaceLGLayerName.
 */
using System;
using System.Linq;


namespace WeldeNorHelper.Command
{
    public class CleanLayersNameCommand : RelayCommand
    {
        #region Constructors

        public CleanLayersNameCommand() : base(o => ExecuteAction(o), o => CanExecuteAction(o))
        {
            MenuHeader = "Clean Layer Names";
            MenuToolTip = "Removes Copy Of from Layer Names, Hold Shift for Custome Clean";
        }

        private static bool CanExecuteAction(object o) => (LayerGroupTokenBuilder.AllLayersGroup().Count > 0) ? true : false;

        /// <summary>
        /// Either Shift key counts, and the key state is read when the command runs, so holding
        /// Shift while choosing the menu item switches to the prompted mode.
        /// </summary>
        private static void ExecuteAction(object o) => ClearLayerName(System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightShift) ||
            System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift));


        #endregion

        private static void ClearLayerName(bool Prompt)
        {
            WeldeNor.ELayerGroup AllLayers = LayerGroupTokenBuilder.LayersWithNameCopyOf("Copy of");
            // A cancelled pick skips all renaming, but the Gf.RedisplayAllDataWindows call at the
            // end still runs.
            if (AllLayers.SetFromUserLayerPickDialog("Select Layers"))
            {
                // _ReturnStatus stays false unless every needed answer is given, so cancelling
                // either prompt leaves all names unchanged.
                string[] _Search = new string[] { };
                string _Replace = "";
                Boolean _ReturnStatus = false;

                WindowAsk dlgSearch = new WindowAsk(null);
                if (Prompt)
                {
                    dlgSearch.Question = "To Search For:";
                    // The field is pre-filled so that pressing OK searches for the default first
                    // prefix, but prompted mode can only ever search one string, against two in
                    // the default mode.
                    dlgSearch.Answer = @"Copy of ";
                    if (dlgSearch.ShowDialog() == true)
                    {
                        _Search = new string[] { dlgSearch.Answer };
                        _ReturnStatus = true;
                    }
                    else 
                        _ReturnStatus = false;


                    if (_ReturnStatus == true)
                    {
                        WindowAsk dlgReplace = new WindowAsk(null, "Replace With: ", "");
                        if (dlgReplace.ShowDialog() == true)
                        {
                            // An empty answer is accepted here, so the search text is replaced
                            // with the empty string.
                            _Replace = dlgReplace.Answer;
                            _ReturnStatus = true;
                        }
                        else
                            _ReturnStatus = false;
                    }
                }
                else
                {
                    // Both prefixes include their trailing space and are replaced with the empty
                    // string.
                    _Search = new string[] { "Copy of ", "Pasted from " };
                    _Replace = "";
                    _ReturnStatus = true;
                }

                if (_ReturnStatus == true)
                    GCExtensions.ReplaceLGLayerName(AllLayers, _Search, _Replace);
            }
            WeldeNor.Gf.RedisplayAllDataWindows();
        }
    }
}
