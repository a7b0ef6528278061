/*
 * Lets the user tick categories to leave out of the wizard's run, and on validation hands their
 * unique names to the wizard. On first show the page opens the children of the categories storage
 * object and binds them to a three-column grid: checkbox, icon and display name. It then restores
 * earlier ticks from saved settings. ColumnValueProvider keeps the ticked set as dictionary keys
 * and flips membership on checkbox clicks or Space presses. It answers the checkbox column from
 * that set and passes every other column to the grid's default provider. On validation the set is
 * saved to settings as strings and resolved to unique names.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.FUIS.Wizard;
using DS;


namespace Dravodor.JalmeZo.ObjectDeployment.Plugin.ObjectDeployment.Pages
{
    partial class SetExcludedSchemePage : Page
    {
        #region Private Fields

        /// <summary>
        /// Set from Master on every show; ValidatedPage reads this and _ColumnValueProvider, so it
        /// needs PageShown to have run at least once first.
        /// </summary>
        Wizard _Wizard;
        /// <summary>
        /// Also serves as the first-show flag: grid setup runs only while this is still null.
        /// </summary>
        IObjectContainer _CategoriesContainer;
        ColumnValueProvider _ColumnValueProvider;

        #endregion

        #region Constructors

        public SetExcludedSchemePage()
        {
            InitializeComponent();
        }

        #endregion

        #region Private Methods

        private void SetExcludedSchemePage_PageShown(object sender, ShowEventArgs e)
        {
            _Wizard = Master as Wizard;

            // Setup runs once; running it again would add the three columns a second time and
            // subscribe KeyDown twice, so later shows leave the grid and its ticks as they are.
            if (_CategoriesContainer == null)
            {
                IObjectPropertyHolder propertyHolder = _Wizard.ObjectHolder.Session.OpenObject(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID)["Categories"];

                _CategoriesContainer = propertyHolder.OpenChildrenObjectsContainer();

                _CategoriesContainer.ReSetFetchedAttributes("Unique name");

                // Uses only the first match of the lookup; its attribute descriptions supply the
                // icon and display name columns below.
                ICategoryDescriptionHolder categoryDescriptionHolder = _Wizard.ObjectHolder.Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.System.Category" })[0];

                IDataGridViewFieldSettings columnDescriptionHolder;

                //colselected
                _ExcludedCategoriesContainer.Columns.Add((IAttributeDescriptionHolder)null, typeof(DataGridViewCheckBoxColumn));

                //icon
                columnDescriptionHolder = _ExcludedCategoriesContainer.Columns.Add(categoryDescriptionHolder["Icon"], typeof(DataGridViewImageColumn));

                // Rows whose icon value is null show the first image of the shared image list.
                columnDescriptionHolder.DataGridViewColumn.DefaultCellStyle.NullValue = IconManager.ImageList.Images[0];

                //display name
                _ExcludedCategoriesContainer.Columns.Add(categoryDescriptionHolder["Display name"]);

                _ExcludedCategoriesContainer.ObjectContainer = _CategoriesContainer;

                // Wraps the grid's default provider so the icon and name columns keep their usual
                // values while the checkbox column is answered from the tick set.
                _ColumnValueProvider = new ColumnValueProvider(_ExcludedCategoriesContainer.DefaultColumnValueProvider);
                _ExcludedCategoriesContainer.ColumnValueProvider = _ColumnValueProvider;


                // Indexes 0, 1 and 2 follow the order of the Add calls above (checkbox, icon,
                // display name); reordering those calls changes which column is fixed and which
                // fills.
                _ExcludedCategoriesContainer.Columns[0].Resizable = false;
                _ExcludedCategoriesContainer.Columns[1].Resizable = false;

                _ExcludedCategoriesContainer.Columns[0].DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                _ExcludedCategoriesContainer.Columns[1].DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                _ExcludedCategoriesContainer.Columns[2].DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                _ExcludedCategoriesContainer.DataGridView.KeyDown += new KeyEventHandler(DataGridView_KeyDown);

                StringCollection collection = MasterSettings.Default.ImpExpWizard_ExcludedCategories;

                // With no saved list, setup stops here, after all columns and handlers are already
                // in place.
                if (collection == null)
                    return;

                // Each saved string is turned back into an OID key with a null value, so the
                // dictionary acts as a set and repeated entries collapse into one.
                foreach (string exCategory in collection)
                    _ColumnValueProvider._SelectedItems[Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(exCategory)] = null;
            }
        }

        /// <summary>
        /// Space toggles every selected row, not only the current one. Toggling flips each row
        /// independently: if rows 2 and 5 are selected and row 5 was ticked, row 2 becomes ticked
        /// and row 5 unticked.
        /// </summary>
        void DataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Space)
                return;

            ISelectionProvider selProvider = _ExcludedCategoriesContainer.Selection;
            int index = selProvider.GetFirstSelectedIndex();

            if (index >= 0)
                _ColumnValueProvider.SelectItem(selProvider.GetObjectOID(index));

            // Walks the selection from the first index until GetNextSelectedIndex returns a
            // negative value.
            while ((index = selProvider.GetNextSelectedIndex(index)) >= 0)
                _ColumnValueProvider.SelectItem(selProvider.GetObjectOID(index));

            // Forces a repaint so the checkbox cells query their values again and show the new
            // state.
            _ExcludedCategoriesContainer.DataGridView.Invalidate();
        }

        private void SetExcludedSchemePage_ValidatedPage(object sender, System.EventArgs e)
        {
            // A fresh collection replaces the stored one, so categories that were unticked drop
            // out of the settings.
            StringCollection collection = new StringCollection();

            foreach (KeyValuePair<OID, object> pair in _ColumnValueProvider._SelectedItems)
                collection.Add(Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(pair.Key));

            MasterSettings.Default.ImpExpWizard_ExcludedCategories = collection;
            MasterSettings.Default.Save();

            // The loop below reads catsProps[n] as the result for oids[n], with property 0 being
            // the unique name requested here; an empty selection gives empty arrays.
            OID[] oids = new OID[_ColumnValueProvider._SelectedItems.Count];
            _ColumnValueProvider._SelectedItems.Keys.CopyTo(oids, 0);
            IPropertyValueHolder[][] catsProps = _Wizard.ObjectHolder.Session.GetObjectsProperties(oids, new TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName });


            CategoryNameAndAttributeNames[] cats2exclude = new CategoryNameAndAttributeNames[oids.Length];

            for (int n = 0; n < catsProps.Length; n++)
            {
                // A category whose unique name is missing is passed on as Resource.WithoutName.
                cats2exclude[n] = new CategoryNameAndAttributeNames() { CategoryName = catsProps[n][0].Exists ? catsProps[n][0].Property.GetwstrVal() : Resource.WithoutName };
            }

            _Wizard.Categories2exclude = cats2exclude;
        }

        #endregion
    }


    /// <summary>
    /// Provides cell values and cell events for the grid: it holds the tick set and wraps another
    /// provider, and its empty members do nothing.
    /// </summary>
    class ColumnValueProvider : IColumnValueProvider
    {
        IColumnValueProvider _ColumnValueProviderBase;
        /// <summary>
        /// Keys are ticked category OIDs, matched by the OID equality comparer; values are always
        /// null. It is internal so the page can seed and read it directly.
        /// </summary>
        internal Dictionary<OID, object> _SelectedItems = new Dictionary<OID, object>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

        public ColumnValueProvider(IColumnValueProvider columnValueProviderBase)
        {
            _ColumnValueProviderBase = columnValueProviderBase;
        }

        #region IColumnValueProvider Members

        public void EditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
        }

        public void CacheData(int firstRow, int lastRow, IObjectHolder[] cachedObjects)
        {
        }

        /// <summary>
        /// Only a click in the checkbox column toggles the row's category.
        /// </summary>
        public void CellContentClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0)
                SelectItem(rowObject.Id);
        }

        public void CellContentDoubleClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
        }

        public void CellValueCommited(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
        }

        public void CellParsing(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellParsingEventArgs e)
        {
        }

        public void CellEndEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Every in-place edit is cancelled, so ticks change only through CellContentClick and the
        /// Space key; the cell is also set back to false.
        /// </summary>
        public void CellBeginEdit(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellCancelEventArgs e)
        {
            e.Cancel = true;
            columnFieldSettings.DataGridViewColumn.DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = false;
        }

        /// <summary>
        /// Column 0 shows whether the row's OID is in the tick set; all other columns come from the
        /// wrapped provider.
        /// </summary>
        public object QueryCellValue(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellValueEventArgs e)
        {
            if (e.ColumnIndex == 0)
                return _SelectedItems.ContainsKey(rowObject.Id);

            return _ColumnValueProviderBase.QueryCellValue(rowObject, columnFieldSettings, e);
        }

        public void CellClick(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellEventArgs e)
        {
        }

        public void CellMouseMove(IObjectHolder rowObject, IDataGridViewFieldSettings columnFieldSettings, DataGridViewCellMouseEventArgs e)
        {
        }

        public void MouseMove(DataGridView dataGridView, MouseEventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Toggles membership: Remove returns false when the OID is absent, and the OID is then
        /// added. A second call on the same OID removes it again.
        /// </summary>
        internal void SelectItem(OID selectionOID)
        {
            if (!_SelectedItems.Remove(selectionOID))
                _SelectedItems[selectionOID] = null;
        }
    }
}
