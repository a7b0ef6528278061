using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ApplicationServer.Connection.UI.ControlInternals
{
	public partial class SettingsDialog: Form
	{
		internal Control Control;
		/// <summary>
		/// Constructor.
		/// </summary>
		public SettingsDialog()
		{
			InitializeComponent();
			Text = String.Format(Resource.ExtendedSettingsForServerConnection, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
		}
		public bool ValidateSSLCertificate
		{
			get
			{
				return _CheckBoxValidateSSLCert.Checked;
			}
			set
			{
				_CheckBoxValidateSSLCert.Checked = value;
			}
		}
		private void SettingsDialog_Load(object sender, EventArgs e)
		{
			if(DesignMode)
			{
				return;
			}
		}
		/// <summary>
		/// Save errors are shown in a message box, and the dialog stays open: the OK button's
		/// DialogResult is reset.
		/// </summary>
		private void _OKButton_Click(object sender, EventArgs e)
		{
			try
			{
				_KnownConnectionStringsRegistryControl.Save();
			}
			catch(Exception e2)
			{
				MessageBox.Show(e2.ToString(), Resource.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
				DialogResult = DialogResult.None;
			}
		}
	}
}
