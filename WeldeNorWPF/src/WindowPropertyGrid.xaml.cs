/*
 * Shows an object's properties for viewing and editing in a Windows Forms PropertyGrid inside a
 * WPF dialog. The dialog result is true on Save and false on Cancel or any other close.
 * PropertyObject passes the object to the one grid this window creates, and MyWindowsFormsHost
 * wraps that grid for WPF.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using WF = System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace WeldeNorHelper
{
    /// <summary>
    /// Interaction logic for WindowPropertyGrid.xaml
    /// 
    /// This window provides an easy-to-use method to view/modify an object's properties, 
    /// via reflection, using a PropertyGrid capable of expanding sub-objects, and such.
    /// </summary>
    public partial class WindowPropertyGrid : Window 
    {
        private object _propertyObject;
        private PropertyGrid myWinformsControl = new PropertyGrid();

        public WindowPropertyGrid(Window owner, object ObjectProperty)
        {
            InitializeComponent();
            // Owner is set only when the given window is currently active.
            if (owner != null && owner.IsActive) this.Owner = owner;

            if (ObjectProperty != null)
            {
                this.PropertyObject = ObjectProperty;
            }
            DataContext = this;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
        
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A close with no button pressed leaves DialogResult unset, so it becomes false here.
            if ( ! this.DialogResult.HasValue ) this.DialogResult = false;
        }
        
        public object PropertyObject {
            get { return _propertyObject; }
            set { 
                _propertyObject = value;
                // Setting null keeps the grid showing its previous object, while PropertyObject
                // returns null.
                if (_propertyObject != null) myWinformsControl.SelectedObject = _propertyObject; 
            }
        }
        public WindowsFormsHost MyWindowsFormsHost
        {
            get { 
                // Each read builds a new host around the same grid control.
                return new WindowsFormsHost { Child = myWinformsControl };
            }
        }
    }
}
