using System;
using System.Windows;
using System.Windows.Interop;

namespace WeldeNorHelper
{
    /// <summary>
    /// The native handle of a WPF window, as a WPF and as a Windows Forms owner.
    /// </summary>
    public class Wpf32Window : IWin32Window, System.Windows.Forms.IWin32Window
    {
        public Wpf32Window(Window w)
        {
            Handle = new WindowInteropHelper(w).Handle;
        }

        public IntPtr Handle { get; private set; }
    }
}
