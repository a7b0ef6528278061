/*
 * Modal password prompt. Password returns the masked text box contents, and only the OK button
 * sets DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms
{
	public partial class CertificatePasswordForm : Form
	{
		public CertificatePasswordForm()
		{
			InitializeComponent();
			FontApplier.ApplyFont(this);
		}

		public string Password
		{
			get { return _Password_TextBox2.Text; }
		}

		private void CertificateEmailAndPassForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Escape)
				Close();
		}

		private void _Button_OK_Click(object sender, EventArgs e)
		{
			// DialogResult is set before Close so ShowDialog returns OK; Escape and Cancel close
			// the form without it, so the result is Cancel.
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
