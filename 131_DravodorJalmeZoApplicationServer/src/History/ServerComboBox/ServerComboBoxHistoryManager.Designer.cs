namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.History.ServerComboBox
{
    partial class ServerComboBoxHistoryManager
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
