/*
 * A borderless, double-buffered splash form whose version label holds a format string that Load
 * fills with ShowVersion, which the constructor defaults to this assembly's version.
 */
using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ObjectModel
{
    /// <summary>
    /// Description of Splash.
    /// </summary>
    public class Splash : Form
    {
        public Version ShowVersion;

        private System.Windows.Forms.Label _VersionLabel;
        private System.Windows.Forms.Panel _PanelVersion;

        public Splash()
        {
            InitializeComponent();
            ShowVersion = this.GetType().Assembly.GetName().Version;
        }

        private void Splash_Load(object sender, EventArgs e)
        {
            if (DesignMode)
            {
                return;
            }

            this._VersionLabel.Text = string.Format(this._VersionLabel.Text, this.ShowVersion.ToString());
        }

        #region Vom Windows Form Designer generierter Code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Splash));
            this._VersionLabel = new System.Windows.Forms.Label();
            this._PanelVersion = new System.Windows.Forms.Panel();
            this._PanelVersion.SuspendLayout();
            this.SuspendLayout();
            //
            //_VersionLabel
            //
            resources.ApplyResources(this._VersionLabel, "_VersionLabel");
            this._VersionLabel.BackColor = System.Drawing.Color.Transparent;
            this._VersionLabel.Name = "_VersionLabel";
            //
            //_PanelVersion
            //
            this._PanelVersion.BackColor = System.Drawing.Color.Transparent;
            this._PanelVersion.Controls.Add(this._VersionLabel);
            resources.ApplyResources(this._PanelVersion, "_PanelVersion");
            this._PanelVersion.Name = "_PanelVersion";
            //
            //Splash
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.splash_client;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this._PanelVersion);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Splash";
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(Splash_Load);
            this._PanelVersion.ResumeLayout(false);
            this._PanelVersion.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
