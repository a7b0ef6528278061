namespace Dravodor.JalmeZo.EDI.Plugin {
    partial class CodesForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CodesForm));
            this._ButtonOK = new System.Windows.Forms.Button();
            this._ButtonCancel = new System.Windows.Forms.Button();
            this._LabelDescr = new System.Windows.Forms.Label();
            this._LabelHeader = new System.Windows.Forms.Label();
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._TextBoxCodes = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            this.SuspendLayout();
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
            // _LabelDescr
            // 
            resources.ApplyResources(this._LabelDescr, "_LabelDescr");
            this._LabelDescr.AutoEllipsis = true;
            this._LabelDescr.Name = "_LabelDescr";
            // 
            // _LabelHeader
            // 
            resources.ApplyResources(this._LabelHeader, "_LabelHeader");
            this._LabelHeader.Name = "_LabelHeader";
            // 
            // _PictureBox
            // 
            this._PictureBox.Image = global::Dravodor.JalmeZo.EDI.Plugin.Resource.ptah_document;
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _TextBoxCodes
            // 
            resources.ApplyResources(this._TextBoxCodes, "_TextBoxCodes");
            this._TextBoxCodes.Name = "_TextBoxCodes";
            // 
            // CodesForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonCancel;
            this.Controls.Add(this._TextBoxCodes);
            this.Controls.Add(this._LabelDescr);
            this.Controls.Add(this._LabelHeader);
            this.Controls.Add(this._PictureBox);
            this.Controls.Add(this._ButtonCancel);
            this.Controls.Add(this._ButtonOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CodesForm";
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button _ButtonOK;
        private System.Windows.Forms.Button _ButtonCancel;
        private System.Windows.Forms.Label _LabelDescr;
        private System.Windows.Forms.Label _LabelHeader;
        private System.Windows.Forms.PictureBox _PictureBox;
        private System.Windows.Forms.TextBox _TextBoxCodes;
    }
}
