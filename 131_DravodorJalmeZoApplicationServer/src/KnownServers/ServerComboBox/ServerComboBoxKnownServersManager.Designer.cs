namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.KnownServers.ServerComboBox
{
    partial class ServerComboBoxKnownServersManager
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
