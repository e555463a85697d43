/*
 * Shows a message with either a single OK button or a Yes/No pair, opened as a modal dialog
 * (ShowDialog) or a modeless window (Show). Every click and touch on a button goes through
 * ActionOK, ActionYES or ActionNO, which set Result and then close the window. The Result setter
 * passes the value to DialogResult when the window is modal; when it is modeless, the setter hides
 * and closes the window instead. Closing always releases stylus and mouse capture and then raises
 * CloseActionEvent, which is how callers of the modeless form learn that the window has gone.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;

namespace WeldeNorHelper
{
    /// <summary>
    /// Interaction logic for MessageWindow.xaml
    /// </summary>
    public partial class MessageWindow
    {
        private bool bUseMouse = false;
        private bool? _result;
        /// <summary>
        /// Stays true for modal use; Show clears it because WPF only accepts a DialogResult on a
        /// window opened with ShowDialog.
        /// </summary>
        private bool bCanReturnResult = true;

        public MessageWindow(Window owner)
        {
            InitializeComponent();
            // The window starts in single-OK mode until a caller asks for Yes/No.
            ButtonsMode(false);
            // owner must not be null, since IsActive is read directly; an inactive owner is left
            // unset, so the window then has no owner.
            if (owner.IsActive) {
                this.Owner = owner;
            }
        }

        /// <summary>
        /// Hidden rather than Collapsed, so the hidden buttons still keep their layout space.
        /// </summary>
        private void ButtonsMode(bool ModeYesNo)
        {
            if (ModeYesNo) {
                btnNO.Visibility = Visibility.Visible;
                btnYes.Visibility = Visibility.Visible;
                btnOK.Visibility = Visibility.Hidden;
            }
            else {
                btnNO.Visibility = Visibility.Hidden;
                btnYes.Visibility = Visibility.Hidden;
                btnOK.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Raised from Window_Closing, so it fires for every way the window closes, in both modal
        /// and modeless use.
        /// </summary>
        public event Action CloseActionEvent;

        public string Message {
            set
            {
                tblkMessage.Text = value;
            }
        }

        /// <summary>
        /// Returns the DialogResult that the button actions set: true for OK or Yes, false for No.
        /// </summary>
        public bool? ShowDialog(string Message, bool ModeYesNo=false, bool MuteButton=false, bool MouseUI=false)
        {
            this.Message = Message;
            ButtonsMode(ModeYesNo);
            return ShowDialog();
        }

        public void Show(string Message)
        {
            this.Message=Message;
            // This must be cleared before Show, so that the Result setter closes the window
            // instead of assigning DialogResult.
            bCanReturnResult = false;
            Show();
        }

        public static bool? ShowMessageDialog(Window Owner, string MessageText, string Title="Information", bool ModeYesNo = false)
        {
            MessageWindow mw = new MessageWindow(Owner) { Title=Title };
            return mw.ShowDialog(MessageText, ModeYesNo);
        }

        /// <summary>
        /// The callback receives no result; it only signals that the window closed.
        /// </summary>
        public static void ShowMessage(Window Owner, string MessageText, Action WindowCloseAction, string Title="Information", bool ModeYesNo = false)
        {
            MessageWindow mw = new MessageWindow(Owner) { Title=Title};
            mw.CloseActionEvent += WindowCloseAction;
            mw.ButtonsMode(ModeYesNo);
            mw.Show(MessageText);
        }

        public bool? ShowUserAlarmDialog(Window Owner, string MessageText, bool YesNo=false)
        {
            return ShowDialog(MessageText, YesNo, true);
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            ActionOK(e);
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            ActionYES(e);
        }

        private void btnNO_Click(object sender, RoutedEventArgs e)
        {
            ActionNO(e);
        }

        private void btnMute_Click(object sender, RoutedEventArgs e)
        {
        }

        public bool? Result {
            get
            {
                return _result;
            }
            set
            {
                _result = value;
                // In the modeless branch the window is already closed here, before the action
                // method calls Close.
                if (bCanReturnResult) {
                    DialogResult = value;
                } 
                else {
                    Hide();
                    Close();
                }
            }
        }

        private void btnYes_TouchDown(object sender, TouchEventArgs e)
        {
            ActionYES(e);
        }

        private void ActionYES(RoutedEventArgs e)
        {
            // Marking the event handled stops it from bubbling up to the window's own MouseDown
            // and TouchDown handlers.
            e.Handled = true;
            Focus();
            Result = true;
            Close();
        }

        private void btnOK_TouchDown(object sender, TouchEventArgs e)
        {
            ActionOK(e);
        }

        /// <summary>
        /// OK and Yes both produce true, so callers cannot tell them apart by the result.
        /// </summary>
        private void ActionOK(RoutedEventArgs e)
        {
            e.Handled = true;
            Focus();
            Result=true;
            Close();
        }

        private void btnNO_TouchDown(object sender, TouchEventArgs e)
        {
            ActionNO(e);
        }

        private void ActionNO(RoutedEventArgs e)
        {
            e.Handled = true;
            Focus();
            Result=false;
            Close();
        }

        private void btnMute_TouchDown(object sender, TouchEventArgs e)
        {
        }

        /// <summary>
        /// Capture is released before the callback runs, so the owner gets input back once the
        /// window is gone.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ReleaseStylusCapture();
            ReleaseMouseCapture();
            if (CloseActionEvent != null) {
                CloseActionEvent();
            }
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            Focus();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            Focus();
        }

        private void Window_TouchDown(object sender, TouchEventArgs e)
        {
            e.Handled = true;
            Focus();
        }

    }
}
