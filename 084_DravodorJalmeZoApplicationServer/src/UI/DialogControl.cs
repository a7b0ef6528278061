/*
 * A transparent, double-buffered control that Dialog embeds for its connection inputs. Its
 * constructor runs InitializeComponent, which applies localized resources from the DialogControl
 * resource set to the server combo box, the settings button and two delimiting labels. Dispose
 * releases the components container when disposing.
 */
using System.Windows.Forms;

using FD;
using Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms;
using System.ComponentModel;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI
{
	public class DialogControl : Control
    {
		private System.ComponentModel.IContainer components = null;

		public DialogControl()
        {
            InitializeComponent();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogControl));
            this.SuspendLayout();
            // 
            // ServerComboBox
            // 
            resources.ApplyResources(this.ServerComboBox, "ServerComboBox");
            // 
            // SettingsButton
            // 
            resources.ApplyResources(this.SettingsButton, "SettingsButton");
            // 
            // AuthenticationDelimitingLabel
            // 
            resources.ApplyResources(this.AuthenticationDelimitingLabel, "AuthenticationDelimitingLabel");
            // 
            // LoginDelimitingLabel
            // 
            resources.ApplyResources(this.LoginDelimitingLabel, "LoginDelimitingLabel");
            // 
            // DialogControl
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.DoubleBuffered = true;
            this.Name = "DialogControl";
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		#endregion
	}
}
