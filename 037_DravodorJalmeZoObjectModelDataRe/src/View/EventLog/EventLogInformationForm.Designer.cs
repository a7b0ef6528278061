namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.EventLog
{
    partial class EventLogInformationForm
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventLogInformationForm));
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._CaptionLabel = new System.Windows.Forms.Label();
            this._CaptionTextBox = new System.Windows.Forms.TextBox();
            this._SourceLabel = new System.Windows.Forms.Label();
            this._SourceTextBox = new System.Windows.Forms.TextBox();
            this._MessageLabel = new System.Windows.Forms.Label();
            this._MessageTextBox = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _PictureBox
            // 
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _CaptionLabel
            // 
            resources.ApplyResources(this._CaptionLabel, "_CaptionLabel");
            this._CaptionLabel.ImageKey = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.A;
            this._CaptionLabel.Name = "_CaptionLabel";
            // 
            // _CaptionTextBox
            // 
            resources.ApplyResources(this._CaptionTextBox, "_CaptionTextBox");
            this._CaptionTextBox.Name = "_CaptionTextBox";
            this._CaptionTextBox.ReadOnly = true;
            // 
            // _SourceLabel
            // 
            resources.ApplyResources(this._SourceLabel, "_SourceLabel");
            this._SourceLabel.ImageKey = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.A;
            this._SourceLabel.Name = "_SourceLabel";
            // 
            // _SourceTextBox
            // 
            resources.ApplyResources(this._SourceTextBox, "_SourceTextBox");
            this._SourceTextBox.Name = "_SourceTextBox";
            this._SourceTextBox.ReadOnly = true;
            // 
            // _MessageLabel
            // 
            resources.ApplyResources(this._MessageLabel, "_MessageLabel");
            this._MessageLabel.ImageKey = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Resources.A;
            this._MessageLabel.Name = "_MessageLabel";
            // 
            // _MessageTextBox
            // 
            resources.ApplyResources(this._MessageTextBox, "_MessageTextBox");
            this._MessageTextBox.Name = "_MessageTextBox";
            this._MessageTextBox.ReadOnly = true;
            // 
            // EventLogInformationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._MessageTextBox);
            this.Controls.Add(this._MessageLabel);
            this.Controls.Add(this._SourceTextBox);
            this.Controls.Add(this._SourceLabel);
            this.Controls.Add(this._CaptionTextBox);
            this.Controls.Add(this._CaptionLabel);
            this.Controls.Add(this._PictureBox);
            this.Name = "EventLogInformationForm";
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox _PictureBox;
        private System.Windows.Forms.Label _CaptionLabel;
        private System.Windows.Forms.TextBox _CaptionTextBox;
        private System.Windows.Forms.Label _SourceLabel;
        private System.Windows.Forms.TextBox _SourceTextBox;
        private System.Windows.Forms.Label _MessageLabel;
        private System.Windows.Forms.TextBox _MessageTextBox;
    }
}
