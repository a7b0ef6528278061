namespace Dravodor.FUIS.ErrorUI
{
    partial class ExceptionControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionControl));
            this._RichTextBox = new System.Windows.Forms.RichTextBox();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._DetailedInformationButton = new System.Windows.Forms.Button();
            this.ToolStrip = new System.Windows.Forms.ToolStrip();
            this._КнопкаКопированияВБуфферОбмена = new System.Windows.Forms.ToolStripButton();
            this.ToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _RichTextBox
            // 
            this._RichTextBox.AutoWordSelection = true;
            this._RichTextBox.BackColor = System.Drawing.SystemColors.Window;
            this._RichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this._RichTextBox, "_RichTextBox");
            this._RichTextBox.Name = "_RichTextBox";
            this._RichTextBox.ReadOnly = true;
            this._RichTextBox.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this._RichTextBox_LinkClicked);
            // 
            // _DetailedInformationButton
            // 
            resources.ApplyResources(this._DetailedInformationButton, "_DetailedInformationButton");
            this._DetailedInformationButton.Image = global::Dravodor.FUIS.Properties.Resources.Expand_large;
            this._DetailedInformationButton.Name = "_DetailedInformationButton";
            this._ToolTip.SetToolTip(this._DetailedInformationButton, resources.GetString("_DetailedInformationButton.ToolTip"));
            this._DetailedInformationButton.UseVisualStyleBackColor = true;
            this._DetailedInformationButton.Click += new System.EventHandler(this._DetailedInformationButton_Click);
            // 
            // ToolStrip
            // 
            resources.ApplyResources(this.ToolStrip, "ToolStrip");
            this.ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._КнопкаКопированияВБуфферОбмена});
            this.ToolStrip.Name = "ToolStrip";
            // 
            // _КнопкаКопированияВБуфферОбмена
            // 
            this._КнопкаКопированияВБуфферОбмена.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this._КнопкаКопированияВБуфферОбмена.Image = global::Dravodor.FUIS.Properties.Resources.CopyHS;
            this._КнопкаКопированияВБуфферОбмена.Name = "_КнопкаКопированияВБуфферОбмена";
            resources.ApplyResources(this._КнопкаКопированияВБуфферОбмена, "_КнопкаКопированияВБуфферОбмена");
            this._КнопкаКопированияВБуфферОбмена.Click += new System.EventHandler(this._КнопкаКопированияВБуфферОбмена_Click);
            // 
            // ExceptionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._DetailedInformationButton);
            this.Controls.Add(this._RichTextBox);
            this.Controls.Add(this.ToolStrip);
            this.Name = "ExceptionControl";
            this.Load += new System.EventHandler(this.ExceptionControl_Load);
            this.ToolStrip.ResumeLayout(false);
            this.ToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button _DetailedInformationButton;
        private System.Windows.Forms.RichTextBox _RichTextBox;
        private System.Windows.Forms.ToolTip _ToolTip;
        private System.Windows.Forms.ToolStripButton _КнопкаКопированияВБуфферОбмена;
        protected System.Windows.Forms.ToolStrip ToolStrip;
    }
}
