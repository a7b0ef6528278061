/*
 * Lets the installer tools pick up this assembly: RunInstaller marks the class for them, and the
 * constructor adds the known connection strings installer as a child so its install and uninstall
 * steps run along with this one.
 */
using System.Configuration.Install;
using System.ComponentModel;

namespace Dravodor.JalmeZo.ApplicationServer.Connection
{
    [RunInstaller(true)]
    [Browsable(false)]
    [ToolboxItem(false)]
    public class Installer : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components = null;

        public Installer()
        {
            this.InitializeComponent();
            Installers.Add(new KnownConnectionStringsRegistry.Installer());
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
