/*
 * Dialog where the user picks one reference layer and the layers to register. It passes both to
 * GCExtensions.RegisterPads, redraws the graphics window and reports the pad count that call
 * returns.
 */
using WeldeNor;
using System;
using System.Windows.Forms;

namespace WeldeNorHelper
{
    public partial class FormAlignPadsDialog : Form
    {
        private ELayerGroup lgReference;
        private ELayerGroup lgRegister;
        public FormAlignPadsDialog( )
        {
            InitializeComponent();
            lgRegister = new ELayerGroup();
            lgReference =new ELayerGroup();
        }

        private void btnGetRefLayer_Click(object sender, EventArgs e)
        {
            // The text box only shows the group's text; typing in it does not change the
            // selection.
            lgReference.SetFromUserLayerPickDialog("Reference Layer");
            tbReferenceLayer.Text = lgReference.Text;
        }

        private void btnRegisterLayer_Click(object sender, EventArgs e)
        {
            lgRegister.SetFromUserLayerPickDialog("Register Layer");
            tbRegisterLayer.Text = lgRegister.Text;
        }

        private void btnAlign_Click(object sender, EventArgs e)
        {
           bool bAlign = true;
            // The checks run in order and stop at the first failure, leaving the dialog open so
            // the user can pick again. The dialog closes only after a run.
            if(lgReference.Count!=1)
            {
                System.Windows.Forms.MessageBox.Show("Please select only one reference layer.");
                bAlign = false;
            }
            if (bAlign && lgRegister.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please select layers to register. ");
                bAlign = false;
            }
            if(bAlign)
            {
               int n= GCExtensions.RegisterPads((EDatalayer)lgReference[1], lgRegister);
                Gf.RedisplayGraphicsWindow();
                MessageBox.Show("Total Pads modified: "+n.ToString());
                this.Close();
            }

        }

        private void FormAlignPadsDialog_Load(object sender, EventArgs e)
        {

        }
    }
}
