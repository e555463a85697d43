/*
 * A progress window whose range, value and message can be set from any thread, because each setter
 * queues its change on the window's Dispatcher. The Close button stays disabled until the value
 * reaches the maximum. The getters read the controls directly, so they must run on the UI thread.
 */
using System.Windows;

namespace WeldeNorHelper.Viewmodel
{
    /// <summary>
    /// Interaction logic for ViewModelProcessStatus.xaml
    /// </summary>
    public partial class ViewModelProcessStatus : Window
    {
        public ViewModelProcessStatus()
        {
            this.InitializeComponent();
        }

        public double ProgressValue
        {
            set
            {
                // BeginInvoke returns before the change is applied, so reading ProgressValue right
                // after setting it can still give the old value.
                this.Dispatcher.BeginInvoke(new System.Action(() => { prgProcess.Value = value; UpdateCloseButtonStatus(); }));
            }
            get
            {
                return prgProcess.Value;
            }
        }

        public double ProgressMinumum
        {
            set
            {
                this.Dispatcher.BeginInvoke(new System.Action(() => { prgProcess.Minimum = value; UpdateCloseButtonStatus(); }));
            }
            get
            {
                return prgProcess.Minimum;
            }
        }

        public double ProgressMaximum
        {
            set
            {
                this.Dispatcher.BeginInvoke(new System.Action(() => { prgProcess.Maximum = value; UpdateCloseButtonStatus(); }));
            }
            get
            {
                return prgProcess.Maximum;
            }
        }

        private void UpdateCloseButtonStatus()
        {
            // With a maximum of 100, a value of 50 disables Close and 100 enables it, and lowering
            // the maximum below the current value also enables it.
            btnClose.IsEnabled = (prgProcess.Value >= prgProcess.Maximum);
        }

        public string Message
        {
            set
            {
                this.Dispatcher.BeginInvoke(new System.Action(() =>  tbMessage.Text = value ));
            }
            get
            {
                return tbMessage.Text;
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_ContentRendered(object sender, System.EventArgs e)
        {
            // Close starts disabled on first render, and only a later progress update can enable
            // it.
            btnClose.IsEnabled = false;
        }
    }
}
