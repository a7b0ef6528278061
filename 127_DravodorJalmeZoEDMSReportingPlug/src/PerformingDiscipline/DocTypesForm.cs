/*
 * Shows a dialog where the user ticks document types, with a preselection passed in at
 * construction. The constructor only stores the session and the preselected OIDs. On Load the form
 * opens the document type dictionary, binds its children to a grid and runs _InitializeColumns.
 * That method builds the columns, installs the checkbox value provider and applies the
 * preselection through SelectedDocTypes. SelectedDocTypes stays empty and ignores writes until
 * Load has created the provider. ShowAbstractCategories must therefore be set before the form is
 * shown.
 */
using System;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using SortOrder = System.Windows.Forms.SortOrder;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using DS;
using CategoriesSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.PerformingDiscipline
{
    /// <summary>
    /// Форма выбора типов документов
    /// </summary>
    public class DocTypesForm : Form
    {
        /// <summary>
        /// The OIDs are kept in _SelectedOIDs because the grid does not exist yet; they are applied
        /// only after Load has built the columns.
        /// </summary>
        public DocTypesForm(IJalmeZoSession session, OID[] selectedDocTypes)
        {
            _Session = session;
            _SelectedOIDs = selectedDocTypes;

            InitializeComponent();
        }

        #region Public properties

        /// <summary>
        /// Отображать ли отвлеченные категории документа
        /// </summary>
        public bool ShowAbstractCategories { get; set; }
        #endregion //Public properties

        #region Event handlers

        private void DocTypesForm_Load(object sender, EventArgs e)
        {
            // Opens the dictionary object and takes its Folders attribute as a property holder;
            // its child objects are the rows of the grid.
            IObjectPropertyHolder registry = (IObjectPropertyHolder)_Session.OpenObject(DocumentTypeDictionary.
                Object.OID, new TPropertyTag[] { PropertyTags.DisplayName })[Folder.Attributes.Folders.Tag];
            _DocTypesContainer = registry.OpenChildrenObjectsContainer();
            _InitializeColumns();
        }
        #endregion //Event handlers

        #region work - methods

        /// <summary>
        /// Инициализирует колонки таблицы с типами документов
        /// </summary>
        private void _InitializeColumns()
        {
            // Only the description of the category category is requested; its attribute
            // descriptions define the OID and display name columns below.
            ICategoryDescriptionHolder[] categoryDescriptions =
                _Session.CategoriesManager.GetCategories(new OID[] { CategoriesSchema.Categories.
                    CategoryCategoryOID });
            // Anything but exactly one non-null description stops loading with an exception, so
            // the grid is never left without columns.
            if ((categoryDescriptions == null) || (categoryDescriptions.Length != 1) ||
                (categoryDescriptions[0] == null))
                throw new InvalidOperationException("Categories not found");
            ICategoryDescriptionHolder categoryDescription = categoryDescriptions[0];
            //Checkbox - колонка
            IDataGridViewFieldSettings select = _DocTypesContainerControl.Columns.Add((IAttributeDescriptionHolder)null,
                                                            typeof(DataGridViewCheckBoxColumn));
            select.DataGridViewColumn.AutoSizeMode =
                DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            select.Resizable = false;
            // Column index 1 shows the category OID and column index 2 the display name, which
            // fills the remaining width and is the sort key below.
            _DocTypesContainerControl.Columns.Add(categoryDescription[PropertyTags.ObjectCategoryOID]);
            _DocTypesContainerControl.Columns.Add(categoryDescription[PropertyTags.DisplayName]).
                DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            // The new provider receives the control and its current provider and then replaces
            // that provider; SelectedDocTypes reads and writes check states through this instance.
            _ColumnValueProvider = new CheckBoxColumnValueProvider(_DocTypesContainerControl,
                _DocTypesContainerControl.ColumnValueProvider);
            _DocTypesContainerControl.ColumnValueProvider = _ColumnValueProvider;
            // The container is bound only after the columns and provider are in place.
            _DocTypesContainerControl.ObjectContainer = _DocTypesContainer;
            TableRestriction? restriction = null;
            // When abstract categories are hidden, a row passes if Abstract equals false OR
            // Abstract does not exist. For example, a type with Abstract true is hidden, while one
            // with no Abstract value is shown.
            if (!ShowAbstractCategories)
            {
                PropertyRestrictionHelper abstractPropertyRestriction = new PropertyRestrictionHelper(CategoriesSchema.
                    PropertyTags.Abstract, false, DS.relopEQ.ConstVal);
                TableRestrictionHelper li1 = new TableRestrictionHelper(PropertyRestrictionType, new
                    IRestrictionHelper[] { abstractPropertyRestriction });
                ExistRestrictionHelper abstractExistProperty = new ExistRestrictionHelper(CategoriesSchema.
                    PropertyTags.Abstract);
                TableRestrictionHelper existRestriction = new TableRestrictionHelper(ExistRestrictionType, new
                    IRestrictionHelper[] { abstractExistProperty });
                TableRestrictionHelper li2 = new TableRestrictionHelper(NotRestrictionType, new
                    IRestrictionHelper[] { existRestriction });
                TableRestrictionHelper filter = new TableRestrictionHelper(OrRestrictionType, new
                    IRestrictionHelper[] { li1, li2 });
                restriction = (TableRestriction)filter;
            }
            // A null restriction shows every child of the dictionary.
            _DocTypesContainerControl.RestrictObjectContainer(restriction);
            // Now that the provider exists, the setter applies the preselection that the
            // constructor stored.
            SelectedDocTypes = _SelectedOIDs;
            // Sorts ascending by Columns[2], the display name column.
            _DocTypesContainerControl.Sort(new IDataGridViewFieldSettings[] { _DocTypesContainerControl.
                        Columns[2] }, new SortOrder[] { SortOrder.Ascending });
            // The guard keeps index 0 from being assigned when the restriction leaves no rows.
            if (_DocTypesContainerControl.DataGridView.Rows.Count > 0)
                _DocTypesContainerControl.DataGridView.FirstDisplayedScrollingRowIndex = 0;
        }
        #endregion //work - methods

        #region Public properties

        /// <summary>
        /// Отображаемые типы документов
        /// </summary>
        public DS.OID[] SelectedDocTypes
        {
            get
            {
                // Before Load has run there is no provider, so the result is an empty array rather
                // than null.
                if (_ColumnValueProvider == null)
                    return new DS.OID[0];
                return SelectionProviderHelper.GetSelectedOIDs(_ColumnValueProvider).ToArray();
            }
            set
            {
                // Writes made before Load are dropped; only the constructor's preselection is
                // applied later.
                if (_ColumnValueProvider != null)
                    _ColumnValueProvider.SetSelection(value);
            }
        }
        #endregion //Public properties

        #region Form methods

        /// <summary>
        /// Освобождение неуправляемых ресурсов
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Инициализация обьектов
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocTypesForm));
            _DocTypesContainerControl = new ObjectContainerControl();
            _CloseButton = new Button();
            _OKButton = new Button();
            _LabelInfo = new Label();
            SuspendLayout();
            // 
            // _DocTypesContainerControl
            // 
            resources.ApplyResources(_DocTypesContainerControl, "_DocTypesContainerControl");
            _DocTypesContainerControl.IsHorizontalSplitterMoved = false;
            _DocTypesContainerControl.IsVerticalSplitterMoved = false;
            _DocTypesContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_DocTypesContainerControl.LinkedDocumentParentOID")));
            _DocTypesContainerControl.Name = "_DocTypesContainerControl";
            _DocTypesContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
            _DocTypesContainerControl.SaveSettings = false;
            _DocTypesContainerControl.ShowLinkedDocument = false;
            _DocTypesContainerControl.ViewSite = null;
            // 
            // _CloseButton
            // 
            resources.ApplyResources(_CloseButton, "_CloseButton");
            _CloseButton.DialogResult = DialogResult.Cancel;
            _CloseButton.Name = "_CloseButton";
            _CloseButton.UseVisualStyleBackColor = true;
            // 
            // _OKButton
            // 
            resources.ApplyResources(_OKButton, "_OKButton");
            _OKButton.DialogResult = DialogResult.OK;
            _OKButton.Name = "_OKButton";
            _OKButton.UseVisualStyleBackColor = true;
            // 
            // _LabelInfo
            // 
            resources.ApplyResources(_LabelInfo, "_LabelInfo");
            _LabelInfo.Name = "_LabelInfo";
            // 
            // DocTypesForm
            // 
            AcceptButton = _OKButton;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _CloseButton;
            Controls.Add(_LabelInfo);
            Controls.Add(_OKButton);
            Controls.Add(_CloseButton);
            Controls.Add(_DocTypesContainerControl);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DocTypesForm";
            Load += new EventHandler(DocTypesForm_Load);
            ResumeLayout(false);
        }
        #endregion //Form methods

        #region Constants

        /// <summary>
        /// Типы табличных ограничений
        /// </summary>
        private const int OrRestrictionType = 1;
        /// <summary>
        /// These four values are passed as the type argument of TableRestrictionHelper to build the
        /// OR, NOT, property and exist nodes of the filter.
        /// </summary>
        private const int NotRestrictionType = 2;
        private const int PropertyRestrictionType = 4;
        private const int ExistRestrictionType = 8;
        #endregion //Constants

        #region Variables

        private IJalmeZoSession _Session;
        private IObjectContainer _DocTypesContainer;
        private CheckBoxColumnValueProvider _ColumnValueProvider;
        /// <summary>
        /// Идентификаторы типов документов, для начального отображения
        /// </summary>
        private DS.OID[] _SelectedOIDs;
        private System.ComponentModel.IContainer components;
        private ObjectContainerControl _DocTypesContainerControl;
        private Button _CloseButton;
        private Button _OKButton;
        private Label _LabelInfo;
        #endregion //Variables
    }
}
