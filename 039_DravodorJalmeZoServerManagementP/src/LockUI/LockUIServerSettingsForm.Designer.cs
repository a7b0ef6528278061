namespace Dravodor.JalmeZo.ServerManagement.Plugin.LockUI
{
   partial class LockUIServerSettingsForm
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
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LockUIServerSettingsForm));
         this._LabelMain = new System.Windows.Forms.Label();
         this._PictureBox = new System.Windows.Forms.PictureBox();
         this._LabelDesr = new System.Windows.Forms.Label();
         this._CheckBox_Enabled = new System.Windows.Forms.CheckBox();
         this._NumericUpDownMinutes = new System.Windows.Forms.NumericUpDown();
         this._LabelMinutes = new System.Windows.Forms.Label();
         this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
         ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._NumericUpDownMinutes)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
         this.SuspendLayout();
         // 
         // _LabelMain
         // 
         resources.ApplyResources(this._LabelMain, "_LabelMain");
         this._LabelMain.Name = "_LabelMain";
         // 
         // _PictureBox
         // 
         this._PictureBox.Image = global::Dravodor.JalmeZo.ServerManagement.Plugin.Resources.key1_preferences;
         resources.ApplyResources(this._PictureBox, "_PictureBox");
         this._PictureBox.Name = "_PictureBox";
         this._PictureBox.TabStop = false;
         // 
         // _LabelDesr
         // 
         resources.ApplyResources(this._LabelDesr, "_LabelDesr");
         this._LabelDesr.Name = "_LabelDesr";
         // 
         // _CheckBox_Enabled
         // 
         resources.ApplyResources(this._CheckBox_Enabled, "_CheckBox_Enabled");
         this._CheckBox_Enabled.Name = "_CheckBox_Enabled";
         this._CheckBox_Enabled.UseVisualStyleBackColor = true;
         // 
         // _NumericUpDownMinutes
         // 
         resources.ApplyResources(this._NumericUpDownMinutes, "_NumericUpDownMinutes");
         this._NumericUpDownMinutes.Maximum = new decimal(new int[] {
            1440,
            0,
            0,
            0});
         this._NumericUpDownMinutes.Name = "_NumericUpDownMinutes";
         // 
         // _LabelMinutes
         // 
         resources.ApplyResources(this._LabelMinutes, "_LabelMinutes");
         this._LabelMinutes.Name = "_LabelMinutes";
         // 
         // _ErrorProvider
         // 
         this._ErrorProvider.ContainerControl = this;
         // 
         // LockUIServerSettingsForm
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this._LabelMinutes);
         this.Controls.Add(this._NumericUpDownMinutes);
         this.Controls.Add(this._CheckBox_Enabled);
         this.Controls.Add(this._LabelDesr);
         this.Controls.Add(this._PictureBox);
         this.Controls.Add(this._LabelMain);
         this.Name = "LockUIServerSettingsForm";
         ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._NumericUpDownMinutes)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }

      #endregion

      private System.Windows.Forms.Label _LabelMain;
      private System.Windows.Forms.PictureBox _PictureBox;
      private System.Windows.Forms.Label _LabelDesr;
      private System.Windows.Forms.CheckBox _CheckBox_Enabled;
      private System.Windows.Forms.NumericUpDown _NumericUpDownMinutes;
      private System.Windows.Forms.Label _LabelMinutes;
      private System.Windows.Forms.ErrorProvider _ErrorProvider;
   }
}
