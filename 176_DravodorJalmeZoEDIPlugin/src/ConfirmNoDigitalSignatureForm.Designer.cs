namespace Dravodor.JalmeZo.EDI.Plugin {
    partial class ConfirmNoDigitalSignatureForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfirmNoDigitalSignatureForm));
            this._ButtonCancel = new System.Windows.Forms.Button();
            this._ButtonOK = new System.Windows.Forms.Button();
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._LabelHeader = new System.Windows.Forms.Label();
            this._LabelDescr = new System.Windows.Forms.Label();
            this._LabelErrorMessage = new System.Windows.Forms.Label();
            this._CheckBoxConfirm = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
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
            this._PictureBox.Image = global::Dravodor.JalmeZo.EDI.Plugin.Resource.warning;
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
            // _LabelErrorMessage
            // 
            resources.ApplyResources(this._LabelErrorMessage, "_LabelErrorMessage");
            this._LabelErrorMessage.AutoEllipsis = true;
            this._LabelErrorMessage.Name = "_LabelErrorMessage";
            // 
            // _CheckBoxConfirm
            // 
            resources.ApplyResources(this._CheckBoxConfirm, "_CheckBoxConfirm");
            this._CheckBoxConfirm.Name = "_CheckBoxConfirm";
            this._CheckBoxConfirm.UseVisualStyleBackColor = true;
            this._CheckBoxConfirm.CheckedChanged += new System.EventHandler(this._CheckBoxConfirm_CheckedChanged);
            // 
            // ConfirmNoDigitalSignatureForm
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._CheckBoxConfirm);
            this.Controls.Add(this._LabelErrorMessage);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelHeader);
            this.Controls.Add(this._PictureBox);
            this.Controls.Add(this._ButtonOK);
            this.Controls.Add(this._ButtonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfirmNoDigitalSignatureForm";
            this.Load += new System.EventHandler(this.ConfirmNoDigitalSignatureForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button _ButtonCancel;
        private System.Windows.Forms.Button _ButtonOK;
        private System.Windows.Forms.PictureBox _PictureBox;
        private System.Windows.Forms.Label _LabelHeader;
        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.Label _LabelErrorMessage;
        private System.Windows.Forms.CheckBox _CheckBoxConfirm;
    }
}
