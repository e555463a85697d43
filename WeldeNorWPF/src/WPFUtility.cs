/*
 * Static helpers that give WPF windows the host application's main window as owner, run a progress
 * window on its own UI thread, and find WeldeNorWPF.dll beside the running assembly to open a tool
 * window from it.
 */
using WeldeNor;
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;


namespace WeldeNorHelper
{
    public static class WPFUtility
    {
        public static WindowInteropHelper SetWindowParentAsGC(Window win)
        {
            // The owner is the native handle returned by Gf; EnsureHandle creates the window's
            // Win32 handle at once, so the owner is in place before the window is shown.
            var wHelper = new WindowInteropHelper(win) { Owner = Gf.GetAppMainWinHwnd() };
            wHelper.EnsureHandle();
            return wHelper;
        }
        public static Task ShowWindowProgressBar(Window owner, string Title, string InitialMessage, Action<WindowProgressBar> AutoExe, Action<WindowProgressBar> CompleteAction, double min = 0, double max = 100)
        {
            // The task completes as soon as the window is shown, not when it closes; an exception
            // during setup faults the task.
            var tcs = new TaskCompletionSource<Object>();
            var thread = new Thread(() =>
            {
                try {
                    // A dispatcher synchronization context lets awaits inside the window's
                    // callbacks return to this thread.
                    SynchronizationContext.SetSynchronizationContext(
                        new DispatcherSynchronizationContext(
                        Dispatcher.CurrentDispatcher));
                    var window = new WindowProgressBar(owner, InitialMessage, min, max);
                    window.WindowTitle = Title;
                    window.AutoExecute = AutoExe;
                    window.CompleteAction = CompleteAction;

                    // Shutting down this thread's dispatcher on close makes Dispatcher.Run return,
                    // which ends the thread.
                    window.Closed += (s, e) => Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
                    window.Show();
                    tcs.SetResult(null);
                    Dispatcher.Run();
                }
                catch (Exception ex) {
                    tcs.TrySetException(ex);
                }
            });
            // WPF windows require an STA thread; marking it as a background thread keeps it from
            // holding the process open.
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            return tcs.Task;
        }

        /// <summary>
        /// Expects WeldeNorWPF.dll in the same folder as the executing assembly.
        /// </summary>
        public static string GetAssemblyPath()
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "WeldeNorWPF.dll");
        }

        public static System.Windows.Point GetMouseScreenPosition()
        {
            // MousePosition gives screen coordinates in physical pixels; they are copied as they
            // are, without conversion to WPF device-independent units.
            System.Drawing.Point p = System.Windows.Forms.Control.MousePosition;
            return new System.Windows.Point(p.X, p.Y);
        }

        public static void OpenLayerSwitcherToolWindow()
        {
            string strpath = WPFUtility.GetAssemblyPath();
            // The DLL path and the full type name of the form are passed to Gf.ShowFloatDialog
            // together.
            if (File.Exists(strpath)) {
                Gf.ShowFloatDialog(strpath, "WeldeNorHelper.Winforms.FormLayerSwitcher", "Layer Switcher");
            }
            else {
                System.Windows.MessageBox.Show("Dll does not exists!");
            }
        }
    }
}
