using System.Windows;

namespace WeldeNorHelper
{
    /// <summary>
    /// Interaction logic for WindowAsk.xaml: asks a question and takes a typed answer. ShowDialog
    /// returns true for OK; Cancel or closing the window returns false.
    /// </summary>
    public partial class WindowAsk
    {
        public WindowAsk(Window owner)
        {
            InitializeComponent();
            if (owner != null) {
                this.Owner = owner;
            }
        }

        public WindowAsk(Window owner, string question, string answer)
            : this(owner)
        {
            Question = question;
            Answer = answer;
        }

        public string Question {
            get { return tblkQuestion.Text; }
            set { tblkQuestion.Text = value; }
        }

        public string Answer {
            get { return tbAnswer.Text; }
            set { tbAnswer.Text = value; }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
