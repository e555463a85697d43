/*
 * Menu command that builds a pad gap report for one component outline layer and passes it to the
 * user through the clipboard. The picked layer must be the only one and must pass IsAperLayer.
 * ComponentOutline.GeneratePadGAPReport then appends the report into the StringBuilder created
 * here, and its whole text is copied to the clipboard.
 */
using System;
using System.Text;

using System.Windows;
using System.Windows.Controls;
using WeldeNorHelper.Utilities;

namespace WeldeNorHelper.Command
{
    public class ReportCompOutlinePadGap : RelayCommand
    {
        #region Constructors

        /// <summary>
        /// No can-execute delegate is passed here, unlike the other commands in this folder.
        /// </summary>
        public ReportCompOutlinePadGap() : base(o => ExecuteAction(o ))
        {
            MenuHeader = "Comp Pad Gap Report";
            MenuToolTip = "Generate Component Outline Pad Gap Report";
        }

        private static void ExecuteAction(object o)
        {
            PadGAPReportExecute();

        }
        #endregion

        private static void PadGAPReportExecute()
        {
            WeldeNor.ELayerGroup _layerGroup = LayerGroupTokenBuilder.NewLayerGroupEditable();
            String _Message = "";
            StringBuilder sb = new StringBuilder();

            // An empty _Message is the success signal. A cancelled pick ends the command silently.
            if (_layerGroup.SetFromUserLayerPickDialog("Select Pad Outline Layer"))
            {
                if (_layerGroup.Count == 1)
                {
                    // Only the first layer is tested, which is enough because the count was just
                    // checked to be 1.
                    if (_layerGroup.GetFirstLayer().IsAperLayer())
                    {
                        ComponentOutline.GeneratePadGAPReport(_layerGroup, sb);
                    }
                    else { _Message = "Pad Outlike layer is not correct."; }
                }
                else
                { 
                    _Message = "Select only 1 Component Outline Layer";
                }
            }
            else { return; }

            if (String.IsNullOrEmpty(_Message) == false) System.Windows.MessageBox.Show(_Message);
            else 
            {
                // The message box after copying is the only sign of success the user gets.
                System.Windows.Clipboard.SetText(sb.ToString());
                System.Windows.MessageBox.Show("Completed. Report is in the Clipboard.");
            }
            // Reached after either an error message or the copy, but not after a cancelled pick,
            // which returns earlier.
            WeldeNor.Gf.RedisplayAllWindows();
        }
    }

}
