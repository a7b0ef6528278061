namespace Dravodor.JalmeZo.EDI.Plugin
{
    using System;
    using System.Windows.Forms;

    partial class SendForm
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button _ButtonCancel;
        private System.Windows.Forms.Button _ButtonOK;
        private System.Windows.Forms.PictureBox _PictureBox;
        private System.Windows.Forms.Label _LabelHeader;
        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.Label _LabelSelectPDFBodyFile;
        private System.Windows.Forms.ComboBox _ComboBoxPDFFile;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.Windows.Forms.LinkLabel _LinkLabelSelectSigns;
        private System.Windows.Forms.Label _LabelSummarySignatures;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendForm));
            this._ButtonCancel = new System.Windows.Forms.Button();
            this._ButtonOK = new System.Windows.Forms.Button();
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._LabelHeader = new System.Windows.Forms.Label();
            this._LabelDescr = new System.Windows.Forms.Label();
            this._LabelSelectPDFBodyFile = new System.Windows.Forms.Label();
            this._ComboBoxPDFFile = new System.Windows.Forms.ComboBox();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._LinkLabelSelectSigns = new System.Windows.Forms.LinkLabel();
            this._LabelSummarySignatures = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _ButtonCancel
            // 
            resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
            this._ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._ButtonCancel.Name = "_ButtonCancel";
            this._ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // _ButtonOK
            // 
            resources.ApplyResources(this._ButtonOK, "_ButtonOK");
            this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            // 
            // _PictureBox
            // 
            this._PictureBox.Image = global::Dravodor.JalmeZo.EDI.Plugin.Resource.ptah1;
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _LabelHeader
            // 
            resources.ApplyResources(this._LabelHeader, "_LabelHeader");
            this._LabelHeader.Name = "_LabelHeader";
            // 
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // _LabelSelectPDFBodyFile
            // 
            resources.ApplyResources(this._LabelSelectPDFBodyFile, "_LabelSelectPDFBodyFile");
            this._LabelSelectPDFBodyFile.Name = "_LabelSelectPDFBodyFile";
            // 
            // _ComboBoxPDFFile
            // 
            resources.ApplyResources(this._ComboBoxPDFFile, "_ComboBoxPDFFile");
            this._ComboBoxPDFFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ComboBoxPDFFile.FormattingEnabled = true;
            this._ComboBoxPDFFile.Name = "_ComboBoxPDFFile";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // _LinkLabelSelectSigns
            // 
            resources.ApplyResources(this._LinkLabelSelectSigns, "_LinkLabelSelectSigns");
            this._LinkLabelSelectSigns.Name = "_LinkLabelSelectSigns";
            this._LinkLabelSelectSigns.TabStop = true;
            // 
            // _LabelSummarySignatures
            // 
            resources.ApplyResources(this._LabelSummarySignatures, "_LabelSummarySignatures");
            this._LabelSummarySignatures.AutoEllipsis = true;
            this._LabelSummarySignatures.Name = "_LabelSummarySignatures";
            // 
            // SendForm
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._LabelSummarySignatures);
            this.Controls.Add(this._LinkLabelSelectSigns);
            this.Controls.Add(this._ComboBoxPDFFile);
            this.Controls.Add(this._LabelSelectPDFBodyFile);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelHeader);
            this.Controls.Add(this._PictureBox);
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SendForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SendForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SendForm_FormClosed);
            this.Load += new System.EventHandler(this._SendForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
