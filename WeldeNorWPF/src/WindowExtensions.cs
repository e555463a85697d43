/*
 * Adds an extension method that wraps a WPF window in a new Wpf32Window and returns it as an
 * IWin32Window.
 */
using WeldeNorHelper;
using System.Windows.Interop;

namespace WeldeNorHelper
{
    public static class WindowExtensions
    {
        public static IWin32Window GetWin32Window(this System.Windows.Window parent)
        {
            return new Wpf32Window(parent);
        }
    }
}
