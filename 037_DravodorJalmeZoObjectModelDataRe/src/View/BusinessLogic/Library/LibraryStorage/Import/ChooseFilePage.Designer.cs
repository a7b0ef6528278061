using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.LibraryStorage.Import
{
	/// <summary>
	/// Summary description for ChooseFilePage.
	/// </summary>
	[ToolboxItem(false)]
    [Browsable(false)]
	public class ChooseFilePage : Dravodor.FUIS.Wizard.Page
	{
		#region methods
		public ChooseFilePage()
		{
			InitializeComponent();
			_BaseColor = _ObjectFileTextBox.BackColor;
			_ErrorColor = Color.FromArgb(255, (int)(_BaseColor.G / 1.4), (int)(_BaseColor.B / 1.4));
		}
		#endregion
	   
		#region event handlers
		private void button1_Click( object sender, EventArgs e )
		{
			if (_OpenFileDialog == null)
				_OpenFileDialog = new OpenFileDialog();

			_OpenFileDialog.Title = Resources.ObjectsFileName;
			_OpenFileDialog.Filter = Resources.FilterText;

			if (_OpenFileDialog.ShowDialog() != DialogResult.OK)
				return;

			string fileName = _OpenFileDialog.FileName;
			if (fileName != null && fileName.Length > 0)
				_ObjectFileTextBox.Text = fileName;
		}

		private void _ObjectFileTextBox_TextChanged( object sender, EventArgs e )
		{
			_FileName = _ObjectFileTextBox.Text;
			_CheckErrors();
		}

		private void ChooseFilePage_ShowPage( object sender, Dravodor.FUIS.Wizard.Page.ShowEventArgs e )
		{
			Master.NextEnabled = false;
			_CheckErrors();
		}
		#endregion
		#region properties
		private string DirectoryPath
		{
			get { return _ObjectFileTextBox.Text.Trim().TrimEnd('\\'); }
		}
		#endregion
		#region private methods
		private void _CheckErrors()
		{

			string directoryPath = DirectoryPath;

			bool ok;
			try
			{
				ok = directoryPath.Length > 0 && 
					(System.IO.Directory.Exists(directoryPath) ||
					 System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(directoryPath))) &&
					 System.IO.Path.GetExtension(directoryPath).Length > 0;
			}
			catch (Exception)
			{
				ok = false;
			}

			if (ok)
			{
				_ObjectFileTextBox.BackColor = _BaseColor;
				Master.NextEnabled = true;
			}
			else
			{
				_ObjectFileTextBox.BackColor = _ErrorColor;
				Master.NextEnabled = false;
			}
		}
		#endregion

		#region designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region designer support
		/// <summary>
		/// Required method for Designer support - do not modify:
		/// the contents of this method with the code editor
		/// Don't insert lines: " // ..." after InitializeComponent statement
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.LibraryStorage.Import.ChooseFilePage));
			this._DescriptionLabel = new System.Windows.Forms.Label();
			this._ObjectFileTextBox = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _DescriptionLabel
			// 
			resources.ApplyResources(this._DescriptionLabel, "_DescriptionLabel");
			this._DescriptionLabel.Name = "_DescriptionLabel";
			// 
			// _ObjectFileTextBox
			// 
			resources.ApplyResources(this._ObjectFileTextBox, "_ObjectFileTextBox");
			this._ObjectFileTextBox.Name = "_ObjectFileTextBox";
			this._ObjectFileTextBox.TextChanged += new System.EventHandler(this._ObjectFileTextBox_TextChanged);
			// 
			// button1
			// 
			resources.ApplyResources(this.button1, "button1");
			this.button1.Name = "button1";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// ChooseFilePage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.button1);
			this.Controls.Add(this._ObjectFileTextBox);
			this.Controls.Add(this._DescriptionLabel);
			this.Name = "ChooseFilePage";
			this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.ChooseFilePage_ShowPage);
			this.Controls.SetChildIndex(this._DescriptionLabel, 0);
			this.Controls.SetChildIndex(this._ObjectFileTextBox, 0);
			this.Controls.SetChildIndex(this.button1, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region private fields
		private OpenFileDialog _OpenFileDialog;

		Color _BaseColor;
		Color _ErrorColor;

		private System.Windows.Forms.Label _DescriptionLabel;
		private System.Windows.Forms.TextBox _ObjectFileTextBox;
		private System.Windows.Forms.Button button1;

		public string _FileName = string.Empty;
		#endregion
	}
}
