using WeldeNor;
using System;
using System.Linq;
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
        /// The view model is created after first render, loads every part and fills the list.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            gcpartVM = new Viewmodel.GCPartViewModel();
            gcpartVM.LoadParts(null);
            lvParts.ItemsSource = gcpartVM.PartItems;
        }

        /// <summary>
        /// Loads the parts again; a part shows when it meets any ticked filter, and with none
        /// ticked every part shows. Duplicates are counted over all parts, so those load first.
        /// </summary>
        private void BtnRefresh_Click(object sender, RoutedEventArgs e)
        {
            bool bNoRefDes = cbNoRefDes.IsChecked.GetValueOrDefault();
            bool bNoPartNum = cbNoPartNum.IsChecked.GetValueOrDefault();
            bool bNoMCInfo = cbNoMCInfo.IsChecked.GetValueOrDefault();
            bool bDuplicateRefDes = cbDuplicateRefDes.IsChecked.GetValueOrDefault();

            gcpartVM.LoadParts(null);
            var duplicates = gcpartVM.PartItems.Where(p => p.Refdes != "").GroupBy(p => p.Refdes).Where(g => g.Count() > 1).Select(g => g.Key).ToList();
            if (bNoRefDes || bNoPartNum || bNoMCInfo || bDuplicateRefDes)
            {
                gcpartVM.LoadParts(p => (bNoRefDes && string.IsNullOrEmpty(p.RefDes.Trim()))
                    || (bNoPartNum && string.IsNullOrEmpty(p.PartNumber.Trim()))
                    || (bNoMCInfo && string.IsNullOrEmpty(p.PartMachineParam.Trim()))
                    || (bDuplicateRefDes && duplicates.Contains(p.RefDes.Trim())));
            }
        }
    }
}
