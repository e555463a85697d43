using WeldeNor;
using System;
using System.Windows;
using System.Windows.Controls;

namespace WeldeNorHelper
{
    /// <summary>
    /// Interaction logic for WindowPartsSelection.xaml
    /// </summary>
    public partial class WindowPartsSelection : Window
    {
        private Viewmodel.GCPartViewModel gcpartVM;
        public WindowPartsSelection()
        {
            InitializeComponent();
            // Makes the host application's main window the native owner, so this window stays
            // above it.
            WPFUtility.SetWindowParentAsGC(this);
        }

        /// <summary>
        /// The view model is created after first render and not yet bound to the list.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            gcpartVM = new Viewmodel.GCPartViewModel();


        }
    }
}
