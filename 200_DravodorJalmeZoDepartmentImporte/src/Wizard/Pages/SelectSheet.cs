/*
 * Wizard page that lists the worksheets of the wizard's open Excel workbook in a checked list and
 * requires at least one to be checked. ShowPage refills the list each time the page is shown.
 * ValidatePage blocks moving on, through the error provider, when nothing is checked.
 * ValidatedPage copies the checked names, in list order, into the wizard's SheetNames.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using MSEXCEL;

namespace Dravodor.JalmeZo.DepartmentImporter.Plugin.Wizard.Pages
{
	public class SelectSheet : Dravodor.FUIS.Wizard.Page
	{
		private Container components = null;
		private OpenFileDialog _OpenFileDialog;
		private ErrorProvider _ErrorProvider;
		private Label _LabelMain;
		private CheckedListBox _CheckedListBox_Sheets;

		public SelectSheet()
		{
			InitializeComponent();
		}

		private bool _ErrorState()
		{
			bool ok;

			//
			// There should be at least one selected sheet.
			//
			ok = _CheckedListBox_Sheets.CheckedItems.Count > 0;

			// The error is cleared first so that a message left from an earlier failed attempt
			// goes away once a sheet is checked.
			_ErrorProvider.SetError(_CheckedListBox_Sheets, string.Empty);

			if (!ok)
			{
				_ErrorProvider.SetError(_CheckedListBox_Sheets, Resource.NeedSelectSheet);
			}

			return ok;
		}

		private void SelectSheet_ValidatePage(object sender, CancelEventArgs e)
		{
			e.Cancel = !_ErrorState();
		}

		private void SelectSheet_ValidatedPage(object sender, EventArgs e)
		{
			Wizard w = (Wizard)Master;

			w.SheetNames = new string[_CheckedListBox_Sheets.CheckedItems.Count];
			for (int i = 0; i < _CheckedListBox_Sheets.CheckedItems.Count; i++)
			{
				w.SheetNames[i] = (string)_CheckedListBox_Sheets.CheckedItems[i];
			}
		}

		private void SelectSheet_ShowPage(object sender, ShowEventArgs e)
		{
			// Clearing first avoids duplicate entries when the page is shown again, but it also
			// drops any earlier checks.
			_CheckedListBox_Sheets.Items.Clear();

			Wizard w = (Wizard)Master;

			Workbook wb = w.WorkBook;

			// Excel's Sheets collection is 1-based, so the count is inclusive; chart sheets are passed over.
			for (int i = 1; i <= wb.Sheets.Count; i++)
			{
				Worksheet ws = wb.Sheets[i] as Worksheet;
				if (ws == null)
					continue;

				string sn = ws.Name;

				_CheckedListBox_Sheets.Items.Add(sn);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources;

			this.components = new System.ComponentModel.Container();
			resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectSheet));

			this._OpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this._LabelMain = new System.Windows.Forms.Label();
			this._CheckedListBox_Sheets = new System.Windows.Forms.CheckedListBox();
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _OpenFileDialog
			// 
			resources.ApplyResources(this._OpenFileDialog, "_OpenFileDialog");
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
			// 
			// _LabelMain
			// 
			this._LabelMain.AccessibleDescription = null;
			this._LabelMain.AccessibleName = null;
			resources.ApplyResources(this._LabelMain, "_LabelMain");
			this._ErrorProvider.SetError(this._LabelMain, resources.GetString("_LabelMain.Error"));
			this._LabelMain.Font = null;
			this._ErrorProvider.SetIconAlignment(this._LabelMain, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelMain.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._LabelMain, ((int)(resources.GetObject("_LabelMain.IconPadding"))));
			this._LabelMain.Name = "_LabelMain";
			// 
			// _CheckedListBox_Sheets
			// 
			this._CheckedListBox_Sheets.AccessibleDescription = null;
			this._CheckedListBox_Sheets.AccessibleName = null;
			resources.ApplyResources(this._CheckedListBox_Sheets, "_CheckedListBox_Sheets");
			this._CheckedListBox_Sheets.BackgroundImage = null;
			this._ErrorProvider.SetError(this._CheckedListBox_Sheets, resources.GetString("_CheckedListBox_Sheets.Error"));
			this._CheckedListBox_Sheets.Font = null;
			this._CheckedListBox_Sheets.FormattingEnabled = true;
			this._ErrorProvider.SetIconAlignment(this._CheckedListBox_Sheets, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_CheckedListBox_Sheets.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._CheckedListBox_Sheets, ((int)(resources.GetObject("_CheckedListBox_Sheets.IconPadding"))));
			this._CheckedListBox_Sheets.Name = "_CheckedListBox_Sheets";
			// 
			// this
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this._CheckedListBox_Sheets);
			this.Controls.Add(this._LabelMain);
			this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
			this.Font = null;
			this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
			this.Name = "SelectSheet";
			this.ShowPage += new ShowEventHandler(SelectSheet_ShowPage);
			this.ValidatedPage += new System.EventHandler(this.SelectSheet_ValidatedPage);
			this.ValidatePage += new CancelEventHandler(this.SelectSheet_ValidatePage);
			this.Controls.SetChildIndex(this._LabelMain, 0);
			this.Controls.SetChildIndex(this._CheckedListBox_Sheets, 0);
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
