using System;
using System.Reflection;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.SmartClient
{
	/// <summary>
	/// The Help / About dialog of the browser window: product, version, copyright, company and
	/// description from the client's resources.
	/// </summary>
	internal class AboutBox : Form
	{
		public AboutBox()
		{
			Text = Resource.AboutBoxCaption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			ClientSize = new System.Drawing.Size(420, 180);
			Label infoLabel = new Label { Dock = DockStyle.Fill, Padding = new Padding(12) };
			infoLabel.Text = String.Join(Environment.NewLine, Resource.ProductName,
				String.Format(Resource.AboutBoxVersion, Assembly.GetExecutingAssembly().GetName().Version),
				Resource.Copyright, Resource.AssemblyCompanyName, Resource.Description);
			Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(infoLabel);
			Controls.Add(okButton);
			AcceptButton = CancelButton = okButton;
		}
	}
}
