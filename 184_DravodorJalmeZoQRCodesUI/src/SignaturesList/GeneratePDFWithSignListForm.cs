/*
 * A dialog that lists the candidate source files by name, preselects one of them, and embeds a
 * PdfActionControl for choosing what to do with the resulting PDF. Each list item keeps its
 * DocumentFileInfo in Tag, and SelectedFile returns it for the selected row. The list is filled on
 * Load, and closing with OK is refused while no row is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;

namespace Dravodor.JalmeZo.QRCodes.UI.SignaturesList
{
	public class GeneratePDFWithSignListForm
		: Form
	{
		#region Поля

		private DocumentFileInfo[] _SrcFiles;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button _OKButton;
		private System.Windows.Forms.Button _CancelButton;
		private System.Windows.Forms.ListView _WordFilesListView;
		private System.Windows.Forms.ColumnHeader _AttachNameColumn;
		private System.Windows.Forms.PictureBox _WordPictureBox;
		private System.Windows.Forms.Label _InfoFilesLabel;
		private System.Windows.Forms.PictureBox pictureBox2;
		private PdfActionControl _PdfActionControl;

		#endregion

		public GeneratePDFWithSignListForm( DocumentFileInfo[] srcFiles)
		{
			// An empty array is rejected as well, because _FillFilesList selects the first item
			// without checking for it.
			_SrcFiles = srcFiles ?? throw new ArgumentNullException( "srcFiles");
			if( srcFiles.Length == 0)
			{ throw new ArgumentException( "srcFiles.Length == 0"); }

			InitializeComponent();
		}

		public PdfActionControl ActionControl
		{
			get { return _PdfActionControl; }
		}

		/// <summary>
		/// Возвращает выбранный файл.
		/// </summary>
		public DocumentFileInfo SelectedFile
		{
			get 
			{
				if( _WordFilesListView.SelectedItems.Count > 0)
				{
					return (DocumentFileInfo)(_WordFilesListView.SelectedItems[ 0].Tag);
				}
				return null;
			}
		}

		/// <summary>
		/// Selects the last file marked Preffered, or else the first file of the array; because the
		/// list sorts ascending, that first file need not be the top row.
		/// </summary>
		private void _FillFilesList()
		{
			ListViewItem selectedListItem = null;
			ListViewItem firstListItem = null;
			foreach( DocumentFileInfo fi in _SrcFiles)
			{
				ListViewItem lvi = new ListViewItem( fi.FileName);
				lvi.Tag = fi;
				if( fi.Preffered)
				{
					selectedListItem = lvi;
				}
				_WordFilesListView.Items.Add( lvi);
				if( firstListItem == null)
				{ firstListItem = lvi; }
			}
			// The handler is subscribed before the selection is made, so the initial selection
			// already runs _UpdateState and sets the OK button.
			_WordFilesListView.SelectedIndexChanged += new EventHandler( _WordFilesListView_SelectedIndexChanged);
			if( selectedListItem != null)
			{
				selectedListItem.Selected = true;
			}
			else
			{
				firstListItem.Selected = true;
			}
		}

		private void _WordFilesListView_SelectedIndexChanged( object sender, EventArgs e)
		{
			_UpdateState();
		}

		private bool _IsValid()
		{
			return _WordFilesListView.SelectedItems.Count > 0;
		}

		private void _UpdateState()
		{
			_OKButton.Enabled = _IsValid();
		}

		private void _GeneratePDFWithSignListForm_Load( object sender, EventArgs e)
		{
			_FillFilesList();
		}

		private void _GeneratePDFWithSignListForm_FormClosing( object sender, FormClosingEventArgs e)
		{
			// Only an OK close is checked, so Cancel or closing the window always goes through;
			// with MultiSelect off, at most one row can be selected.
			if( DialogResult == DialogResult.OK)
			{
				// проверим корректность ввода
				if( !_IsValid())
				{
					e.Cancel = true;
				}
			}
		}

		#region Designer

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( GeneratePDFWithSignListForm));
			this._OKButton = new System.Windows.Forms.Button();
			this._CancelButton = new System.Windows.Forms.Button();
			this._WordFilesListView = new System.Windows.Forms.ListView();
			this._AttachNameColumn = new System.Windows.Forms.ColumnHeader();
			this._WordPictureBox = new System.Windows.Forms.PictureBox();
			this._InfoFilesLabel = new System.Windows.Forms.Label();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this._PdfActionControl = new Dravodor.JalmeZo.QRCodes.UI.PdfActionControl();
			((System.ComponentModel.ISupportInitialize)(this._WordPictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.SuspendLayout();
			// 
			// _OKButton
			// 
			resources.ApplyResources( this._OKButton, "_OKButton");
			this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._OKButton.Name = "_OKButton";
			this._OKButton.UseVisualStyleBackColor = true;
			// 
			// _CancelButton
			// 
			resources.ApplyResources( this._CancelButton, "_CancelButton");
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// _WordFilesListView
			// 
			resources.ApplyResources( this._WordFilesListView, "_WordFilesListView");
			this._WordFilesListView.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this._AttachNameColumn});
			this._WordFilesListView.FullRowSelect = true;
			this._WordFilesListView.GridLines = true;
			this._WordFilesListView.HideSelection = false;
			this._WordFilesListView.MultiSelect = false;
			this._WordFilesListView.Name = "_WordFilesListView";
			this._WordFilesListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this._WordFilesListView.UseCompatibleStateImageBehavior = false;
			this._WordFilesListView.View = System.Windows.Forms.View.Details;
			// 
			// _AttachNameColumn
			// 
			resources.ApplyResources( this._AttachNameColumn, "_AttachNameColumn");
			// 
			// _WordPictureBox
			// 
			this._WordPictureBox.Image = global::Dravodor.JalmeZo.QRCodes.UI.Resource.Word_image;
			resources.ApplyResources( this._WordPictureBox, "_WordPictureBox");
			this._WordPictureBox.Name = "_WordPictureBox";
			this._WordPictureBox.TabStop = false;
			// 
			// _InfoFilesLabel
			// 
			resources.ApplyResources( this._InfoFilesLabel, "_InfoFilesLabel");
			this._InfoFilesLabel.Name = "_InfoFilesLabel";
			// 
			// pictureBox2
			// 
			resources.ApplyResources( this.pictureBox2, "pictureBox2");
			this.pictureBox2.Image = global::Dravodor.JalmeZo.QRCodes.UI.Resource.Actions_image;
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			// 
			// _PdfActionControl
			// 
			resources.ApplyResources( this._PdfActionControl, "_PdfActionControl");
			this._PdfActionControl.DeleteBaseFileHidden = false;
			this._PdfActionControl.Name = "_PdfActionControl";
			this._PdfActionControl.SelectedAction = Dravodor.JalmeZo.QRCodes.Plugin.PDFActions.OpenFile;
			// 
			// GeneratePDFWithSignListForm
			// 
			this.AcceptButton = this._OKButton;
			resources.ApplyResources( this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._CancelButton;
			this.Controls.Add( this._PdfActionControl);
			this.Controls.Add( this.pictureBox2);
			this.Controls.Add( this._WordFilesListView);
			this.Controls.Add( this._WordPictureBox);
			this.Controls.Add( this._InfoFilesLabel);
			this.Controls.Add( this._OKButton);
			this.Controls.Add( this._CancelButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GeneratePDFWithSignListForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this._GeneratePDFWithSignListForm_FormClosing);
			this.Load += new System.EventHandler(this._GeneratePDFWithSignListForm_Load);
			((System.ComponentModel.ISupportInitialize)(this._WordPictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.ResumeLayout( false);
		}
		#endregion
	}
}
