using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace WeldeNorHelper
{
    /// <summary>
    /// Interaction logic for WindowProgressBar.xaml
    /// Usage:
    /// WindowProgressBar wpb = new WindowProgressBar(); // or new WindowProgressBar(Window OwningWindow);
    /// wpb.Show();
    /// wpb.Message = "Some message";
    /// wpb.Value  = someValueBetweenMinAndMax;
    /// wpb.AutoExecute = null;  // or provide some processing
    /// wpb.CompleteAction = null; // or provide something that should be done after your process has executed.
    /// 
    /// Notes:
    /// - Maximum, Minimum, and Value are implemented as a double.
    /// - Message is a string.
    /// 
    /// Without an owner, the window's owner is set to the host application's window.
    /// With an owner, that window is used to run AutoExecute and CompleteAction.
    /// The close button is enabled once Complete has been called.
    /// </summary>
    public partial class WindowProgressBar : Window 
    {
        /// <summary>
        /// Window whose dispatcher runs AutoExecute and CompleteAction; the supplied owner, or this
        /// window when none is given (SetWindowParentAsGC sets only a native owner, not Owner).
        /// </summary>
        Window OurParent;
        System.Windows.Interop.WindowInteropHelper gcwinHelper;
        bool ForceClose;

        /// <summary>
        /// Without an owner, the host application's window becomes the owner; with one, the given
        /// window is only used to run the callbacks and Owner is left unset.
        /// </summary>
        public WindowProgressBar(Window OwnBy = null )
        {
            InitializeComponent();
            lblMessage.Content = "";
            if (OwnBy == null)
            {
                gcwinHelper = WPFUtility.SetWindowParentAsGC(this);
                OurParent = this;
            }
            else
            {
                OurParent = OwnBy;
            }
        }

        public WindowProgressBar(Window OwnBy, string Message, double Min, double Max)
            : this(OwnBy)
        {
            Maximum = Max;
            Minimum = Min;            
            Value = 0;
            this.Message = Message;
        }

        public double Maximum 
        { 
            get { return pgrProgressBar.Maximum; } 
            set 
            { 
                 // Invoke is synchronous, so a caller on a worker thread blocks until the UI
                 // thread has applied the value.
                 this.Dispatcher. Invoke(new Action(delegate
                    { 
                        pgrProgressBar.Maximum = value; 
                    }));
            } 
        }
        public double Minimum 
        { 
            get { return pgrProgressBar.Minimum; } 
            set
            {
                this.Dispatcher.Invoke(new Action(delegate
                {
                    pgrProgressBar.Minimum = value;
                }));
            }
        }
        /// <summary>
        /// The getter also marshals to the UI thread, so Value can be read from any thread, unlike
        /// Maximum and Minimum.
        /// </summary>
        public double Value { 
            get
            {
                double val = 0;
                this.Dispatcher.Invoke(new Action(delegate
                {
                    val = pgrProgressBar.Value;
                }));
                return val;
            }
            
            set
            {
                this.Dispatcher.Invoke(new Action(delegate
                {
                    pgrProgressBar.Value = value;
                }));
            }
        }
        public string Message {
            // Reads lblMessage directly, so this getter only works on the UI thread.
            get { return lblMessage.Content.ToString(); }
            set 
            {
                this.Dispatcher.Invoke(new Action(delegate
                {
                    lblMessage.Content = value;
                }));
            }
        }
        public string WindowTitle {
            get { return this.Title; }
            set
            {
                this.Dispatcher.Invoke(new Action(delegate
                {
                    this.Title = value;
                }));
            }
        }

       
        /// <summary>
        /// BeginInvoke queues the change and returns at once; a Value read right after may not
        /// include it yet.
        /// </summary>
        public void Increment(double i = 1) { this.Dispatcher.BeginInvoke(new Action(delegate { Value += i;  })); }
        /// <summary>
        /// Runs on the UI thread, where Value's Invoke executes inline instead of waiting on
        /// itself.
        /// </summary>
        public void Decrement(double i = 1) { this.Dispatcher.BeginInvoke(new Action(delegate { pgrProgressBar.Value = Value - i; })); }
        public void ResetTo(double i = 0) { this.Dispatcher.BeginInvoke(new Action(delegate { pgrProgressBar.Value = i; })); }

        public void ForceWindowClose()
        {
            // Set here but never read by the closing handler, so every close goes through
            // unchanged.
            ForceClose = true;
            this.Close();
        }
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // ignore
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public Action<WindowProgressBar> AutoExecute { get; set; }
        public Action<WindowProgressBar> CompleteAction { get; set; }

        /// <summary>
        /// ContentRendered fires after the first render, so the window is visible before
        /// AutoExecute starts.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Queued on the parent's dispatcher, not awaited; if that is the same UI thread, the
            // work blocks this window until it returns.
            if (AutoExecute != null) OurParent.Dispatcher.BeginInvoke(AutoExecute, new object[] { this });
        }

        /// <summary>
        /// Enables Close and queues CompleteAction; the caller is expected to call this from its
        /// AutoExecute when done.
        /// </summary>
        public void Complete()
        {
            this.Dispatcher.BeginInvoke(new Action(delegate 
            { 
                btnClose.IsEnabled = true; 
            }));

            if (CompleteAction != null) OurParent.Dispatcher.BeginInvoke(CompleteAction, new object[] { this });
        }
    }
}
