namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder
{
    partial class ChooseDocumetProjectForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseDocumetProjectForm));
            this._OKButtom = new System.Windows.Forms.Button();
            this._CancelButtom = new System.Windows.Forms.Button();
            this.categorySelectionControl1 = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.CategorySelectionControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this._FieldPanel = new System.Windows.Forms.Panel();
            this._FieldToolStrip = new System.Windows.Forms.ToolStrip();
            this._FiledToolStripDropDownButton = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ToolStripTreeDropDownButton();
            this.currentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.documntsDictionarysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.documentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disctonarysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1.SuspendLayout();
            this._FieldPanel.SuspendLayout();
            this._FieldToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _OKButtom
            // 
            resources.ApplyResources(this._OKButtom, "_OKButtom");
            this._OKButtom.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButtom.Name = "_OKButtom";
            this._OKButtom.UseVisualStyleBackColor = true;
            this._OKButtom.Click += new System.EventHandler(this._OKButtom_Click);
            // 
            // _CancelButtom
            // 
            resources.ApplyResources(this._CancelButtom, "_CancelButtom");
            this._CancelButtom.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButtom.Name = "_CancelButtom";
            this._CancelButtom.UseVisualStyleBackColor = true;
            this._CancelButtom.Click += new System.EventHandler(this._CancelButtom_Click);
            // 
            // categorySelectionControl1
            // 
            resources.ApplyResources(this.categorySelectionControl1, "categorySelectionControl1");
            this.categorySelectionControl1.Name = "categorySelectionControl1";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.categorySelectionControl1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _FieldPanel
            // 
            this._FieldPanel.Controls.Add(this._FieldToolStrip);
            resources.ApplyResources(this._FieldPanel, "_FieldPanel");
            this._FieldPanel.Name = "_FieldPanel";
            // 
            // _FieldToolStrip
            // 
            this._FieldToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._FieldToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._FiledToolStripDropDownButton});
            resources.ApplyResources(this._FieldToolStrip, "_FieldToolStrip");
            this._FieldToolStrip.Name = "_FieldToolStrip";
            this._FieldToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // _FiledToolStripDropDownButton
            // 
            this._FiledToolStripDropDownButton.AutoToolTip = false;
            this._FiledToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._FiledToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.currentToolStripMenuItem,
            this.documntsDictionarysToolStripMenuItem,
            this.documentsToolStripMenuItem,
            this.disctonarysToolStripMenuItem});
            this._FiledToolStripDropDownButton.Name = "_FiledToolStripDropDownButton";
            resources.ApplyResources(this._FiledToolStripDropDownButton, "_FiledToolStripDropDownButton");
            // 
            // currentToolStripMenuItem
            // 
            this.currentToolStripMenuItem.Name = "currentToolStripMenuItem";
            resources.ApplyResources(this.currentToolStripMenuItem, "currentToolStripMenuItem");
            // 
            // documntsDictionarysToolStripMenuItem
            // 
            this.documntsDictionarysToolStripMenuItem.Name = "documntsDictionarysToolStripMenuItem";
            resources.ApplyResources(this.documntsDictionarysToolStripMenuItem, "documntsDictionarysToolStripMenuItem");
            // 
            // documentsToolStripMenuItem
            // 
            this.documentsToolStripMenuItem.Name = "documentsToolStripMenuItem";
            resources.ApplyResources(this.documentsToolStripMenuItem, "documentsToolStripMenuItem");
            // 
            // disctonarysToolStripMenuItem
            // 
            this.disctonarysToolStripMenuItem.Name = "disctonarysToolStripMenuItem";
            resources.ApplyResources(this.disctonarysToolStripMenuItem, "disctonarysToolStripMenuItem");
            // 
            // ChooseDocumetProjectForm
            // 
            this.AcceptButton = this._OKButtom;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButtom;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._FieldPanel);
            this.Controls.Add(this._CancelButtom);
            this.Controls.Add(this._OKButtom);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChooseDocumetProjectForm";
            this.Load += new System.EventHandler(this.ChoiceDocunetProjectForm_Load);
            this.groupBox1.ResumeLayout(false);
            this._FieldPanel.ResumeLayout(false);
            this._FieldPanel.PerformLayout();
            this._FieldToolStrip.ResumeLayout(false);
            this._FieldToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button _OKButtom;
        private System.Windows.Forms.Button _CancelButtom;
        private JalmeZo.ObjectModel.DataRepresentation.View.Category.CategorySelectionControl categorySelectionControl1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel _FieldPanel;
        private System.Windows.Forms.ToolStrip _FieldToolStrip;
        private View.SearchControls.SearchBuilder.UI.ToolStripTreeDropDownButton _FiledToolStripDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem currentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem documntsDictionarysToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem documentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disctonarysToolStripMenuItem;
    }
}
