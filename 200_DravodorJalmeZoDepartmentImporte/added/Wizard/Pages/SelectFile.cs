using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.DepartmentImporter.Plugin.Wizard.Pages
{
	/// <summary>
	/// The first page, which no part held (the finish page starts over from it): the workbook file with the staff list, which
	/// the wizard opens for the sheet page.
	/// </summary>
	public class SelectFile : Dravodor.FUIS.Wizard.Page
	{
		private Container components = null;
		private OpenFileDialog _OpenFileDialog;
		private ErrorProvider _ErrorProvider;
		private Label _LabelMain;
		private TextBox _TextBox_FileName;
		private Button _Button_Browse;

		public SelectFile()
		{
			InitializeComponent();
		}

		/// <summary>The file named on the page.</summary>
		public string FileName
		{
			get { return _TextBox_FileName.Text.Trim(); }
			set { _TextBox_FileName.Text = value; }
		}

		private void _Button_Browse_Click(object sender, EventArgs e)
		{
			_OpenFileDialog.FileName = FileName;
			if (_OpenFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				FileName = _OpenFileDialog.FileName;
			}
		}

		private void SelectFile_ValidatePage(object sender, CancelEventArgs e)
		{
			_ErrorProvider.SetError(_TextBox_FileName, string.Empty);

			if (FileName.Length == 0 || !File.Exists(FileName))
			{
				_ErrorProvider.SetError(_TextBox_FileName, Resource.FileNameIncorrect);
				e.Cancel = true;
				return;
			}

			// The sheet page lists the sheets of the workbook opened here.
			try
			{
				((Wizard)Master).OpenWorkBook(FileName);
			}
			catch (Exception ex)
			{
				_ErrorProvider.SetError(_TextBox_FileName, ex.Message);
				e.Cancel = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this._LabelMain = new System.Windows.Forms.Label();
			this._TextBox_FileName = new System.Windows.Forms.TextBox();
			this._Button_Browse = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _OpenFileDialog
			// 
			this._OpenFileDialog.Filter = "Excel (*.xls;*.xlsx)|*.xls;*.xlsx|CSV (*.csv)|*.csv";
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			// 
			// _LabelMain
			// 
			this._LabelMain.AutoSize = true;
			this._LabelMain.Location = new System.Drawing.Point(12, 16);
			this._LabelMain.Name = "_LabelMain";
			this._LabelMain.Text = "Файл штатного расписания:";
			// 
			// _TextBox_FileName
			// 
			this._TextBox_FileName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this._TextBox_FileName.Location = new System.Drawing.Point(12, 36);
			this._TextBox_FileName.Name = "_TextBox_FileName";
			this._TextBox_FileName.Size = new System.Drawing.Size(400, 20);
			this._TextBox_FileName.TabIndex = 0;
			// 
			// _Button_Browse
			// 
			this._Button_Browse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._Button_Browse.Location = new System.Drawing.Point(424, 34);
			this._Button_Browse.Name = "_Button_Browse";
			this._Button_Browse.Size = new System.Drawing.Size(32, 23);
			this._Button_Browse.TabIndex = 1;
			this._Button_Browse.Text = "...";
			this._Button_Browse.UseVisualStyleBackColor = true;
			this._Button_Browse.Click += new System.EventHandler(this._Button_Browse_Click);
			// 
			// this
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._Button_Browse);
			this.Controls.Add(this._TextBox_FileName);
			this.Controls.Add(this._LabelMain);
			this.Name = "SelectFile";
			this.PageTitle = Resource.Name;
			this.Size = new System.Drawing.Size(472, 236);
			this.ValidatePage += new CancelEventHandler(this.SelectFile_ValidatePage);
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
