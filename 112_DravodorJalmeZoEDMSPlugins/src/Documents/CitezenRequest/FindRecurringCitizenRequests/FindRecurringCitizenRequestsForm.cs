/*
 * Adapts an object-container selection dialog to citizen requests, with columns for category icon,
 * creation date, registration number and content. Both multi-select and multi-check are enabled.
 * The constructor needs a session and keeps it, together with the citizen name and the form
 * manager, for later calls. A double-click on a row, or the open item of a context menu shown on
 * non-left clicks, opens the first selected object's form modally through the form manager.
 * InitializeForm sets the caption and columns only when exactly one citizen-request category is
 * found.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.CitezenRequest.FindRecurringCitizenRequests
{
    using System;
	using System.Windows.Forms;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using Dravodor.JalmeZo.EDMS.Plugins.ObjectsSelectionForm;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
	using Dravodor.FUIS.DataGridUI;

    public partial class FindRecurringCitizenRequestsForm : ObjectsSelectionModificationForm
    {
        private ContextMenu _ContextMenuViewDocument;
        private MenuItem _OpenItem;
        private IJalmeZoSession _Session;
        private IFormManager _FormManager;
        private string _RequestCitizenName = string.Empty;

        /// <summary>
        /// A null session throws before any field is set or any control is created.
        /// </summary>
        public FindRecurringCitizenRequestsForm(IObjectContainer container, IJalmeZoSession session, string requestCitizenName, IFormManager formManager)
            : base(container)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            _Session = session;
            _RequestCitizenName = requestCitizenName;
            _FormManager = formManager;

            InitializeComponent();

            _InitializeMenu();

            // The grid handlers are attached after InitializeComponent and _InitializeMenu, so the
            // context menu already exists when a click arrives.
            _ObjectContainerControl.DataGridView.CellMouseClick += new DataGridViewCellMouseEventHandler(DataGridView_CellMouseClick);
            _ObjectContainerControl.DataGridView.CellDoubleClick += new DataGridViewCellEventHandler(DataGridView_CellDoubleClick);
        }

        private void DataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return;
            }

            ShowForm();
        }

        private void ShowForm()
        {
            // When nothing is selected, SelectedDocumentOID returns Unspecified, and that makes
            // this method return without opening anything.
            DS.OID oid = SelectedDocumentOID;
            if (DS.OIDExtensions.IsEmptyOrUnspecified(oid))
            {
                return;
            }

            _FormManager.OpenForm(_Session, null, oid, null, false).ShowModal();
        }

        private void _InitializeMenu()
        {
            _ContextMenuViewDocument = new ContextMenu();
            // The context menu is not owned by the designer's components container, so it is
            // disposed explicitly when the form is disposed.
            Disposed += delegate { _ContextMenuViewDocument.Dispose(); };
            _OpenItem = _ContextMenuViewDocument.MenuItems.Add(Resources.OpenItemText);
            _OpenItem.Click += new EventHandler(_OpenItem_Click);
        }

        private void _OpenItem_Click(object sender, EventArgs e)
        {
            ShowForm();
        }

        private void DataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                return;
            }

            // Left clicks keep the normal grid behaviour. Any other button selects only the
            // clicked row and pops the menu at the cell's display location.
            if (e.Button == MouseButtons.Left)
            {
                return;
            }

            _ObjectContainerControl.DataGridView.ClearSelection();
            _ObjectContainerControl.DataGridView.Rows[e.RowIndex].Selected = true;
            System.Drawing.Point cellLocation = _ObjectContainerControl.DataGridView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false).Location;
            _ContextMenuViewDocument.Show(_ObjectContainerControl, cellLocation);
        }

        protected override void InitializeForm()
        {
            base.InitializeForm();

            // The citizen name passed to the constructor is formatted into the caption text.
            Caption = string.Format(Resources.SelectRepeatedTreatmentCitizens, _RequestCitizenName);
            Title = Resources.Description;

            var registryCategoryList = _Session.CategoriesManager.FindCategories(new[] { "JalmeZo.EDMS.Citizens requests.Request" });
            // If the lookup returns none, several categories, or a null entry, no columns are
            // added and the remaining grid settings are skipped.
            if (registryCategoryList == null || registryCategoryList.Length != 1 || registryCategoryList[0] == null)
            {
                return;
            }

            ICategoryDescriptionHolder citizenRequestCategory = registryCategoryList[0];

            AddColumn(citizenRequestCategory["Category"], typeof(DataGridViewImageColumn));

            //Дата создания
            AddColumn(citizenRequestCategory[PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION], typeof(DataGridViewDateTimeColumn));

            //Рег. №
            AddColumn(citizenRequestCategory[PropertyTags.CA_IncomingLetter.PR_REGNUMBER]);

            //Заголовок
            AddColumn(citizenRequestCategory[PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_CONTENT]).
                DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // Column 0 gets a fixed 24-pixel width and cannot be resized. Columns 1 to 3 are made
            // read-only.
            SetColumnWidth(0, 24);
            SetColumnResizableState(0, false);

            SetColumnReadOnlyState(1, true);
            SetColumnReadOnlyState(2, true);
            SetColumnReadOnlyState(3, true);

            ObjectContainerBackgroundColor = System.Drawing.SystemColors.Window;
            MultiSelect = true;
            MultiCheck = true;

            SetObjectContainerRestriction = true;
        }

        private DS.OID SelectedDocumentOID
        {
            get
            {
                // With MultiSelect on, only the first selected row is used. An index of -1 means
                // no selection and maps to OID.Unspecified.
                int index = _ObjectContainerControl.Selection.GetFirstSelectedIndex();
                if (index == -1)
                {
                    return OID.Unspecified;
                }

                return _ObjectContainerControl.Selection.GetObjectOID(index);
            }
        }
    }
}
