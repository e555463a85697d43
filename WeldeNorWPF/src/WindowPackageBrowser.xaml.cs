using System.Text;
using System.Windows;
using System.Windows.Controls;
using WeldeNor;

namespace WeldeNorHelper
{
    /// <summary>
    /// Interaction logic for WindowPackageBrowser.xaml
    /// </summary>
    public partial class WindowPackageBrowser : Window 
    {
        Packages pkgLst = new Packages();
        public WindowPackageBrowser()
        {
            InitializeComponent();

        }

        private void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            CopyColumnHeadersToClipboard();
        }

        /// <summary>
        /// Copies the grid's column headers to the clipboard, one per line; no packages are
        /// loaded.
        /// </summary>
        private void CopyColumnHeadersToClipboard()
        {
            StringBuilder sb = new StringBuilder();
            foreach (DataGridColumn dc in dgPkgList.Columns)
            {
                sb.AppendLine(dc.Header.ToString());
            }
            Clipboard.SetText(sb.ToString());
        }
    }
}
