/*
 * Lets the user choose the file that receives the report of unresolved persons. The path is typed
 * in or picked with a save dialog. Every change runs _CheckErrors, which copies the text to the
 * wizard's FileName, tints the box and enables Next only while the text is not empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.GenderApplyer.Plugin.Wizard.Pages
{
	public class SelectFile: Dravodor.FUIS.Wizard.Page
	{

		#region Declaration Section

		private GenderApplyerWizard _Wizard;

		private Color _BaseColor;
		private Color _ErrorColor;

		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox _TextBox_FileName;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button _SelectDirectory;
        private System.Windows.Forms.GroupBox _GroupBox;

		#endregion

		#region Constructor / Destructor

		/// <summary> 
		/// Constructor
		/// </summary>
		public SelectFile()
		{
			//
			// Required for Designer support
			//
			InitializeComponent();

			// properties
			_BaseColor = _TextBox_FileName.BackColor;
			// The error tint keeps red at 255 and divides green and blue by 1.4; a base colour of
			// 255,255,255 gives 255,182,182.
			_ErrorColor = Color.FromArgb(255, (int)(_BaseColor.G / 1.4), (int)(_BaseColor.B / 1.4));
		}

		#endregion

		#region Events

		private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			_TextBox_FileName.Text = saveFileDialog1.FileName;
			_CheckErrors();
		}

		private void _TextBox_FileName_TextChanged(object sender, System.EventArgs e)
		{
			_CheckErrors();
		}

		private void _SelectDirectory_Click(object sender, System.EventArgs e)
		{
			saveFileDialog1.ShowDialog();
		}

		private void SelectFile_ShowPage(object sender, Dravodor.FUIS.Wizard.Page.ShowEventArgs e)
		{
            // Assigned before the default is set below, because setting Text raises TextChanged,
            // which calls _CheckErrors, and that method uses _Wizard.
            _Wizard = base.Master as GenderApplyerWizard;

			// A default is filled in only when the box is empty, so a path chosen earlier is kept
			// when the page is shown again.
			if (string.IsNullOrEmpty(_TextBox_FileName.Text))
			{
                _TextBox_FileName.Text =
                    System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\" + "GenderApplyerReport.txt";
			}

			_CheckErrors();
		}

		#endregion

		#region Supporting Routines

		private void _CheckErrors()
		{
			// TextBox

			if (string.IsNullOrEmpty(_TextBox_FileName.Text))
			{
				_TextBox_FileName.BackColor = _ErrorColor;
				_Wizard.NextEnabled = false;
			}
			else
			{
				_TextBox_FileName.BackColor = _BaseColor;
				_Wizard.NextEnabled = true;
			}

			// properties
			_Wizard.FileName = _TextBox_FileName.Text;
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Dispose of code created by Windows Form Designer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designed Section

		/// <summary> 
		/// Required method for the designer. 
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFile));
            this._TextBox_FileName = new System.Windows.Forms.TextBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this._SelectDirectory = new System.Windows.Forms.Button();
            this._GroupBox = new System.Windows.Forms.GroupBox();
            this._GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _TextBox_FileName
            // 
            this._TextBox_FileName.AccessibleDescription = null;
            this._TextBox_FileName.AccessibleName = null;
            resources.ApplyResources(this._TextBox_FileName, "_TextBox_FileName");
            this._TextBox_FileName.BackgroundImage = null;
            this._TextBox_FileName.Font = null;
            this._TextBox_FileName.Name = "_TextBox_FileName";
            this._TextBox_FileName.TextChanged += new System.EventHandler(this._TextBox_FileName_TextChanged);
            // 
            // saveFileDialog1
            // 
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // _SelectDirectory
            // 
            this._SelectDirectory.AccessibleDescription = null;
            this._SelectDirectory.AccessibleName = null;
            resources.ApplyResources(this._SelectDirectory, "_SelectDirectory");
            this._SelectDirectory.BackgroundImage = null;
            this._SelectDirectory.Font = null;
            this._SelectDirectory.Name = "_SelectDirectory";
            this._SelectDirectory.UseVisualStyleBackColor = true;
            this._SelectDirectory.Click += new System.EventHandler(this._SelectDirectory_Click);
            // 
            // _GroupBox
            // 
            this._GroupBox.AccessibleDescription = null;
            this._GroupBox.AccessibleName = null;
            resources.ApplyResources(this._GroupBox, "_GroupBox");
            this._GroupBox.BackgroundImage = null;
            this._GroupBox.Controls.Add(this._TextBox_FileName);
            this._GroupBox.Controls.Add(this._SelectDirectory);
            this._GroupBox.Font = null;
            this._GroupBox.Name = "_GroupBox";
            this._GroupBox.TabStop = false;
            // 
            // SelectFile
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this._GroupBox);
            this.Font = null;
            this.Name = "SelectFile";
            this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.SelectFile_ShowPage);
            this.Controls.SetChildIndex(this._GroupBox, 0);
            this._GroupBox.ResumeLayout(false);
            this._GroupBox.PerformLayout();
            this.ResumeLayout(false);
		}

		#endregion
	}
}
