/*
 * Backs the certificate site callbacks with modal WinForms dialogs: a password prompt, a Yes/No
 * confirmation, and save/open file pickers. Each dialog-backed getter builds a new dialog on every
 * read and disposes it before returning, so reading a property twice shows the dialog twice. A
 * null result means the user did not confirm with OK. The two filter properties are copied into
 * the picker when a path property is read, so set them beforehand.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.Forms;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML
{
	/// <summary>
	/// <see cref="ICertificateSite"/> implementation.
	/// </summary>
	class CertificateSiteUI : ICertificateSite
	{

		/// <summary>
		/// Null signals cancellation. An empty password confirmed with OK comes back as an empty
		/// string.
		/// </summary>
		public String GetPasswordForCertificate
		{
			get
			{
				using (CertificatePasswordForm passwordForm = new CertificatePasswordForm())
				{
					if (passwordForm.ShowDialog() != DialogResult.OK)
					{
						return null;
					}

					return passwordForm.Password;
				}
			}
		}

		public Boolean DeleteExistingKey(String warningText)
		{
			// True only for Yes. Any other dialog result counts as refusal.
			if (MessageBox.Show(warningText, "JalmeZo", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// File Explorer to export a key. Return null if nothing is choosen.
		/// </summary>
		public String ExportKeyPath
		{
			get
			{
				using (SaveFileDialog saveFileDialog = new SaveFileDialog())
				{
					saveFileDialog.Filter = SaveFilterFilesExtension;
					if (saveFileDialog.ShowDialog() != DialogResult.OK)
					{
						return null;
					}

					return saveFileDialog.FileName;
				}
			}
		}

		/// <summary>
		/// File Explorer to import a key. Return null if nothing is choosen.
		/// </summary>
		public String ImportKeyPath
		{
			get
			{
				using (OpenFileDialog openFileDialog = new OpenFileDialog())
				{
					openFileDialog.Filter = ImportFilterFilesExtension;
					if (openFileDialog.ShowDialog() != DialogResult.OK)
					{
						return null;
					}

					return openFileDialog.FileName;
				}
			}
		}

		/// <summary>
		/// Only stored here. No member of this class reads it.
		/// </summary>
		public Boolean DisableAllButtons
		{
			get;
			set;
		}

		public String SaveFilterFilesExtension
		{
			get;
			set;
		}

		public String ImportFilterFilesExtension
		{
			get;
			set;
		}
	}
}
