namespace WeldeNorHelper
{
    partial class FormLayerStatusDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.gbSide = new System.Windows.Forms.GroupBox();
			this.cbSideBot = new System.Windows.Forms.CheckBox();
			this.cbSideTop = new System.Windows.Forms.CheckBox();
			this.gbLayers = new System.Windows.Forms.GroupBox();
			this.cbPaste = new System.Windows.Forms.CheckBox();
			this.cbMask = new System.Windows.Forms.CheckBox();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.cbParts = new System.Windows.Forms.CheckBox();
			this.cbCircuit = new System.Windows.Forms.CheckBox();
			this.cbInner = new System.Windows.Forms.CheckBox();
			this.btnHideAll = new System.Windows.Forms.Button();
			this.btnEditAll = new System.Windows.Forms.Button();
			this.gbEditStatus = new System.Windows.Forms.GroupBox();
			this.btnViewAll = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnView = new System.Windows.Forms.Button();
			this.btnHide = new System.Windows.Forms.Button();
			this.gbSide.SuspendLayout();
			this.gbLayers.SuspendLayout();
			this.gbEditStatus.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSide
			// 
			this.gbSide.Controls.Add(this.cbSideBot);
			this.gbSide.Controls.Add(this.cbSideTop);
			this.gbSide.Location = new System.Drawing.Point(107, 12);
			this.gbSide.Name = "gbSide";
			this.gbSide.Size = new System.Drawing.Size(89, 77);
			this.gbSide.TabIndex = 0;
			this.gbSide.TabStop = false;
			this.gbSide.Text = "Side";
			// 
			// cbSideBot
			// 
			this.cbSideBot.AutoSize = true;
			this.cbSideBot.Checked = global::WeldeNorHelper.Properties.Settings.Default.LSSideBottom;
			this.cbSideBot.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::WeldeNorHelper.Properties.Settings.Default, "LSSideBottom", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.cbSideBot.Location = new System.Drawing.Point(6, 42);
			this.cbSideBot.Name = "cbSideBot";
			this.cbSideBot.Size = new System.Drawing.Size(59, 17);
			this.cbSideBot.TabIndex = 1;
			this.cbSideBot.Text = "Bottom";
			this.cbSideBot.UseVisualStyleBackColor = true;
			// 
			// cbSideTop
			// 
			this.cbSideTop.AutoSize = true;
			this.cbSideTop.Checked = global::WeldeNorHelper.Properties.Settings.Default.LSSideTop;
			this.cbSideTop.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::WeldeNorHelper.Properties.Settings.Default, "LSSideTop", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.cbSideTop.Location = new System.Drawing.Point(6, 19);
			this.cbSideTop.Name = "cbSideTop";
			this.cbSideTop.Size = new System.Drawing.Size(45, 17);
			this.cbSideTop.TabIndex = 0;
			this.cbSideTop.Text = "Top";
			this.cbSideTop.UseVisualStyleBackColor = true;
			// 
			// gbLayers
			// 
			this.gbLayers.Controls.Add(this.cbPaste);
			this.gbLayers.Controls.Add(this.cbMask);
			this.gbLayers.Controls.Add(this.checkBox3);
			this.gbLayers.Controls.Add(this.cbParts);
			this.gbLayers.Controls.Add(this.cbCircuit);
			this.gbLayers.Controls.Add(this.cbInner);
			this.gbLayers.Location = new System.Drawing.Point(12, 12);
			this.gbLayers.Name = "gbLayers";
			this.gbLayers.Size = new System.Drawing.Size(89, 161);
			this.gbLayers.TabIndex = 1;
			this.gbLayers.TabStop = false;
			this.gbLayers.Text = "Layers";
			// 
			// cbPaste
			// 
			this.cbPaste.AutoSize = true;
			this.cbPaste.Checked = global::WeldeNorHelper.Properties.Settings.Default.LSPaste;
			this.cbPaste.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::WeldeNorHelper.Properties.Settings.Default, "LSPaste", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.cbPaste.Location = new System.Drawing.Point(15, 54);
			this.cbPaste.Name = "cbPaste";
			this.cbPaste.Size = new System.Drawing.Size(53, 17);
			this.cbPaste.TabIndex = 0;
			this.cbPaste.Text = "Paste";
			this.cbPaste.UseVisualStyleBackColor = true;
			// 
			// cbMask
			// 
			this.cbMask.AutoSize = true;
			this.cbMask.Checked = global::WeldeNorHelper.Properties.Settings.Default.LSMask;
			this.cbMask.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::WeldeNorHelper.Properties.Settings.Default, "LSMask", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.cbMask.Location = new System.Drawing.Point(15, 77);
			this.cbMask.Name = "cbMask";
			this.cbMask.Size = new System.Drawing.Size(52, 17);
			this.cbMask.TabIndex = 0;
			this.cbMask.Text = "Mask";
			this.cbMask.UseVisualStyleBackColor = true;
			// 
			// checkBox3
			// 
			this.checkBox3.AutoSize = true;
			this.checkBox3.Location = new System.Drawing.Point(20, 161);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Size = new System.Drawing.Size(50, 17);
			this.checkBox3.TabIndex = 0;
			this.checkBox3.Text = "Inner";
			this.checkBox3.UseVisualStyleBackColor = true;
			// 
			// cbParts
			// 
			this.cbParts.AutoSize = true;
			this.cbParts.Checked = global::WeldeNorHelper.Properties.Settings.Default.LSParts;
			this.cbParts.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::WeldeNorHelper.Properties.Settings.Default, "LSParts", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.cbParts.Location = new System.Drawing.Point(15, 31);
			this.cbParts.Name = "cbParts";
			this.cbParts.Size = new System.Drawing.Size(50, 17);
			this.cbParts.TabIndex = 0;
			this.cbParts.Text = "Parts";
			this.cbParts.UseVisualStyleBackColor = true;
			// 
			// cbCircuit
			// 
			this.cbCircuit.AutoSize = true;
			this.cbCircuit.Checked = global::WeldeNorHelper.Properties.Settings.Default.LSCircuit;
			this.cbCircuit.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::WeldeNorHelper.Properties.Settings.Default, "LSCircuit", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.cbCircuit.Location = new System.Drawing.Point(15, 100);
			this.cbCircuit.Name = "cbCircuit";
			this.cbCircuit.Size = new System.Drawing.Size(55, 17);
			this.cbCircuit.TabIndex = 0;
			this.cbCircuit.Text = "Circuit";
			this.cbCircuit.UseVisualStyleBackColor = true;
			// 
			// cbInner
			// 
			this.cbInner.AutoSize = true;
			this.cbInner.Checked = global::WeldeNorHelper.Properties.Settings.Default.LSInner;
			this.cbInner.DataBindings.Add(new System.Windows.Forms.Binding("Checked", global::WeldeNorHelper.Properties.Settings.Default, "LSInner", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.cbInner.Location = new System.Drawing.Point(15, 123);
			this.cbInner.Name = "cbInner";
			this.cbInner.Size = new System.Drawing.Size(50, 17);
			this.cbInner.TabIndex = 0;
			this.cbInner.Text = "Inner";
			this.cbInner.UseVisualStyleBackColor = true;
			// 
			// btnHideAll
			// 
			this.btnHideAll.Location = new System.Drawing.Point(291, 15);
			this.btnHideAll.Name = "btnHideAll";
			this.btnHideAll.Size = new System.Drawing.Size(71, 45);
			this.btnHideAll.TabIndex = 3;
			this.btnHideAll.Text = "Hide All";
			this.btnHideAll.UseVisualStyleBackColor = true;
			this.btnHideAll.Click += new System.EventHandler(this.btnHideAll_Click);
			// 
			// btnEditAll
			// 
			this.btnEditAll.Location = new System.Drawing.Point(291, 117);
			this.btnEditAll.Name = "btnEditAll";
			this.btnEditAll.Size = new System.Drawing.Size(71, 56);
			this.btnEditAll.TabIndex = 3;
			this.btnEditAll.Text = "Edit All";
			this.btnEditAll.UseVisualStyleBackColor = true;
			this.btnEditAll.Click += new System.EventHandler(this.btnEditAll_Click);
			// 
			// gbEditStatus
			// 
			this.gbEditStatus.Controls.Add(this.btnEdit);
			this.gbEditStatus.Controls.Add(this.btnView);
			this.gbEditStatus.Controls.Add(this.btnHide);
			this.gbEditStatus.Location = new System.Drawing.Point(202, 12);
			this.gbEditStatus.Name = "gbEditStatus";
			this.gbEditStatus.Size = new System.Drawing.Size(83, 161);
			this.gbEditStatus.TabIndex = 4;
			this.gbEditStatus.TabStop = false;
			this.gbEditStatus.Text = "Edit Status";
			// 
			// btnViewAll
			// 
			this.btnViewAll.Location = new System.Drawing.Point(291, 66);
			this.btnViewAll.Name = "btnViewAll";
			this.btnViewAll.Size = new System.Drawing.Size(71, 45);
			this.btnViewAll.TabIndex = 3;
			this.btnViewAll.Text = "View All";
			this.btnViewAll.UseVisualStyleBackColor = true;
			this.btnViewAll.Click += new System.EventHandler(this.btnViewAll_Click);
			// 
			// btnHide
			// 
			this.btnHide.Location = new System.Drawing.Point(6, 19);
			this.btnHide.Name = "btnHide";
			this.btnHide.Size = new System.Drawing.Size(71, 40);
			this.btnHide.TabIndex = 0;
			this.btnHide.Text = "Hide";
			this.btnHide.UseVisualStyleBackColor = true;
			this.btnHide.Click += new System.EventHandler(this.btnHide_Click);
			// 
			// btnView
			// 
			this.btnView.Location = new System.Drawing.Point(6, 64);
			this.btnView.Name = "btnView";
			this.btnView.Size = new System.Drawing.Size(71, 40);
			this.btnView.TabIndex = 0;
			this.btnView.Text = "View";
			this.btnView.UseVisualStyleBackColor = true;
			this.btnView.Click += new System.EventHandler(this.btnView_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.Location = new System.Drawing.Point(6, 109);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(71, 40);
			this.btnEdit.TabIndex = 0;
			this.btnEdit.Text = "Edit";
			this.btnEdit.UseVisualStyleBackColor = true;
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// FormLayerStatusDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(369, 183);
			this.Controls.Add(this.gbEditStatus);
			this.Controls.Add(this.btnEditAll);
			this.Controls.Add(this.btnViewAll);
			this.Controls.Add(this.btnHideAll);
			this.Controls.Add(this.gbLayers);
			this.Controls.Add(this.gbSide);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormLayerStatusDialog";
			this.Text = "Layer Status";
			this.Load += new System.EventHandler(this.FormLayerStatusDialog_Load);
			this.gbSide.ResumeLayout(false);
			this.gbSide.PerformLayout();
			this.gbLayers.ResumeLayout(false);
			this.gbLayers.PerformLayout();
			this.gbEditStatus.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbSide;
        private System.Windows.Forms.CheckBox cbSideBot;
        private System.Windows.Forms.CheckBox cbSideTop;
        private System.Windows.Forms.GroupBox gbLayers;
        private System.Windows.Forms.CheckBox cbPaste;
        private System.Windows.Forms.CheckBox cbMask;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.CheckBox cbParts;
        private System.Windows.Forms.CheckBox cbCircuit;
        private System.Windows.Forms.CheckBox cbInner;
        private System.Windows.Forms.Button btnHideAll;
		private System.Windows.Forms.Button btnEditAll;
		private System.Windows.Forms.GroupBox gbEditStatus;
		private System.Windows.Forms.Button btnViewAll;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnView;
		private System.Windows.Forms.Button btnHide;
	}
}
