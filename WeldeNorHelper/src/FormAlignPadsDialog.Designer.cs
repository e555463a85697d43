namespace WeldeNorHelper
{
    partial class FormAlignPadsDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnGetRefLayer = new System.Windows.Forms.Button();
            this.tbReferenceLayer = new System.Windows.Forms.TextBox();
            this.btnRegisterLayer = new System.Windows.Forms.Button();
            this.tbRegisterLayer = new System.Windows.Forms.TextBox();
            this.btnAlign = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnGetRefLayer
            // 
            this.btnGetRefLayer.Location = new System.Drawing.Point(278, 10);
            this.btnGetRefLayer.Name = "btnGetRefLayer";
            this.btnGetRefLayer.Size = new System.Drawing.Size(107, 23);
            this.btnGetRefLayer.TabIndex = 0;
            this.btnGetRefLayer.Text = "Reference Layer";
            this.btnGetRefLayer.UseVisualStyleBackColor = true;
            this.btnGetRefLayer.Click += new System.EventHandler(this.btnGetRefLayer_Click);
            // 
            // tbReferenceLayer
            // 
            this.tbReferenceLayer.Location = new System.Drawing.Point(12, 12);
            this.tbReferenceLayer.Name = "tbReferenceLayer";
            this.tbReferenceLayer.Size = new System.Drawing.Size(260, 20);
            this.tbReferenceLayer.TabIndex = 1;
            // 
            // btnRegisterLayer
            // 
            this.btnRegisterLayer.Location = new System.Drawing.Point(278, 36);
            this.btnRegisterLayer.Name = "btnRegisterLayer";
            this.btnRegisterLayer.Size = new System.Drawing.Size(107, 23);
            this.btnRegisterLayer.TabIndex = 0;
            this.btnRegisterLayer.Text = "Register Layer";
            this.btnRegisterLayer.UseVisualStyleBackColor = true;
            this.btnRegisterLayer.Click += new System.EventHandler(this.btnRegisterLayer_Click);
            // 
            // tbRegisterLayer
            // 
            this.tbRegisterLayer.Location = new System.Drawing.Point(12, 38);
            this.tbRegisterLayer.Name = "tbRegisterLayer";
            this.tbRegisterLayer.Size = new System.Drawing.Size(260, 20);
            this.tbRegisterLayer.TabIndex = 1;
            // 
            // btnAlign
            // 
            this.btnAlign.Location = new System.Drawing.Point(17, 73);
            this.btnAlign.Name = "btnAlign";
            this.btnAlign.Size = new System.Drawing.Size(367, 67);
            this.btnAlign.TabIndex = 2;
            this.btnAlign.Text = "Align Now";
            this.btnAlign.UseVisualStyleBackColor = true;
            this.btnAlign.Click += new System.EventHandler(this.btnAlign_Click);
            // 
            // FormAlignPadsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(393, 159);
            this.Controls.Add(this.btnAlign);
            this.Controls.Add(this.tbRegisterLayer);
            this.Controls.Add(this.btnRegisterLayer);
            this.Controls.Add(this.tbReferenceLayer);
            this.Controls.Add(this.btnGetRefLayer);
            this.Name = "FormAlignPadsDialog";
            this.Text = "Align Pads";
            this.Load += new System.EventHandler(this.FormAlignPadsDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnGetRefLayer;
        private System.Windows.Forms.TextBox tbReferenceLayer;
        private System.Windows.Forms.Button btnRegisterLayer;
        private System.Windows.Forms.TextBox tbRegisterLayer;
        private System.Windows.Forms.Button btnAlign;
    }
}
