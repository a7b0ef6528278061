/*
 * Lets the user pick an XML settings file by typing or browsing. Typing checks only that a name is
 * given and the file exists; closing with OK also deserializes it, cancels the close on failure,
 * and otherwise stores the path in XMLFileName.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Dravodor.JalmeZo.ObjectModel;

namespace BrimeTro.Plugin
{
	public partial class FormStartInit : Form
	{
		#region Konstruktor(en)

		public FormStartInit()
		{
			InitializeComponent();
		}
		#endregion Konstruktor(en)

		#region Eigenschaften

		public string XMLFileName
		{
			get;
			private set;
		}
		
		#endregion Eigenschaften

		#region Methode(n)

		#region Event-Handler

		void _ButtonOpenFile_Click(object sender, EventArgs e)
		{
			if (_OpenFileDialog.ShowDialog(this) != DialogResult.OK) {
				return;
			}
			_TextBoxFileName.Text = _OpenFileDialog.FileName;
		}
		
		/// <summary>
		/// Clears the old error first so a passing check leaves no icon, then sets one message and
		/// returns false for an empty name, a missing file, an IO failure or, if asked, unparsable
		/// content.
		/// </summary>
		bool _Validate(bool validateXMLContent)
		{
			_ErrorProvider.SetError(_TextBoxFileName, null);
			_ErrorProvider.SetIconPadding(_TextBoxFileName, -20);
			
			var fileName = _TextBoxFileName.Text;
			if (string.IsNullOrEmpty(fileName))
			{
				_ErrorProvider.SetError(_TextBoxFileName, Resource.XMLFileMustBeSpecified);
				return false;
			}
			else
			{
				try
				{
					if (!File.Exists(fileName))
					{
						_ErrorProvider.SetError(_TextBoxFileName,	Resource.XMLFileNotFound);
						return false;
					}
					if (validateXMLContent)
					{
						// The result is discarded; only whether this throws matters.
						BrimeTro.ExternalModule.StartSettings.BrimeTroSettings.Deserialize(fileName);
					}
				}
				catch(IOException ex)
				{
					_ErrorProvider.SetError(_TextBoxFileName,	Resource.XMLFileNotFound + Environment.NewLine + ex.Message);
					return false;
				}
				catch(Exception ex)
				{
					_ErrorProvider.SetError(_TextBoxFileName,	Resource.XMLFileContentInvalid + Environment.NewLine + ex.Message);
					return false;
				}
			}
			
			return true;
		}
		
		void FormStartInit_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Any result other than OK closes without validation.
			if (DialogResult != DialogResult.OK) {
				return;
			}
			if (!_Validate(true))
			{
				e.Cancel = true;
				return;
			}
			var fileName = _TextBoxFileName.Text;
			XMLFileName = fileName;
		}
		
		void _TextBoxFileName_TextChanged(object sender, EventArgs e)
		{
			_Validate(false);
		}
		
		#endregion Event-Handler

		#endregion Methode(n)
	}
}
