/*
 * Dialog that lists the categories held in the document type dictionary folder, with a leading
 * check box column for ticking document types, and closes with OK or Cancel. The folder's children
 * container is opened and the grid is configured only in the Load handler, which is also when the
 * check box value provider is created. Before that, SelectedDocTypes returns an empty array and
 * ignores assignments. The OIDs passed to the constructor are ticked once the grid is set up, and
 * ShowAbstractCategories decides whether abstract categories are filtered out.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.SelectDocumentTypesForm
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.Views;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
    using CategoriesSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
    using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

    public class DocTypesForm : Form
    {
        private IJalmeZoSession _Session;
        private IObjectContainer _DocTypesContainer;
        private CheckBoxColumnValueProvider _ColumnValueProvider;
        /// <summary>
        /// Kept until Load, because the check box provider that applies the selection does not
        /// exist yet.
        /// </summary>
        private DS.OID[] _SelectedOIDs;

        private System.ComponentModel.IContainer components = null;
        private ObjectContainerControl _DocTypesContainerControl;
        private Button _CloseButton;
        private Button _OKButton;

        public DocTypesForm(IJalmeZoSession session, DS.OID[] selectedDocTypes)
        {
            _Session = session;
            _SelectedOIDs = selectedDocTypes;

            InitializeComponent();
        }

        /// <summary>
        /// Read only while the grid is set up in Load, so changing it after the form has loaded has
        /// no effect.
        /// </summary>
        public bool ShowAbstractCategories { get; set; }

        private void DocTypesForm_Load(object sender, EventArgs e)
        {
            IObjectPropertyHolder folder = _Session.OpenObject(DocumentTypeDictionary.Object.OID, new DS.TPropertyTag[] { PropertyTags.DisplayName })[Folder.Attributes.Folders.Tag];
            _DocTypesContainer = folder.OpenChildrenObjectsContainer();

            _InitializeColumns();
        }

        private void _InitializeColumns()
        {
            // Building the columns requires exactly one non-null description of the category
            // category; any other result throws InvalidOperationException.
            ICategoryDescriptionHolder[] categories = _Session.CategoriesManager.GetCategories(new DS.OID[] { CategoriesSchema.Categories.CategoryCategoryOID });
            if ((categories == null) || (categories.Length != 1) || (categories[0] == null))
                throw new InvalidOperationException("Categories not found");
            ICategoryDescriptionHolder categoryDescriptionHolder = categories[0];

            // A column with no attribute becomes the check box column at index 0. The category OID
            // column follows at index 1, and the display name column, which fills the remaining
            // width, sits at index 2.
            IDataGridViewFieldSettings checkboxColumnSettings = _DocTypesContainerControl.Columns.Add((Dravodor.JalmeZo.ObjectModel.Data.IAttributeDescriptionHolder)null, typeof(DataGridViewCheckBoxColumn));
            checkboxColumnSettings.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCellsExceptHeader;
            checkboxColumnSettings.Resizable = false;
            _DocTypesContainerControl.Columns.Add(categoryDescriptionHolder[PropertyTags.ObjectCategoryOID]);
            _DocTypesContainerControl.Columns.Add(categoryDescriptionHolder[PropertyTags.DisplayName]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // The new provider wraps the control's existing one, which keeps serving the other
            // columns, and it is installed before the container is assigned.
            _ColumnValueProvider = new CheckBoxColumnValueProvider(_DocTypesContainerControl, _DocTypesContainerControl.ColumnValueProvider);
            _DocTypesContainerControl.ColumnValueProvider = _ColumnValueProvider;
            _DocTypesContainerControl.ObjectContainer = _DocTypesContainer;
            DS.TableRestriction? tableRestriction = null;
            // The filter keeps categories whose Abstract property equals false or that lack the
            // property entirely. When ShowAbstractCategories is set, a null restriction is passed
            // instead.
            if (!ShowAbstractCategories)
            {
                PropertyRestrictionHelper abstractPropertyRestrictionHelper = new PropertyRestrictionHelper(
                    CategoriesSchema.PropertyTags.Abstract,
                    false,
                    DS.relopEQ.ConstVal);

                TableRestrictionHelper abstractFalsePropertyTableRestrictionHelper = new TableRestrictionHelper(
                    DS.resProperty.ConstVal,
                    abstractPropertyRestrictionHelper);

                ExistRestrictionHelper existAbstrPropRestrictionHelper = new ExistRestrictionHelper(
                    CategoriesSchema.PropertyTags.Abstract);

                TableRestrictionHelper existAbstrPropTableRestrictionHelper = new TableRestrictionHelper(
                    DS.resExist.ConstVal,
                    existAbstrPropRestrictionHelper);

                TableRestrictionHelper notOrTableRestrictionHelper = new TableRestrictionHelper(
                    DS.resNOT.ConstVal,
                    existAbstrPropTableRestrictionHelper);

                TableRestrictionHelper orTableRestrictionHelper = new TableRestrictionHelper(
                    DS.resOR.ConstVal,
                    abstractFalsePropertyTableRestrictionHelper,
                    notOrTableRestrictionHelper);

                tableRestriction = orTableRestrictionHelper.GetTableRestriction();
            }
            _DocTypesContainerControl.RestrictObjectContainer(tableRestriction);
            // Goes through the property setter, which applies the constructor's OIDs now that the
            // provider exists.
            SelectedDocTypes = _SelectedOIDs;
            // Sorts ascending by Columns[2], the display name column.
            _DocTypesContainerControl.Sort(new IDataGridViewFieldSettings[] { _DocTypesContainerControl.Columns[2] }, new SortOrder[] { SortOrder.Ascending });

            // FirstDisplayedScrollingRowIndex is set only when there is at least one row to scroll
            // to.
            if (_DocTypesContainerControl.DataGridView.Rows.Count > 0)
                _DocTypesContainerControl.DataGridView.FirstDisplayedScrollingRowIndex = 0;
        }
        public DS.OID[] SelectedDocTypes
        {
            get
            {
                if (_ColumnValueProvider == null)
                    return new DS.OID[0];

                return SelectionProviderHelper.GetSelectedOIDs(_ColumnValueProvider).ToArray();
            }
            set
            {
                if (_ColumnValueProvider == null)
                    return;
                _ColumnValueProvider.SetSelection(value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: OK and Cancel set the dialog result and act as the form's accept and
        /// cancel buttons, and DocTypesForm_Load is attached last.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocTypesForm));
            this._DocTypesContainerControl = new ObjectContainerControl();
            this._CloseButton = new Button();
            this._OKButton = new Button();
            this.SuspendLayout();
            // 
            // _DocTypesContainerControl
            // 
            resources.ApplyResources(this._DocTypesContainerControl, "_DocTypesContainerControl");
            this._DocTypesContainerControl.IsHorizontalSplitterMoved = false;
            this._DocTypesContainerControl.IsVerticalSplitterMoved = false;
            this._DocTypesContainerControl.LinkedDocumentParentOID = ((DS.OID)(resources.GetObject("_DocTypesContainerControl.LinkedDocumentParentOID")));
            this._DocTypesContainerControl.Name = "_DocTypesContainerControl";
            this._DocTypesContainerControl.ObjectContainerInplaceFormSizeWithPreview = new System.Drawing.Size(0, 0);
            this._DocTypesContainerControl.SaveSettings = false;
            this._DocTypesContainerControl.ShowLinkedDocument = false;
            this._DocTypesContainerControl.ViewSite = null;
            // 
            // _CloseButton
            // 
            resources.ApplyResources(this._CloseButton, "_CloseButton");
            this._CloseButton.DialogResult = DialogResult.Cancel;
            this._CloseButton.Name = "_CloseButton";
            this._CloseButton.UseVisualStyleBackColor = true;
            // 
            // _OKButton
            // 
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.DialogResult = DialogResult.OK;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            // 
            // DocTypesForm
            // 
            this.AcceptButton = this._OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._CloseButton;
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._CloseButton);
            this.Controls.Add(this._DocTypesContainerControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DocTypesForm";
            this.Load += new EventHandler(this.DocTypesForm_Load);
            this.ResumeLayout(false);
        }
    }
}
