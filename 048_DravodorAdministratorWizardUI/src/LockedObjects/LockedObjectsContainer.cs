/*
 * Lists locked objects in an ObjectContainerControl and lets the user unlock the selected ones
 * from either the toolbar button or a context menu item, both of which run UnlockObject. The
 * constructor opens the locked-objects dictionary through the administrative session, builds the
 * columns, binds the grid to the dictionary's children and hooks selection changes, so both unlock
 * commands are enabled only while a row is selected. After a confirmed unlock attempt the grid is
 * reloaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.FUIS.ErrorUI;
using Dravodor.FUIS.HelpLink;

namespace Dravodor.AdministratorWizard.UI.LockedObjects {
	public partial class LockedObjectsContainer : UserControl, IHelpLink {
		#region Fields
		
		private ToolStripItem _ToolStripItemUnlock;
		IDravodorAdministrativeSession _DravodorAdministrativeSession;
		IObjectHolder _ObjectHolder;
		private System.Windows.Forms.ContextMenuStrip _ContextMenuStrip;
		private ICategoryDescriptionHolder _CategoryReport;
		private ICategoryDescriptionHolder _CategorySystem;

		#endregion Fields
		#region Initialize

		public LockedObjectsContainer(IDravodorAdministrativeSession dravodorAdministrativeSession) {
			InitializeComponent();
			// The context menu is built before the null checks so _ToolStripItemUnlock exists in
			// every case; with a null session or a missing dictionary object the constructor
			// returns early, leaving the grid unbound and _UpdateButtons uncalled.
			_InitializeContextMenuStrip();
			this._DravodorAdministrativeSession = dravodorAdministrativeSession;
			if (this._DravodorAdministrativeSession == null)
				return;
			this._ObjectHolder = _DravodorAdministrativeSession.JalmeZoSession.OpenObject(DravodorAdministratorWizardUI.OIDs.LockedObjectsDictionaryOID);
			if (_ObjectHolder == null) return;
			_LoadLockedObjectContainerControl();
			_UpdateButtons();
			_UnlockObjectContainerControl.DataGridView.SelectionChanged += DataGridView_SelectionChanged;
		}

		private void _InitializeContextMenuStrip() {
			this._ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip();
			// The menu item copies the toolbar button's text and image, which InitializeComponent
			// sets, so this must run after that call.
			this._ToolStripItemUnlock = this._ContextMenuStrip.Items.Add(this._UnlocktoolStripButton.Text, this._UnlocktoolStripButton.Image);
			this._ToolStripItemUnlock.Click += new EventHandler(this._ToolStripItemUnlock_Click);
			this._UnlockObjectContainerControl.ContextMenuStrip = this._ContextMenuStrip;
		}

		private void _ToolStripItemUnlock_Click(object sender, EventArgs e)
		{
			this.UnlockObject();
		}

		void DataGridView_SelectionChanged(object sender, EventArgs e) {
			this._UpdateButtons();
		}

		private void _LoadLockedObjectContainerControl() {
			_LoadCategory();
			// Columns are added only when both categories were found, otherwise the grid is bound
			// without them; Columns[1] is the display-name column, the second one added, and is
			// sorted ascending.
			if (_CategorySystem != null && _CategoryReport != null) {
				this._UnlockObjectContainerControl.Columns.Add(this._CategorySystem[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID]);
				var col = _UnlockObjectContainerControl.Columns.Add(this._CategorySystem[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName]);
				col.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
				col.DataGridViewColumn.Width = 350;
				var col2 = _UnlockObjectContainerControl.Columns.Add(this._CategorySystem[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.LockOwner]);
				col2.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
				col2.DataGridViewColumn.Width = 150;
				this._UnlockObjectContainerControl.Sort(new[] { this._UnlockObjectContainerControl.Columns[1] }, new[] { SortOrder.Ascending });
			}
			this._UnlockObjectContainerControl.ObjectContainer = this._ObjectHolder[DravodorAdministratorWizardUI.PropertyTags.Tag_Locked_Objects].OpenChildrenObjectsContainer();
		}
		#endregion Initialize
		private void _UpdateButtons() {
			// GetFirstSelectedIndex returns -1 when nothing is selected, so both unlock commands
			// share one flag that is true while any row is selected.
			this._UnlocktoolStripButton.Enabled = this._ToolStripItemUnlock.Enabled = (this._UnlockObjectContainerControl.Selection.GetFirstSelectedIndex() != -1);
		}

		private void _UnlocktoolStripButton_Click(object sender, EventArgs e) {
			this.UnlockObject();
		}

		private void _LoadCategory() {
			if (this._CategoryReport == null || this._CategorySystem == null) {
				// The code expects exactly two results and takes index 0 as the document-template
				// category and index 1 as the system category, in the order the names are passed;
				// on any other count or a null entry both fields stay as they were.
				IList<ICategoryDescriptionHolder> categoryList = this._ObjectHolder.Session.CategoriesManager.FindCategories(new[] { "JalmeZo.Business logic.Document template","JalmeZo.System.Category"});
            	if(categoryList.Count != 2)
					return;

            	const int iCategoryReport = 0;
				const int iCategorySystem = 1;
				
				if (categoryList[iCategoryReport] == null || categoryList[iCategorySystem] == null)
            		return;

            	this._CategoryReport = categoryList[iCategoryReport];
            	this._CategorySystem = categoryList[iCategorySystem];
			}
		}

		private void UnlockObject() {
			if (MessageBox.Show(Resources.MsgBoxLockedText, Resources.MsgBoxLockedCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			var selectionProvider3 = this._UnlockObjectContainerControl.Selection;
			int index = selectionProvider3.GetFirstSelectedIndex();
			if (index != -1) {
				var lockedObjectsOIDs = new List<DS.OID>();
				// Walks the selection from the first index through GetNextSelectedIndex until -1,
				// so each selected row's OID is unlocked in one call; an exception from the unlock
				// is shown in an error dialog instead of propagating.
				while (index != -1) {
					lockedObjectsOIDs.Add(selectionProvider3.GetObjectOID(index));
					index = selectionProvider3.GetNextSelectedIndex(index);
				}
				try {
					this._DravodorAdministrativeSession.JalmeZoSession.Session.ObjectDataManager.UnlockObjects(lockedObjectsOIDs.ToArray());
					this._UpdateButtons();
				} catch (Exception ex) {
					ExceptionForm.ShowException(ex, Resources.MsgBoxLockedCaption);
				}
			}
			// Reload runs after any confirmed attempt, including one with no selection or a failed
			// unlock.
			RefreshContainer(); 
		}

		public void RefreshContainer() {
			_UnlockObjectContainerControl.Reload();
		}

	#region IHelpLink Members

		public string Url {
			get { return "00000004916DACEEA95049CB8A4E96A8A4A669FA"; }
		}

	#endregion
	}
}
