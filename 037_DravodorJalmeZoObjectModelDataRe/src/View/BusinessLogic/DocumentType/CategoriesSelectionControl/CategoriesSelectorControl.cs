/*
 * A user control for collecting a list of categories in a grid. The user picks an item in a
 * reference editor; the item is added to the grid and the editor is cleared again. A combo box
 * chooses which library the editor lists, or all categories. When the grid adds or removes a
 * category, the control recomputes which items the editor hides and re-raises the event to the
 * host, and it does the same for selection changes. Double-click and the Edit menu item raise
 * CategoriesChosed. Initialize must run before use, because the holder it stores is read by the
 * combo box, hiding and field-update code. Child positions are computed by hand from margins and
 * heights in OnLayout and OnSizeChanged.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DS;

using global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;

using global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static global::Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentsLibrary.Attributes;
using global::Dravodor.JalmeZo.ObjectModel.Data;
using global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;

#endregion

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoriesSelectionControl
{
    public partial class CategoriesSelectorControl : UserControl
    {
        /// <summary>
        /// The context menu and its items are created in _InitializeMenu and attached to the grid,
        /// and the Opening handler enables or disables them.
        /// </summary>
        private ContextMenuStrip _ContextMenuStrip;
        private ToolStripItem _ToolStripItemEdit;
        private ToolStripItem _ToolStripItemDelete;
        private ToolStripSeparator _ToolStripSeparator;
        /// <summary>
        /// Set by Initialize. _GetHiddenContentsOIDs and _UpdateFields dereference it, so they need
        /// Initialize to have run first.
        /// </summary>
        private IObjectHolder _ObjectHolder;
        /// <summary>
        /// The library whose combo box entry is preselected by _InitializeComboBox.
        /// </summary>
        private OID _LibraryOID;


        /// <summary>
        /// Replaces the designer label text with the resource text and gives every child a uniform
        /// 3-pixel margin, which OnLayout and OnSizeChanged use to place the children.
        /// </summary>
        public CategoriesSelectorControl()
        {
            InitializeComponent();

            _TypeLabel.Text = Resources.Type + ":";

            _TypeLabel.Margin = new Padding(3, 3, 3, 3);
            _DocumentTypeObjectReferenceValueEditorControl.Margin = new Padding(3, 3, 3, 3);
            _CategoryTypeComboBox.Margin = new Padding(3, 3, 3, 3);
            _CategoriesDataGridView.Margin = new Padding(3, 3, 3, 3);

            _DocumentTypeObjectReferenceValueEditorControl.EnableSelectButton = false;
            _DocumentTypeObjectReferenceValueEditorControl.DisableAutoselect = true;
            // Picking a value in the editor adds it to the grid, see the handler below.
            _DocumentTypeObjectReferenceValueEditorControl.OnValueChanged += new EventHandler(_DocumentTypeObjectReferenceValueEditorControl_OnValueChanged);
            _CategoriesDataGridView.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(_CategoriesDataGridView_CellMouseDoubleClick);
            _InitializeMenu();
        }

        /// <summary>
        /// Edit reuses the editor's open-button image. The menu is attached to the grid's
        /// ContextMenuStrip, so it opens on right-clicks over the grid.
        /// </summary>
        void _InitializeMenu()
        {
            _ContextMenuStrip = new ContextMenuStrip();

            _ToolStripItemEdit = new ToolStripMenuItem();
            _ToolStripItemEdit.Text = Resources.Edit;
            _ToolStripItemEdit.Image = _DocumentTypeObjectReferenceValueEditorControl.ButtonImageOpen;
            _ToolStripItemEdit.Click += new EventHandler(_ToolStripItemEdit_Click);
            _ContextMenuStrip.Items.Add(_ToolStripItemEdit);

            _ToolStripSeparator = new ToolStripSeparator();
            _ContextMenuStrip.Items.Add(_ToolStripSeparator);
   
            _ToolStripItemDelete = new ToolStripMenuItem();
            _ToolStripItemDelete.Text = Resources.Delete;
            _ToolStripItemDelete.Image = Properties.Resources.delete2;
            _ToolStripItemDelete.Click += new EventHandler(_ToolStripItemDelete_Click);
            _ContextMenuStrip.Items.Add(_ToolStripItemDelete);

            _ContextMenuStrip.Opening += new CancelEventHandler(_ContextMenuStrip_Opening);
            _CategoriesDataGridView.ContextMenuStrip = _ContextMenuStrip;
        }

        /// <summary>
        /// Removes every selected category one by one. A null selection does nothing.
        /// </summary>
        void _ToolStripItemDelete_Click(object sender, EventArgs e)
        {
            OID[] categoryOIDs = _CategoriesDataGridView.SelectedCategoriesOIDs;
            if (categoryOIDs == null)
                return;
            foreach (OID categoryOID in categoryOIDs)
                _CategoriesDataGridView.RemoveCategory(categoryOID);
        }

        /// <summary>
        /// Both items are enabled only when at least one row is selected.
        /// </summary>
        void _ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            bool enabled = _CategoriesDataGridView.SelectedCategoriesOIDs.Length != 0;

            _ToolStripItemDelete.Enabled = enabled;
            _ToolStripItemEdit.Enabled = enabled;

        }

        /// <summary>
        /// Reports the whole current selection to CategoriesChosed subscribers.
        /// </summary>
        void _ToolStripItemEdit_Click(object sender, EventArgs e)
        {
            _FireCategoriesChosed(_CategoriesDataGridView.SelectedCategoriesOIDs);
        }

        public event CategoriesChoseEventHandler CategoriesChosed;

        /// <summary>
        /// A row index below zero means a header was clicked, so it is ignored. Rows whose OID is
        /// empty or unspecified are also ignored.
        /// </summary>
        void _CategoriesDataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            OID categoriesOID = _CategoriesDataGridView.GetCategoryOIDWithIndex(e.RowIndex);

            if (categoriesOID.IsEmptyOrUnspecified())
                return;

            _FireCategoriesChosed(new OID[] { categoriesOID });
        }

        /// <summary>
        /// Raised only when there is at least one subscriber.
        /// </summary>
        void _FireCategoriesChosed(params OID[] categoriesOIDs)
        {
            if (CategoriesChosed != null)
                CategoriesChosed(this, new CategoriesDataGridViewEvent(categoriesOIDs));
        }

        /// <summary>
        /// The order matters. Grid events are detached while the grid is filled with the initial
        /// categories, so add notifications from that fill do not reach this control's handlers.
        /// The events are then re-attached, and the combo box is filled last.
        /// </summary>
        public void Initialize(IObjectHolder objectHolder, OID libraryOID, params OID[] parentCategoriesOIDs)
        {
            _ObjectHolder = objectHolder;
            _LibraryOID = libraryOID;

            // The editor takes its attribute from the holder category's ObjectCategoryOID property
            // and starts on the categories container. _UpdateFields changes the container once a
            // combo box entry is selected.
            _DocumentTypeObjectReferenceValueEditorControl.Attribute = objectHolder.Category[global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID];
            _DocumentTypeObjectReferenceValueEditorControl.DictionaryContainerContents = global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer;

            // Removing a handler that was never added has no effect, so this is harmless on the
            // first call. On later calls it stops handlers from being attached twice.
            _UnadviceEvents();

            _CategoriesDataGridView.Initialize(objectHolder.Session);
            AddCategories(parentCategoriesOIDs);

            _AdviceEvents();

            _InitializeComboBox();
        }

        /// <summary>
        /// Lists one entry per library, plus a final entry for all categories, and selects the
        /// entry for _LibraryOID. Items.Clear leaves SelectedIndex at -1, so _UpdateFields returns
        /// early then. Setting the final index raises the change event again and loads the editor.
        /// Example: libraries A and B with _LibraryOID equal to B give the items [A, B, All] and
        /// select index 1.
        /// </summary>
        void _InitializeComboBox()
        {
            _CategoryTypeComboBox.Items.Clear();

            // Получение объекта на документ и его сессии.
            if ((_ObjectHolder.Session == null) || (_ObjectHolder == null))
                return;

            // Stays 0 when no library matches, so the first entry is selected. With no libraries
            // at all, that first entry is the all-categories entry.
            int selectedIndex = 0;

            // Получение библиотек.
            OID[] classifierOIDs = _ObjectHolder.Session.LibraryManager.LibraryOIDs;
            if (classifierOIDs != null && classifierOIDs.Length != 0)
            {
                // Получение их наименований.
                string[] displayNames = _ObjectHolder.Session.GetObjectsDisplayNames(classifierOIDs);

                // Заполнение комбо-бокса.
                for (int i = 0; i < classifierOIDs.Length; i++)
                {
                    // Добавление в список словарного элемента, ассоциируемого с OID-ом библиотеки и её наименованием.
                    int itemOID = _CategoryTypeComboBox.Items.Add(new ObjectDescriptor(classifierOIDs[i], displayNames[i]));
                    
                    // The display names array is read with the same index as the OID array, so the
                    // two are assumed to line up.
                    if (classifierOIDs[i].IsEquals(_LibraryOID))
                        selectedIndex = itemOID;
                }
            }
            // Добавление словарного элемента, ассоциируемого со всеми категориями.
            _CategoryTypeComboBox.Items.Add(new ObjectDescriptor(global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID, Resources.AllCategories));

            _CategoryTypeComboBox.SelectedIndex = selectedIndex;
        }
                
        void _AdviceEvents()
        {
            _CategoriesDataGridView.OnCategoryAdded += new CategoryChangeEventHandler(_CategoriesDataGridView_OnCategoryAdded);
            _CategoriesDataGridView.OnCategoryRemoved += new CategoryChangeEventHandler(_CategoriesDataGridView_OnCategoryRemoved);
            _CategoriesDataGridView.SelectionChanged += new EventHandler(_CategoriesDataGridView_SelectionChanged);
            _CategoriesDataGridView.MouseDown += new MouseEventHandler(_CategoriesDataGridView_MouseDown);

        }
        void _UnadviceEvents()
        {
            _CategoriesDataGridView.OnCategoryAdded -= new CategoryChangeEventHandler(_CategoriesDataGridView_OnCategoryAdded);
            _CategoriesDataGridView.OnCategoryRemoved -= new CategoryChangeEventHandler(_CategoriesDataGridView_OnCategoryRemoved);
            _CategoriesDataGridView.SelectionChanged -= new EventHandler(_CategoriesDataGridView_SelectionChanged);
            _CategoriesDataGridView.MouseDown -= new MouseEventHandler(_CategoriesDataGridView_MouseDown);
        }

        /// <summary>
        /// On a right-click over a row that is not selected, the selection is first reduced to that
        /// row, so the menu then acts on the row under the cursor.
        /// </summary>
        void _CategoriesDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hitTestInfo = _CategoriesDataGridView.HitTest(e.X, e.Y);

            if (e.Button == MouseButtons.Right && hitTestInfo.RowIndex > -1 && !_CategoriesDataGridView.Rows[hitTestInfo.RowIndex].Selected)
            {
                _CategoriesDataGridView.ClearSelection();
                _CategoriesDataGridView.Rows[hitTestInfo.RowIndex].Selected = true;
            }

            // Only hits with a valid column are forwarded. The forwarding method shows the menu
            // only for row -1, that is, a column header.
            if (e.Button == MouseButtons.Right && hitTestInfo.ColumnIndex >= 0)
                OnContextMenuShown(PointToClient(Control.MousePosition), hitTestInfo.ColumnIndex, hitTestInfo.RowIndex);
        }

        /// <summary>
        /// Shows the menu explicitly for column header hits, using a location in this control's
        /// coordinates to match Show(this, ...).
        /// </summary>
        void OnContextMenuShown(Point location, int columnIndex, int rowIndex)
        {
            if (rowIndex == -1)
                _ContextMenuStrip.Show(this, location);
        }


        void _CategoriesDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            _FireOnSelectionChanged();
        }

        /// <summary>
        /// Added carries a single OID, while removed reuses the multi-OID chose event arguments.
        /// </summary>
        public event CategoryChangeEventHandler OnCategoryAdded;

        public event CategoriesChoseEventHandler OnCategoryRemoved;

        public event EventHandler OnSelectionChanged;

        void _FireOnSelectionChanged()
        {
            if (OnSelectionChanged != null)
                OnSelectionChanged(this, EventArgs.Empty);
        }

        void _FireOnCategoryAdded(OID categoryOID)
        {
            if (OnCategoryAdded != null)
                OnCategoryAdded(this, new CategoryDataGridViewEvent(categoryOID));
        }

        void _FireOnCategoryRemoved(params OID[] categoryOID)
        {
            if (OnCategoryRemoved != null)
                OnCategoryRemoved(this, new CategoriesDataGridViewEvent(categoryOID));
        }

        /// <summary>
        /// After any add, the editor must hide the new category, so the hidden list is rebuilt
        /// before the event is re-raised.
        /// </summary>
        void _CategoriesDataGridView_OnCategoryAdded(object sender, CategoryDataGridViewEvent e)
        {
            _DocumentTypeObjectReferenceValueEditorControl.HiddenContentsItemOIDs = _GetHiddenContentsOIDs();
            _FireOnCategoryAdded(e.CategoryOID);
        }

        /// <summary>
        /// Rebuilding after a removal lets the editor offer the removed category again.
        /// </summary>
        void _CategoriesDataGridView_OnCategoryRemoved(object sender, CategoryDataGridViewEvent e)
        {
            _DocumentTypeObjectReferenceValueEditorControl.HiddenContentsItemOIDs = _GetHiddenContentsOIDs();
            _FireOnCategoryRemoved(e.CategoryOID);
        }

        /// <summary>
        /// The held object's own id comes first, followed by every category in the grid. Example:
        /// holder X with grid [A, B] gives [X, A, B].
        /// </summary>
        private OID[] _GetHiddenContentsOIDs()
        {
            List<OID> listHiddenContentsOIDs = new List<OID>();
            listHiddenContentsOIDs.Add(_ObjectHolder.Id);
            listHiddenContentsOIDs.AddRange(_CategoriesDataGridView.CategoriesOIDs);
            return listHiddenContentsOIDs.ToArray();
        }

        /// <summary>
        /// Points the editor at the selected combo box entry and reloads it under a wait cursor.
        /// </summary>
        void _UpdateFields()
        {
            // _CategoryTypeComboBox пуст.
            if (_CategoryTypeComboBox.SelectedIndex == -1)
                return;

            // Получение выбранной библиотеки.
            ObjectDescriptor objectDescriptor = _CategoryTypeComboBox.SelectedItem as ObjectDescriptor;
            if (objectDescriptor == null)
                return;

            using (new FUIS.SystemWaitCursor())
            {
                // The all-categories entry uses the categories container. Any library uses the
                // DocumentTypes tag.
                _DocumentTypeObjectReferenceValueEditorControl.DictionaryOID = objectDescriptor.OID;

                // Выбранный элемент - все категории.
                if (objectDescriptor.OID.IsEquals(global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID))
                    _DocumentTypeObjectReferenceValueEditorControl.DictionaryContainerContents = global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer;
                else
                    _DocumentTypeObjectReferenceValueEditorControl.DictionaryContainerContents = DocumentTypes.Tag;

                // The same list that _GetHiddenContentsOIDs builds.
                List<OID> listHiddenContentsOIDs = new List<OID>();
                // В списке не должен отображаться текущий тип.
                listHiddenContentsOIDs.Add(_ObjectHolder.Id);
                listHiddenContentsOIDs.AddRange(_CategoriesDataGridView.CategoriesOIDs);

                _DocumentTypeObjectReferenceValueEditorControl.HiddenContentsItemOIDs = listHiddenContentsOIDs.ToArray();

                // Runs last, so the contents load with the dictionary, container and hidden items
                // already set.
                _DocumentTypeObjectReferenceValueEditorControl.ReloadContents();
            }
        }

        /// <summary>
        /// Moves the picked OID into the grid and then clears the editor. Null is not an OID, so
        /// clearing does not add anything again.
        /// </summary>
        void _DocumentTypeObjectReferenceValueEditorControl_OnValueChanged(object sender, EventArgs e)
        {
            if (_DocumentTypeObjectReferenceValueEditorControl.Value is OID)
            {
                _AddCategoryToGrid((OID)_DocumentTypeObjectReferenceValueEditorControl.Value);
                _DocumentTypeObjectReferenceValueEditorControl.Value = null;
            }
        }

        void _AddCategoryToGrid(OID categoryOID)
        {
            AddCategories(categoryOID);
        }

        /// <summary>
        /// This method and the members below delegate straight to the grid.
        /// </summary>
        public void AddCategories(params OID[] categoriesOIDs)
        {
            _CategoriesDataGridView.AddCategories(categoriesOIDs);
        }
        
        public void Clear()
        {
            _CategoriesDataGridView.Clear();
        }

        public void AddCategory(OID categoryOID)
        {
            _CategoriesDataGridView.AddCategory(categoryOID);
        }

        public void RemoveCategories(OID[] categoriesOIDs)
        {
            _CategoriesDataGridView.RemoveCategories(categoriesOIDs);
        }

        public void RemoveCategory(OID categoryOID)
        {
            _CategoriesDataGridView.RemoveCategory(categoryOID);
        }

        public OID[] SelectedCategoriesOIDs
        {
            get
            {
                return _CategoriesDataGridView.SelectedCategoriesOIDs;
            }
        }

        public OID GetCategoryOIDAssocWithRow(DataGridViewRow dataGridViewRow)
        {
            return _CategoriesDataGridView.GetCategoryOIDAssocWithRow(dataGridViewRow);
        }

        public OID[] CategoriesOIDs
        {
            get
            {
                return _CategoriesDataGridView.CategoriesOIDs;
            }
        }

        public OID GetCategoryOIDWithIndex(int index)
        {
            return _CategoriesDataGridView.GetCategoryOIDWithIndex(index);
        }

        /// <summary>
        /// Every change of combo box entry re-points and reloads the editor.
        /// </summary>
        void _CategoryTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _UpdateFields();
        }

        /// <summary>
        /// The header row height is the tallest of the label, editor and combo box, plus their
        /// largest top and bottom margins. The editor takes whatever width the label and combo box
        /// leave. Example: width 430, label 29, combo box 164, margins 3 gives an editor width of
        /// 430-29-164-12 = 225. The grid gets 430-6 = 424 wide and 348-(21+3+3)-3 = 318 high.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            int topPadding = Math.Max(_TypeLabel.Margin.Top, _DocumentTypeObjectReferenceValueEditorControl.Margin.Top);
            topPadding = Math.Max(topPadding, _CategoryTypeComboBox.Margin.Top);

            int bottomPadding = Math.Max(_TypeLabel.Margin.Bottom, _DocumentTypeObjectReferenceValueEditorControl.Margin.Bottom);
            bottomPadding = Math.Max(bottomPadding, _CategoryTypeComboBox.Margin.Bottom);

            int maxHeight = Math.Max(_TypeLabel.Height, _DocumentTypeObjectReferenceValueEditorControl.Height);
            maxHeight = Math.Max(maxHeight, _CategoryTypeComboBox.Height);
            _DocumentTypeObjectReferenceValueEditorControl.Width = this.Width - _TypeLabel.Width 
                - _CategoryTypeComboBox.Width
                - _TypeLabel.Margin.Left 
                - _DocumentTypeObjectReferenceValueEditorControl.Margin.Left 
                - _CategoryTypeComboBox.Margin.Left 
                - _CategoryTypeComboBox.Margin.Right;

            _CategoriesDataGridView.Width = this.Width - _CategoriesDataGridView.Margin.Left - _CategoriesDataGridView.Margin.Right;
            _CategoriesDataGridView.Height = this.Height - (maxHeight + topPadding + bottomPadding) - _CategoriesDataGridView.Margin.Bottom;
        }

        /// <summary>
        /// Lays out the header row left to right, with the grid below it. The editor width set in
        /// OnSizeChanged decides where the combo box lands.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            int topPadding = Math.Max(_TypeLabel.Margin.Top, _DocumentTypeObjectReferenceValueEditorControl.Margin.Top);
            topPadding = Math.Max(topPadding, _CategoryTypeComboBox.Margin.Top);

            int bottomPadding = Math.Max(_TypeLabel.Margin.Bottom, _DocumentTypeObjectReferenceValueEditorControl.Margin.Bottom);
            bottomPadding = Math.Max(bottomPadding, _CategoryTypeComboBox.Margin.Bottom);

            int maxHeight = Math.Max(_TypeLabel.Height, _DocumentTypeObjectReferenceValueEditorControl.Height);
            maxHeight = Math.Max(maxHeight, _CategoryTypeComboBox.Height);

            // The label is bottom-aligned within the header row. Example: header 21 and label 13
            // give y = 3+8 = 11.
            _TypeLabel.Location = new Point(_TypeLabel.Margin.Left, _TypeLabel.Margin.Top + (maxHeight - _TypeLabel.Height));
            _DocumentTypeObjectReferenceValueEditorControl.Location = new Point(_TypeLabel.Location.X + (_TypeLabel.Width + _DocumentTypeObjectReferenceValueEditorControl.Margin.Left), _DocumentTypeObjectReferenceValueEditorControl.Margin.Top);
            // Continuing the example: the editor starts at 3+29+3 = 35, so the combo box is placed
            // at x = 35+225+3 = 263.
            _CategoryTypeComboBox.Location = new Point(_DocumentTypeObjectReferenceValueEditorControl.Location.X + _DocumentTypeObjectReferenceValueEditorControl.Width + _CategoryTypeComboBox.Margin.Left, _CategoryTypeComboBox.Margin.Top);
            // The grid starts just below the header row, at y = 21+3+3 = 27 in the example.
            _CategoriesDataGridView.Location = new Point(_CategoriesDataGridView.Margin.Left, maxHeight + topPadding + bottomPadding);
        }
    }
}
