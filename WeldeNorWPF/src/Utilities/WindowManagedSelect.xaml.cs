using System.Windows;

namespace WeldeNorHelper.Utilities
{
    /// <summary>
    /// Interaction logic for WindowManagedSelect.xaml
    /// </summary>
    public partial class WindowManagedSelect : Window
    {
        /// <summary>
        /// Loads the empty grid layout declared in the matching XAML.
        /// </summary>
        public WindowManagedSelect()
        {
            this.InitializeComponent();
        }
    }
}
