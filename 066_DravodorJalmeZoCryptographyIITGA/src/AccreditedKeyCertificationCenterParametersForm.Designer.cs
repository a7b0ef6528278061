namespace Dravodor.JalmeZo.Cryptography.IIT.GARRANIA
{
  partial class AccreditedKeyCertificationCenterParametersForm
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccreditedKeyCertificationCenterParametersForm));
      this._CancelButton = new System.Windows.Forms.Button();
      this._OKButton = new System.Windows.Forms.Button();
      this._FileStorageParametersGroupBox = new System.Windows.Forms.GroupBox();
      this._CheckCRLsCheckBox = new System.Windows.Forms.CheckBox();
      this._ValidatedCertificateTimeNum = new System.Windows.Forms.NumericUpDown();
      this._ValidatedCertificateTimeLabel = new System.Windows.Forms.Label();
      this._SaveCertificatesСheckBox = new System.Windows.Forms.CheckBox();
      this._AutomaticallyRereadCheckBox = new System.Windows.Forms.CheckBox();
      this._ChangePathButton = new System.Windows.Forms.Button();
      this._PathTextBox = new System.Windows.Forms.TextBox();
      this._PathLabel = new System.Windows.Forms.Label();
      this.TSPGroupBox = new System.Windows.Forms.GroupBox();
      this._TSPPortNum = new System.Windows.Forms.NumericUpDown();
      this._TSPPortLabel = new System.Windows.Forms.Label();
      this._TSPServerTextBox = new System.Windows.Forms.TextBox();
      this._TSPServerLabel = new System.Windows.Forms.Label();
      this._GetTimestampCheckBox = new System.Windows.Forms.CheckBox();
      this._OCSPGroupBox = new System.Windows.Forms.GroupBox();
      this._UseAccessPointsOCSPServersCheckBox = new System.Windows.Forms.CheckBox();
      this._CheckBeforeCheckingInStorageCheckBox = new System.Windows.Forms.CheckBox();
      this._OCSPPortNum = new System.Windows.Forms.NumericUpDown();
      this._OCSPUseCheckBox = new System.Windows.Forms.CheckBox();
      this._OCSPPortLabel = new System.Windows.Forms.Label();
      this._OCSPServerLabel = new System.Windows.Forms.Label();
      this._OCSPServerTextBox = new System.Windows.Forms.TextBox();
      this._CMPGroupBox = new System.Windows.Forms.GroupBox();
      this._CMPPortNum = new System.Windows.Forms.NumericUpDown();
      this._CMPPortLabel = new System.Windows.Forms.Label();
      this._CMPServerTextBox = new System.Windows.Forms.TextBox();
      this._CMPServerLabel = new System.Windows.Forms.Label();
      this._CMPUseCheckBox = new System.Windows.Forms.CheckBox();
      this._SelectCenterAndLoadParamsLinkLabel = new System.Windows.Forms.LinkLabel();
      this._FileStorageParametersGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._ValidatedCertificateTimeNum)).BeginInit();
      this.TSPGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._TSPPortNum)).BeginInit();
      this._OCSPGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._OCSPPortNum)).BeginInit();
      this._CMPGroupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._CMPPortNum)).BeginInit();
      this.SuspendLayout();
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
      // 
      // _FileStorageParametersGroupBox
      // 
      resources.ApplyResources(this._FileStorageParametersGroupBox, "_FileStorageParametersGroupBox");
      this._FileStorageParametersGroupBox.Controls.Add(this._CheckCRLsCheckBox);
      this._FileStorageParametersGroupBox.Controls.Add(this._ValidatedCertificateTimeNum);
      this._FileStorageParametersGroupBox.Controls.Add(this._ValidatedCertificateTimeLabel);
      this._FileStorageParametersGroupBox.Controls.Add(this._SaveCertificatesСheckBox);
      this._FileStorageParametersGroupBox.Controls.Add(this._AutomaticallyRereadCheckBox);
      this._FileStorageParametersGroupBox.Controls.Add(this._ChangePathButton);
      this._FileStorageParametersGroupBox.Controls.Add(this._PathTextBox);
      this._FileStorageParametersGroupBox.Controls.Add(this._PathLabel);
      this._FileStorageParametersGroupBox.Name = "_FileStorageParametersGroupBox";
      this._FileStorageParametersGroupBox.TabStop = false;
      // 
      // _CheckCRLsCheckBox
      // 
      resources.ApplyResources(this._CheckCRLsCheckBox, "_CheckCRLsCheckBox");
      this._CheckCRLsCheckBox.Name = "_CheckCRLsCheckBox";
      this._CheckCRLsCheckBox.UseVisualStyleBackColor = true;
      // 
      // _ValidatedCertificateTimeNum
      // 
      resources.ApplyResources(this._ValidatedCertificateTimeNum, "_ValidatedCertificateTimeNum");
      this._ValidatedCertificateTimeNum.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
      this._ValidatedCertificateTimeNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this._ValidatedCertificateTimeNum.Name = "_ValidatedCertificateTimeNum";
      this._ValidatedCertificateTimeNum.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // _ValidatedCertificateTimeLabel
      // 
      resources.ApplyResources(this._ValidatedCertificateTimeLabel, "_ValidatedCertificateTimeLabel");
      this._ValidatedCertificateTimeLabel.Name = "_ValidatedCertificateTimeLabel";
      // 
      // _SaveCertificatesСheckBox
      // 
      resources.ApplyResources(this._SaveCertificatesСheckBox, "_SaveCertificatesСheckBox");
      this._SaveCertificatesСheckBox.Name = "_SaveCertificatesСheckBox";
      this._SaveCertificatesСheckBox.UseVisualStyleBackColor = true;
      // 
      // _AutomaticallyRereadCheckBox
      // 
      resources.ApplyResources(this._AutomaticallyRereadCheckBox, "_AutomaticallyRereadCheckBox");
      this._AutomaticallyRereadCheckBox.Name = "_AutomaticallyRereadCheckBox";
      this._AutomaticallyRereadCheckBox.UseVisualStyleBackColor = true;
      // 
      // _ChangePathButton
      // 
      resources.ApplyResources(this._ChangePathButton, "_ChangePathButton");
      this._ChangePathButton.Name = "_ChangePathButton";
      this._ChangePathButton.UseVisualStyleBackColor = true;
      // 
      // _PathTextBox
      // 
      resources.ApplyResources(this._PathTextBox, "_PathTextBox");
      this._PathTextBox.Name = "_PathTextBox";
      this._PathTextBox.ReadOnly = true;
      // 
      // _PathLabel
      // 
      resources.ApplyResources(this._PathLabel, "_PathLabel");
      this._PathLabel.Name = "_PathLabel";
      // 
      // TSPGroupBox
      // 
      resources.ApplyResources(this.TSPGroupBox, "TSPGroupBox");
      this.TSPGroupBox.Controls.Add(this._TSPPortNum);
      this.TSPGroupBox.Controls.Add(this._TSPPortLabel);
      this.TSPGroupBox.Controls.Add(this._TSPServerTextBox);
      this.TSPGroupBox.Controls.Add(this._TSPServerLabel);
      this.TSPGroupBox.Controls.Add(this._GetTimestampCheckBox);
      this.TSPGroupBox.Name = "TSPGroupBox";
      this.TSPGroupBox.TabStop = false;
      // 
      // _TSPPortNum
      // 
      resources.ApplyResources(this._TSPPortNum, "_TSPPortNum");
      this._TSPPortNum.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
      this._TSPPortNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this._TSPPortNum.Name = "_TSPPortNum";
      this._TSPPortNum.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // _TSPPortLabel
      // 
      resources.ApplyResources(this._TSPPortLabel, "_TSPPortLabel");
      this._TSPPortLabel.Name = "_TSPPortLabel";
      // 
      // _TSPServerTextBox
      // 
      resources.ApplyResources(this._TSPServerTextBox, "_TSPServerTextBox");
      this._TSPServerTextBox.Name = "_TSPServerTextBox";
      // 
      // _TSPServerLabel
      // 
      resources.ApplyResources(this._TSPServerLabel, "_TSPServerLabel");
      this._TSPServerLabel.Name = "_TSPServerLabel";
      // 
      // _GetTimestampCheckBox
      // 
      resources.ApplyResources(this._GetTimestampCheckBox, "_GetTimestampCheckBox");
      this._GetTimestampCheckBox.Name = "_GetTimestampCheckBox";
      this._GetTimestampCheckBox.UseVisualStyleBackColor = true;
      // 
      // _OCSPGroupBox
      // 
      resources.ApplyResources(this._OCSPGroupBox, "_OCSPGroupBox");
      this._OCSPGroupBox.Controls.Add(this._UseAccessPointsOCSPServersCheckBox);
      this._OCSPGroupBox.Controls.Add(this._CheckBeforeCheckingInStorageCheckBox);
      this._OCSPGroupBox.Controls.Add(this._OCSPPortNum);
      this._OCSPGroupBox.Controls.Add(this._OCSPUseCheckBox);
      this._OCSPGroupBox.Controls.Add(this._OCSPPortLabel);
      this._OCSPGroupBox.Controls.Add(this._OCSPServerLabel);
      this._OCSPGroupBox.Controls.Add(this._OCSPServerTextBox);
      this._OCSPGroupBox.Name = "_OCSPGroupBox";
      this._OCSPGroupBox.TabStop = false;
      // 
      // _UseAccessPointsOCSPServersCheckBox
      // 
      resources.ApplyResources(this._UseAccessPointsOCSPServersCheckBox, "_UseAccessPointsOCSPServersCheckBox");
      this._UseAccessPointsOCSPServersCheckBox.Name = "_UseAccessPointsOCSPServersCheckBox";
      this._UseAccessPointsOCSPServersCheckBox.UseVisualStyleBackColor = true;
      // 
      // _CheckBeforeCheckingInStorageCheckBox
      // 
      resources.ApplyResources(this._CheckBeforeCheckingInStorageCheckBox, "_CheckBeforeCheckingInStorageCheckBox");
      this._CheckBeforeCheckingInStorageCheckBox.Name = "_CheckBeforeCheckingInStorageCheckBox";
      this._CheckBeforeCheckingInStorageCheckBox.UseVisualStyleBackColor = true;
      // 
      // _OCSPPortNum
      // 
      resources.ApplyResources(this._OCSPPortNum, "_OCSPPortNum");
      this._OCSPPortNum.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
      this._OCSPPortNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this._OCSPPortNum.Name = "_OCSPPortNum";
      this._OCSPPortNum.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // _OCSPUseCheckBox
      // 
      resources.ApplyResources(this._OCSPUseCheckBox, "_OCSPUseCheckBox");
      this._OCSPUseCheckBox.Name = "_OCSPUseCheckBox";
      this._OCSPUseCheckBox.UseVisualStyleBackColor = true;
      // 
      // _OCSPPortLabel
      // 
      resources.ApplyResources(this._OCSPPortLabel, "_OCSPPortLabel");
      this._OCSPPortLabel.Name = "_OCSPPortLabel";
      // 
      // _OCSPServerLabel
      // 
      resources.ApplyResources(this._OCSPServerLabel, "_OCSPServerLabel");
      this._OCSPServerLabel.Name = "_OCSPServerLabel";
      // 
      // _OCSPServerTextBox
      // 
      resources.ApplyResources(this._OCSPServerTextBox, "_OCSPServerTextBox");
      this._OCSPServerTextBox.Name = "_OCSPServerTextBox";
      // 
      // _CMPGroupBox
      // 
      resources.ApplyResources(this._CMPGroupBox, "_CMPGroupBox");
      this._CMPGroupBox.Controls.Add(this._CMPPortNum);
      this._CMPGroupBox.Controls.Add(this._CMPPortLabel);
      this._CMPGroupBox.Controls.Add(this._CMPServerTextBox);
      this._CMPGroupBox.Controls.Add(this._CMPServerLabel);
      this._CMPGroupBox.Controls.Add(this._CMPUseCheckBox);
      this._CMPGroupBox.Name = "_CMPGroupBox";
      this._CMPGroupBox.TabStop = false;
      // 
      // _CMPPortNum
      // 
      resources.ApplyResources(this._CMPPortNum, "_CMPPortNum");
      this._CMPPortNum.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
      this._CMPPortNum.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this._CMPPortNum.Name = "_CMPPortNum";
      this._CMPPortNum.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // _CMPPortLabel
      // 
      resources.ApplyResources(this._CMPPortLabel, "_CMPPortLabel");
      this._CMPPortLabel.Name = "_CMPPortLabel";
      // 
      // _CMPServerTextBox
      // 
      resources.ApplyResources(this._CMPServerTextBox, "_CMPServerTextBox");
      this._CMPServerTextBox.Name = "_CMPServerTextBox";
      // 
      // _CMPServerLabel
      // 
      resources.ApplyResources(this._CMPServerLabel, "_CMPServerLabel");
      this._CMPServerLabel.Name = "_CMPServerLabel";
      // 
      // _CMPUseCheckBox
      // 
      resources.ApplyResources(this._CMPUseCheckBox, "_CMPUseCheckBox");
      this._CMPUseCheckBox.Name = "_CMPUseCheckBox";
      this._CMPUseCheckBox.UseVisualStyleBackColor = true;
      // 
      // _SelectCenterAndLoadParamsLinkLabel
      // 
      resources.ApplyResources(this._SelectCenterAndLoadParamsLinkLabel, "_SelectCenterAndLoadParamsLinkLabel");
      this._SelectCenterAndLoadParamsLinkLabel.Name = "_SelectCenterAndLoadParamsLinkLabel";
      this._SelectCenterAndLoadParamsLinkLabel.TabStop = true;
      // 
      // AccreditedKeyCertificationCenterParametersForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._CancelButton;
      this.Controls.Add(this._SelectCenterAndLoadParamsLinkLabel);
      this.Controls.Add(this._CMPGroupBox);
      this.Controls.Add(this._OCSPGroupBox);
      this.Controls.Add(this.TSPGroupBox);
      this.Controls.Add(this._FileStorageParametersGroupBox);
      this.Controls.Add(this._OKButton);
      this.Controls.Add(this._CancelButton);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AccreditedKeyCertificationCenterParametersForm";
      this.Load += new System.EventHandler(this.AccreditedKeyCertificationCenterParametersForm_Load);
      this._FileStorageParametersGroupBox.ResumeLayout(false);
      this._FileStorageParametersGroupBox.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._ValidatedCertificateTimeNum)).EndInit();
      this.TSPGroupBox.ResumeLayout(false);
      this.TSPGroupBox.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._TSPPortNum)).EndInit();
      this._OCSPGroupBox.ResumeLayout(false);
      this._OCSPGroupBox.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._OCSPPortNum)).EndInit();
      this._CMPGroupBox.ResumeLayout(false);
      this._CMPGroupBox.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._CMPPortNum)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Button _CancelButton;
    private System.Windows.Forms.Button _OKButton;
    private System.Windows.Forms.GroupBox _FileStorageParametersGroupBox;
    private System.Windows.Forms.NumericUpDown _ValidatedCertificateTimeNum;
    private System.Windows.Forms.Label _ValidatedCertificateTimeLabel;
    private System.Windows.Forms.CheckBox _SaveCertificatesСheckBox;
    private System.Windows.Forms.CheckBox _AutomaticallyRereadCheckBox;
    private System.Windows.Forms.Button _ChangePathButton;
    private System.Windows.Forms.TextBox _PathTextBox;
    private System.Windows.Forms.Label _PathLabel;
    private System.Windows.Forms.CheckBox _CheckCRLsCheckBox;
    private System.Windows.Forms.GroupBox TSPGroupBox;
    private System.Windows.Forms.NumericUpDown _TSPPortNum;
    private System.Windows.Forms.Label _TSPPortLabel;
    private System.Windows.Forms.TextBox _TSPServerTextBox;
    private System.Windows.Forms.Label _TSPServerLabel;
    private System.Windows.Forms.CheckBox _GetTimestampCheckBox;
    private System.Windows.Forms.GroupBox _OCSPGroupBox;
    private System.Windows.Forms.CheckBox _UseAccessPointsOCSPServersCheckBox;
    private System.Windows.Forms.CheckBox _CheckBeforeCheckingInStorageCheckBox;
    private System.Windows.Forms.NumericUpDown _OCSPPortNum;
    private System.Windows.Forms.CheckBox _OCSPUseCheckBox;
    private System.Windows.Forms.Label _OCSPPortLabel;
    private System.Windows.Forms.Label _OCSPServerLabel;
    private System.Windows.Forms.TextBox _OCSPServerTextBox;
    private System.Windows.Forms.GroupBox _CMPGroupBox;
    private System.Windows.Forms.NumericUpDown _CMPPortNum;
    private System.Windows.Forms.Label _CMPPortLabel;
    private System.Windows.Forms.TextBox _CMPServerTextBox;
    private System.Windows.Forms.Label _CMPServerLabel;
    private System.Windows.Forms.CheckBox _CMPUseCheckBox;
    private System.Windows.Forms.LinkLabel _SelectCenterAndLoadParamsLinkLabel;
  }
}
