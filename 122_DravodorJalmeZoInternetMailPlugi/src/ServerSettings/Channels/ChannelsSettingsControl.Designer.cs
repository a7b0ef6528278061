namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Channels
{
    partial class ChannelsSettingsControl 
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
            if (disposing && ( components != null ))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(ChannelsSettingsControl));
            this._Seportator1Label = new System.Windows.Forms.Label();
            this._POP3PictureBox = new System.Windows.Forms.PictureBox();
            this._UsePOP3CheckBox = new System.Windows.Forms.CheckBox();
            this._UseSMTPCheckBox = new System.Windows.Forms.CheckBox();
            this._SMTPPictureBox = new System.Windows.Forms.PictureBox();
            this._SMTPNameLabel = new System.Windows.Forms.Label();
            this._POP3NameLabel = new System.Windows.Forms.Label();
            this._POP3ChannelSettingsControl = new Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Channels.ChannelSettingsControl();
            this._SMTPChannelSettingsControl = new Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Channels.ChannelSettingsControl();
            ( (global::System.ComponentModel.ISupportInitialize)( this._POP3PictureBox ) ).BeginInit();
            ( (global::System.ComponentModel.ISupportInitialize)( this._SMTPPictureBox ) ).BeginInit();
            this.SuspendLayout();
            // 
            // _Seportator1Label
            // 
            resources.ApplyResources( this._Seportator1Label, "_Seportator1Label" );
            this._Seportator1Label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._Seportator1Label.Name = "_Seportator1Label";
            // 
            // _POP3PictureBox
            // 
            resources.ApplyResources( this._POP3PictureBox, "_POP3PictureBox" );
            this._POP3PictureBox.Name = "_POP3PictureBox";
            this._POP3PictureBox.TabStop = false;
            // 
            // _UsePOP3CheckBox
            // 
            resources.ApplyResources( this._UsePOP3CheckBox, "_UsePOP3CheckBox" );
            this._UsePOP3CheckBox.Name = "_UsePOP3CheckBox";
            this._UsePOP3CheckBox.UseVisualStyleBackColor = true;
            this._UsePOP3CheckBox.CheckedChanged += new System.EventHandler( this._UsePOP3CheckBox_CheckedChanged );
            // 
            // _UseSMTPCheckBox
            // 
            resources.ApplyResources( this._UseSMTPCheckBox, "_UseSMTPCheckBox" );
            this._UseSMTPCheckBox.Name = "_UseSMTPCheckBox";
            this._UseSMTPCheckBox.UseVisualStyleBackColor = true;
            this._UseSMTPCheckBox.CheckedChanged += new System.EventHandler( this._UseSMTPCheckBox_CheckedChanged );
            // 
            // _SMTPPictureBox
            // 
            resources.ApplyResources( this._SMTPPictureBox, "_SMTPPictureBox" );
            this._SMTPPictureBox.Image = global::Dravodor.JalmeZo.InternetMail.Plugin.Resource.server_mail_upload;
            this._SMTPPictureBox.Name = "_SMTPPictureBox";
            this._SMTPPictureBox.TabStop = false;
            // 
            // _SMTPNameLabel
            // 
            resources.ApplyResources( this._SMTPNameLabel, "_SMTPNameLabel" );
            this._SMTPNameLabel.Name = "_SMTPNameLabel";
            // 
            // _POP3NameLabel
            // 
            resources.ApplyResources( this._POP3NameLabel, "_POP3NameLabel" );
            this._POP3NameLabel.Name = "_POP3NameLabel";
            // 
            // _POP3ChannelSettingsControl
            // 
            this._POP3ChannelSettingsControl.CertificateName = "";
            this._POP3ChannelSettingsControl.DefaultPort = 0;
            this._POP3ChannelSettingsControl.DefaultSSLPort = 0;
            resources.ApplyResources( this._POP3ChannelSettingsControl, "_POP3ChannelSettingsControl" );
            this._POP3ChannelSettingsControl.Name = "_POP3ChannelSettingsControl";
            this._POP3ChannelSettingsControl.Port = 0;
            this._POP3ChannelSettingsControl.SSLPort = 0;
            this._POP3ChannelSettingsControl.UsePort = false;
            this._POP3ChannelSettingsControl.UseSSLPort = false;
            // 
            // _SMTPChannelSettingsControl
            // 
            this._SMTPChannelSettingsControl.CertificateName = "";
            this._SMTPChannelSettingsControl.DefaultPort = 0;
            this._SMTPChannelSettingsControl.DefaultSSLPort = 0;
            resources.ApplyResources( this._SMTPChannelSettingsControl, "_SMTPChannelSettingsControl" );
            this._SMTPChannelSettingsControl.Name = "_SMTPChannelSettingsControl";
            this._SMTPChannelSettingsControl.Port = 0;
            this._SMTPChannelSettingsControl.SSLPort = 0;
            this._SMTPChannelSettingsControl.UsePort = false;
            this._SMTPChannelSettingsControl.UseSSLPort = false;
            // 
            // ChannelsSettingsControl
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this._POP3NameLabel );
            this.Controls.Add( this._SMTPNameLabel );
            this.Controls.Add( this._POP3ChannelSettingsControl );
            this.Controls.Add( this._SMTPChannelSettingsControl );
            this.Controls.Add( this._Seportator1Label );
            this.Controls.Add( this._POP3PictureBox );
            this.Controls.Add( this._UsePOP3CheckBox );
            this.Controls.Add( this._UseSMTPCheckBox );
            this.Controls.Add( this._SMTPPictureBox );
            this.Name = "ChannelsSettingsControl";
            ( (global::System.ComponentModel.ISupportInitialize)( this._POP3PictureBox ) ).EndInit();
            ( (global::System.ComponentModel.ISupportInitialize)( this._SMTPPictureBox ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private ChannelSettingsControl _POP3ChannelSettingsControl;
        private ChannelSettingsControl _SMTPChannelSettingsControl;
        private System.Windows.Forms.Label _Seportator1Label;
        private System.Windows.Forms.PictureBox _POP3PictureBox;
        private System.Windows.Forms.CheckBox _UsePOP3CheckBox;
        private System.Windows.Forms.CheckBox _UseSMTPCheckBox;
        private System.Windows.Forms.PictureBox _SMTPPictureBox;
        private System.Windows.Forms.Label _SMTPNameLabel;
        private System.Windows.Forms.Label _POP3NameLabel;
    }
}
