namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm.DKIM
{
  partial class SettingsForm
  {
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Button _CloseButton;
    private System.Windows.Forms.Button _OKButton;
    private System.Windows.Forms.Label _SignedHeadersListLabel;
    private System.Windows.Forms.Label _SelectorLabel;
    private System.Windows.Forms.Button _ConfigureHeadersButton;
    private System.Windows.Forms.TextBox _SelectorTextBox;
    private System.Windows.Forms.Label _PrivateKeyLabel;
    private System.Windows.Forms.TextBox _PrivateKeyTextBox;
    private System.Windows.Forms.Button _ChoiceFileButton;
    private System.Windows.Forms.Button _DeleteButton;
    private System.Windows.Forms.TextBox _DomainNameTextBox;
    private System.Windows.Forms.Label _DomanNameLabel;

    protected override void Dispose( bool disposing )
    {
      if ( disposing && components != null )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( SettingsForm ) );
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this._DomainNameTextBox = new System.Windows.Forms.TextBox();
      this._DomanNameLabel = new System.Windows.Forms.Label();
      this._ChoiceFileButton = new System.Windows.Forms.Button();
      this._DeleteButton = new System.Windows.Forms.Button();
      this._PrivateKeyTextBox = new System.Windows.Forms.TextBox();
      this._PrivateKeyLabel = new System.Windows.Forms.Label();
      this._ConfigureHeadersButton = new System.Windows.Forms.Button();
      this._SelectorTextBox = new System.Windows.Forms.TextBox();
      this._SignedHeadersListLabel = new System.Windows.Forms.Label();
      this._SelectorLabel = new System.Windows.Forms.Label();
      this._CloseButton = new System.Windows.Forms.Button();
      this._OKButton = new System.Windows.Forms.Button();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      resources.ApplyResources( this.groupBox1, "groupBox1" );
      this.groupBox1.Controls.Add( this._DomainNameTextBox );
      this.groupBox1.Controls.Add( this._DomanNameLabel );
      this.groupBox1.Controls.Add( this._ChoiceFileButton );
      this.groupBox1.Controls.Add( this._DeleteButton );
      this.groupBox1.Controls.Add( this._PrivateKeyTextBox );
      this.groupBox1.Controls.Add( this._PrivateKeyLabel );
      this.groupBox1.Controls.Add( this._ConfigureHeadersButton );
      this.groupBox1.Controls.Add( this._SelectorTextBox );
      this.groupBox1.Controls.Add( this._SignedHeadersListLabel );
      this.groupBox1.Controls.Add( this._SelectorLabel );
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // _DomainNameTextBox
      // 
      resources.ApplyResources( this._DomainNameTextBox, "_DomainNameTextBox" );
      this._DomainNameTextBox.Name = "_DomainNameTextBox";
      // 
      // _DomanNameLabel
      // 
      resources.ApplyResources( this._DomanNameLabel, "_DomanNameLabel" );
      this._DomanNameLabel.Name = "_DomanNameLabel";
      // 
      // _ChoiceFileButton
      // 
      resources.ApplyResources( this._ChoiceFileButton, "_ChoiceFileButton" );
      this._ChoiceFileButton.Name = "_ChoiceFileButton";
      this._ChoiceFileButton.UseVisualStyleBackColor = true;
      // 
      // _DeleteButton
      // 
      resources.ApplyResources( this._DeleteButton, "_DeleteButton" );
      this._DeleteButton.Name = "_DeleteButton";
      this._DeleteButton.UseVisualStyleBackColor = true;
      // 
      // _PrivateKeyTextBox
      // 
      resources.ApplyResources( this._PrivateKeyTextBox, "_PrivateKeyTextBox" );
      this._PrivateKeyTextBox.Name = "_PrivateKeyTextBox";
      this._PrivateKeyTextBox.ReadOnly = true;
      // 
      // _PrivateKeyLabel
      // 
      resources.ApplyResources( this._PrivateKeyLabel, "_PrivateKeyLabel" );
      this._PrivateKeyLabel.Name = "_PrivateKeyLabel";
      // 
      // _ConfigureHeadersButton
      // 
      resources.ApplyResources( this._ConfigureHeadersButton, "_ConfigureHeadersButton" );
      this._ConfigureHeadersButton.Name = "_ConfigureHeadersButton";
      this._ConfigureHeadersButton.UseVisualStyleBackColor = true;
      // 
      // _SelectorTextBox
      // 
      resources.ApplyResources( this._SelectorTextBox, "_SelectorTextBox" );
      this._SelectorTextBox.Name = "_SelectorTextBox";
      // 
      // _SignedHeadersListLabel
      // 
      resources.ApplyResources( this._SignedHeadersListLabel, "_SignedHeadersListLabel" );
      this._SignedHeadersListLabel.Name = "_SignedHeadersListLabel";
      // 
      // _SelectorLabel
      // 
      resources.ApplyResources( this._SelectorLabel, "_SelectorLabel" );
      this._SelectorLabel.Name = "_SelectorLabel";
      // 
      // _CloseButton
      // 
      resources.ApplyResources( this._CloseButton, "_CloseButton" );
      this._CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._CloseButton.Name = "_CloseButton";
      this._CloseButton.UseVisualStyleBackColor = true;
      // 
      // _OKButton
      // 
      resources.ApplyResources( this._OKButton, "_OKButton" );
      this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
      this._OKButton.Name = "_OKButton";
      this._OKButton.UseVisualStyleBackColor = true;
      this._OKButton.Click += new System.EventHandler( this._OKButton_Click );
      // 
      // SettingsForm
      // 
      this.AcceptButton = this._OKButton;
      resources.ApplyResources( this, "$this" );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this._CloseButton;
      this.Controls.Add( this._OKButton );
      this.Controls.Add( this._CloseButton );
      this.Controls.Add( this.groupBox1 );
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SettingsForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.groupBox1.ResumeLayout( false );
      this.groupBox1.PerformLayout();
      this.ResumeLayout( false );
    }
  }
}
