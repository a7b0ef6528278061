namespace Dravodor.JalmeZo.ServerManagement.Plugin
{
   partial class SettingViewCardControl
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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingViewCardControl));
         this._SettingsViewCardGroupBox = new System.Windows.Forms.GroupBox();
         this._NumberOfLines = new System.Windows.Forms.NumericUpDown();
         this._NumberOfLinesLabel = new System.Windows.Forms.Label();
         this.pictureBox1 = new System.Windows.Forms.PictureBox();
         this._SettingsViewCardGroupBox.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this._NumberOfLines)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
         this.SuspendLayout();
         // 
         // _SettingsViewCardGroupBox
         // 
         this._SettingsViewCardGroupBox.Controls.Add(this._NumberOfLines);
         this._SettingsViewCardGroupBox.Controls.Add(this._NumberOfLinesLabel);
         this._SettingsViewCardGroupBox.Controls.Add(this.pictureBox1);
         resources.ApplyResources(this._SettingsViewCardGroupBox, "_SettingsViewCardGroupBox");
         this._SettingsViewCardGroupBox.Name = "_SettingsViewCardGroupBox";
         this._SettingsViewCardGroupBox.TabStop = false;
         // 
         // _NumberOfLines
         // 
         resources.ApplyResources(this._NumberOfLines, "_NumberOfLines");
         this._NumberOfLines.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
         this._NumberOfLines.Name = "_NumberOfLines";
         this._NumberOfLines.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
         // 
         // _NumberOfLinesLabel
         // 
         resources.ApplyResources(this._NumberOfLinesLabel, "_NumberOfLinesLabel");
         this._NumberOfLinesLabel.Name = "_NumberOfLinesLabel";
         // 
         // pictureBox1
         // 
         resources.ApplyResources(this.pictureBox1, "pictureBox1");
         this.pictureBox1.Name = "pictureBox1";
         this.pictureBox1.TabStop = false;
         // 
         // SettingViewCardControl
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this._SettingsViewCardGroupBox);
         this.Name = "SettingViewCardControl";
         this._SettingsViewCardGroupBox.ResumeLayout(false);
         this._SettingsViewCardGroupBox.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this._NumberOfLines)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
         this.ResumeLayout(false);

      }

      #endregion

      private System.Windows.Forms.GroupBox _SettingsViewCardGroupBox;
      private System.Windows.Forms.PictureBox pictureBox1;
      private System.Windows.Forms.Label _NumberOfLinesLabel;
      private System.Windows.Forms.NumericUpDown _NumberOfLines;
   }
}
