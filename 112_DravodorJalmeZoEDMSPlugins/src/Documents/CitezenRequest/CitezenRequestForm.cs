/*
 * Drives the card of a citizen request document. As the user edits, it keeps the applicant,
 * characteristic, people-count, address and personal-reception fields in step with each other, and
 * ActionPerform dispatches two extra actions. The reply action opens a new outgoing letter in the
 * outbox folder, prefilled from this request, and links the letter back to the request once it has
 * been saved on the server. The recurring-request action searches this folder tree for other
 * requests by the same applicant and adds the chosen ones to the linked documents. BeforeSave can
 * offer a doublet number when the global setting for automatic doublet detection is on. Two
 * boolean guards stop field writes made by the code from re-entering the change handling, and a
 * local dirty flag is combined with the base one until SaveCompleted.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Dravodor.JalmeZo.EDMS.Plugins.Documents;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ApplicationServer.Converters;
namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.CitezenRequest
{
    using System.Collections.Generic;
    using System.Linq;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.EDMS.Plugins.Documents.CitezenRequest.DoubletCitizenRequests;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CitizenRequests;
    using Dravodor.JalmeZo.ExternalModules.PhysicalPerson;
    using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Interfaces;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
    using Dravodor.FUIS;
    using Dravodor.FUIS.ErrorUI;
    using Dravodor.TemplateLibrary;
    using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
    using Schema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;

    /// <summary>
    /// Форма карточки документа обращение граждан.
    /// </summary>
    [ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public partial class CitezenRequestForm : DocumentForm
    {
        /// <summary>
        /// Уникальное имя плагина.
        /// </summary>
        public static string UniqueName = typeof(CitezenRequestForm).FullName;

        /// <summary>
        /// Концтрктор
        /// </summary>
        public CitezenRequestForm()
        {
            // The designer part only creates the component container and sets font scaling.
            InitializeComponent();
        }

        /// <summary>
        /// Shows or hides the reply action depending on whether the document is new. It is created
        /// in ActivateRoutine, so it is null until then and UpdateActionsButtons skips it.
        /// </summary>
        private ActionReplyVisibility _ActionReplyVisibility;

        /// <summary>
        /// Set when the recurring-request search adds linked documents, so Dirty reports unsaved
        /// changes even while base.Dirty is false. Cleared in SaveCompleted.
        /// </summary>
        private bool _Dirty;

        #region actions

        /// <summary>
        /// Creates a reply letter. The outbox folder comes from the EDMS module's IDepartment
        /// interface and the outgoing-letter category is loaded. A new card for that category is
        /// then created in the folder's Documents attribute with this form as owner, its fields are
        /// filled from this request, and it is shown modally. Any exception, including the one
        /// raised for a form that is not an IWindowForm, is shown in an error window instead of
        /// reaching the caller.
        /// </summary>
        private void _ActionReply_Perform()
        {
            try
            {
                DS.OID outboxFolder;
                // The interface holder is disposed straight after reading the folder OID, so only
                // the OID is kept for the later open.
                using (InterfaceHolder<IDepartment> edmsModule = new InterfaceHolder<IDepartment>(this.ObjectHolder.Session, "EDMS", typeof(IDepartment).ToString()))
                {
                    outboxFolder = edmsModule.Interface.OutboxFolder;
                }
                ICategoryDescriptionHolder[] categories = this.ObjectHolder.Session.CategoriesManager.GetCategories(new DS.OID[] { CA_OutgoingLetter.CategoryId });
                // A null result, or any count other than exactly one non-null category, ends the
                // action without a message.
                if (categories == null)
                {
                    return;
                }
                if (categories.Length != 1 || categories[0] == null)
                {
                    return;
                }
                ICategoryDescriptionHolder categoryOutgoingLetter = categories[0];
                // The folder holder stays open for the whole time the new card is shown, because
                // the card is created inside it.
                using (var folderForSearch = this.ObjectHolder.Session.OpenObject(outboxFolder))
                {
                    IObjectHolder createdObjectHolder;
                    using (
                        IWindowForm documentCardForm = this.FormManager.CreateNewForm(folderForSearch,
                                                                                      folderForSearch.Category[
                                                                                          Folder.Attributes.Documents.Tag],
                                                                                      categoryOutgoingLetter, this,
                                                                                      false, out createdObjectHolder))
                    {
                        // A null result from CreateNewForm is turned into an exception, which the
                        // outer catch then shows.
                        if (documentCardForm == null)
                        {
                            throw new InvalidOperationException("Opened form not supports IWindowForm interface.");
                        }
                        // The request's correspondent becomes the only entry of the letter's
                        // correspondents list. An empty field leaves that list as the new letter
                        // created it.
                        IDocumentCardField korrespFiled = this.Fields[
                                                                      PropertyTags.CitizensRequests_Request.EDMS_FIELD_KORRESPONDENT];
                        if (!korrespFiled.Empty)
                        {
                            DS.OID headKorrespOID = (DS.OID)korrespFiled.Value;
                            createdObjectHolder[PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS].OIDs =
                                new DS.OID[] { headKorrespOID };
                        }
                        // The request author is written to the letter's physical-person
                        // correspondents, replacing whatever the new letter held there.
                        IDocumentCardField author = this.Fields[
                                                                PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR];
                        if (!author.Empty)
                        {
                            IObjectPropertyHolder propKorreps =
                                createdObjectHolder[PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS_PHYSICAL];
                            DS.OID authorOID = (DS.OID)author.Value;
                            propKorreps.OIDs = new DS.OID[] { authorOID };
                        }
                        // The request is linked twice: it is added to the letter's
                        // linked-documents list and also set as its single linked document. This
                        // makes the letter point back at the request before it is first saved.
                        createdObjectHolder.AddObjects(
                            categoryOutgoingLetter[PropertyTags.CA_OutgoingLetter.EDMS_FIELD_LINKED_DOCUMENTS],
                            new DS.OID[] { base.ObjectHolder.Id });
                        createdObjectHolder[PropertyTags.CA_OutgoingLetter.EDMS_FIELD_LINKED_DOCUMENT].OID =
                            base.ObjectHolder.Id;
                        IDocumentCardField regSourceNumber = this.Fields[
                                                                         PropertyTags.CitizensRequests_Request.
                                                                             PR_REGNUMBER_SOURCE];
                        // The request's source registration number is copied as text into the
                        // letter's to-number field.
                        if (!regSourceNumber.Empty)
                        {
                            createdObjectHolder[PropertyTags.CA_OutgoingLetter.EDMS_FIELD_TO_NUMBER].StringValue =
                                regSourceNumber.Value.ToString();
                        }
                        // The link from request to letter needs the letter's server id, so it is
                        // deferred to the AfterSave handler. Subscribing before ShowModal ensures
                        // that a save made inside the modal card is seen.
                        createdObjectHolder.AfterSave += this.objectHolderNewForm_AfterSave;
                        documentCardForm.ShowModal();
                    }
                }
            }
            catch (Exception value)
            {
                ExceptionForm.ShowException(value, Resources.CitezenRequestText);
            }
        }

        /// <summary>
        /// Runs after each save of the reply letter. Local saves and failed saves return early and
        /// leave the handler attached, so a later server save is still caught.
        /// </summary>
        private void objectHolderNewForm_AfterSave(object sender, AfterSaveObjectHolderEventArgs e)
        {
            IObjectHolder objectHolder = sender as IObjectHolder;
            if (!e.SavingToServer || !e.Succeeded)
            {
                return;
            }
            // Detached before the server call, so that later saves of the same letter do not add
            // the child a second time after a success.
            objectHolder.AfterSave -= this.objectHolderNewForm_AfterSave;
            try
            {
                // Adds the saved letter to this request on the server, not through the card
                // fields. A failure is shown and the handler is attached again, so the next save
                // of the letter retries the link.
                this.ObjectHolder.Session.ObjectDataManager.AddChild(this.ObjectHolder.Id,
                                                                      PropertyTags.CA_OutgoingLetter.
                                                                          EDMS_FIELD_LINKED_DOCUMENTS,
                                                                      objectHolder.Id);
            }
            catch (Exception exception)
            {
                objectHolder.AfterSave += this.objectHolderNewForm_AfterSave;
                ExceptionForm.ShowException(exception, Resources.CitezenRequestText);
            }
        }

        /// <summary>
        /// Finds other requests by the same applicant. It needs both the author OID and a display
        /// name, and it refuses to search when the parent folder is not saved. It gathers the
        /// parent folder with its child folders and lists documents from all of them whose author
        /// equals this one, excluding this request. The hits go to a selection dialog with the
        /// current links pre-marked. On OK the selected OIDs are added to the linked documents and
        /// the form is marked dirty.
        /// </summary>
        private void _ActionFindRecurringCitezenRequests_Perform()
        {
            string requestAuthorName;
            DS.OID authorOfRequest = this._GetRequestAuthorName(out requestAuthorName);
            // Both values are needed: the OID drives the search restriction and the name is passed
            // to the selection dialog. For example, an author field that is set but points to a
            // person with no DisplayName gives an empty name, so the warning is shown.
            if (OID.IsEmptyOrUnspecified(authorOfRequest) || string.IsNullOrEmpty(requestAuthorName))
            {
                MessageBox.Show(Resources.TheFieldApplicantNotInstalled, Dravodor.JalmeZo.EDMS.Plugins.Documents.Resources.CaptionMessageBox,
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            try
            {
                using (new SystemWaitCursor())
                {
                    IJalmeZoSession session = this.ObjectHolder.Session;
                    IObjectHolder parent = this.ObjectHolder.Parent;
                    // A new folder has no server id, so its children could not be queried.
                    if (parent.IsNew)
                    {
                        MessageBox.Show(Resources.CannotSearchInNotSavedFolder, Dravodor.JalmeZo.EDMS.Plugins.Documents.Resources.CaptionMessageBox,
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    IObjectPropertyHolder folderDocumentsContent = parent[Folder.Attributes.Documents.Tag];
                    DS.OID parentOinFolder = parent.Id;

                    // Keys are folder OIDs compared by value through OID.EqualityComparer, so the
                    // parent and the returned child folders form a set with each folder once. The
                    // null values are never read.
                    var dictionaryFolders = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
                    dictionaryFolders[parentOinFolder] = null;
                    var allChildrenFolders = session.Session.ObjectDataManager.GetChildren(new[] { parentOinFolder },
                                                                                     new[] { Folder.Attributes.Folders.Tag },
                                                                                     default(DS.TableRestriction), false, true);
                    dictionaryFolders.FillDictionary(allChildrenFolders);

                    // Every folder in the set becomes a parent of one multi-parent container, so a
                    // single query over the Documents attribute covers the whole tree.
                    DS.OID[] allParents = dictionaryFolders.GetKeyArray();

                    using (
                        IObjectContainer foundCitezenRequests = session.OpenMultiParentChildrenObjectsContainer(allParents,
                                                                                                                new[] { folderDocumentsContent.Attribute })
                        )
                    {
                        // Two property conditions apply: the author must equal this request's
                        // author, and the object OID must differ from this request. This keeps the
                        // current document out of its own results.
                        foundCitezenRequests.Restriction =
                            new TableRestrictionHelper(0, new IRestrictionHelper[]
                                                              {
                                                                  new PropertyRestrictionHelper(PropertyTags.
                                                                                                    CitizensRequests_Request
                                                                                                    .
                                                                                                    CITIZEN_REQUEST_AUTHOR,
                                                                                                authorOfRequest,
                                                                                                DS.relopEQ.ConstVal),
                                                                  new PropertyRestrictionHelper(ObjectDataManagment.Schema.PropertyTags.ObjectOID,
                                                                                                this.ObjectHolder.Id,
                                                                                                DS.relopNE.ConstVal)
                                                              }).
                                GetTableRestriction();
                        // With no hits the user gets an information message and nothing changes.
                        if (foundCitezenRequests.Count > 0)
                        {
                            // Uses the OID comparer so that pre-marked links and dialog picks
                            // match by value. The true values are only markers.
                            Dictionary<DS.OID, object> selObjects = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
                            using (FindRecurringCitizenRequests.FindRecurringCitizenRequestsForm form = new FindRecurringCitizenRequests.FindRecurringCitizenRequestsForm(foundCitezenRequests, base.ObjectHolder.Session, requestAuthorName, this.FormManager))
                            {
                                IObjectPropertyHolder linkedDocumentsInCitizenRequest = null;
                                if (this.ObjectHolder != null)
                                {
                                    linkedDocumentsInCitizenRequest = this.ObjectHolder[
                                                                              PropertyTags.CA_IncomingLetter.
                                                                                  EDMS_FIELD_LINKED_DOCUMENTS];
                                    // Only when the linked-documents property exists are the
                                    // current links given to the dialog as SelectedObjects with
                                    // BlockSelected set.
                                    if (linkedDocumentsInCitizenRequest.Exists)
                                    {
                                        DS.OID[] oids = linkedDocumentsInCitizenRequest.OIDs;
                                        for (int k = 0; k < oids.Length; k++)
                                        {
                                            DS.OID val = oids[k];
                                            selObjects[val] = true;
                                        }
                                        form.BlockSelected = true;
                                        form.SelectedObjects = selObjects;
                                    }
                                }
                                else
                                {
                                    if (base.ObjectHolder[PropertyTags.CitizensRequests_Request.EDMS_FIELD_LINKED_DOCUMENTS].Exists)
                                    {
                                        DS.OID[] arr = base.ObjectHolder[PropertyTags.CitizensRequests_Request.EDMS_FIELD_LINKED_DOCUMENTS].OIDs;
                                        for (int i = 0; i < arr.Length; i++)
                                        {
                                            DS.OID val = arr[i];
                                            selObjects[val] = true;
                                            form.BlockSelected = true;
                                            form.SelectedObjects = selObjects;
                                        }
                                    }
                                }


                                // The dialog's whole selection, pre-marked links included, is
                                // passed to AddObjects. An empty selection or a cancel adds
                                // nothing and leaves the form clean.
                                if (form.ShowDialog(this) == DialogResult.OK)
                                {
                                    DS.OID[] newSelected = form.SelectedObjects.GetKeyArray();
                                    if (newSelected != null && newSelected.Length > 0)
                                    {
                                        IAttributeDescriptionHolder attributeDescriptionHolder = base.ObjectHolder.Category[PropertyTags.CitizensRequests_Request.EDMS_FIELD_LINKED_DOCUMENTS];
                                        base.ObjectHolder.AddObjects(attributeDescriptionHolder, newSelected);
                                        // The local flag makes Dirty true and RaiseDirtyChanged
                                        // tells listeners, so the added links are offered for
                                        // saving.
                                        _Dirty = true;
                                        this.RaiseDirtyChanged(EventArgs.Empty);
                                    }
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show(Resources.SorryRequerstNotFound, Dravodor.JalmeZo.EDMS.Plugins.Documents.Resources.CaptionMessageBox,
                                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Any failure during the search or the dialog is shown with the form caption
                // instead of being thrown.
                ExceptionForm.ShowException(exception, this.Text);
            }
        }

        #endregion

        /// <summary>
        /// True when either the base form or the recurring-request search has unsaved changes.
        /// </summary>
        public override bool Dirty
        {
            get
            {
                return base.Dirty || _Dirty;
            }
        }

        /// <summary>
        /// The local flag is cleared only after the base completion, so Dirty turns false once both
        /// parts are settled.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();
            _Dirty = false;
        }

        /// <summary>
        /// Найти объект анкетных данные автора обращения по ФИО физического лица.
        /// </summary>
        /// <param name="requestAuthorName">Возвращает Наименование автора. В случае отсутствия анкетных данных или фио.
        /// по умолчанию DS.OID.UnspecifiedObjectOID.</param>
        /// <returns>Найдённый объект или DS.OID.UnspecifiedObjectOID.</returns>
        private DS.OID _GetRequestAuthorName(out string requestAuthorName)
        {
            // The defaults, the unspecified OID and an empty name, are returned unchanged when the
            // author field is missing or empty.
            DS.OID authorOfRequest = ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
            requestAuthorName = string.Empty;
            IDocumentCardField fieldAuthor = base.Fields[PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR];
            if (fieldAuthor != null && !fieldAuthor.Empty)
            {
                // The author object is opened only to read its DisplayName and is disposed at
                // once. An author without that property gives its OID with an empty name.
                authorOfRequest = (DS.OID)fieldAuthor.Value;
                using (IObjectHolder authorHolder = this.ObjectHolder.Session.OpenObject(authorOfRequest))
                {
                    IObjectPropertyHolder requestAuthor = authorHolder[ObjectDataManagment.Schema.PropertyTags.DisplayName];
                    if (requestAuthor != null && requestAuthor.Exists)
                    {
                        requestAuthorName = requestAuthor.StringValue;
                    }
                }
            }
            return authorOfRequest;
        }

        /// <summary>
        /// After the base updates the buttons, the reply action's visibility is set from IsNew.
        /// Before ActivateRoutine the helper does not exist, so only the base part runs.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
            if (_ActionReplyVisibility != null)
            {
                _ActionReplyVisibility.ValidateActionVisibility(this.IsNew);
            }
        }

        /// <summary>
        /// Returns null while the base form has no action manager; otherwise returns whatever
        /// FindAction gives for the name.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if(base._ActionManager == null)
            {
                return null;
            }
            return base._ActionManager.FindAction(name);
        }


        /// <summary>
        /// The reply-visibility helper is built from the session and action manager after base
        /// activation. For a stored document, the author field's accessibility is set from the
        /// saved characteristic without touching the count or the characteristic. A new card waits
        /// for field edits instead.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();
            this._ActionReplyVisibility = new ActionReplyVisibility(base.Session, base._ActionManager);
            if (!this.IsNew)
            {
                this._InitFields_Zayavnik_Character_PeopleCount(false);
            }
        }

        /// <summary>
        /// Re-entry guard. It is true while _InitFieldAccessibility_RequestAuthor changes the
        /// author field, so a change event raised by that write returns from
        /// _InitFields_Zayavnik_Character_PeopleCount at once.
        /// </summary>
        private bool _UpdateStateOfRequestAuthorField;

        /// <summary>
        /// True only while _InitField_People_Count writes the count, so the change handler ignores
        /// that write.
        /// </summary>
        private bool _InitFieldPeopleCount;

        /// <summary>
        /// Обработка событий после изменения поля документа.
        /// </summary>
        protected override void DocumentForm_AfterFieldChanged(object sender, FieldChangeEventArgs e)
        {
            if (_InitFieldPeopleCount)
            {// защита от цикла!
                return;
            }
            // A change to the characteristic, author or people count reruns the characteristic
            // logic with automatic field changes allowed. A change to the request form only
            // touches personal reception, and other fields are not handled here.
            if (PropertyTag.Equals(e.DocumentCardField.Attribute.Tag, PropertyTags.CitizensRequests_Request.CitizenRequestCharacteristic)
                || PropertyTag.Equals(e.DocumentCardField.Attribute.Tag, PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR)
                || PropertyTag.Equals(e.DocumentCardField.Attribute.Tag, PropertyTags.CitizensRequests_Request.CitizensCount))
            {
                _InitFields_Zayavnik_Character_PeopleCount(true);

                if (PropertyTag.Equals(e.DocumentCardField.Attribute.Tag, PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR))
                {
                    // A cleared author is not a DS.OID, for example the null written for an
                    // anonymous request, so the person lookup is skipped.
                    if (e.DocumentCardField.Value is DS.OID)
                    {
                        DS.OID newValueOID = (DS.OID)e.DocumentCardField.Value;
                        _InitPersonCategoryAndAddressFields(newValueOID);
                    }
                }
            }
            else if (PropertyTag.Equals(e.DocumentCardField.Attribute.Tag, PropertyTags.CitizensRequests_Request.CitizenRequestForm))
            {
                _InitFields_Personal_Reception();
            }
        }

        /// <summary>
        /// дозаполняет поля карточки из анкетных данных физического лица.
        /// </summary>
        /// <param name="personID">Идентификатор физического лица.</param>
        private void _InitPersonCategoryAndAddressFields(DS.OID personID)
        {
            // Empty or unspecified ids stop here, so clearing the author changes neither the
            // category nor the address.
            if (OID.IsEmptyOrUnspecified(personID))
            {
                return;
            }
            IDocumentCardField field = null;
            using (IObjectHolder personHolder = base.ObjectHolder.Session.OpenObject(personID))
            {
                // The person's categories are copied as a whole OID array. When the person has
                // none, the request's category field keeps its current value.
                if (personHolder[Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags.CategoryOfPhysicalPerson].Exists)
                {
                    var val = personHolder[Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags.CategoryOfPhysicalPerson].OIDs;
                    this.Fields[PropertyTags.CitizensRequests_Request.CategoryPhysicalPerson].Value = val;
                }
            }
            field = this.Fields[PropertyTags.CitizensRequests_Request.PhysicalPersonAddress];
            // The address is written only into an empty, visible field, so an address already
            // present is not overwritten by a later author change.
            if (field.Empty && field.Visible)
            {
                try
                {
                    using (IPhysicalPersonManager manager = (IPhysicalPersonManager)base.ObjectHolder.Session.Session.ExternalModulesManager.GetExternalModuleInterface("Physical person subsystem", typeof(IPhysicalPersonManager).FullName))
                    {
                        // Only one person is passed, so element 0 is that person's address
                        // formatted with postal index. Any exception from the subsystem is shown
                        // with the method name as caption and leaves the address field empty.
                        string[] value = manager.GetFormattedPhysicalPersonAddress(new DS.OID[] { personID }, PhysicalPersonAddressFormat.PostIndexFullAddress);
                        field.Value = value[0];
                    }
                }
                catch (Exception exc)
                {
                    Dravodor.FUIS.ErrorUI.ExceptionForm.ShowException(exc, "_InitPersonCategoryAndAddressFields");
                }
            }
        }

        /// <summary>
        /// Applies the request characteristic. Collective and Individual make the author editable
        /// and required, while Anonimus makes it read-only, optional and empty. With
        /// allowFieldsSmartModification the people count is also aligned, and an empty
        /// characteristic is set to Individual when its field is visible. ActivateRoutine passes
        /// false, so opening a stored card only adjusts the author field's state.
        /// </summary>
        protected void _InitFields_Zayavnik_Character_PeopleCount(bool allowFieldsSmartModification)
        {
            // Returns while the author field is being reconfigured. Otherwise clearing the author
            // for an anonymous request would call back into this method from its own field change.
            if (_UpdateStateOfRequestAuthorField)
            {
                return;
            }
            IDocumentCardField field = base.Fields[PropertyTags.CitizensRequests_Request.CitizenRequestCharacteristic];
            if (!field.Empty)
            {
                DS.OID newValueOID = (DS.OID)field.Value;
                if (OID.Equals(newValueOID, CharacteristicType.Collective))
                {
                    if (allowFieldsSmartModification)
                    {
                        _InitField_People_Count(2); // @"2 - группа"
                    }
                    _InitFieldAccessibility_RequestAuthor(true);
                }
                else if (OID.Equals(newValueOID, CharacteristicType.Individual))
                {// установка Индивидуальное.
                    _InitFieldAccessibility_RequestAuthor(true);
                    if (allowFieldsSmartModification)
                    {
                        _InitField_People_Count(1); // @"1 - один"»
                    }
                }
                else if (OID.Equals(newValueOID, CharacteristicType.Anonimus))
                {// установка Аноним
                    _InitFieldAccessibility_RequestAuthor(false);
                    if (allowFieldsSmartModification)
                    {
                        _InitField_People_Count(1); // @"1 - один"
                    }
                }
            }
            else
            {// поля нет или оно пустое
                if (allowFieldsSmartModification && field.Visible)
                {// установка Индивидуальное по умолчанию.
                    // The default is written only when automatic changes are allowed and the field
                    // is visible. An invisible characteristic therefore stays empty, and the
                    // author keeps its current accessibility.
                    field.Value = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CitizenRequests.CharacteristicType.Individual;
                }

            }
        }

        /// <summary>
        /// Sets the author field state for a characteristic. Required means editable and mandatory;
        /// otherwise the field becomes read-only, optional and cleared. The field is then passed to
        /// _ValidateRequiredField so its check reflects the new state.
        /// </summary>
        protected void _InitFieldAccessibility_RequestAuthor(bool required)
        {
            try
            {
                // The flag is raised before any write to the field and lowered in finally, so even
                // a failing write does not leave the characteristic logic blocked.
                this._UpdateStateOfRequestAuthorField = true;
                IDocumentCardField field = base.Fields[PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR];
                if (required)
                {
                    field.ReadOnly = false;
                    field.ValueRequired = true;
                }
                else
                {
                    field.ReadOnly = true;
                    field.ValueRequired = false;
                    field.Value = null;
                }
                this._ValidateRequiredField(field);
            }
            finally
            {
                _UpdateStateOfRequestAuthorField = false;
            }
        }

        /// <summary>
        /// проверка соответствия количества человек выбранному говолоному способу - Индивидуально и Колективное обращение.
        /// </summary>
        /// <param name="numberNeeded">Значение Количество человек, которое должно быть установлено.</param>
        protected void _InitField_People_Count(int numberNeeded)
        {
            // An invisible count field is never changed.
            IDocumentCardField cardField = base.Fields[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CitizensRequests_Request.CitizensCount];
            if (!cardField.Visible)
            {
                return;
            }
            // An empty field counts as 0. Only a numberNeeded of 1 changes the value: a count of 0
            // or 5 becomes 1 and a count of 1 is kept. Any other requested number leaves the field
            // as it is.
            int peopleCount = 0;
            if (!cardField.Empty)
            {
                peopleCount = (int)cardField.Value;
            }
            if (numberNeeded == 1 && peopleCount != 1)
            {
                this._InitFieldPeopleCount = true;
                cardField.Value = 1;
                this._InitFieldPeopleCount = false;
            }

        }

        /// <summary>
        /// Перед сохранением.
        /// </summary>
        /// <exception cref="Dravodor.FUIS.Exceptions.InvalidFieldContentException">Выбрасывается, когда одно или несколько полей содержат некорректные значения.</exception>
        protected override void BeforeSave()
        {
            // The base checks run first, and the doublet search below only runs after them.
            base.BeforeSave();
            // проверка дублирующих обращений !!!
            DS.ObjectProperty[] objPropValueIndex =
                ObjectHolder.Session.ObjectDataManager.GetProperties(ObjectHolder.Id,
                                                                     new[]
                                                                                     {
                                                                                       PropertyTags.CitizensRequests_Request.PR_REGNUMBER
                                                                                     });
            // The doublet search runs only when the server returns no registration-number property
            // for this object. A request that already has a stored number is saved without the
            // dialog.
            if (objPropValueIndex == null || objPropValueIndex.Length == 0 || !DS.TPropertyTagExtensions.IsEquals(objPropValueIndex[0].PropertyTag, PropertyTags.CitizensRequests_Request.PR_REGNUMBER))
            {
                // The setting is read from the GlobalSettings object. A missing value or a
                // different returned tag counts as off.
                DS.ObjectProperty[] objPropGlobalValueDoubletAutomate = ObjectHolder.Session.ObjectDataManager.GetProperties(GlobalSettings.ObjectID, new[] { GlobalSettings.Attributes.AutomateIdentificationDoubletCitizenRequestsFromDuringRegistration.Tag });

                bool AutomateIdentificationDoubletCitizenRequestsFromDuringRegistration = false;
                if (objPropGlobalValueDoubletAutomate != null && objPropGlobalValueDoubletAutomate.Length > 0 && DS.TPropertyTagExtensions.IsEquals(objPropGlobalValueDoubletAutomate[0].PropertyTag, GlobalSettings.Attributes.AutomateIdentificationDoubletCitizenRequestsFromDuringRegistration.Tag))
                {
                    AutomateIdentificationDoubletCitizenRequestsFromDuringRegistration = objPropGlobalValueDoubletAutomate[0].Value.GetbVal();
                }
                if (AutomateIdentificationDoubletCitizenRequestsFromDuringRegistration)
                {
                    IDocumentCardField authorField = this.Fields[Schema.PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR];
                    if (authorField != null && !authorField.Empty)
                    {
                        DS.OID authorOID = (DS.OID)authorField.Value;
                        // Unlike the recurring-request action, this search covers only the current
                        // folder, not its child folders.
                        DS.OID currentFolderID = ObjectHolder.Parent.Id;
                        // Restricts the search to the same author and to creation dates from the
                        // window start up to now. The ascending creation-date sort means each
                        // group list holds its requests oldest first.
                        TableRestrictionHelper restrictionAuthorAndDate = _GetAuthorAndDateRestriction(authorOID);
                        DS.SortOrderSet dateSortOfCitezenRequests = new DS.SortOrderSet();
                        dateSortOfCitezenRequests.SortOrders = new DS.SortOrder[1];
                        dateSortOfCitezenRequests.SortOrders[0].Order = DS.TABLE_SORT_ASCEND.ConstVal;
                        dateSortOfCitezenRequests.SortOrders[0].SortProperty.SetPropertyTag(Schema.PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION);
                        DS.OID[] foundRequests = ObjectHolder.Session.ObjectDataManager.GetChildren(new DS.OID[] { currentFolderID }, 
                            new[] { Folder.Attributes.Documents.Tag }, 
                            restrictionAuthorAndDate, 
                            dateSortOfCitezenRequests);
                        if (foundRequests != null && foundRequests.Length > 0)
                        {
                            DS.ObjectProperty[][] foundValuesForRequests = ObjectHolder.Session.ObjectDataManager.GetProperties(foundRequests,
                            new[]
                                                                               {
                                                                                   PropertyTags.CitizensRequests_Request
                                                                                       .PR_REGNUMBER,
                                                                                   ObjectDataManagment.Schema
                                                                                                      .PropertyTags.
                                                                                       DisplayName,
                                                                                   PropertyTags.CitizensRequests_Request
                                                                                       .EDMS_FIELD_DOCUMENT_CONTENT
                                                                               });
                            // Values are matched to requests by position, so the result is used
                            // only when there is one value row per found request.
                            if (foundValuesForRequests != null && foundRequests.Length == foundValuesForRequests.Length)

                            {
                                Dictionary<string, List<DoubletData>> indexesForDoublets = new Dictionary<string, List<DoubletData>>();
                                for (int i = 0; i < foundRequests.Length; i++)
                                {
                                    // A row must hold three values with the registration number
                                    // first, or that request is left out of every group.
                                    if (foundValuesForRequests[i] != null && foundValuesForRequests[i].Length == 3)
                                    {
                                        string citezenRequestIndex = string.Empty;
                                        if (DS.TPropertyTagExtensions.IsEquals(foundValuesForRequests[i][0].PropertyTag, PropertyTags.CitizensRequests_Request.PR_REGNUMBER))
                                        {
                                            // When its tag does not match, the display name falls
                                            // back to the OID's string form and the content to an
                                            // empty string.
                                            string docDisplayName = DS.OIDExtensions.ToStringRepresentation(foundRequests[i]);
                                            string docContent = string.Empty;
                                            if (DS.TPropertyTagExtensions.IsEquals(foundValuesForRequests[i][1].PropertyTag, ObjectDataManagment.Schema.PropertyTags.DisplayName))
                                            {
                                                docDisplayName = foundValuesForRequests[i][1].Value.GetstrVal();
                                            }
                                            if (DS.TPropertyTagExtensions.IsEquals(foundValuesForRequests[i][2].PropertyTag, PropertyTags.CitizensRequests_Request.EDMS_FIELD_DOCUMENT_CONTENT))
                                            {
                                                docContent = foundValuesForRequests[i][2].Value.GetstrVal();
                                            }
                                            citezenRequestIndex = foundValuesForRequests[i][0].Value.GetstrVal();
                                            DoubletData doubletData = new DoubletData(foundRequests[i], citezenRequestIndex, docDisplayName, docContent);
                                            List<DoubletData> docInGroup = new List<DoubletData>();
                                            // Groups by registration number. A number whose last
                                            // slash-separated part is an integer is keyed by
                                            // everything before the last slash, so "12/3" and
                                            // "12/4" share group "12" and "A-5/7/2" goes to
                                            // "A-5/7". A number with no slash, or with a
                                            // non-integer last part such as "12/x", is keyed by
                                            // its full text.
                                            string[] splitedByDelimiterIndex = citezenRequestIndex.Split('/');
                                            int incrementOfDocument;
                                            if (splitedByDelimiterIndex.Length > 1 && int.TryParse(splitedByDelimiterIndex[splitedByDelimiterIndex.Length - 1], out incrementOfDocument))
                                            {// не единичное обращение - имеет окончание и требует индексной группирировки
                                                System.Text.StringBuilder groupIndex = new System.Text.StringBuilder();
                                                for (int j = 0; j < splitedByDelimiterIndex.Length - 1; j++)
                                                {
                                                    if (groupIndex.Length > 0)
                                                    {
                                                        groupIndex.Append('/');
                                                    }
                                                    groupIndex.Append(splitedByDelimiterIndex[j]);
                                                }
                                                // The first request of a group creates its list, and
                                                // later ones, arriving in date order, are appended
                                                // to it.
                                                if (indexesForDoublets.ContainsKey(groupIndex.ToString()))
                                                {
                                                    indexesForDoublets[groupIndex.ToString()].Add(doubletData);
                                                }
                                                else
                                                {// не найдена группа документов - формект по индексу и добавлчем в Дикшонари под полным индексом (для формы) первый элемент группы
                                                    docInGroup.Add(doubletData);
                                                    indexesForDoublets[groupIndex.ToString()] = docInGroup;
                                                }
                                            }
                                            else
                                            {
                                                docInGroup.Add(doubletData);
                                                indexesForDoublets[citezenRequestIndex] = docInGroup;
                                            }

                                        }
                                    }
                                }
                                // The dialog is shown only when at least one group was built, and
                                // it receives this holder together with all groups.
                                if (indexesForDoublets.Count > 0)
                                {
                                    string newDoubletNumberForRequest = null;
                                    using (DoubletCitizenRequestsForm form = new DoubletCitizenRequestsForm(this.ObjectHolder, indexesForDoublets))
                                    {
                                        if (form.ShowDialog() == DialogResult.OK)
                                        {
                                            newDoubletNumberForRequest = form.NextDoubletNumber;
                                        }
                                    }
                                    // A cancelled dialog or an empty next number leaves the
                                    // request unchanged, and the save continues.
                                    if (!string.IsNullOrEmpty(newDoubletNumberForRequest))
                                    {
                                        // The doublet number is written to the holder directly and
                                        // the delivery description is set to Doublet, both while
                                        // the save is still pending.
                                        this.ObjectHolder[PropertyTags.CitizensRequests_Request.DocumentIndexForDoubletRequest].StringValue = newDoubletNumberForRequest;
                                        IDocumentCardField fieldReceivedType = this.Fields[Schema.PropertyTags.CitizensRequests_Request.DeliveryDescription];
                                        if (fieldReceivedType != null)
                                        {
                                            fieldReceivedType.Value = Schema.CitizenRequests.DeliveryDescription.Doublet;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Получает выражение ограничения для поиска требований по наименованию и дате регистрации.
        /// </summary>
        /// <param name="requestAuthorOID"></param>
        /// <returns></returns>
        private TableRestrictionHelper _GetAuthorAndDateRestriction(DS.OID requestAuthorOID)
        {
            // The window starts on January 1 of the current year. If now minus two months falls in
            // the previous year, which happens in January and February, the start moves back two
            // months to November 1 of the previous year. For example, in March now minus two
            // months is January of the same year, so the start stays January 1. The end of the
            // window is the current moment.
            DateTime dateFilterStart = new DateTime(DateTime.Now.Year, 1, 1);
            DateTime dateFilterStop = DateTime.Now.AddMonths(-2);
            if (dateFilterStop.Year != dateFilterStart.Year)
            {
                dateFilterStart = dateFilterStart.AddMonths(-2);
            }
            DateTime currTime = DateTime.Now;
            PropertyRestrictionHelper restrictionAuthorOID = new PropertyRestrictionHelper(Schema.PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR, requestAuthorOID, DS.relopEQ.ConstVal);
            PropertyRestrictionHelper restrictionDateLow = new PropertyRestrictionHelper(Schema.PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION, dateFilterStart, DS.relopGE.ConstVal);
            PropertyRestrictionHelper restrictionDateHigh = new PropertyRestrictionHelper(Schema.PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION, currTime, DS.relopLE.ConstVal);
            // All three conditions are joined with AND.
            return new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { restrictionAuthorOID, restrictionDateLow, restrictionDateHigh });
        }

        protected void _InitFields_Personal_Reception()
        {
            // When the request form is personal reception, the visible personal-reception flag is
            // set to true. It is never reset here when the form changes to something else.
            IDocumentCardField field = base.Fields[PropertyTags.CitizensRequests_Request.CitizenRequestForm];
            if (!field.Empty && OID.Equals((DS.OID)field.Value, Schema.CitizenRequests.RequestForm.PersonalReception))
            {
                IDocumentCardField fieldPersonalReception = base.Fields[PropertyTags.CitizensRequests_Request.PersonalReception];
                if (fieldPersonalReception.Visible)
                {
                    fieldPersonalReception.Value = true;
                }
            }
        }

        /// <summary>
        /// Действие, выполняемое на форме.
        /// </summary>
        /// <param name="actionUniqueName">уникальное имя действия.</param>
        public override void ActionPerform(string actionUniqueName)
        {
            // The base always handles the name first. Only the reply and recurring-request names
            // get extra handling here; any other name ends after the base call.
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == ActionNames.ActionReply)
            {
                _ActionReply_Perform();
                return;
            }
            else if (actionUniqueName == ActionNames.ActionFindRecurringCitezenRequests)
            {
                _ActionFindRecurringCitezenRequests_Perform();
                return;
            }
        }
    }
}
