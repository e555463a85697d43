/*
 * Wraps the GCPart that GCPartsExtensionFunction finds for a Part so that WPF bindings can read
 * and edit its RefDes and be told when it changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace WeldeNorHelper.Model
{
    public class GCPartModel : INotifyPropertyChanged
    {

        private GCPart gcpart;

        public GCPartModel(Part part)
        {
            gcpart = GCPartsExtensionFunction.GetGCPart(part);
            OnPropertyChanged();
        }

        public string RefDes
        {
            get { return gcpart.Refdes; }
            set
            {
                // The value is trimmed first, so a getter can return text that differs from what
                // was set, and a null value throws at Trim before the part is touched.
                gcpart.UpdateRefDes(value.Trim(), true);
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName supplies the caller's name, so the RefDes setter raises "RefDes".
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string PropertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(PropertyName));
        }
    }
}
