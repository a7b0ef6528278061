namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals.ServersLocator.ServerComboBox
{
	partial class ServerComboBoxLocatorManager
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._ServiceLocator = new Dravodor.ServiceAdvertising.Locator(this.components);
		}

		#endregion

		private Dravodor.ServiceAdvertising.Locator _ServiceLocator;
	}
}
