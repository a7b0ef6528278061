/*
 * Asks for the solution file to write on export or read on import, and supplies a summary line for
 * the confirmation page. The text box holds the file name: FileName reads and writes it, the
 * browse button fills it, and CheckErrors colours it and gates Next on every change. ShowPage
 * configures the shared file dialog for the mode and, in automatic runs with a path, fills the box
 * and skips the page. ValidatePage checks the file against the mode before the wizard moves on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MySQL.Pages
{
	using Resources = Dravodor.JalmeZo.ApplicationServer.SolutionDeployer.MySQL.Resource;
	/// <summary>
	/// ChooseSaveOpenDumpFilePage
	/// </summary>
	public class ChooseSaveOpenDumpFilePage : Dravodor.FUIS.Wizard.Page, IActionsConfirmationPageSupplier
	{
		#region "Fields"

		private Color _BaseColor;
		private Color _ErrorColor;
		private MainForm.Mode _WizardMode;
		private bool _Auto;
		private string _FilePath;

		#endregion

		#region "Properties"

		public string FileName
		{
			get
			{
				// Off the control's thread, a delegate that reads this property again is passed to
				// SynchronizeInvoker.Invoke; the text box is touched only in the branch where
				// InvokeRequired is false. The value is trimmed, unlike what the setter stores.
				if (InvokeRequired)
				{
					return SynchronizeInvoker.Invoke<string>(
						this,
						new SynchronizeInvoker.Invoker<string>(
							delegate
							{
								return FileName;
							}
						)
					);
				}
				else
				{
					return txt_SaveDumpFilePath.Text.Trim();
				}
			}
			set
			{
				if (InvokeRequired)
				{
					SynchronizeInvoker.Invoke(
						this,
						new SynchronizeInvoker.VoidInvoker(
							delegate
							{
								FileName = value;
							}
						)
					);
				}
				else
				{
					txt_SaveDumpFilePath.Text = value;
				}
			}
		}

		#endregion

		#region "Create/Destroy"

		public ChooseSaveOpenDumpFilePage(bool auto, MainForm.Mode wizardMode, string filePath)
		{
			// HACK Устанавливаю языка для потока как CultureInfo.CurrentCulture
			Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
			InitializeComponent();
			toolTip1.Tag = string.Format(Resources.ChooseSaveOpenDumpFilePage_toolTip1_Tag, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			toolTip1.SetToolTip(txt_SaveDumpFilePath, string.Format(Resources.ChooseSaveOpenDumpFilePage_toolTip1_Tag, Dravodor.JalmeZo.ApplicationServer.ProductName.Name));
			PageDescription = string.Format(Resources.ChooseSaveOpenDumpFilePage_PageDescription, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			PageTitle = string.Format(Resources.ChooseSaveOpenDumpFilePage_PageTitle, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			Open_SaveFD.Filter = string.Format(Resources.ChooseSaveOpenDumpFilePage_Open_SaveFD_Filter, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			_InfoLabel.Text = string.Format(Resources.SelectingSolutionFileText, Dravodor.JalmeZo.ApplicationServer.ProductName.Name);
			_WizardMode = wizardMode;
			_Auto = auto;
			_FilePath = filePath;
			_BaseColor = txt_SaveDumpFilePath.BackColor;
			// Keeps red at full strength and divides green and blue by 1.4 with truncation: a
			// white box (255, 255, 255) gives (255, 182, 182). The base colour is read after
			// InitializeComponent, so it is the box's actual starting colour.
			_ErrorColor = Color.FromArgb(255, (int)(_BaseColor.G / 1.4), (int)(_BaseColor.B / 1.4));
		}

		private void CheckErrors()
		{
			// A box that is empty or holds only spaces is an error, since FileName trims them
			// to empty.
			if (txt_SaveDumpFilePath.Text.Trim() == string.Empty)
			{
				txt_SaveDumpFilePath.BackColor = _ErrorColor;
				Master.NextEnabled = false;
			}
			else
			{
				txt_SaveDumpFilePath.BackColor = _BaseColor;
				Master.NextEnabled = true;
			}
		}

		private void ChooseSaveOpenDumpFilePage_ShowPage(object sender, Dravodor.FUIS.Wizard.Page.ShowEventArgs e)
		{
			txt_SaveDumpFilePath.Select();
			// In the non-automatic branch below these values are overwritten, so that export then
			// does not require an existing file and import does.
			switch (_WizardMode)
			{
				case MainForm.Mode.Export:
					Open_SaveFD.CheckFileExists = true;
					break;

				case MainForm.Mode.Import:
					Open_SaveFD.CheckFileExists = false;
					break;
			}
			CheckErrors();
			// A path is applied only in automatic runs; without one, even an automatic run stops
			// here for input. Setting FileName raises TextChanged, and the call after the branch
			// brings Next in line with the final text.
			if (!string.IsNullOrEmpty(_FilePath) && _Auto)
			{
				FileName = _FilePath;
				Master.Skip(e.Direction);
			}
			else
			{
				switch (_WizardMode)
				{
					case MainForm.Mode.Export:
						Open_SaveFD.Title = Resources.SolutionFileSaving;
						Open_SaveFD.CheckFileExists = false;
						break;

					case MainForm.Mode.Import:
						Open_SaveFD.Title = Resources.SolutionFileOpening;
						Open_SaveFD.CheckFileExists = true;
						break;
				}
			}
			CheckErrors();
		}
		#endregion

		private void txt_SaveDumpFilePath_TextChanged(object sender, EventArgs e)
		{
			CheckErrors();
		}

		private void ChooseSaveOpenDumpFilePage_ValidatePage(object sender, CancelEventArgs e)
		{
			switch (_WizardMode)
			{
				// Overwriting is confirmed only in interactive runs; choosing Cancel sets e.Cancel
				// to keep the wizard on this page.
				case MainForm.Mode.Export:
					// Если обычный прогон, то проверить наличие имени выбираемого файла на дубликат
					if (
						!_Auto
						&& File.Exists(FileName)
						)
					{
						if (
							MessageBox.Show(
								string.Format(Resources.ToOverriteExistingFile, FileName),
								Resources.Warning,
								MessageBoxButtons.OKCancel,
								MessageBoxIcon.Question
							) == DialogResult.Cancel
						)
						{
							e.Cancel = true;
						}
					}
					break;

				case MainForm.Mode.Import:
					// Если выбранный файл не существует, то остановиться на этой странице
					if (!File.Exists(FileName))
					{
						// Unlike the export branch, a missing file raises an exception rather than
						// setting e.Cancel.
						throw new ApplicationException(string.Format(Resources.SelectedFileNotExists, FileName));
					}
					break;
			}
		}

		private void btn_OpenSDialog_Click(object sender, EventArgs e)
		{

			// Only an OK result copies the name; the assignment raises TextChanged, which runs
			// CheckErrors again.
			if (Open_SaveFD.ShowDialog() == DialogResult.OK)
			{
				FileName = Open_SaveFD.FileName;
			}
		}

		#region IActionConfirmationPageSupplier Members

		public string[] ActionConfirmationDescriptions
		{
			get
			{
				string format;
				// Returns one line built from the mode's format string and the trimmed FileName; a
				// mode other than Export or Import raises InvalidOperationException.
				switch (_WizardMode)
				{
					case MainForm.Mode.Export:
						format = Resources.DestinationSolutionFileName;
						break;

					case MainForm.Mode.Import:
						format = Resources.SourceSolutionFileName;
						break;

					default:
						throw new InvalidOperationException();
				}
				return new string[]
				{
					string.Format(
						format,
						FileName
					),
				};
			}
		}

		#endregion

		#region Windows Forms Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChooseSaveOpenDumpFilePage));
			this._InfoLabel = new System.Windows.Forms.Label();
			this.txt_SaveDumpFilePath = new System.Windows.Forms.TextBox();
			this.Open_SaveFD = new System.Windows.Forms.OpenFileDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btn_OpenSDialog = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _InfoLabel
			// 
			resources.ApplyResources(this._InfoLabel, "_InfoLabel");
			this._InfoLabel.Name = "_InfoLabel";
			this.toolTip1.SetToolTip(this._InfoLabel, resources.GetString("_InfoLabel.ToolTip"));
			// 
			// txt_SaveDumpFilePath
			// 
			resources.ApplyResources(this.txt_SaveDumpFilePath, "txt_SaveDumpFilePath");
			this.txt_SaveDumpFilePath.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.txt_SaveDumpFilePath.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
			this.txt_SaveDumpFilePath.Name = "txt_SaveDumpFilePath";
			this.toolTip1.SetToolTip(this.txt_SaveDumpFilePath, resources.GetString("txt_SaveDumpFilePath.ToolTip"));
			this.txt_SaveDumpFilePath.TextChanged += new System.EventHandler(this.txt_SaveDumpFilePath_TextChanged);
			// 
			// Open_SaveFD
			// 
			this.Open_SaveFD.CheckFileExists = false;
			resources.ApplyResources(this.Open_SaveFD, "Open_SaveFD");
			// 
			// toolTip1
			// 
			this.toolTip1.Tag = "Enter or choose JalmeZo solution filename";
			// 
			// btn_OpenSDialog
			// 
			resources.ApplyResources(this.btn_OpenSDialog, "btn_OpenSDialog");
			this.btn_OpenSDialog.Name = "btn_OpenSDialog";
			this.toolTip1.SetToolTip(this.btn_OpenSDialog, resources.GetString("btn_OpenSDialog.ToolTip"));
			this.btn_OpenSDialog.UseVisualStyleBackColor = true;
			this.btn_OpenSDialog.Click += new System.EventHandler(this.btn_OpenSDialog_Click);
			// 
			// ChooseSaveOpenDumpFilePage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btn_OpenSDialog);
			this.Controls.Add(this.txt_SaveDumpFilePath);
			this.Controls.Add(this._InfoLabel);
			this.Name = "ChooseSaveOpenDumpFilePage";
			this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.ChooseSaveOpenDumpFilePage_ShowPage);
			this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.ChooseSaveOpenDumpFilePage_ValidatePage);
			this.Controls.SetChildIndex(this._InfoLabel, 0);
			this.Controls.SetChildIndex(this.txt_SaveDumpFilePath, 0);
			this.Controls.SetChildIndex(this.btn_OpenSDialog, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}


		private System.Windows.Forms.Label _InfoLabel;
		private System.Windows.Forms.TextBox txt_SaveDumpFilePath;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.OpenFileDialog Open_SaveFD;
		private System.Windows.Forms.Button btn_OpenSDialog;

		#endregion


	}
}
