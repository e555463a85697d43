using System.Windows.Forms;
using System.Windows.Forms.Integration;
using WeldeNorHelper.Controls;

namespace WeldeNorHelper.Winforms
{
    /// <summary>
    /// The Layer Switcher tool window: a form that hosts LayerSwitcherControl. The host opens it
    /// by its type name from WeldeNorWPF.dll (WPFUtility.OpenLayerSwitcherToolWindow).
    /// </summary>
    public class FormLayerSwitcher : Form
    {
        public FormLayerSwitcher()
        {
            Text = "Layer Switcher";
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(new ElementHost { AutoSize = true, Child = new LayerSwitcherControl() });
        }
    }
}
