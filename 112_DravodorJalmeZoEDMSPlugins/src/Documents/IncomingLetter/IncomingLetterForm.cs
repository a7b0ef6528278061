/*
 * Drives the inplace card of an incoming letter. On activation it sets up reply-button visibility
 * and warns when an embedded SEV view reports duplicates and the registration-records attribute is
 * absent. Saving a new letter goes through CanSave, which looks up documents with the same
 * correspondent, source number and source date, then lets the user link them or cancel the save.
 * The Reply action saves the letter and opens a new outgoing letter in the department outbox,
 * prefilled from this one. The two letters are linked back to each other once the outgoing letter
 * is saved to the server.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using Dravodor.JalmeZo.EDMS.Plugins.Documents.Forms;
using Dravodor.JalmeZo.EDMS.Plugins.Documents.Forms.SelectDocuments;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Library.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.EDMS.Plugins.SEV;
using Dravodor.JalmeZo.EDMS.Plugins.SEV.Duplicates;
using Dravodor.JalmeZo.EDMS.Plugins.Documents.CitezenRequest;
using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Document = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.IncomingLetter
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class IncomingLetterForm : DocumentForm
    {
        public IncomingLetterForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Created in ActivateRoutine; UpdateActionsButtons skips it while it is still null, so
        /// button updates before activation only run the base logic.
        /// </summary>
        private ActionReplyVisibility _ActionReplyVisibility;

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            _ActionReplyVisibility = new ActionReplyVisibility(Session, _ActionManager);
            // May show a modal message box during activation, after the reply visibility helper
            // exists.
            _CheckDuplicatesSEV();
        }

        /// <summary>
        /// A failed save stops the reply before anything is created. The method also returns
        /// silently unless exactly one non-null outgoing-letter category comes back. Exceptions,
        /// including a missing window form, are shown in an error dialog instead of propagating to
        /// the caller.
        /// </summary>
        private void _ActionReply_Perform()
        {
            try
            {
                if (ObjectSite.SaveObject() == Dravodor.JalmeZo.ObjectModel.DataRepresentation.ActionStatus.Failed)
                {
                    return;
                }
                DS.OID departmentOutboxFolderOID;
                // The interface holder is disposed right after the outbox OID is read; only the
                // OID is used afterwards.
                using (var departmentInterface = new InterfaceHolder<IDepartment>(ObjectHolder.Session, "EDMS", typeof(IDepartment).ToString()))
                    departmentOutboxFolderOID = departmentInterface.Interface.OutboxFolder;
                var outgoingCategories = ObjectHolder.Session.CategoriesManager.GetCategories(new[] { CA_OutgoingLetter.CategoryId });
                if (outgoingCategories == null || outgoingCategories.Length != 1 || outgoingCategories[0] == null) return;
                var outgoingLetterCategory = outgoingCategories[0];
                using (var outgoingFolderHolder = ObjectHolder.Session.OpenObject(departmentOutboxFolderOID))
                {
                    IObjectHolder newOutgoingHolder;
                    // CreateNewForm returns the new outgoing letter through newOutgoingHolder,
                    // under the outbox folder's Documents attribute. The form and the folder
                    // holder are disposed after the modal window closes.
                    using (var windowForm = FormManager.CreateNewForm(outgoingFolderHolder, outgoingFolderHolder.Category[Folder.Attributes.Documents.Tag], outgoingLetterCategory, this, false, out newOutgoingHolder))
                    {
                        if (windowForm == null)
                        {
                            throw new InvalidOperationException("Opened form not supports IWindowForm interface.");
                        }
                        // The correspondent is read with a citizen-request tag; when set, it
                        // becomes the only entry in the outgoing letter's correspondents list.
                        var korrespondentField = Fields[PropertyTags.CitizensRequests_Request.EDMS_FIELD_KORRESPONDENT];
                        if (!korrespondentField.Empty)
                        {
                            var korrespondentOID = (DS.OID)korrespondentField.Value;
                            newOutgoingHolder[PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS].OIDs = new[] { korrespondentOID };
                        }
                        // Adds this letter to the new outgoing letter's linked documents. The
                        // reverse link is added in _ObjectHolderNewOutgoingForm_AfterSave.
                        newOutgoingHolder.AddObjects(outgoingLetterCategory[PropertyTags.CA_OutgoingLetter.EDMS_FIELD_LINKED_DOCUMENTS], new[] { ObjectHolder.Id });
                        //В новый документ - Проставить номер.
                        var sourceRegField = Fields[PropertyTags.CitizensRequests_Request.PR_REGNUMBER_SOURCE];
                        if (!sourceRegField.Empty)
                        {
                            // The sender's registration number is written into the outgoing
                            // letter's to-number field.
                            newOutgoingHolder[PropertyTags.CA_OutgoingLetter.EDMS_FIELD_TO_NUMBER].StringValue = sourceRegField.Value.ToString();
                        }
                        // Subscribed before ShowModal, so a save made inside the modal window is
                        // caught.
                        newOutgoingHolder.AfterSave += new AfterSaveObjectHolderEventHandler(_ObjectHolderNewOutgoingForm_AfterSave);
                        windowForm.ShowModal();
                    }
                }
            }
            catch (Exception ex)
            {
                Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, Resources.CaptionMessageBox);
            }
        }

        /// <summary>
        /// Acts only when a save to the server succeeds. It unsubscribes first, so the link is
        /// added once. If AddChild throws, it subscribes again so the next save retries. A save
        /// with SavingToServer or Succeeded false keeps the subscription and adds nothing.
        /// </summary>
        private void _ObjectHolderNewOutgoingForm_AfterSave(object sender, Dravodor.JalmeZo.ObjectModel.Data.AfterSaveObjectHolderEventArgs e)
        {
            var objectHolder = sender as IObjectHolder;
            if (e.SavingToServer && e.Succeeded)
            {
                objectHolder.AfterSave -= _ObjectHolderNewOutgoingForm_AfterSave;
                try
                {
                    // Adds the saved outgoing letter to this letter's linked documents on the
                    // server, under the outgoing-letter linked-documents tag.
                    ObjectHolder.Session.ObjectDataManager.AddChild(ObjectHolder.Id, PropertyTags.CA_OutgoingLetter.EDMS_FIELD_LINKED_DOCUMENTS, objectHolder.Id);
                }
                catch (Exception ex)
                {
                    objectHolder.AfterSave += _ObjectHolderNewOutgoingForm_AfterSave;
                    Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(ex, Resources.CaptionMessageBox);
                }
            }
        }

        /// <summary>
        /// When the to-number field changes, stores its text in _ToNumber, or null for a null
        /// value, and sets _ToNumberCategory to the outgoing-letter category.
        /// </summary>
        protected override void DocumentForm_AfterFieldChanged(object sender, Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.FieldChangeEventArgs e)
        {
            if (PropertyTag.Equals(e.DocumentCardField.Attribute.Tag, PropertyTags.CA_IncomingLetter.EDMS_FIELD_TO_NUMBER))
            {
                this._ToNumber = e.DocumentCardField.Value == null ? null : e.DocumentCardField.Value.ToString();
                this._ToNumberCategory = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CA_OutgoingLetter.CategoryId;
            }
        }

        /// <summary>
        /// The duplicate check runs only on an activated new card whose base CanSave is true.
        /// Because it can open a dialog, each such read of this property may prompt the user.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                var result = base.CanSave;
                if (!Activated) { return result; }
                if (IsNew & result)
                {
                    result = _CheckDubleRegistration();
                }
                return result;
            }
        }

        /// <summary>
        /// Returns false only when the user closes the duplicate dialog without OK. The other
        /// returns give true, including a disabled library setting, an empty key field or no
        /// matches; a missing field throws.
        /// </summary>
        private bool _CheckDubleRegistration()
        {
            var result = true;
            if (ObjectHolder == null || ObjectHolder.Session == null) return result;
            var configCheckDoubles = ObjectHolder.Session.GetObjectsProperties(new[] { Library.Objects.LibraryOID }, new[] { Library.Attributes.CheckSimilarDocumentsFromOneOrganization.Tag });
            // A null result or a null setting entry leaves the check on. The check is skipped when
            // the setting does not exist or its value is false.
            if (configCheckDoubles != null && configCheckDoubles[0][0] != null)
            {
                if (!configCheckDoubles[0][0].Exists) return result;
                if (!configCheckDoubles[0][0].Property.GetbVal()) return result;
            }
            IDocumentCardGridField korrespondentField = Fields[PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT];
            IDocumentCardGridField sourceRegField = Fields[PropertyTags.CA_IncomingLetter.PR_REGNUMBER_SOURCE];
            IDocumentCardGridField sourceRegDateField = Fields[PropertyTags.CA_IncomingLetter.EDMS_FIELD_CREATION_DATE_SOURCE];
            // A field missing from the card throws, while an empty field only skips the check at
            // the next step.
            if (korrespondentField == null) throw new ApplicationException("Field not found - EDMS_FIELD_KORRESPONDENT: " + DS.TPropertyTagExtensions.ToStringRepresentation(PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT));
            if (sourceRegField == null) throw new ApplicationException("Field not found - PR_REGNUMBER_SOURCE: " + DS.TPropertyTagExtensions.ToStringRepresentation(PropertyTags.CA_IncomingLetter.PR_REGNUMBER_SOURCE));
            if (sourceRegDateField == null) throw new ApplicationException("Field not found - EDMS_FIELD_CREATION_DATE_SOURCE: " + DS.TPropertyTagExtensions.ToStringRepresentation(PropertyTags.CA_IncomingLetter.EDMS_FIELD_CREATION_DATE_SOURCE));
            if (korrespondentField.Empty || sourceRegField.Empty || sourceRegDateField.Empty) return result;
            DS.OID korrespondentOID = (DS.OID)korrespondentField.Value;
            string sourceReg = (string)sourceRegField.Value;
            DateTime sourceRegDate = (DateTime)sourceRegDateField.Value;
            // The EDMS interface is disposed at the end of this block, after the dialog has
            // closed.
            using (var documentsManager = (IDocumentsManagement)ObjectHolder.Session.Session.ExternalModulesManager.GetExternalModuleInterface("EDMS", typeof(IDocumentsManagement).FullName))
            {
                var regInfo = new RegInfo();
                regInfo.Korrespondent = korrespondentOID;
                regInfo.SourceRegistrationNumber = sourceReg;
                regInfo.SourceRegistrationDate = sourceRegDate;
                // The search key holds the three values read above: correspondent, source
                // registration number and source date.
                var findedObjects = documentsManager.GetDocumentsByRegInfo(regInfo);
                if (findedObjects != null && findedObjects.Length != 0)
                {
                    // The final true lets the user press OK with nothing checked; saving then
                    // continues without adding links.
                    using (var formSelectDocuments = new SelectDubleDocuments(ObjectHolder.Session, this.FormManager, findedObjects, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CA_IncomingLetter.CategoryId, true))
                    {
                        formSelectDocuments.Icon = Resources.DocumentFormIcon;
                        formSelectDocuments.StartPosition = FormStartPosition.CenterParent;
                        formSelectDocuments.MinimizeBox = false;
                        if (formSelectDocuments.ShowDialog() != DialogResult.OK)
                        {
                            result = false;
                            return result;
                        }
                        // Checked documents are added to the new letter's linked documents. If the
                        // category lacks that attribute, they are not added and saving still
                        // proceeds.
                        var selectedOIDs = formSelectDocuments.SelectedObjects.GetKeyArray();
                        if (selectedOIDs != null && selectedOIDs.Length != 0)
                        {
                            var linkedDocumentsAttrib = ObjectHolder.Category[PropertyTags.CitizensRequests_Request.EDMS_FIELD_LINKED_DOCUMENTS];
                            if (linkedDocumentsAttrib != null)
                            {
                                ObjectHolder.AddObjects(linkedDocumentsAttrib, selectedOIDs);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Reply visibility depends on whether the card is new, so it is rechecked on every button
        /// update once activation has created the helper.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
            if (_ActionReplyVisibility != null)
            {
                this._ActionReplyVisibility.ValidateActionVisibility(this.IsNew);
            }
        }

        #region Утилиты

        private IAction _FindActionByName(string name)
        {
            if (this._ActionManager == null) return null;
            return this._ActionManager.FindAction(name);
        }

        #endregion
        #region Duplicates SEV check
        private void _CheckDuplicatesSEV()
        {
            // Only the first SEV inplace view found is checked.
            var inplaceViews = this.InplaceFormCollectionContainer.FindFormView(SEVIncomingForm.UniqueName);
            if (inplaceViews == null || inplaceViews.Length == 0) {return;}
            var duplicatesFound = inplaceViews[0].InplaceForm as IDuplicatesFound;
            if (duplicatesFound != null && duplicatesFound.DuplicatesFound)
            {
                var propHolder = ObjectHolder[Document.Attributes.RegistrationRecords.Tag];
                // No warning is shown when the property holder is null or the registration-records
                // attribute already exists.
                if (propHolder != null && !propHolder.Exists)
                {
                    MessageBox.Show(this.Parent, Dravodor.JalmeZo.EDMS.Plugins.Resource.SEVPossibleDuplicateDocument, Dravodor.JalmeZo.EDMS.Plugins.Resource.SEVFormName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }
        #endregion

        /// <summary>
        /// The base handler runs for every action first; the reply action is then handled here as
        /// well.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == Dravodor.JalmeZo.EDMS.Plugins.Documents.CitezenRequest.ActionNames.ActionReply)
            {
                _ActionReply_Perform();
                return;
            }
        }
    }
}
