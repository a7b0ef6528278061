using System.ComponentModel;

namespace Dravodor.JalmeZo.DigitalSignature.Plugin
{
    public partial class DeleteSignatureForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox _AgreeСheckBox;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Label _InfoLabel;
        private System.Windows.Forms.Button _DeleteButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteSignatureForm));
            this._AgreeСheckBox = new System.Windows.Forms.CheckBox();
            this._CancelButton = new System.Windows.Forms.Button();
            this._InfoLabel = new System.Windows.Forms.Label();
            this._DeleteButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _AgreeСheckBox
            // 
            resources.ApplyResources(this._AgreeСheckBox, "_AgreeСheckBox");
            this._AgreeСheckBox.Name = "_AgreeСheckBox";
            this._AgreeСheckBox.UseVisualStyleBackColor = true;
            this._AgreeСheckBox.CheckedChanged += new System.EventHandler(this._AgreeСheckBox_CheckedChanged);
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _InfoLabel
            // 
            resources.ApplyResources(this._InfoLabel, "_InfoLabel");
            this._InfoLabel.Name = "_InfoLabel";
            // 
            // _DeleteButton
            // 
            this._DeleteButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this._DeleteButton, "_DeleteButton");
            this._DeleteButton.Name = "_DeleteButton";
            this._DeleteButton.UseVisualStyleBackColor = true;
            // 
            // DeleteSignatureForm
            // 
            this.AcceptButton = this._DeleteButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._DeleteButton);
            this.Controls.Add(this._InfoLabel);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._AgreeСheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DeleteSignatureForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
