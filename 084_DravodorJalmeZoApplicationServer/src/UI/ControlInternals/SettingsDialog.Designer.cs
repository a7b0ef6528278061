using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals
{
  partial class SettingsDialog
  {
    internal Control Control;
    private TabControl _TabControl;
    private TabPage _AutoConnectionTabPage;
    private Button _CancelButton;
    private Button _OKButton;
    private Label waitBeforeAutoConnectLabel;
    private NumericUpDown waitBeforeAutoConnectNumericUpDown;
    private CheckBox autoConnectCheckBox;
    private CheckBox savePasswordCheckBox;
    private Label waitBeforeAutoConnectSecondsLabel;
        private Label infoLabel;
        private PictureBox infoPictureBox;
    private TabPage _KnownServersTabPage;
    private TabPage _CommonTabPage;
    private CheckBox _ConnectionHistoryCheckBox;
    private CheckBox checkBox1;
    private Label label1;
    private NumericUpDown numericUpDown1;
    private KnownConnectionStringsRegistryControl _KnownConnectionStringsRegistryControl;

    private IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsDialog));
      this._TabControl = new System.Windows.Forms.TabControl();
      this._CommonTabPage = new System.Windows.Forms.TabPage();
      this.label1 = new System.Windows.Forms.Label();
      this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
      this._ConnectionHistoryCheckBox = new System.Windows.Forms.CheckBox();
      this.checkBox1 = new System.Windows.Forms.CheckBox();
      this._AutoConnectionTabPage = new System.Windows.Forms.TabPage();
      this.infoPictureBox = new System.Windows.Forms.PictureBox();
      this.infoLabel = new System.Windows.Forms.Label();
      this.waitBeforeAutoConnectSecondsLabel = new System.Windows.Forms.Label();
      this.waitBeforeAutoConnectLabel = new System.Windows.Forms.Label();
      this.waitBeforeAutoConnectNumericUpDown = new System.Windows.Forms.NumericUpDown();
      this.autoConnectCheckBox = new System.Windows.Forms.CheckBox();
      this.savePasswordCheckBox = new System.Windows.Forms.CheckBox();
      this._KnownServersTabPage = new System.Windows.Forms.TabPage();
      this._KnownConnectionStringsRegistryControl = new KnownConnectionStringsRegistryControl();
      this._CancelButton = new System.Windows.Forms.Button();
      this._OKButton = new System.Windows.Forms.Button();
      this._TabControl.SuspendLayout();
      this._CommonTabPage.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
      this._AutoConnectionTabPage.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.infoPictureBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.waitBeforeAutoConnectNumericUpDown)).BeginInit();
      this._KnownServersTabPage.SuspendLayout();
      this.SuspendLayout();
      // 
      // _TabControl
      // 
      resources.ApplyResources(this._TabControl, "_TabControl");
      this._TabControl.Controls.Add(this._CommonTabPage);
      this._TabControl.Controls.Add(this._AutoConnectionTabPage);
      this._TabControl.Controls.Add(this._KnownServersTabPage);
      this._TabControl.Multiline = true;
      this._TabControl.Name = "_TabControl";
      this._TabControl.SelectedIndex = 0;
      // 
      // _CommonTabPage
      // 
      this._CommonTabPage.Controls.Add(this.label1);
      this._CommonTabPage.Controls.Add(this.numericUpDown1);
      this._CommonTabPage.Controls.Add(this._ConnectionHistoryCheckBox);
      this._CommonTabPage.Controls.Add(this.checkBox1);
      resources.ApplyResources(this._CommonTabPage, "_CommonTabPage");
      this._CommonTabPage.Name = "_CommonTabPage";
      this._CommonTabPage.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // numericUpDown1
      // 
      resources.ApplyResources(this.numericUpDown1, "numericUpDown1");
      this.numericUpDown1.Name = "numericUpDown1";
      // 
      // _ConnectionHistoryCheckBox
      // 
      resources.ApplyResources(this._ConnectionHistoryCheckBox, "_ConnectionHistoryCheckBox");
      this._ConnectionHistoryCheckBox.Name = "_ConnectionHistoryCheckBox";
      this._ConnectionHistoryCheckBox.UseVisualStyleBackColor = true;
      // 
      // checkBox1
      // 
      resources.ApplyResources(this.checkBox1, "checkBox1");
      this.checkBox1.Name = "checkBox1";
      this.checkBox1.UseVisualStyleBackColor = true;
      // 
      // _AutoConnectionTabPage
      // 
      this._AutoConnectionTabPage.Controls.Add(this.infoPictureBox);
      this._AutoConnectionTabPage.Controls.Add(this.infoLabel);
      this._AutoConnectionTabPage.Controls.Add(this.waitBeforeAutoConnectSecondsLabel);
      this._AutoConnectionTabPage.Controls.Add(this.waitBeforeAutoConnectLabel);
      this._AutoConnectionTabPage.Controls.Add(this.waitBeforeAutoConnectNumericUpDown);
      this._AutoConnectionTabPage.Controls.Add(this.autoConnectCheckBox);
      this._AutoConnectionTabPage.Controls.Add(this.savePasswordCheckBox);
      resources.ApplyResources(this._AutoConnectionTabPage, "_AutoConnectionTabPage");
      this._AutoConnectionTabPage.Name = "_AutoConnectionTabPage";
      this._AutoConnectionTabPage.UseVisualStyleBackColor = true;
      // 
      // infoPictureBox
      // 
      this.infoPictureBox.Image = global::Dravodor.JalmeZo.ApplicationServer.Connection.Properties.Resources.eventlogInfo;
      resources.ApplyResources(this.infoPictureBox, "infoPictureBox");
      this.infoPictureBox.Name = "infoPictureBox";
      this.infoPictureBox.TabStop = false;
      // 
      // infoLabel
      // 
      resources.ApplyResources(this.infoLabel, "infoLabel");
      this.infoLabel.AutoEllipsis = true;
      this.infoLabel.Name = "infoLabel";
      // 
      // waitBeforeAutoConnectSecondsLabel          
      // 
      resources.ApplyResources(this.waitBeforeAutoConnectSecondsLabel, "waitBeforeAutoConnectSecondsLabel");
      this.waitBeforeAutoConnectSecondsLabel.Name = "waitBeforeAutoConnectSecondsLabel";
      // 
      // waitBeforeAutoConnectLabel
      // 
      this.waitBeforeAutoConnectLabel.AutoEllipsis = true;
      resources.ApplyResources(this.waitBeforeAutoConnectLabel, "waitBeforeAutoConnectLabel");
      this.waitBeforeAutoConnectLabel.Name = "waitBeforeAutoConnectLabel";
      // 
      // waitBeforeAutoConnectNumericUpDown
      // 
      resources.ApplyResources(this.waitBeforeAutoConnectNumericUpDown, "waitBeforeAutoConnectNumericUpDown");
      this.waitBeforeAutoConnectNumericUpDown.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
      this.waitBeforeAutoConnectNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.waitBeforeAutoConnectNumericUpDown.Name = "waitBeforeAutoConnectNumericUpDown";
      this.waitBeforeAutoConnectNumericUpDown.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
      // 
      // autoConnectCheckBox
      // 
      resources.ApplyResources(this.autoConnectCheckBox, "autoConnectCheckBox");
      this.autoConnectCheckBox.Name = "autoConnectCheckBox";
      this.autoConnectCheckBox.UseVisualStyleBackColor = true;
      this.autoConnectCheckBox.CheckedChanged += new System.EventHandler(this.autoConnectCheckBox_StateChanged);
      this.autoConnectCheckBox.EnabledChanged += new System.EventHandler(this.autoConnectCheckBox_StateChanged);
      // 
      // savePasswordCheckBox
      // 
      resources.ApplyResources(this.savePasswordCheckBox, "savePasswordCheckBox");
      this.savePasswordCheckBox.Name = "savePasswordCheckBox";
      this.savePasswordCheckBox.UseVisualStyleBackColor = true;
      this.savePasswordCheckBox.CheckedChanged += new System.EventHandler(this.savePasswordCheckBox_CheckedChanged);
      // 
      // _KnownServersTabPage
      // 
      this._KnownServersTabPage.Controls.Add(this._KnownConnectionStringsRegistryControl);
      resources.ApplyResources(this._KnownServersTabPage, "_KnownServersTabPage");
      this._KnownServersTabPage.Name = "_KnownServersTabPage";
      this._KnownServersTabPage.UseVisualStyleBackColor = true;
      // 
      // _KnownConnectionStringsRegistryControl
      // 
      resources.ApplyResources(this._KnownConnectionStringsRegistryControl, "_KnownConnectionStringsRegistryControl");
      this._KnownConnectionStringsRegistryControl.MinimumSize = new System.Drawing.Size(100, 50);
      this._KnownConnectionStringsRegistryControl.Name = "_KnownConnectionStringsRegistryControl";
      // 
      // _CancelButton
      // 
      resources.ApplyResources(this._CancelButton, "_CancelButton");
      this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._CancelButton.Name = "_CancelButton";
      this._CancelButton.UseVisualStyleBackColor = true;
      // 
      // _OKButton
      // 
      resources.ApplyResources(this._OKButton, "_OKButton");
      this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._OKButton.Name = "_OKButton";
      this._OKButton.UseVisualStyleBackColor = true;
      this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
      // 
      // $this
      // 
            resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._OKButton);
      this.Controls.Add(this._CancelButton);
      this.Controls.Add(this._TabControl);
      this.MinimizeBox = false;
      this.Name = "SettingsDialog";
      this.ShowInTaskbar = false;
      this.Load += new System.EventHandler(this.SettingsDialog_Load);
      this._TabControl.ResumeLayout(false);
      this._CommonTabPage.ResumeLayout(false);
      this._CommonTabPage.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
      this._AutoConnectionTabPage.ResumeLayout(false);
      this._AutoConnectionTabPage.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.infoPictureBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.waitBeforeAutoConnectNumericUpDown)).EndInit();
      this._KnownServersTabPage.ResumeLayout(false);
      this.ResumeLayout(false);

        }

        #endregion
  }
}
