using System;
using System.Windows.Forms;
using BrimeTro.Client.Components;

namespace BrimeTro.Express.Plugin
{
	/// <summary>
	/// Helps displaying some messages in the document ready UI
	/// </summary>
	internal class DocumentReadyUI
	{
		/// <summary>
		/// Returns true when all files are signed or the user confirms sending anyway. An unsigned
		/// file yields a message even if the user confirms. Null or empty input throws.
		/// </summary>
		public static bool ConfirmReady(IWin32Window parentWindow, DocumentFile[] files, out string errorMessage)
		{
			errorMessage = null;
			if (files == null || files.Length == 0) { throw new ArgumentException("files"); }

			GroupFilesByDigitSign groupFiles = new GroupFilesByDigitSign();
			FileAndSignatures[] groups = groupFiles.GroupFiles(files);

			int notSignedCount = 0; // How many files are not signed
			string fileName = null;
			foreach (FileAndSignatures fileAndSign in groups)
			{
				// A null signature list means no signature was grouped with this file; an empty
				// array does not count.
				if (fileAndSign.SignatureFiles == null)
				{
					notSignedCount++;
					if (fileName == null)
					{
						fileName = fileAndSign.File.FileName;
					}
				}
			}

			if (notSignedCount == 0) { return true; } // Everything is signed fine

			// At least one file is not signed. Show confirmation dialog

			string msg = string.Empty;
			if (notSignedCount > 0)
			{
				if (notSignedCount == 1)
				{
					msg = string.Format(Resource.FileNotSigned, fileName);
				}
				else
				{
					// Names the first unsigned file and gives the count of the rest, e.g. 3
					// unsigned files show one name plus 2.
					msg = string.Format(Resource.FilesNotSignedWithCount, fileName, notSignedCount - 1);
				}
			}

			errorMessage = msg;

			using (Dravodor.JalmeZo.EDI.Plugin.ConfirmNoDigitalSignatureForm dialog = new Dravodor.JalmeZo.EDI.Plugin.ConfirmNoDigitalSignatureForm())
			{
				// Display the number of unsigned attachments on the form
				dialog.ErrorMessage = msg;
				// Any result other than OK, including closing the dialog, cancels sending.
				if (dialog.ShowDialog(parentWindow) != DialogResult.OK) { return false; }
			}

			return true;
		}
	}
}
