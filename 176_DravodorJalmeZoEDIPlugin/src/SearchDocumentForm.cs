/*
 * Lets the user type a result file name, finds an outgoing-document record whose
 * ResultUniqueFileName equals it, and opens the document that holds that record. Editing the name
 * resets any previous result and enables Search only when the name is not empty. Search looks the
 * record up, stores its parent document in _ParentDocID and enables Open. Open checks read access
 * for that ID and then opens a form for it through the view site. _ParentDocID is the only state
 * the handlers share, and Open is enabled only while it holds a search result.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using ExceptionForm = Dravodor.FUIS.ErrorUI.ExceptionForm;
using StreamWriter = System.IO.StreamWriter;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using BaseRecord = Dravodor.JalmeZo.ExternalModules.EDI.Schema.BaseRecord;
using DocumentOutgoing = Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentOutgoing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.FUIS;
using Dravodor.TemplateLibrary.IO;
using static Dravodor.JalmeZo.ExternalModules.EDI.Schema.Settings;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;

namespace Dravodor.JalmeZo.EDI.Plugin
{
    public partial class SearchDocumentForm : Form
    {
        /// <summary>
        /// Parent document found by the last successful search; reset to Unspecified by a new
        /// search or by any edit of the name.
        /// </summary>
        private DS.OID _ParentDocID = Converters.OID.Unspecified;

        private IJalmeZoSession _Session;
        private IViewSite _ViewSite;

        /// <summary>
        /// Both buttons start disabled: Search waits for a non-empty name, and Open waits for a
        /// found document.
        /// </summary>
        public SearchDocumentForm(IJalmeZoSession session, IViewSite viewSite)
        {
            this.InitializeComponent();
            this._SearchButton.Enabled = false;
            this._OpenButton.Enabled = false;

            this._Session = session;
            this._ViewSite = viewSite;

            this._AdviceEvents();
        }

        private void _AdviceEvents()
        {
            this._SearchButton.Click += this._SearchButton_Click;
            this._OpenButton.Click += this._OpenButton_Click;

            this._NameTextBox.TextChanged += this._NameTextBox_TextChanged;
        }

        #region Event Handlers

        /// <summary>
        /// Read access is checked for the single stored ID; the check answers per element of the
        /// array, hence index 0. A denial is thrown and lands in the catch, so it is shown like any
        /// other error. The form is opened through the object's parent and its container attribute,
        /// with the document ID as the object to show.
        /// </summary>
        private void _OpenButton_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                //=== Checking Read Right
                if (!this._Session.ObjectDataManager.AccessControlManager
                                     .CanIReadObjects(new DS.OID[] { this._ParentDocID })[0])
                {
                    throw new JalmeZo.ApplicationServer.JalmeZoException(Resource.AccessDeniedMessage);
                }

                var docCategory = this._Session.OpenObject(this._ParentDocID).Category;

                IFormManager formManager = this._ViewSite.CreateFormManager();

                IObjectHolder objHolder = _Session.OpenObject(_ParentDocID);
                formManager.OpenForm(objHolder.Parent, objHolder.ParentContainerAttribute, _ParentDocID, null);
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, Resource.Caption);
            }

            // The cursor is reset after the catch, so it returns to the default after an error as
            // well.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// The old result is cleared first, so a search that finds nothing leaves no stale ID
        /// behind. The restriction is a single equality on the typed name, wrapped as a property
        /// restriction and then as a one-term AND. It is run over the Records containers of
        /// outgoing documents without a sort order.
        /// </summary>
        private void _SearchButton_Click(object sender, EventArgs e)
        {
            this._DocumentTextBox.Text = string.Empty;
            this._OpenButton.Enabled = false;
            this._ParentDocID = Converters.OID.Unspecified;

            var restrictName = new PropertyRestrictionHelper(BaseRecord.Attributes.ResultUniqueFileName.Tag, this._NameTextBox.Text, DS.relopEQ.ConstVal);
            var tableRestrName = new TableRestrictionHelper(DS.resProperty.ConstVal, new[] { restrictName });
            var tableRestr = new TableRestrictionHelper(DS.resAND.ConstVal, new[] { tableRestrName });

            var obj = _Session.ObjectDataManager;
            var recIDs = obj.GetObjectsInContainers(new[] { DocumentOutgoing.Attributes.Records.Tag }, tableRestr, new DS.SortOrderSet());
            if (recIDs == null || recIDs.Length == 0)
            {
                this._DocumentTextBox.Text = Resource.NoDispatchRecordsFoundText;
                return;
            }
            else
            {
                // When several records match, only the first one returned is used, and its parent
                // is the document that is shown.
                var docID = obj.AccessControlManager.GetParent(recIDs[0]);

                this._DocumentTextBox.Text = docID.ToStringRepresentation();
                this._ParentDocID = docID;

                this._OpenButton.Enabled = true;
            }
        }

        /// <summary>
        /// Any edit invalidates the found document, so the user must search again before Open is
        /// available.
        /// </summary>
        private void _NameTextBox_TextChanged(object sender, EventArgs e)
        {
            this._DocumentTextBox.Text = string.Empty;
            this._OpenButton.Enabled = false;
            this._ParentDocID = Converters.OID.Unspecified;

            _SearchButton.Enabled = false;
            if (!string.IsNullOrEmpty(this._NameTextBox.Text))
                _SearchButton.Enabled = true;
        }

        #endregion
    }
}
