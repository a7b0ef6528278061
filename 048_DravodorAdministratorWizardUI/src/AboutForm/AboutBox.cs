using System;
using System.Reflection;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.AdministratorWizard.UI.AboutForm
{
	/// <summary>
	/// The Help / About dialog of the administration console: product, version and the session's server.
	/// </summary>
	public class AboutBox : Form
	{
		private readonly Label _InfoLabel = new Label { Dock = DockStyle.Fill, Padding = new Padding(12) };

		public AboutBox()
		{
			Text = "About " + Application.ProductName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			ClientSize = new System.Drawing.Size(420, 160);
			Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(_InfoLabel);
			Controls.Add(okButton);
			AcceptButton = CancelButton = okButton;
		}

		public IJalmeZoSession Session { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			_InfoLabel.Text = String.Format("{0}\r\nVersion {1}\r\n{2}",
				Dravodor.JalmeZo.ApplicationServer.ProductName.Name ?? Application.ProductName,
				Assembly.GetExecutingAssembly().GetName().Version,
				Session != null ? Session.UniqueName : String.Empty);
		}
	}
}
