/*
 * Modal dialog that lists, each with a check box, the non-abstract categories found in the folders
 * of the categories storage that are, or inherit from, one fixed base category; the checked ones
 * are returned as the chosen document types. On load it installs the check-box column provider,
 * restricts and shows the object container, then re-checks the OIDs passed to the constructor. The
 * storage object and its children container are opened lazily and disposed when the form closes.
 * The check-box provider is kept, so SelectedDocTypes can still be read after ShowDialog returns.
 */
using System;
using Objects = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects;
using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
using System.Collections.Generic;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

using DravodorSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
    public partial class DocTypesForm : Form
    {
        /// <summary>
        /// Session used to open the categories storage and to query category inheritance. It
        /// belongs to the caller and is not disposed here.
        /// </summary>
        private IJalmeZoSession _Session = null;
        /// <summary>
        /// OIDs to pre-check on load; null or empty leaves every box unchecked.
        /// </summary>
        private DS.OID[] _SelectedOIDs = null;
        /// <summary>
        /// Wraps the container control's original column value provider to add the check-box
        /// column. It is the source of SelectedDocTypes and is not cleared on closing.
        /// </summary>
        private CheckBoxColumnValueProvider _ColumnValueProvider;

        /// <summary>
        /// Both are opened lazily by the properties below and disposed in DocTypesForm_FormClosing.
        /// </summary>
        IObjectContainer _DocumentTypesContainer;
        IObjectHolder _DocumentTypesDictionary;

        public DocTypesForm(IJalmeZoSession session, DS.OID[] selectedOIDs)
        {
            InitializeComponent();

            _Session = session;
            _SelectedOIDs = selectedOIDs;
        }

        /// <summary>
        /// _InitializeColumns must run first because it creates the provider that SetSelection
        /// uses. The restriction is applied before the container is assigned to the control.
        /// </summary>
        private void DocTypesForm_Load(object sender, EventArgs e)
        {
            _InitializeColumns();

            _ObjectContainerControl.RestrictObjectContainer(GetDocumentTypesRestriction());
            _ObjectContainerControl.ObjectContainer = DocumentTypesContainer;

            if (_SelectedOIDs != null && _SelectedOIDs.Length > 0)
            {
                ISelectionProvider aSelectionProvider = _ColumnValueProvider;
                if (aSelectionProvider != null)
                    aSelectionProvider.SetSelection(_SelectedOIDs);
            }
        }

        /// <summary>
        /// Throws InvalidOperationException unless the lookup for Category.CategoryId yields
        /// exactly one non-null description; that description's DisplayName attribute becomes the
        /// second column. The check-box column is inserted at index 0 with a fixed width of 24 and
        /// no resizing, and the name column fills the rest.
        /// </summary>
        private void _InitializeColumns()
        {
            ICategoryDescriptionHolder[] aCategories = _Session.CategoriesManager.GetCategories(new DS.OID[] { Category.CategoryId });
            if (aCategories == null || aCategories.Length != 1 || aCategories[0] == null)
                throw new InvalidOperationException("Categories not found: ");

            _ColumnValueProvider = new CheckBoxColumnValueProvider(_ObjectContainerControl, _ObjectContainerControl.ColumnValueProvider);
            _ColumnValueProvider.SelectionChanged += _ColumnValueProvider_SelectionChanged;
            _ObjectContainerControl.ColumnValueProvider = _ColumnValueProvider;

            IDataGridViewFieldSettings aCheckBoxFieldSettings =
                _ObjectContainerControl.Columns.Insert(0, (IAttributeDescriptionHolder)null, typeof(DataGridViewCheckBoxColumn));
            aCheckBoxFieldSettings.Resizable = false;
            aCheckBoxFieldSettings.Width = 24;

            IDataGridViewFieldSettings Category_DisplayName_FieldSettings = _ObjectContainerControl.Columns.Add(aCategories[0][DravodorSchema.PropertyTags.DisplayName]);
            Category_DisplayName_FieldSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        private void _ColumnValueProvider_SelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds AND(OR of ObjectOID equal to each qualifying category, NOT(Abstract equals
        /// true)). For example, if the container holds three categories and two of them are or
        /// inherit from the fixed base, the OR gets two equality terms, and any abstract one among
        /// those two is still removed by the NOT.
        /// </summary>
        private DS.TableRestriction GetDocumentTypesRestriction()
        {
            DS.TableRestriction restriction = new DS.TableRestriction();
            restriction.RestrictionType = DS.resAND.ConstVal;

            // restrict categories in the object container
            {
                DS.TableRestriction objectContainer_Restriction = new DS.TableRestriction();
                objectContainer_Restriction.RestrictionType = DS.resOR.ConstVal;

                DS.OID[] categoryOIDs = DocumentTypesContainer.GetObjectOIDs(0, true);

                // IsOrInheritedFrom compares the two arrays pairwise, so the base OID is repeated
                // once per category to match the lengths; isSubCategory[i] gives the answer for
                // categoryOIDs[i].
                DS.OID[] basePatientDataCategoryOIDs = new DS.OID[categoryOIDs.Length];

                for (int i = 0; i < basePatientDataCategoryOIDs.Length; ++i)
                    basePatientDataCategoryOIDs[i] = OID.FromString("000000043AC0273FE3784EF5BF8F6D667A16811B");

                bool[] isSubCategory = _Session.CategoriesManager.IsOrInheritedFrom(categoryOIDs, basePatientDataCategoryOIDs);

                List<DS.OID> restrictedCategoryOIDsList = new List<DS.OID>();

                for (int i = 0; i < categoryOIDs.Length; ++i)
                    if (isSubCategory[i])
                        restrictedCategoryOIDsList.Add(categoryOIDs[i]);

                objectContainer_Restriction.Restriction = new object[restrictedCategoryOIDsList.Count];

                for (int i = 0; i < restrictedCategoryOIDsList.Count; i++)
                {
                    ((object[])objectContainer_Restriction.Restriction)[i] =
                        new PropertyRestrictionHelper(
                            DravodorSchema.PropertyTags.ObjectOID,
                            restrictedCategoryOIDsList[i],
                            DS.relopEQ.ConstVal).GetRestriction();
                }

                PropertyRestrictionHelper propertyRestriction =
                    new PropertyRestrictionHelper(
                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Abstract,
                        true,
                        DS.relopEQ.ConstVal);

                TableRestrictionHelper tableRestriction =
                    new TableRestrictionHelper(
                        DS.resNOT.ConstVal, propertyRestriction);

                restriction.Restriction = new object[] { objectContainer_Restriction, tableRestriction.GetTableRestriction() };
            }

            return restriction;
        }

        /// <summary>
        /// Opens the children container of the storage's Folders property on first use. The value
        /// is cached only when it is non-null, so a missing dictionary or property returns null and
        /// is retried on the next read.
        /// </summary>
        private IObjectContainer DocumentTypesContainer
        {
            get
            {
                if (_DocumentTypesContainer != null)
                    return _DocumentTypesContainer;

                if (DocumentTypesDictionary == null)
                    return null;

                IObjectPropertyHolder aChildrenProperty = DocumentTypesDictionary[Folder.Attributes.Folders.Tag];
                if (aChildrenProperty != null)
                    _DocumentTypesContainer = aChildrenProperty.OpenChildrenObjectsContainer();

                return _DocumentTypesContainer;
            }
        }

        /// <summary>
        /// Opens the categories storage object once per form and reuses it afterwards.
        /// </summary>
        private IObjectHolder DocumentTypesDictionary
        {
            get
            {
                if (_DocumentTypesDictionary == null)
                    _DocumentTypesDictionary = _Session.OpenObject(Objects.CategoriesStorageOID);
                return _DocumentTypesDictionary;
            }
        }

        public DS.OID[] SelectedDocTypes
        {
            get
            {
                return _PrepareSelection(_ColumnValueProvider);
            }
        }
        /// <summary>
        /// Returns an empty array before the provider exists; otherwise returns the checked OIDs in
        /// the helper's order.
        /// </summary>
        private DS.OID[] _PrepareSelection(ISelectionProvider selectionProvider)
        {
            if (selectionProvider == null)
                return new DS.OID[] { };
            return SelectionProviderHelper.GetSelectedOIDs(selectionProvider).ToArray();
        }

        /// <summary>
        /// Releases the lazily opened objects and detaches the handler. The check-box provider
        /// itself stays, so SelectedDocTypes remains readable after closing.
        /// </summary>
        private void DocTypesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Disposable.TryDisposeAndClear(ref _DocumentTypesContainer);
            Disposable.TryDisposeAndClear(ref _DocumentTypesDictionary);

            if (_ColumnValueProvider != null)
            {
                _ColumnValueProvider.SelectionChanged -= _ColumnValueProvider_SelectionChanged;
            }
        }
    }
}
