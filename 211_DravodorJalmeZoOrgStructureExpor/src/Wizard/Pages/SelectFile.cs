/*
 * A wizard page that takes one file path, typed or picked in an open or save dialog chosen by the
 * wizard's import flag, and hands it to the owning wizard. Every path change runs the error check,
 * which tints the box, toggles Next and stores the path. The wizard is fetched on page show, which
 * the check needs beforehand.
 */
using System;

namespace Dravodor.JalmeZo.OrgStructureExport.Plugin.Wizard.Pages
{
	public class SelectFile : Dravodor.FUIS.Wizard.Page
	{

		private OrgStructureExportWizard _Wizard;
		private System.Drawing.Color _BaseColor;
		private System.Drawing.Color _ErrorColor;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox _TextBox_FileName;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Button _SelectDirectory;
		private System.Windows.Forms.GroupBox _GroupBox;

		public SelectFile()
		{
			InitializeComponent();
			_BaseColor = _TextBox_FileName.BackColor;
			// Red goes to full and green and blue are divided by 1.4, so a white base of
			// 255,255,255 gives 255,182,182.
			_ErrorColor = System.Drawing.Color.FromArgb(255, (int)(_BaseColor.G / 1.4), (int)(_BaseColor.B / 1.4));
		}

		private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
		{
			_TextBox_FileName.Text = openFileDialog1.FileName;
			_CheckErrors();
		}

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
			// Import reads an existing file and export writes one, hence two dialogs.
			if (_Wizard.IsImport)
			{
				openFileDialog1.ShowDialog();
			}
			else
			{
				saveFileDialog1.ShowDialog();
			}
		}

		private void SelectFile_ShowPage(object sender, Dravodor.FUIS.Wizard.Page.ShowEventArgs e)
		{
			_Wizard = this.Master as OrgStructureExportWizard;
			_CheckErrors();
		}

		private void _CheckErrors()
		{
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
			// Stored even when empty, so the wizard always mirrors the box.
			_Wizard.FileName = _TextBox_FileName.Text;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFile));
			this._TextBox_FileName = new System.Windows.Forms.TextBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this._SelectDirectory = new System.Windows.Forms.Button();
			this._GroupBox = new System.Windows.Forms.GroupBox();
			this._GroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TextBox_FileName
			// 
			resources.ApplyResources(this._TextBox_FileName, "_TextBox_FileName");
			this._TextBox_FileName.Name = "_TextBox_FileName";
			this._TextBox_FileName.TextChanged += new System.EventHandler(this._TextBox_FileName_TextChanged);
			// 
			// openFileDialog1
			// 
			resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
			this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
			// 
			// saveFileDialog1
			// 
			resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
			this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
			// 
			// _SelectDirectory
			// 
			resources.ApplyResources(this._SelectDirectory, "_SelectDirectory");
			this._SelectDirectory.Name = "_SelectDirectory";
			this._SelectDirectory.UseVisualStyleBackColor = true;
			this._SelectDirectory.Click += new System.EventHandler(this._SelectDirectory_Click);
			// 
			// _GroupBox
			// 
			this._GroupBox.Controls.Add(this._TextBox_FileName);
			this._GroupBox.Controls.Add(this._SelectDirectory);
			resources.ApplyResources(this._GroupBox, "_GroupBox");
			this._GroupBox.Name = "_GroupBox";
			this._GroupBox.TabStop = false;
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._GroupBox);
			this.Name = "SelectFile";
			this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.SelectFile_ShowPage);
			this.Controls.SetChildIndex(this._GroupBox, 0);
			this._GroupBox.ResumeLayout(false);
			this._GroupBox.PerformLayout();
			this.ResumeLayout(false);

		}

	}
}
