namespace WeldeNorHelper
{
    partial class ChkRefDesControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing) speaker?.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tsMain = new System.Windows.Forms.ToolStrip();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.gbSide = new System.Windows.Forms.GroupBox();
            this.rbBot = new System.Windows.Forms.RadioButton();
            this.rbTop = new System.Windows.Forms.RadioButton();
            this.dgv = new System.Windows.Forms.DataGridView();
            this.RefDes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PartNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.x = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.y = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Rotation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PackageAliasName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsMarked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.bs = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.gbSide.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bs)).BeginInit();
            this.SuspendLayout();
            // 
            // tsMain
            // 
            this.tsMain.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.tsMain.Location = new System.Drawing.Point(0, 0);
            this.tsMain.Name = "tsMain";
            this.tsMain.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.tsMain.Size = new System.Drawing.Size(642, 38);
            this.tsMain.TabIndex = 0;
            this.tsMain.Text = "toolStrip1";
            this.tsMain.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsMain_ItemClicked);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 38);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.gbSide);
            this.splitContainer1.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer1_Panel1_Paint);
            this.splitContainer1.Panel1MinSize = 50;
            this.splitContainer1.Panel2.Controls.Add(this.dgv);
            this.splitContainer1.Size = new System.Drawing.Size(642, 425);
            this.splitContainer1.SplitterDistance = 212;
            this.splitContainer1.SplitterWidth = 6;
            this.splitContainer1.TabIndex = 1;
            // 
            // gbSide
            // 
            this.gbSide.Controls.Add(this.rbBot);
            this.gbSide.Controls.Add(this.rbTop);
            this.gbSide.Location = new System.Drawing.Point(4, 5);
            this.gbSide.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.gbSide.Name = "gbSide";
            this.gbSide.Padding = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.gbSide.Size = new System.Drawing.Size(186, 55);
            this.gbSide.TabIndex = 0;
            this.gbSide.TabStop = false;
            this.gbSide.Text = "Side";
            // 
            // rbBot
            // 
            this.rbBot.AutoSize = true;
            this.rbBot.Location = new System.Drawing.Point(93, 25);
            this.rbBot.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rbBot.Name = "rbBot";
            this.rbBot.Size = new System.Drawing.Size(86, 24);
            this.rbBot.TabIndex = 1;
            this.rbBot.TabStop = true;
            this.rbBot.Text = "Bottom";
            this.rbBot.UseVisualStyleBackColor = true;
            this.rbBot.CheckedChanged += new System.EventHandler(this.rbBot_CheckedChanged);
            // 
            // rbTop
            // 
            this.rbTop.AutoSize = true;
            this.rbTop.Location = new System.Drawing.Point(18, 25);
            this.rbTop.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rbTop.Name = "rbTop";
            this.rbTop.Size = new System.Drawing.Size(61, 24);
            this.rbTop.TabIndex = 0;
            this.rbTop.TabStop = true;
            this.rbTop.Text = "Top";
            this.rbTop.UseVisualStyleBackColor = true;
            this.rbTop.CheckedChanged += new System.EventHandler(this.rbTop_CheckedChanged);
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.AllowUserToOrderColumns = true;
            this.dgv.AutoGenerateColumns = false;
            this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.RefDes,
            this.PartNumber,
            this.x,
            this.y,
            this.Rotation,
            this.PackageAliasName,
            this.IsMarked});
            this.dgv.DataSource = this.bs;
            this.dgv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv.Location = new System.Drawing.Point(0, 0);
            this.dgv.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersWidth = 62;
            this.dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv.Size = new System.Drawing.Size(642, 207);
            this.dgv.TabIndex = 0;
            this.dgv.SelectionChanged += new System.EventHandler(this.dgv_SelectionChanged);
            // 
            // RefDes
            // 
            this.RefDes.DataPropertyName = "RefDes";
            this.RefDes.Frozen = true;
            this.RefDes.HeaderText = "RefDes";
            this.RefDes.MinimumWidth = 8;
            this.RefDes.Name = "RefDes";
            this.RefDes.ToolTipText = "Reference Designator";
            this.RefDes.Width = 50;
            // 
            // PartNumber
            // 
            this.PartNumber.DataPropertyName = "PartNumber";
            this.PartNumber.Frozen = true;
            this.PartNumber.HeaderText = "Part Number";
            this.PartNumber.MinimumWidth = 8;
            this.PartNumber.Name = "PartNumber";
            this.PartNumber.ToolTipText = "Part Number";
            this.PartNumber.Width = 150;
            // 
            // x
            // 
            this.x.DataPropertyName = "x";
            this.x.HeaderText = "X";
            this.x.MinimumWidth = 8;
            this.x.Name = "x";
            this.x.ReadOnly = true;
            this.x.ToolTipText = "X";
            this.x.Width = 50;
            // 
            // y
            // 
            this.y.DataPropertyName = "y";
            this.y.HeaderText = "Y";
            this.y.MinimumWidth = 8;
            this.y.Name = "y";
            this.y.ReadOnly = true;
            this.y.ToolTipText = "Y";
            this.y.Width = 50;
            // 
            // Rotation
            // 
            this.Rotation.DataPropertyName = "Rotation";
            this.Rotation.HeaderText = "Theta";
            this.Rotation.MinimumWidth = 8;
            this.Rotation.Name = "Rotation";
            this.Rotation.ToolTipText = "Rotation";
            this.Rotation.Width = 50;
            // 
            // PackageAliasName
            // 
            this.PackageAliasName.DataPropertyName = "PackageAliasName";
            this.PackageAliasName.HeaderText = "Package";
            this.PackageAliasName.MinimumWidth = 8;
            this.PackageAliasName.Name = "PackageAliasName";
            this.PackageAliasName.ReadOnly = true;
            this.PackageAliasName.ToolTipText = "Package";
            this.PackageAliasName.Width = 50;
            // 
            // IsMarked
            // 
            this.IsMarked.DataPropertyName = "IsMarked";
            this.IsMarked.HeaderText = "Marked";
            this.IsMarked.MinimumWidth = 8;
            this.IsMarked.Name = "IsMarked";
            this.IsMarked.ToolTipText = "Selected";
            this.IsMarked.Width = 10;
            // 
            // ChkRefDesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.tsMain);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "ChkRefDesControl";
            this.Size = new System.Drawing.Size(642, 463);
            this.Load += new System.EventHandler(this.ChkRefDesControl_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.gbSide.ResumeLayout(false);
            this.gbSide.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.BindingSource bs;
        private System.Windows.Forms.GroupBox gbSide;
        private System.Windows.Forms.RadioButton rbBot;
        private System.Windows.Forms.RadioButton rbTop;
        private System.Windows.Forms.DataGridViewTextBoxColumn RefDes;
        private System.Windows.Forms.DataGridViewTextBoxColumn PartNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn x;
        private System.Windows.Forms.DataGridViewTextBoxColumn y;
        private System.Windows.Forms.DataGridViewTextBoxColumn Rotation;
        private System.Windows.Forms.DataGridViewTextBoxColumn PackageAliasName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsMarked;
    }
}
