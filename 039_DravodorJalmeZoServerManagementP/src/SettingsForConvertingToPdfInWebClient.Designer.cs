namespace Dravodor.JalmeZo.ServerManagement.Plugin
{
   partial class SettingsForConvertingToPdfInWebClient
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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForConvertingToPdfInWebClient));
         this._SettingsForConvertingToPdfInWebClientGroupBox = new System.Windows.Forms.GroupBox();
         this._OpenButton = new System.Windows.Forms.Button();
         this._PathTextBox = new System.Windows.Forms.TextBox();
         this._InfoLabel = new System.Windows.Forms.Label();
         this.pictureBox1 = new System.Windows.Forms.PictureBox();
         this._SettingsForConvertingToPdfInWebClientGroupBox.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
         this.SuspendLayout();
         // 
         // _SettingsForConvertingToPdfInWebClientGroupBox
         // 
         this._SettingsForConvertingToPdfInWebClientGroupBox.Controls.Add(this._OpenButton);
         this._SettingsForConvertingToPdfInWebClientGroupBox.Controls.Add(this._PathTextBox);
         this._SettingsForConvertingToPdfInWebClientGroupBox.Controls.Add(this._InfoLabel);
         this._SettingsForConvertingToPdfInWebClientGroupBox.Controls.Add(this.pictureBox1);
         resources.ApplyResources(this._SettingsForConvertingToPdfInWebClientGroupBox, "_SettingsForConvertingToPdfInWebClientGroupBox");
         this._SettingsForConvertingToPdfInWebClientGroupBox.Name = "_SettingsForConvertingToPdfInWebClientGroupBox";
         this._SettingsForConvertingToPdfInWebClientGroupBox.TabStop = false;
         // 
         // _OpenButton
         // 
         resources.ApplyResources(this._OpenButton, "_OpenButton");
         this._OpenButton.Name = "_OpenButton";
         this._OpenButton.UseVisualStyleBackColor = true;
         // 
         // _PathTextBox
         // 
         resources.ApplyResources(this._PathTextBox, "_PathTextBox");
         this._PathTextBox.Name = "_PathTextBox";
         // 
         // _InfoLabel
         // 
         resources.ApplyResources(this._InfoLabel, "_InfoLabel");
         this._InfoLabel.Name = "_InfoLabel";
         // 
         // pictureBox1
         // 
         resources.ApplyResources(this.pictureBox1, "pictureBox1");
         this.pictureBox1.Name = "pictureBox1";
         this.pictureBox1.TabStop = false;
         // 
         // SettingsForConvertingToPdfInWebClient
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this._SettingsForConvertingToPdfInWebClientGroupBox);
         this.Name = "SettingsForConvertingToPdfInWebClient";
         this._SettingsForConvertingToPdfInWebClientGroupBox.ResumeLayout(false);
         this._SettingsForConvertingToPdfInWebClientGroupBox.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
         this.ResumeLayout(false);

      }

      #endregion

      private System.Windows.Forms.GroupBox _SettingsForConvertingToPdfInWebClientGroupBox;
      private System.Windows.Forms.Button _OpenButton;
      private System.Windows.Forms.TextBox _PathTextBox;
      private System.Windows.Forms.Label _InfoLabel;
      private System.Windows.Forms.PictureBox pictureBox1;
   }
}
