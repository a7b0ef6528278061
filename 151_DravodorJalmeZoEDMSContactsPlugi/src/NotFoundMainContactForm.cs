/*
 * Dialog with OK and Cancel buttons that lists a given set of objects in a grid. The constructor
 * opens a detached container over the ids. Load binds that container to the grid and sets up two
 * columns sorted by display name. FormClosed disposes the container, so it lives for the life of
 * the form.
 */
namespace Dravodor.JalmeZo.EDMS.Contacts.Plugin
{
    using System;
    using System.Windows.Forms;

    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Categories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Categories;
    using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;


    public partial class NotFoundMainContactForm : Form
    {
        private IJalmeZoSession _Session = null;
        private DS.OID[] _IDs = null;

        private IObjectContainer _Container = null;

        public NotFoundMainContactForm(IJalmeZoSession session, DS.OID[] ids)
        {
            this._Session = session;
            this._IDs = ids;

            // Opened before InitializeComponent; the grid receives it only in the Load handler.
            this._Container = this._Session.OpenDetachedObjectsContainer(ids);

            this.InitializeComponent();
        }

        private void _InitializeColumns()
        {
            var categories = this._Session.CategoriesManager.GetCategories(new DS.OID[] { Categories.CategoryCategoryOID });
            // One category is requested, so anything other than a single non-null result is
            // treated as an error.
            if (categories == null || categories.Length != 1 || categories[0] == null)
            {
                throw new InvalidOperationException("Categories not found");
            }

            var CategoryHolder = categories[0];

            this._ObjectContainerControl.Columns.Clear();

            this._ObjectContainerControl.Columns.Add(CategoryHolder[PropertyTags.ObjectCategoryOID]);
            // The second column, display name, fills the remaining width and is the one sorted
            // ascending below.
            this._ObjectContainerControl.Columns.Add(CategoryHolder[PropertyTags.DisplayName]).DataGridViewColumn.AutoSizeMode =
                DataGridViewAutoSizeColumnMode.Fill;

            this._ObjectContainerControl.Sort(
                new IDataGridViewFieldSettings[] { this._ObjectContainerControl.Columns[1] },
                new SortOrder[] { SortOrder.Ascending });
        }

        private void NotFoundMainContactForm_Load(object sender, EventArgs e)
        {
            // Binding comes before column setup, which reads the category and then applies the
            // sort.
            this._ObjectContainerControl.ObjectContainer = this._Container;

            this._InitializeColumns();
        }

        private void NotFoundMainContactForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the container opened in the constructor.
            if (this._Container != null)
            {
                this._Container.Dispose();
            }
        }
    }
}
