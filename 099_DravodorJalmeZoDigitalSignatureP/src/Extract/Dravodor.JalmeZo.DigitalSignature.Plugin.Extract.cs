/*
 * A modal dialog that lets the user pick a destination folder for an export and choose whether to
 * export as a single package. The caller passes in the last folder used and the last checkbox
 * value, shows the dialog, and then reads SelectedFolderPath and ExportSinglePackage. While the
 * dialog is open, every edit or browse only checks that the path text is not empty, which keeps
 * the OK button in step with the text. The check that the folder exists on disk runs only when the
 * dialog is closing with OK, and it cancels the close if that check fails.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
//
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Encryption.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;

namespace Dravodor.JalmeZo.DigitalSignature.Plugin.Extract
{
	#region ExportForm

	public class SignatureExportForm : Form
	{
		/// <summary>
		/// Starting folder for the browse dialog when the text box is empty; it is set once, by the
		/// constructor.
		/// </summary>
		string _LastExportFolderPath = null;

		public SignatureExportForm(string lastExportFolderPath, bool checkBoxSinglePackage)
		{
			InitializeComponent();
			ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);
			_LastExportFolderPath = lastExportFolderPath;

			_CheckBoxSinglePackage.Checked = checkBoxSinglePackage;
			// OK stays disabled unless a non-blank previous folder is supplied. Setting the Text
			// property below raises TextChanged, which runs _ValidateControls before OK is enabled
			// here.
			_OkButton.Enabled = false;
			if (!string.IsNullOrWhiteSpace(lastExportFolderPath))
			{
				_FilePathTextBox.Text = lastExportFolderPath;
				_OkButton.Enabled = true;
			}
		}

		public string SelectedFolderPath
		{
			get { return _FilePathTextBox.Text; }
		}

		public bool ExportSinglePackage
		{
			get { return _CheckBoxSinglePackage.Checked; }
		}

		/// <summary>
		/// With formClosedByOK false, this only checks that the text is not empty, and it disables
		/// OK when it is. With true, it also requires the directory to exist, and it reports any
		/// exception from that check as a missing folder. OK stays enabled in that case so the user
		/// can fix the path and try again.
		/// </summary>
		private bool _ValidateControls(bool formClosedByOK)
		{
			_OkButton.Enabled = true;
			_ErrorProvider.SetError(_FilePathTextBox, null);

			string dstFolderPath = _FilePathTextBox.Text;
			if (string.IsNullOrEmpty(dstFolderPath))
			{
				_ErrorProvider.SetError(_FilePathTextBox, Resource.FolderNotSpecified);
				_OkButton.Enabled = false;
				return false;
			}

			if (formClosedByOK)
			{
				try
				{
					if (!Directory.Exists(dstFolderPath))
					{
						_ErrorProvider.SetError(_FilePathTextBox, Resource.FolderNotExists);
						return false;
					}
				}
				catch(Exception)
				{
					_ErrorProvider.SetError(_FilePathTextBox, Resource.FolderNotExists);
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Closing through the Cancel button skips validation. Setting e.Cancel keeps the dialog
		/// open, with the error icon next to the path.
		/// </summary>
		private void SignatureExportForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.DialogResult == DialogResult.OK)
			{
				if(false == _ValidateControls(true))
				{
					e.Cancel = true;
				}
			}
		}

		/// <summary>
		/// Typed text takes precedence over the stored last folder as the browse dialog's starting
		/// point.
		/// </summary>
		private void _OpenFilePathButton_Click(object sender, EventArgs e)
		{
			string folderPath = _LastExportFolderPath;
			if (!string.IsNullOrEmpty(_FilePathTextBox.Text))
			{
				folderPath = _FilePathTextBox.Text;
			}

			FolderBrowserDialog fd = new FolderBrowserDialog();
			fd.ShowNewFolderButton = true;
			fd.Description = Resource.SelectFolderForSaveSignature;
			fd.SelectedPath = folderPath;

			if (DialogResult.OK == fd.ShowDialog(this))
			{
				_FilePathTextBox.Text = fd.SelectedPath;
			}
			fd.Dispose();

			// This runs even when the user cancels the folder dialog, so the error state always
			// reflects the current text.
			_ValidateControls(false);
		}

		private void _FilePathTextBox_TextChanged(object sender, EventArgs e)
		{
			_ValidateControls(false);
		}

		#region Windows Form Designer generated code

		private IContainer components = null;
		private Button _OkButton;
		private Button _CancelButton;
		private Button _OpenFilePathButton;
		private TextBox _FilePathTextBox;
		private PictureBox _PictureBox;
		private Label _LabelMain;
		private Label _LabelSelectDestFolder;
		private ErrorProvider _ErrorProvider;
		private CheckBox _CheckBoxSinglePackage;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// _OkButton is both the AcceptButton and a DialogResult.OK button, so pressing Enter also
		/// goes through FormClosing validation.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SignatureExportForm));
			this._OkButton = new System.Windows.Forms.Button();
			this._CancelButton = new System.Windows.Forms.Button();
			this._OpenFilePathButton = new System.Windows.Forms.Button();
			this._FilePathTextBox = new System.Windows.Forms.TextBox();
			this._PictureBox = new System.Windows.Forms.PictureBox();
			this._LabelMain = new System.Windows.Forms.Label();
			this._LabelSelectDestFolder = new System.Windows.Forms.Label();
			this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this._CheckBoxSinglePackage = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _OkButton
			// 
			resources.ApplyResources(this._OkButton, "_OkButton");
			this._OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._OkButton.Name = "_OkButton";
			this._OkButton.UseVisualStyleBackColor = true;
			// 
			// _CancelButton
			// 
			resources.ApplyResources(this._CancelButton, "_CancelButton");
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// _OpenFilePathButton
			// 
			resources.ApplyResources(this._OpenFilePathButton, "_OpenFilePathButton");
			this._OpenFilePathButton.Name = "_OpenFilePathButton";
			this._OpenFilePathButton.UseVisualStyleBackColor = true;
			this._OpenFilePathButton.Click += new System.EventHandler(this._OpenFilePathButton_Click);
			// 
			// _FilePathTextBox
			// 
			resources.ApplyResources(this._FilePathTextBox, "_FilePathTextBox");
			this._ErrorProvider.SetIconPadding(this._FilePathTextBox, ((int)(resources.GetObject("_FilePathTextBox.IconPadding"))));
			this._FilePathTextBox.Name = "_FilePathTextBox";
			this._FilePathTextBox.TextChanged += new System.EventHandler(this._FilePathTextBox_TextChanged);
			// 
			// _PictureBox
			// 
			this._PictureBox.Image = Resource.folder_into;
			resources.ApplyResources(this._PictureBox, "_PictureBox");
			this._PictureBox.Name = "_PictureBox";
			this._PictureBox.TabStop = false;
			// 
			// _LabelMain
			// 
			resources.ApplyResources(this._LabelMain, "_LabelMain");
			this._LabelMain.Name = "_LabelMain";
			// 
			// _LabelSelectDestFolder
			// 
			resources.ApplyResources(this._LabelSelectDestFolder, "_LabelSelectDestFolder");
			this._LabelSelectDestFolder.Name = "_LabelSelectDestFolder";
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			// 
			// _CheckBoxSinglePackage
			// 
			resources.ApplyResources(this._CheckBoxSinglePackage, "_CheckBoxSinglePackage");
			this._CheckBoxSinglePackage.Name = "_CheckBoxSinglePackage";
			this._CheckBoxSinglePackage.UseVisualStyleBackColor = true;
			// 
			// SignatureExportForm
			// 
			this.AcceptButton = this._OkButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._CancelButton;
			this.Controls.Add(this._CheckBoxSinglePackage);
			this.Controls.Add(this._LabelSelectDestFolder);
			this.Controls.Add(this._LabelMain);
			this.Controls.Add(this._PictureBox);
			this.Controls.Add(this._OkButton);
			this.Controls.Add(this._CancelButton);
			this.Controls.Add(this._OpenFilePathButton);
			this.Controls.Add(this._FilePathTextBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SignatureExportForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SignatureExportForm_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}

	#endregion
}
