namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Routing
{
  partial class RoutingPropertiesForm
  {
    private System.ComponentModel.IContainer components;

    private RoutingSettingsControl _RoutingSettingsControl;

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
      this._RoutingSettingsControl = new RoutingSettingsControl();
      this.SuspendLayout();
      // 
      // _RoutingSettingsControl
      // 
      this._RoutingSettingsControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this._RoutingSettingsControl.IsNew = false;
      this._RoutingSettingsControl.Location = new System.Drawing.Point( 0, 0 );
      this._RoutingSettingsControl.Name = "_RoutingSettingsControl";
      this._RoutingSettingsControl.NeedToReloadControlValues = true;
      this._RoutingSettingsControl.Size = new System.Drawing.Size( 488, 178 );
      this._RoutingSettingsControl.TabIndex = 0;
      // 
      // RoutingPropertiesForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add( this._RoutingSettingsControl );
      this.Name = "RoutingPropertiesForm";
      this.Size = new System.Drawing.Size( 488, 178 );
      this.ResumeLayout( false );
    }
  }
}
