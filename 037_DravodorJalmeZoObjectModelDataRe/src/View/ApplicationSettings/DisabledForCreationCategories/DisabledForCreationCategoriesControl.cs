/*
 * Lets the user tick document types in a grid and stores the ticked OIDs as strings in the user
 * setting DisabledForCreationCategories. Initialize reads the saved strings into OIDs and disposes
 * any previous grid container. It then builds the columns once and fills the grid with children of
 * the document type dictionary's folders property that pass a restriction, sorted by display name.
 * A FunctionsColumnValueProvider backs the checkbox column, and its change event copies the ticked
 * set back into OIDs and marks the page dirty. SaveChanges keeps only OIDs that still exist before
 * it writes and saves the settings.
 */
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using System;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using System.Linq;
using OID = DS.OID;
using PropertySort = DS.PropertySort;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Categories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.DisabledForCreationCategories
{
    [System.ComponentModel.Browsable(false), System.ComponentModel.ToolboxItem(false)]
    public class DisabledForCreationCategoriesControl : BaseGlobalSettingsControl
    {
        /// <summary> Тег абстрактности типа документа. /// </summary>
        private static TPropertyTag _ABSTRACTTAG = PropertyTag.FromUInt32(720907);

        /// <summary>
        /// Set by Initialize and read by every other member, so Initialize must run before
        /// SaveChanges or ResetToDefault.
        /// </summary>
        private IJalmeZoSession _Session;

        /// <summary>
        /// Created anew on each Initialize and bound to the grid; it feeds the checkbox column and
        /// holds the ticked set in CategoriesOIDs.
        /// </summary>
        private FunctionsColumnValueProvider _ValueProvider;

        /// <summary>
        /// Null when nothing was saved, otherwise the ticked set; after any change it is whatever
        /// the provider's CategoriesOIDs returned.
        /// </summary>
        private OID[] OIDs;

        public DisabledForCreationCategoriesControl()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the child controls already exist when the font is
            // applied.
            FontApplier.ApplyFont(this);
        }

        #region Initialize

        public override void Initialize(IJalmeZoSession jalmeZoSession)
        {
            _Session = jalmeZoSession;

            // Затем установим параметры составного поля
            _ValueProvider = new FunctionsColumnValueProvider(_FixedTypesDocuments); 
            _ValueProvider.DontShowInheritance = true;
            _FixedTypesDocuments.ColumnValueProvider = _ValueProvider;

            string[] OIDStrings = _Session.UserSettingsManager.Settings.DisabledForCreationCategories;
            // A null or empty setting leaves OIDs null, so no rows start ticked.
            if (OIDStrings != null && OIDStrings.Length != 0)
                OIDs = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromStrings(OIDStrings);

            // Detaches the grid's current container and disposes it before _InitializeGridData
            // opens a new one.
            Clear();
            _InitializeGridData();

            base.Initialize(jalmeZoSession);
        }

        #endregion

        #region GlobalSettings.IGlobalSettingsControl members

        public override Control SettingsControl
        {
            get
            {
                return this;
            }
        }

        public override void SaveChanges()
        {
            if(OIDs != null && OIDs.Length != 0)
            {
                List<OID> existedOIDs = new List<OID>();
                foreach (var oid in OIDs)
                {
                    // Drops OIDs of objects that no longer exist, for example a ticked type
                    // deleted since loading: of [X, Y] with Y gone, only X is written.
                    if (_Session.ObjectDataManager.GetExistance(oid))
                        existedOIDs.Add(oid);
                }

                _Session.UserSettingsManager.Settings.DisabledForCreationCategories = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToStrings(existedOIDs.ToArray());
            }
            else
            {
                // Nothing ticked stores null rather than an empty list.
                _Session.UserSettingsManager.Settings.DisabledForCreationCategories = null;
            }

            // Changing the settings object alone is not enough; this call persists it.
            _Session.UserSettingsManager.SaveSettings();

            base.SaveChanges();
        }

        #endregion

        #region _InitializeGridData

        /// <summary>
        /// Инициализирует поля грида и добавляет данные в грид
        /// </summary>
        private void _InitializeGridData()
        {
            // Columns come first because the rows loaded below are shown through them.
            _InitializeColums();

            // Two single-term AND groups are joined by OR. A type passes if its abstract tag is
            // not true or its SearchPriority is at least 1000. For example, an abstract type with
            // priority 1200 is listed and one with 500 is not.
            PropertyRestrictionHelper abstractRestriction = new PropertyRestrictionHelper(_ABSTRACTTAG, true, relopNE.ConstVal);
            TableRestrictionHelper emptyDocTypeRestriction = new TableRestrictionHelper(resAND.ConstVal, new IRestrictionHelper[] { abstractRestriction });

            PropertyRestrictionHelper searchPriority = new PropertyRestrictionHelper(DocumentType.Attributes.SearchPriority.Tag, 1000, relopGE.ConstVal);
            TableRestrictionHelper searchPriorityRestriction = new TableRestrictionHelper(resAND.ConstVal, new IRestrictionHelper[] { searchPriority });

            TableRestrictionHelper allRestriction = new TableRestrictionHelper(resOR.ConstVal, new IRestrictionHelper[] { emptyDocTypeRestriction, searchPriorityRestriction });

            // Opens the dictionary object, takes its folders property and opens the container of
            // that property's children.
            IObjectContainer documentTypes = _Session.OpenObject(DocumentTypeDictionary.Object.OID)[Folder.Attributes.Folders.Tag].OpenChildrenObjectsContainer();
            documentTypes.Restriction = allRestriction;

            PropertySort sort = new PropertySort(); // Описывает сортировку
            sort.SetPropertyTag(PropertyTags.DisplayName);

            _FixedTypesDocuments.ObjectContainer = documentTypes;

            // Sorting is ascending by display name, using the PropertySort built above.
            documentTypes.SortOrders.Add(new DS.SortOrder(sort, DS.TABLE_SORT_ASCEND.ConstVal));

            // The same OR restriction is also handed to the grid itself.
            _FixedTypesDocuments.RestrictObjectContainer(new TableRestriction?(allRestriction));
            // The provider receives the OID of every object the restricted container holds, with
            // the count taken from the container.
            _ValueProvider.Initialize(_Session, documentTypes.GetObjectOIDs(documentTypes.Count, true));

            if (OIDs != null && OIDs.Length != 0)
            {
                // ToArray makes a new array, so the provider and the OIDs field do not share one.
                _ValueProvider.CategoriesOIDs = OIDs.ToArray();
            }

            _FixedTypesDocuments.Reload();

            // Row 0 exists only when RowCount is above zero, so scrolling to the top and clearing
            // the selection are skipped for an empty grid.
            if (_FixedTypesDocuments.DataGridView.RowCount > 0)
            {
                _FixedTypesDocuments.DataGridView.FirstDisplayedScrollingRowIndex = 0;
                _FixedTypesDocuments.Selection.ResetSelection();
            }

            // Subscribed only after the saved OIDs are pushed into the provider, so that setup
            // step cannot reach the handler and set Dirty.
            _ValueProvider.OnCategoriesOIDsChanged += _ColumnValueProvider_OnCategoriesOIDsChanged;
        }
         

        void _ColumnValueProvider_OnCategoriesOIDsChanged(object sender, EventArgs e)
        {
            // Keeps OIDs in step with the grid so SaveChanges writes what is ticked now.
            OIDs = _ValueProvider.CategoriesOIDs;
            Dirty = true;
        }
        #endregion

        #region _InitializeColums

        /// <summary>
        /// Инициализирует колонки грида
        /// </summary>
        private void _InitializeColums()
        {
            // Columns are built once; a later Initialize reuses them and only reloads the rows.
            if (_FixedTypesDocuments.Columns.Count != 0)
                return;

            // The category description for category objects supplies the attribute holders for the
            // name and description columns. If it is null, no columns are added and the next call
            // tries again.
            ICategoryDescriptionHolder categoryHolder = _Session.CategoriesManager.GetCategories(new OID[] { Categories.CategoryCategoryOID })[0];
            if (categoryHolder == null)
                return;

            // The checkbox column is added first with no attribute behind it, 24 pixels wide, not
            // resizable, and three-state.
            IDataGridViewFieldSettings checkBoxFieldSettings = _FixedTypesDocuments.Columns.Add((IAttributeDescriptionHolder)null, typeof(DataGridViewCheckBoxColumn));
            checkBoxFieldSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            checkBoxFieldSettings.Width = 24;
            checkBoxFieldSettings.Resizable = false;
            (checkBoxFieldSettings.DataGridViewColumn as DataGridViewCheckBoxColumn).ThreeState = true;

            // Имя
            IAttributeDescriptionHolder nameAttrHolder = categoryHolder[PropertyTags.DisplayName];
            // The name column exists only if the category describes DisplayName and fills the
            // spare width.
            if (nameAttrHolder != null)
            {
                IDataGridViewFieldSettings nameColumnSettings = _FixedTypesDocuments.Columns.Add(nameAttrHolder);
                nameColumnSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                nameColumnSettings.Resizable = true;
            }

            // Примечание
            IAttributeDescriptionHolder noteAttrHolder = categoryHolder[PropertyTags.Description];
            // The description column is optional in the same way and shares the spare width with
            // the name column.
            if (noteAttrHolder != null)
            {
                IDataGridViewFieldSettings noteColumnSettings = _FixedTypesDocuments.Columns.Add(noteAttrHolder);
                noteColumnSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                noteColumnSettings.Resizable = true;
            }
        }
        #endregion

        /// <summary>
        /// На панели закладки вернуться к настройка по умолчанию.
        /// </summary>
        public override void ResetToDefault()
        {
            // Clearing the provider unticks every row. OIDs is then read back from the provider,
            // so a later SaveChanges writes null if nothing is left ticked.
            _ValueProvider.CategoriesOIDs = null;
            _FixedTypesDocuments.Refresh();
            OIDs = _ValueProvider.CategoriesOIDs;
            Dirty = true;
            base.ResetToDefault();
        }

        #region Очистка объектов
        public void Clear()
        {
            // The container is detached from the grid before it is disposed, so the grid never
            // holds a disposed container.
            IObjectContainer container = _FixedTypesDocuments.ObjectContainer;
            _FixedTypesDocuments.ObjectContainer = null;
            Disposable.TryDisposeAndClear(ref container);
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private ObjectContainerControl _FixedTypesDocuments;
        private Label label1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grid and its caption label are placed from the resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DisabledForCreationCategoriesControl));
            this._FixedTypesDocuments = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerControl();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _FixedTypesDocuments
            // 
            resources.ApplyResources(this._FixedTypesDocuments, "_FixedTypesDocuments");
            this._FixedTypesDocuments.IsHorizontalSplitterMoved = false;
            this._FixedTypesDocuments.IsVerticalSplitterMoved = false;
            this._FixedTypesDocuments.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_FixedTypesDocuments.LinkedDocumentParentOID")));
            this._FixedTypesDocuments.Name = "_FixedTypesDocuments";
            this._FixedTypesDocuments.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
            this._FixedTypesDocuments.SaveSettings = false;
            this._FixedTypesDocuments.ShowLinkedDocument = false;
            this._FixedTypesDocuments.ViewSite = null;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // DisabledForCreationCategoriesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this._FixedTypesDocuments);
            this.Name = "DisabledForCreationCategoriesControl";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
