namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteDesignerForm
{
    partial class RouteDesignerForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RouteDesignerForm));
            this._SplitContainer = new System.Windows.Forms.SplitContainer();
            this._SplitContainer2 = new System.Windows.Forms.SplitContainer();
            this._ListBoxGrid = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteDesignerForm.ListBoxGrid.ListBoxGrid();
            this._GroupBoxInfo = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._ToolStrip = new System.Windows.Forms.ToolStrip();
            this.ActionSaveRouteObjects = new System.Windows.Forms.ToolStripButton();
            this._ToolStripButtonAdvancedMode = new System.Windows.Forms.ToolStripButton();
            this._SplitContainer.Panel1.SuspendLayout();
            this._SplitContainer.Panel2.SuspendLayout();
            this._SplitContainer.SuspendLayout();
            this._SplitContainer2.Panel1.SuspendLayout();
            this._SplitContainer2.SuspendLayout();
            this._GroupBoxInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this._ToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SplitContainer
            // 
            this._SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SplitContainer.Location = new System.Drawing.Point(0, 25);
            this._SplitContainer.Name = "_SplitContainer";
            // 
            // _SplitContainer.Panel1
            // 
            this._SplitContainer.Panel1.Controls.Add(this._SplitContainer2);
            // 
            // _SplitContainer.Panel2
            // 
            this._SplitContainer.Panel2.Controls.Add(this._GroupBoxInfo);
            this._SplitContainer.Size = new System.Drawing.Size(706, 505);
            this._SplitContainer.SplitterDistance = 234;
            this._SplitContainer.TabIndex = 0;
            // 
            // _SplitContainer2
            // 
            this._SplitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SplitContainer2.Location = new System.Drawing.Point(0, 0);
            this._SplitContainer2.Name = "_SplitContainer2";
            this._SplitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _SplitContainer2.Panel1
            // 
            this._SplitContainer2.Panel1.Controls.Add(this._ListBoxGrid);
            this._SplitContainer2.Size = new System.Drawing.Size(234, 505);
            this._SplitContainer2.SplitterDistance = 252;
            this._SplitContainer2.TabIndex = 1;
            // 
            // _ListBoxGrid
            // 
            this._ListBoxGrid.AutoStretchColumnsToFitWidth = true;
            this._ListBoxGrid.ColumnsCount = 3;
            this._ListBoxGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ListBoxGrid.Location = new System.Drawing.Point(0, 0);
            this._ListBoxGrid.Name = "_ListBoxGrid";
            this._ListBoxGrid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this._ListBoxGrid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this._ListBoxGrid.Size = new System.Drawing.Size(234, 252);
            this._ListBoxGrid.TabIndex = 0;
            this._ListBoxGrid.TabStop = true;
            this._ListBoxGrid.ToolTipText = "";
            // 
            // _GroupBoxInfo
            // 
            this._GroupBoxInfo.Controls.Add(this.label3);
            this._GroupBoxInfo.Controls.Add(this.label1);
            this._GroupBoxInfo.Controls.Add(this.pictureBox1);
            this._GroupBoxInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this._GroupBoxInfo.Location = new System.Drawing.Point(0, 0);
            this._GroupBoxInfo.Name = "_GroupBoxInfo";
            this._GroupBoxInfo.Size = new System.Drawing.Size(468, 174);
            this._GroupBoxInfo.TabIndex = 1;
            this._GroupBoxInfo.TabStop = false;
            // 
            // label3
            // 
            this.label3.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageAccept;
            this.label3.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(6, 84);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(450, 87);
            this.label3.TabIndex = 3;
            this.label3.Text = "       Отметьте слева необходимые этапы согласования документа";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(86, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(356, 31);
            this.label1.TabIndex = 1;
            this.label1.Text = "Согласование документа";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.Location = new System.Drawing.Point(20, 19);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // _ToolStrip
            // 
            this._ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ActionSaveRouteObjects,
            this._ToolStripButtonAdvancedMode});
            this._ToolStrip.Location = new System.Drawing.Point(0, 0);
            this._ToolStrip.Name = "_ToolStrip";
            this._ToolStrip.Size = new System.Drawing.Size(706, 25);
            this._ToolStrip.TabIndex = 1;
            this._ToolStrip.Text = "toolStrip1";
            // 
            // ActionSaveRouteObjects
            // 
            this.ActionSaveRouteObjects.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ActionSaveRouteObjects.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.ImageSave;
            this.ActionSaveRouteObjects.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ActionSaveRouteObjects.Name = "ActionSaveRouteObjects";
            this.ActionSaveRouteObjects.Size = new System.Drawing.Size(23, 22);
            this.ActionSaveRouteObjects.Text = "_ToolStripButtonSave";
            // 
            // _ToolStripButtonAdvancedMode
            // 
            this._ToolStripButtonAdvancedMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._ToolStripButtonAdvancedMode.Image = ((System.Drawing.Image)(resources.GetObject("_ToolStripButtonAdvancedMode.Image")));
            this._ToolStripButtonAdvancedMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._ToolStripButtonAdvancedMode.Name = "_ToolStripButtonAdvancedMode";
            this._ToolStripButtonAdvancedMode.Size = new System.Drawing.Size(23, 22);
            this._ToolStripButtonAdvancedMode.Text = "_ToolStripButton1";
            this._ToolStripButtonAdvancedMode.Click += new System.EventHandler(this._ToolStripButtonAdvancedMode_Click);
            // 
            // RouteDesignerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(706, 530);
            this.Controls.Add(this._SplitContainer);
            this.Controls.Add(this._ToolStrip);
            this.Name = "RouteDesignerForm";
            this.Text = "RouteDesignerForm";
            this.Load += new System.EventHandler(this.RouteDesignerForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RouteDesignerForm_FormClosed);
            this._SplitContainer.Panel1.ResumeLayout(false);
            this._SplitContainer.Panel2.ResumeLayout(false);
            this._SplitContainer.ResumeLayout(false);
            this._SplitContainer2.Panel1.ResumeLayout(false);
            this._SplitContainer2.ResumeLayout(false);
            this._GroupBoxInfo.ResumeLayout(false);
            this._GroupBoxInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this._ToolStrip.ResumeLayout(false);
            this._ToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.SplitContainer _SplitContainer;
        private ListBoxGrid.ListBoxGrid _ListBoxGrid;
        private System.Windows.Forms.ToolStrip _ToolStrip;
        private System.Windows.Forms.ToolStripButton ActionSaveRouteObjects;
        private System.Windows.Forms.SplitContainer _SplitContainer2;
        private System.Windows.Forms.GroupBox _GroupBoxInfo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolStripButton _ToolStripButtonAdvancedMode;
    }
}
