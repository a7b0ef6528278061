/*
 * Designer half of the settings panel: it declares the controls and builds them in
 * InitializeComponent, where position, text and images come from the form's resource file through
 * ApplyResources. The layout pairs each of five settings links with a help link, beside five
 * picture boxes. The other half of the class attaches the click handlers to these links.
 */
namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm
{
    partial class MainSettingsForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Decorative images; TabStop is false, so keyboard focus skips them.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox4;
        /// <summary>
        /// Each settings link is followed by its help link, matching the handler pairs wired up in
        /// the other half.
        /// </summary>
        private System.Windows.Forms.LinkLabel _InternetMailCommonSettingsLinkLabel;
        private System.Windows.Forms.LinkLabel _HelpLinkLabel1;
        private System.Windows.Forms.LinkLabel _MailServerSettingsLinkLabel;
        private System.Windows.Forms.LinkLabel _HelpLinkLabel2;
        private System.Windows.Forms.LinkLabel _ExternalAccountsSetingsLinkLabel;
        private System.Windows.Forms.LinkLabel _HelpLinkLabel3;
        private System.Windows.Forms.LinkLabel _ChannelsLinkLabel;
        private System.Windows.Forms.LinkLabel _HelpLinkLabel4;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.LinkLabel _DKIMSettingsLinkLabel;
        private System.Windows.Forms.LinkLabel _HelpLinkLabel5;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds a non-visual component, so the check
            // guards the Dispose call.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainSettingsForm));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this._InternetMailCommonSettingsLinkLabel = new System.Windows.Forms.LinkLabel();
            this._HelpLinkLabel1 = new System.Windows.Forms.LinkLabel();
            this._MailServerSettingsLinkLabel = new System.Windows.Forms.LinkLabel();
            this._HelpLinkLabel2 = new System.Windows.Forms.LinkLabel();
            this._ExternalAccountsSetingsLinkLabel = new System.Windows.Forms.LinkLabel();
            this._HelpLinkLabel3 = new System.Windows.Forms.LinkLabel();
            this._ChannelsLinkLabel = new System.Windows.Forms.LinkLabel();
            this._HelpLinkLabel4 = new System.Windows.Forms.LinkLabel();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this._DKIMSettingsLinkLabel = new System.Windows.Forms.LinkLabel();
            this._HelpLinkLabel5 = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            resources.ApplyResources(this._InternetMailCommonSettingsLinkLabel, "_InternetMailCommonSettingsLinkLabel");
            this._InternetMailCommonSettingsLinkLabel.Name = "_InternetMailCommonSettingsLinkLabel";
            this._InternetMailCommonSettingsLinkLabel.TabStop = true;
            resources.ApplyResources(this._HelpLinkLabel1, "_HelpLinkLabel1");
            this._HelpLinkLabel1.Name = "_HelpLinkLabel1";
            this._HelpLinkLabel1.TabStop = true;
            resources.ApplyResources(this._MailServerSettingsLinkLabel, "_MailServerSettingsLinkLabel");
            this._MailServerSettingsLinkLabel.Name = "_MailServerSettingsLinkLabel";
            this._MailServerSettingsLinkLabel.TabStop = true;
            resources.ApplyResources(this._HelpLinkLabel2, "_HelpLinkLabel2");
            this._HelpLinkLabel2.Name = "_HelpLinkLabel2";
            this._HelpLinkLabel2.TabStop = true;
            resources.ApplyResources(this._ExternalAccountsSetingsLinkLabel, "_ExternalAccountsSetingsLinkLabel");
            this._ExternalAccountsSetingsLinkLabel.Name = "_ExternalAccountsSetingsLinkLabel";
            this._ExternalAccountsSetingsLinkLabel.TabStop = true;
            resources.ApplyResources(this._HelpLinkLabel3, "_HelpLinkLabel3");
            this._HelpLinkLabel3.Name = "_HelpLinkLabel3";
            this._HelpLinkLabel3.TabStop = true;
            resources.ApplyResources(this._ChannelsLinkLabel, "_ChannelsLinkLabel");
            this._ChannelsLinkLabel.Name = "_ChannelsLinkLabel";
            this._ChannelsLinkLabel.TabStop = true;
            resources.ApplyResources(this._HelpLinkLabel4, "_HelpLinkLabel4");
            this._HelpLinkLabel4.Name = "_HelpLinkLabel4";
            this._HelpLinkLabel4.TabStop = true;
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.TabStop = false;
            resources.ApplyResources(this._DKIMSettingsLinkLabel, "_DKIMSettingsLinkLabel");
            this._DKIMSettingsLinkLabel.Name = "_DKIMSettingsLinkLabel";
            this._DKIMSettingsLinkLabel.TabStop = true;
            resources.ApplyResources(this._HelpLinkLabel5, "_HelpLinkLabel5");
            this._HelpLinkLabel5.Name = "_HelpLinkLabel5";
            this._HelpLinkLabel5.TabStop = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._HelpLinkLabel5);
            this.Controls.Add(this._DKIMSettingsLinkLabel);
            this.Controls.Add(this.pictureBox5);
            this.Controls.Add(this._HelpLinkLabel4);
            this.Controls.Add(this._ChannelsLinkLabel);
            this.Controls.Add(this._HelpLinkLabel3);
            this.Controls.Add(this._ExternalAccountsSetingsLinkLabel);
            this.Controls.Add(this._HelpLinkLabel2);
            this.Controls.Add(this._MailServerSettingsLinkLabel);
            this.Controls.Add(this._HelpLinkLabel1);
            this.Controls.Add(this._InternetMailCommonSettingsLinkLabel);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Name = "MainSettingsForm";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        
    }
}
