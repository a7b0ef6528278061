namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
    using CategoriesSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
    using OID = DS.OID;
    using SchemaPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

    /// <summary>
    /// Picks categories (document types and the like) with check boxes: the categories of a
    /// storage object (StorageOID: the categories storage by default, or e.g. the document types
    /// dictionary) in an object list whose first column is the check box, then the icon, the name
    /// and the description. Set Session (and StorageOID), then call UpdateControl; ContainerControl
    /// can be restricted and sorted before or after. SelectedItems are the ticked categories.
    /// Written for the rebuild from its callers (037's ChooseDocumetProjectForm, parts 164 and
    /// 207); built in code, no designer.
    /// </summary>
    [ToolboxItem(true)]
    public class CategorySelectionControl : UserControl
    {
        private readonly ObjectContainerControl _ContainerControl = new ObjectContainerControl();
        private readonly CategoryCheckBoxColumnValueProvider _CheckBoxProvider;

        private IJalmeZoSession _Session;
        private OID _StorageOID = CategoriesSchema.Objects.CategoriesStorageOID;
        private IObjectHolder _Storage;
        private IObjectContainer _CategoriesContainer;

        public CategorySelectionControl()
        {
            this.SuspendLayout();
            this._ContainerControl.Dock = DockStyle.Fill;
            this._ContainerControl.Name = "_ContainerControl";
            this.Controls.Add(this._ContainerControl);
            this.Name = "CategorySelectionControl";
            this.Size = new System.Drawing.Size(400, 250);
            this.ResumeLayout(false);

            this._CheckBoxProvider = new CategoryCheckBoxColumnValueProvider(this._ContainerControl, this._ContainerControl.DefaultColumnValueProvider);
            this._CheckBoxProvider.CheckBoxColumnIndex = 0;
            this._CheckBoxProvider.ItemToggled += this._CheckBoxProvider_ItemToggled;
            this._ContainerControl.ColumnValueProvider = this._CheckBoxProvider;
        }

        /// <summary>
        /// Raised when the user ticks or unticks a category.
        /// </summary>
        public event OnSelectItemDelegate OnCategorySelect;

        /// <summary>
        /// Raised with OnCategorySelect, for callers that listen to objects.
        /// </summary>
        public event OnSelectItemDelegate OnObjectSelect;

        /// <summary>
        /// The list: restrict, sort and select through it.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObjectContainerControl ContainerControl
        {
            get { return this._ContainerControl; }
        }

        /// <summary>
        /// The categories shown; null before UpdateControl.
        /// </summary>
        [Browsable(false)]
        public IObjectContainer CategoriesContainer
        {
            get { return this._CategoriesContainer; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IJalmeZoSession Session
        {
            get { return this._Session; }
            set { this._Session = value; }
        }

        /// <summary>
        /// The object whose categories are listed; the categories storage by default.
        /// </summary>
        public OID StorageOID
        {
            get { return this._StorageOID; }
            set { this._StorageOID = value; }
        }

        /// <summary>
        /// The ticked categories; setting ticks exactly these (null: none).
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OID[] SelectedItems
        {
            get { return this._CheckBoxProvider.CheckedOIDs; }
            set { this._CheckBoxProvider.SetChecked(value); }
        }

        /// <summary>
        /// (Re)loads the categories of the storage; the ticks are kept.
        /// </summary>
        public void UpdateControl()
        {
            if (this._Session == null)
            {
                return;
            }

            this._InitializeColumns();

            this._ReleaseContainer();

            this._Storage = this._Session.OpenObject(this._StorageOID);
            IObjectPropertyHolder containerProperty = this._FindCategoriesProperty(this._Storage);
            if (containerProperty == null)
            {
                return;
            }

            this._CategoriesContainer = containerProperty.OpenChildrenObjectsContainer();
            this._ContainerControl.ObjectContainer = this._CategoriesContainer;
            this._ContainerControl.Reload();
        }

        /// <summary>
        /// The storage's categories container, or, for a dictionary, its folders.
        /// </summary>
        private IObjectPropertyHolder _FindCategoriesProperty(IObjectHolder storage)
        {
            foreach (DS.TPropertyTag tag in new DS.TPropertyTag[]
                {
                    CategoriesSchema.PropertyTags.CategoriesContainer,
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag
                })
            {
                IObjectPropertyHolder property = storage[tag];
                if (property != null && property.Attribute != null)
                {
                    return property;
                }
            }
            return null;
        }

        private void _InitializeColumns()
        {
            if (this._ContainerControl.Columns.Count != 0)
            {
                return;
            }

            IDataGridViewFieldSettings checkBox = this._ContainerControl.Columns.Add((IAttributeDescriptionHolder)null, typeof(DataGridViewCheckBoxColumn));
            checkBox.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            checkBox.Width = 24;
            checkBox.Resizable = false;

            ICategoryDescriptionHolder[] categories = this._Session.CategoriesManager.GetCategories(new OID[] { CategoriesSchema.Categories.CategoryCategoryOID });
            ICategoryDescriptionHolder categoryCategory = categories != null && categories.Length > 0 ? categories[0] : null;
            if (categoryCategory == null)
            {
                return;
            }

            IAttributeDescriptionHolder icon = categoryCategory[CategoriesSchema.PropertyTags.Icon];
            if (icon != null)
            {
                IDataGridViewFieldSettings iconColumn = this._ContainerControl.Columns.Add(icon);
                iconColumn.Width = 24;
            }

            IAttributeDescriptionHolder name = categoryCategory[SchemaPropertyTags.DisplayName];
            if (name != null)
            {
                this._ContainerControl.Columns.Add(name).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }

            IAttributeDescriptionHolder description = categoryCategory[SchemaPropertyTags.Description];
            if (description != null)
            {
                this._ContainerControl.Columns.Add(description).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
        }

        private void _CheckBoxProvider_ItemToggled(object sender, SelectItemEventArgs e)
        {
            if (this.OnCategorySelect != null)
            {
                this.OnCategorySelect(this, e);
            }
            if (this.OnObjectSelect != null)
            {
                this.OnObjectSelect(this, e);
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this._ContainerControl.DataGridView.Focus();
        }

        private void _ReleaseContainer()
        {
            if (this._CategoriesContainer != null || this._ContainerControl.ObjectContainer != null)
            {
                this._ContainerControl.ObjectContainer = null;
            }
            if (this._CategoriesContainer != null)
            {
                this._CategoriesContainer.Dispose();
                this._CategoriesContainer = null;
            }
            if (this._Storage != null)
            {
                this._Storage.Dispose();
                this._Storage = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._ReleaseContainer();
            }
            base.Dispose(disposing);
        }
    }
}
