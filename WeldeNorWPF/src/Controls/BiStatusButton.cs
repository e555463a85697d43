using System;
using System.Windows.Controls;

namespace WeldeNorHelper.Controls
{
    /// <summary>
    /// A button that shows an on/off state: its tooltip text followed by On or Off.
    /// </summary>
    public class BiStatusButton : Button
    {
        private bool status;

        public bool Status
        {
            get { return status; }
            set
            {
                status = value;
                Content = ToolTip + (value ? " On" : " Off");
            }
        }

        /// <summary>
        /// Until the first Status is set the button shows its tooltip text alone.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            Content = ToolTip;
        }
    }
}
