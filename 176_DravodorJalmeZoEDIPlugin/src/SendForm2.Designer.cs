namespace Dravodor.JalmeZo.EDI.Plugin
{
    using System;
    using System.Windows.Forms;

    partial class SendForm2
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.Label _LabelHeader;
        private System.Windows.Forms.PictureBox _PictureBox;
        private System.Windows.Forms.Button _ButtonOK;
        private System.Windows.Forms.Button _ButtonCancel;
        private System.Windows.Forms.CheckedListBox _CheckedListBoxSigns;
        private System.Windows.Forms.Label _LabelSelectDigitSigns;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendForm2));
            this._LabelDescr = new System.Windows.Forms.Label();
            this._LabelHeader = new System.Windows.Forms.Label();
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._ButtonOK = new System.Windows.Forms.Button();
            this._ButtonCancel = new System.Windows.Forms.Button();
            this._CheckedListBoxSigns = new System.Windows.Forms.CheckedListBox();
            this._LabelSelectDigitSigns = new System.Windows.Forms.Label();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._ErrorProvider.SetError(this._LabelDescr, resources.GetString("_LabelDescr.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelDescr, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelDescr.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelDescr, ((int)(resources.GetObject("_LabelDescr.IconPadding"))));
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // _LabelHeader
            // 
            resources.ApplyResources(this._LabelHeader, "_LabelHeader");
            this._ErrorProvider.SetError(this._LabelHeader, resources.GetString("_LabelHeader.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelHeader, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelHeader.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelHeader, ((int)(resources.GetObject("_LabelHeader.IconPadding"))));
            this._LabelHeader.Name = "_LabelHeader";
            // 
            // _PictureBox
            // 
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._ErrorProvider.SetError(this._PictureBox, resources.GetString("_PictureBox.Error"));
            this._ErrorProvider.SetIconAlignment(this._PictureBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_PictureBox.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._PictureBox, ((int)(resources.GetObject("_PictureBox.IconPadding"))));
            this._PictureBox.Image = global::Dravodor.JalmeZo.EDI.Plugin.Resource.ptah1;
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _ButtonOK
            // 
            resources.ApplyResources(this._ButtonOK, "_ButtonOK");
            this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._ErrorProvider.SetError(this._ButtonOK, resources.GetString("_ButtonOK.Error"));
            this._ErrorProvider.SetIconAlignment(this._ButtonOK, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ButtonOK.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._ButtonOK, ((int)(resources.GetObject("_ButtonOK.IconPadding"))));
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            // 
            // _ButtonCancel
            // 
            resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
            this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._ErrorProvider.SetError(this._ButtonCancel, resources.GetString("_ButtonCancel.Error"));
            this._ErrorProvider.SetIconAlignment(this._ButtonCancel, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ButtonCancel.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._ButtonCancel, ((int)(resources.GetObject("_ButtonCancel.IconPadding"))));
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // _CheckedListBoxSigns
            // 
            resources.ApplyResources(this._CheckedListBoxSigns, "_CheckedListBoxSigns");
            this._ErrorProvider.SetError(this._CheckedListBoxSigns, resources.GetString("_CheckedListBoxSigns.Error"));
            this._CheckedListBoxSigns.FormattingEnabled = true;
            this._ErrorProvider.SetIconAlignment(this._CheckedListBoxSigns, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_CheckedListBoxSigns.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._CheckedListBoxSigns, ((int)(resources.GetObject("_CheckedListBoxSigns.IconPadding"))));
            this._CheckedListBoxSigns.Name = "_CheckedListBoxSigns";
            this._CheckedListBoxSigns.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this._CheckedListBoxSigns_ItemCheck);
            // 
            // _LabelSelectDigitSigns
            // 
            resources.ApplyResources(this._LabelSelectDigitSigns, "_LabelSelectDigitSigns");
            this._ErrorProvider.SetError(this._LabelSelectDigitSigns, resources.GetString("_LabelSelectDigitSigns.Error"));
            this._ErrorProvider.SetIconAlignment(this._LabelSelectDigitSigns, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelSelectDigitSigns.IconAlignment"))));
            this._ErrorProvider.SetIconPadding(this._LabelSelectDigitSigns, ((int)(resources.GetObject("_LabelSelectDigitSigns.IconPadding"))));
            this._LabelSelectDigitSigns.Name = "_LabelSelectDigitSigns";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
            // 
            // SendForm2
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._LabelSelectDigitSigns);
            this.Controls.Add(this._CheckedListBoxSigns);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelHeader);
            this.Controls.Add(this._PictureBox);
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SendForm2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this._SendForm2_FormClosing);
            this.Load += new System.EventHandler(this.SendForm2_Load);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
