namespace Dravodor.JalmeZo.EDI.Plugin
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    partial class SelectDigitSignsForm
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.Label _LabelHeader;
        private System.Windows.Forms.PictureBox _PictureBox;
        private System.Windows.Forms.Button _ButtonOK;
        private System.Windows.Forms.Button _ButtonCancel;
        private System.Windows.Forms.CheckedListBox _CheckedListBoxSigns;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectDigitSignsForm));
            this._LabelDescr = new System.Windows.Forms.Label();
            this._LabelHeader = new System.Windows.Forms.Label();
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._ButtonOK = new System.Windows.Forms.Button();
            this._ButtonCancel = new System.Windows.Forms.Button();
            this._CheckedListBoxSigns = new System.Windows.Forms.CheckedListBox();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // _LabelHeader
            // 
            resources.ApplyResources(this._LabelHeader, "_LabelHeader");
            this._LabelHeader.Name = "_LabelHeader";
            // 
            // _PictureBox
            // 
            this._PictureBox.Image = global::Dravodor.JalmeZo.EDI.Plugin.Resource.lock_preferences;
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _ButtonOK
            // 
            resources.ApplyResources(this._ButtonOK, "_ButtonOK");
            this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            // 
            // _ButtonCancel
            // 
            resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
            this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // _CheckedListBoxSigns
            // 
            resources.ApplyResources(this._CheckedListBoxSigns, "_CheckedListBoxSigns");
            this._CheckedListBoxSigns.FormattingEnabled = true;
            this._ErrorProvider.SetIconPadding(this._CheckedListBoxSigns, ((int)(resources.GetObject("_CheckedListBoxSigns.IconPadding"))));
            this._CheckedListBoxSigns.Name = "_CheckedListBoxSigns";
            this._CheckedListBoxSigns.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this._CheckedListBoxSigns_ItemCheck);
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // SelectDigitSignsForm
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._CheckedListBoxSigns);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelHeader);
            this.Controls.Add(this._PictureBox);
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectDigitSignsForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectDigitSignsForm_FormClosing);
            this.Load += new System.EventHandler(this.SelectDigitSignsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
