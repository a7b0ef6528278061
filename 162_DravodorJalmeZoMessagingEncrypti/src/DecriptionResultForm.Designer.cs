namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{
    partial class DecriptionResultForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DecriptionResultForm));
            this._ButtonOK = new System.Windows.Forms.Button();
            this._TextBoxDecriptionResult = new System.Windows.Forms.RichTextBox();
            this._PictureBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _ButtonOK
            // 
            resources.ApplyResources(this._ButtonOK, "_ButtonOK");
            this._ButtonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._ButtonOK.Name = "_ButtonOK";
            this._ButtonOK.UseVisualStyleBackColor = true;
            this._ButtonOK.Click += new System.EventHandler(this._ButtonOK_Click);
            // 
            // _TextBoxDecriptionResult
            // 
            resources.ApplyResources(this._TextBoxDecriptionResult, "_TextBoxDecriptionResult");
            this._TextBoxDecriptionResult.BackColor = System.Drawing.SystemColors.Window;
            this._TextBoxDecriptionResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._TextBoxDecriptionResult.Name = "_TextBoxDecriptionResult";
            this._TextBoxDecriptionResult.ReadOnly = true;
            // 
            // _PictureBox
            // 
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // DecriptionResultForm
            // 
            this.AcceptButton = this._ButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._ButtonOK;
            this.Controls.Add(this._PictureBox);
            this.Controls.Add(this._TextBoxDecriptionResult);
            this.Controls.Add(this._ButtonOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DecriptionResultForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button _ButtonOK;
        private System.Windows.Forms.RichTextBox _TextBoxDecriptionResult;
        private System.Windows.Forms.PictureBox _PictureBox;
    }
}
