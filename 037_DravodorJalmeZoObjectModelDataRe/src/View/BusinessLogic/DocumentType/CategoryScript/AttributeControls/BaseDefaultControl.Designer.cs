namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoryScript.AttributeControls
{
    partial class BaseDefaultControl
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseDefaultControl));
            this._FromTheParentDocumentCheckBox = new System.Windows.Forms.CheckBox();
            this._FieldTextBox = new System.Windows.Forms.TextBox();
            this._FieldPanel = new System.Windows.Forms.Panel();
            this._FieldToolStrip = new System.Windows.Forms.ToolStrip();
            this._FiledToolStripDropDownButton = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ToolStripTreeDropDownButton();
            this._ClearButton = new System.Windows.Forms.Button();
            this._FieldPanel.SuspendLayout();
            this._FieldToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _FromTheParentDocumentCheckBox
            // 
            resources.ApplyResources(this._FromTheParentDocumentCheckBox, "_FromTheParentDocumentCheckBox");
            this._FromTheParentDocumentCheckBox.Name = "_FromTheParentDocumentCheckBox";
            this._FromTheParentDocumentCheckBox.UseVisualStyleBackColor = true;
            // 
            // _FieldTextBox
            // 
            resources.ApplyResources(this._FieldTextBox, "_FieldTextBox");
            this._FieldTextBox.Name = "_FieldTextBox";
            this._FieldTextBox.ReadOnly = true;
            // 
            // _FieldPanel
            // 
            this._FieldPanel.Controls.Add(this._FieldToolStrip);
            resources.ApplyResources(this._FieldPanel, "_FieldPanel");
            this._FieldPanel.Name = "_FieldPanel";
            // 
            // _FieldToolStrip
            // 
            resources.ApplyResources(this._FieldToolStrip, "_FieldToolStrip");
            this._FieldToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._FieldToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._FiledToolStripDropDownButton});
            this._FieldToolStrip.Name = "_FieldToolStrip";
            this._FieldToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // _FiledToolStripDropDownButton
            // 
            this._FiledToolStripDropDownButton.AutoToolTip = false;
            this._FiledToolStripDropDownButton.BackColor = System.Drawing.SystemColors.Control;
            this._FiledToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._FiledToolStripDropDownButton.Name = "_FiledToolStripDropDownButton";
            resources.ApplyResources(this._FiledToolStripDropDownButton, "_FiledToolStripDropDownButton");
            // 
            // _ClearButton
            // 
            resources.ApplyResources(this._ClearButton, "_ClearButton");
            this._ClearButton.Name = "_ClearButton";
            this._ClearButton.UseVisualStyleBackColor = true;
            this._ClearButton.Click += new System.EventHandler(this._ClearButton_Click);
            // 
            // BaseDefaultControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._FieldPanel);
            this.Controls.Add(this._FromTheParentDocumentCheckBox);
            this.Controls.Add(this._ClearButton);
            this.Controls.Add(this._FieldTextBox);
            this.Name = "BaseDefaultControl";
            this._FieldPanel.ResumeLayout(false);
            this._FieldPanel.PerformLayout();
            this._FieldToolStrip.ResumeLayout(false);
            this._FieldToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.Button _ClearButton;
        public System.Windows.Forms.CheckBox _FromTheParentDocumentCheckBox;
        public System.Windows.Forms.TextBox _FieldTextBox;
        public System.Windows.Forms.Panel _FieldPanel;
        public System.Windows.Forms.ToolStrip _FieldToolStrip;
        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.SearchControls.SearchBuilder.UI.ToolStripTreeDropDownButton _FiledToolStripDropDownButton;
    }
}
