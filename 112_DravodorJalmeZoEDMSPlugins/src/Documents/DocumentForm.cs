/*
 * Implements the document card form for EDMS documents that derive from the subsystem's common
 * document type. It has three jobs. First, it adds a "create project" command: this saves the
 * card, creates a new document in the user's projects folder, copies data into it and links the
 * two documents both ways. Second, on save it looks up a related document by registration number,
 * lets the user pick one when several match, and records links in both directions. A back link
 * from a new document waits for its first successful server save. Third, it disables the "append
 * references" button in the embedded document-execution form.
 */
using System;
using FUIS = Dravodor.FUIS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using ObjectModel = Dravodor.JalmeZo.ObjectModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Data = Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using System.Collections.Generic;
using SchemaCA_IncomingLetter = global::Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CA_IncomingLetter;
using TemplateLibrary = global::Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.EDMS.Plugins.Documents
{
    using Schema = global::Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using Data = Dravodor.JalmeZo.ObjectModel.Data;

    /// <summary>
    /// Форма для документов, подчиненных от общего документа подсистемы.
    /// </summary>
    [global::System.ComponentModel.ToolboxItem(false)]
    [global::System.ComponentModel.Browsable(false)]
    public class DocumentForm : ObjectModel.DataRepresentation.View.DocumentCard.DocumentCardInplaceForm, IDocumentForm
    {
        /// <summary>
        /// Уникальное имя формы.
        /// </summary>
        public static string UniqueName = typeof(DocumentForm).FullName;

        /// <summary>
        /// Registration number used by BeforeSave to look up a linked document. It stays empty
        /// unless derived code sets it, and an empty value makes the lookup return at once.
        /// </summary>
        protected string _ToNumber = string.Empty;

        /// <summary>
        /// Set only by _InitRegistration, when the user is a registrar and the document supports
        /// registration. Otherwise it stays null, and EnableNumerator and CanSave treat it as
        /// absent.
        /// </summary>
        protected RegistrationHelper _RegistrationHelper;
        /// <summary>
        /// Category searched by the registration-number lookup. While it is Unspecified,
        /// _FindDocumentByRegNumber returns without searching. The lookup also resets it to
        /// Unspecified once it finds a document.
        /// </summary>
        protected DS.OID _ToNumberCategory = Converters.OID.Unspecified;

        public DocumentForm()
        {
            InitializeComponent();
        }

        #region Свойства

        /// <summary>
        /// Gives the form framework this class's full type name, the same value as the static
        /// UniqueName.
        /// </summary>
        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        public bool EnableNumerator
        {
            set
            {
                // With no registration helper, the value is silently dropped. The setter has no
                // getter, so callers cannot read the state back.
                if (_RegistrationHelper != null)
                    _RegistrationHelper.EnableNumerator = value;
            }
        }

        #endregion

        #region Методы

        protected override void InitializeActionsButtons()
        {
            // The base class builds the action set first, so the create-project action can be
            // found here.
            base.InitializeActionsButtons();

            // Лицензия на работу с проектами документов
            string license = Session.GetLicenseValue("EDMS_Projects");

            // Кнопка создания документа-проекта
            ObjectModel.DataRepresentation.Plugins.Commands.IAction actionCreateProject = _FindActionByName(ActionNames.ActionCreateProject);
            if (actionCreateProject != null)
            {
                // Кнопка  видима, если доступен работы с проектами документов
                bool val;
                actionCreateProject.Visible = false;
                // The button shows only when the license string parses as a Boolean true. For
                // example, "True" shows it, while "1", an empty value or null leaves it hidden
                // because TryParse fails.
                if (Boolean.TryParse(license, out val) && val)
                    actionCreateProject.Visible = true;
            }
        }

        /// <summary>
        /// Реализация команды создания документа-проекта для текущего документа.
        /// </summary>
        private void _ActionCreateProject_Perform()
        {
            if (ObjectHolder == null)
                return;

            using (new global::Dravodor.FUIS.SystemWaitCursor())
            {
                // Short-circuit evaluation means the card is saved only when it is dirty. If that
                // save fails, no project is created from unsaved data.
                if (Dirty == true && SaveForm() == false) return;

                // Without a projects folder configured for the current user, the command does
                // nothing.
                if (Converters.OID.IsEmptyOrUnspecified(ProjectsFolderOID))
                    return;

                using (Data.IObjectHolder projectsFolder = ObjectHolder.Session.OpenObject(ProjectsFolderOID))
                {
                    // The new project is created through the folder's Documents attribute. A
                    // folder category without that attribute ends the command.
                    Data.IAttributeDescriptionHolder attDescr1 =
                        projectsFolder.Category[ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag];
                    if (attDescr1 == null)
                        return;

                    Data.IObjectHolder newObjectHolder;
                    IWindowForm form = FormManager.CreateNewForm(projectsFolder, attDescr1, null, this,
                                                                   false, out newObjectHolder);
                    // A null form means creation did not go ahead, so nothing is copied or linked.
                    if (form == null)
                        return;

                    #region Копирование корреспондента, если документ-исходник является входящим, а новый документ - исходящим

                    // The category checks include inheritance. The correspondent is copied only
                    // when the new document is an outgoing letter (or derives from one) and the
                    // source is an incoming letter (or derives from one).
                    if (ObjectHolder.Session.ObjectDataCategoriesManager.IsOrInheritedFrom(newObjectHolder.Category.Id,
                                                  Schema.CA_OutgoingLetter.CategoryId)
                        && ObjectHolder.Session.ObjectDataCategoriesManager.IsOrInheritedFrom(ObjectHolder.Category.Id,
                                                Schema.CA_IncomingLetter.CategoryId))
                    {
                        // копирование корреспондента
                        Data.IObjectPropertyHolder ioProp =
                              ObjectHolder[Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT];
                        // An incoming letter with no correspondent set copies nothing: neither the
                        // correspondent nor the source number.
                        if (ioProp.Exists)
                        {
                            DS.OID corresp = ioProp.OID;
                            newObjectHolder[Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS].OIDs =
                                new DS.OID[] { corresp };

                            // Скопировать текстовый номер, если указано значение во входящем документе.
                            Data.IObjectPropertyHolder incNumberProp =
                                ObjectHolder[Schema.PropertyTags.CA_IncomingLetter.PR_REGNUMBER_SOURCE];
                            // The incoming letter's source registration number becomes the
                            // outgoing letter's "to number". This happens only when both
                            // properties are present.
                            if (incNumberProp != null && incNumberProp.Exists)
                            {
                                string incNumber = incNumberProp.StringValue;
                                Data.IObjectPropertyHolder toNumberProp =
                                    newObjectHolder[Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_TO_NUMBER];

                                if (toNumberProp != null)
                                    toNumberProp.StringValue = incNumber;
                            }
                        }
                    }
                    #endregion

                    // Добавление обратной связи.
                    Data.IAttributeDescriptionHolder attributeDescription = newObjectHolder.Category[Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_LINKED_DOCUMENTS];
                    // Links the source document into the new document's linked-documents list. If
                    // the new category lacks that attribute, the step is skipped.
                    if (attributeDescription != null)
                        newObjectHolder.AddObjects(attributeDescription, new DS.OID[] { ObjectHolder.Id });

                    // Each read of CopyFieldsUniqueNames opens the document-type object again.
                    // Here it is read once for the check and once more for the copy.
                    if (CopyFieldsUniqueNames != null && CopyFieldsUniqueNames.Length > 0)
                    {
                        Data.BusinessLogic.DocumentCard.CopyDocument copyProvider =
                            new Data.BusinessLogic.DocumentCard.CopyDocument(ObjectHolder.Session);

                        // копирование
                        copyProvider.Copy(ObjectHolder, newObjectHolder, CopyFieldsUniqueNames);
                    }

                    // The form is shown only after all copying and linking, so it opens with the
                    // data already filled in.
                    form.Show();
                }
            }
        }

        /// <summary>
        /// Gets the copy fields unique names.
        /// </summary>
        protected string[] CopyFieldsUniqueNames
        {
            get
            {
                // Stays null when the document type has no field list for copying, and callers
                // treat null as "copy nothing".
                string[] fieldsUnames = null;
                // The object opened here uses the document's category ID as its own ID. The list
                // of fields to copy is stored on that object.
                using (Data.IObjectHolder documentTypeHolder = ObjectHolder.Session.OpenObject(ObjectHolder.CategoryId))
                {
                    Data.IObjectPropertyHolder prop =
                        documentTypeHolder[ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.FieldsUsedCopyingFunctionDocument.Tag];
                    if (prop != null && prop.Exists )
                        fieldsUnames = prop.StringValues;
                }

                return fieldsUnames;
            }
        }

        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
            
            ObjectModel.DataRepresentation.Plugins.Commands.IAction actionCreateProject = _FindActionByName(ActionNames.ActionCreateProject);
            // Creating a project needs a saved source document, so the action is disabled while
            // the card is new.
            if (actionCreateProject != null)
            { 
                // for new disabled
                actionCreateProject.Enabled = !IsNew;
            }
        }

        private ObjectModel.DataRepresentation.Plugins.Commands.IAction _FindActionByName(string name)
        {
            // Before the action manager exists, every lookup returns null, and callers skip the
            // action.
            if (_ActionManager == null) return null;
            else return _ActionManager.FindAction(name);
        }

        #endregion

        #region Обработчики событий

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            try
            {
                if (DocumentCardView.Fields == null) return; // Защита, в случае запрещения создания карточки из шаблона (при проблемах с регистрационными номерами!)

                // Registration must be set up first, because CanSave and EnableNumerator depend on
                // the helper it may create.
                _InitRegistration();
                _InitFields();
                _AdviceEvents();
            }
            catch (Exception exc)
            {
                // Setup errors are shown to the user instead of propagating, so activation of the
                // form completes anyway.
                FUIS.ErrorUI.ExceptionForm.ShowException(exc, this.Text);
            }
        }

        /// <summary>
        /// Инициализция запуска процесса регистрации.
        /// </summary>
        protected virtual void _InitRegistration()
        {
            // IsUserInGroups returns one flag per group passed in. With a single group, index 0 is
            // the registrar check.
            if (Session.IsUserInGroups(new DS.OID[] { Schema.Groups.Registers })[0] && RegistrationHelper.IsDocumentSupportsRegistration(ObjectHolder))
            {
                _RegistrationHelper = new RegistrationHelper(ObjectHolder, this, "DocumentForm");
            }
        }

        /// <summary>
        /// Обработка каждого переданного поля для введения доп. обработки.
        /// </summary>
        protected virtual void _InitFields()
        {
            if (IsNew)
            {
                // A new document's display-name field is prefilled with its category's display
                // name. If the card has no such field, this step is skipped.
                ObjectModel.DataRepresentation.View.DocumentCard.IDocumentCardField attributeName =
                    Fields[global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName];
                if (attributeName != null)
                    attributeName.Value = ObjectHolder.Category.DisplayName;
            }
        }

        protected virtual void _AdviceEvents()
        {
            // _UnadviceEvents, called from Shutdown, removes this handler. A new delegate instance
            // still detaches it, because delegates with the same target and method compare equal.
            AfterFieldChanged += new ObjectModel.DataRepresentation.View.DocumentCard.FieldChangeEventHandler(DocumentForm_AfterFieldChanged);
        }

        protected virtual void _UnadviceEvents()
        {
            AfterFieldChanged -= new ObjectModel.DataRepresentation.View.DocumentCard.FieldChangeEventHandler(DocumentForm_AfterFieldChanged);
        }

        /// <summary>
        /// Does nothing here. Derived forms override it to react to field changes after handlers
        /// are attached in ActivateRoutine.
        /// </summary>
        protected virtual void DocumentForm_AfterFieldChanged(object sender, ObjectModel.DataRepresentation.View.DocumentCard.FieldChangeEventArgs e)
        {
        }

        #endregion

        public override bool CanSave
        {
            get
            {
                // Both conditions must hold. The base must allow saving, and when a registration
                // helper exists, it must allow saving too.
                if (!base.CanSave) return false;
                return _RegistrationHelper == null || _RegistrationHelper.CanSave;
            }
        }

        public override void Shutdown()
        {
            // A back link still pending means the handler may still be attached to the shared
            // object holder. It is detached before the form goes away.
            if (!Converters.OID.IsEmptyOrUnspecified(_BackLinkDocumentOID) && ObjectHolder != null)
                ObjectHolder.AfterSave -= ObjectHolder_AfterSave;

            base.Shutdown();
            _UnadviceEvents();
            _UnsubscribeToActivateDocumentExecution();

            // The registration helper is released last, after every event subscription is removed.
            TemplateLibrary.Disposable.TryDisposeAndClear(ref _RegistrationHelper);
        }

        #region Поиск связанного документа по регномеру

        protected override void BeforeSave()
        {
            base.BeforeSave();
            // Runs on every save. It searches only when both the number and the category are set,
            // so after a successful lookup has reset the category, the next save skips it.
            _FindDocumentByRegNumber(_ToNumber, _ToNumberCategory);
        }

        protected override void SaveRoutine()
        {
            base.SaveRoutine();
        }

        /// <summary>
        /// OID of the document that should receive a back link to this one. It is cleared once the
        /// link is written, and it stays set while the link is still pending or failed.
        /// </summary>
        private DS.OID _BackLinkDocumentOID = Converters.OID.Unspecified;

        /// <summary>
        /// Заполнение поля связанного документа на основании регномера
        /// </summary>
        /// <param name="regNumber"></param>
        protected void _FindDocumentByRegNumber(string regNumber, DS.OID categoryOID)
        {
            // A null or empty number, or an unset category, returns without contacting the server.
            if (regNumber == null || Converters.OID.IsEmptyOrUnspecified(categoryOID)) return;

            using (new global::Dravodor.FUIS.SystemWaitCursor())
            {
                if (String.IsNullOrEmpty(regNumber)) return;

                // Поиск документа по категории и регистрационному номеру
                DS.OID[] finded;
                try
                {
                    using (Data.ExternalModules.InterfaceHolder<IDocumentsManagement> documentsManagement =
                        new Data.ExternalModules.InterfaceHolder<IDocumentsManagement>(ObjectHolder.Session, "EDMS", typeof(IDocumentsManagement).ToString()))
                    {
                        // Finds documents of the given category that carry this registration
                        // number.
                        finded = documentsManagement.Interface.GetDocumentsOIDsOnRegNumber(categoryOID, regNumber, null);
                    }
                }
                catch (KeyNotFoundException /*exc*/)
                {
                    // The EDMS interface is not reachable here, so the lookup is skipped without
                    // an error.
                    return;
                }

                if (finded == null || finded.Length < 1) return;
                // A single match is used directly, and the first entry is the default.
                DS.OID linkedDocumentOID = finded[0];

                // Если найдено более одного документа, выбор предоставляется пользователю
                if (finded.Length > 1)
                {
                    using (Forms.SelectDocuments.SelectRegisteredDocumentsForm selectDocuments =
                        new EDMS.Plugins.Documents.Forms.SelectDocuments.SelectRegisteredDocumentsForm(ObjectHolder.Session, FormManager, finded, categoryOID))
                    {
                        selectDocuments.Icon = Resources.DocumentFormIcon;
                        selectDocuments.StartPosition = FormStartPosition.CenterParent;
                        selectDocuments.MinimizeBox = false;
                        // Cancelling the choice leaves every field and link unchanged.
                        if (selectDocuments.ShowDialog() != DialogResult.OK)
                            return;

                        linkedDocumentOID = selectDocuments.SelectedDocumnet;
                    }
                }

                // Guards against the dialog returning no selection even with an OK result.
                if (Converters.OID.IsEmptyOrUnspecified(linkedDocumentOID))
                    return;

                // Заполнение атрибута
                ObjectModel.DataRepresentation.View.DocumentCard.IDocumentCardField op =
                        Fields[Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_LINKED_DOCUMENT];
                if (op != null)
                    op.Value = linkedDocumentOID;

                // Заполнение атрибута обратной связи.
                Data.IAttributeDescriptionHolder attributeDescription = ObjectHolder.Category[Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_LINKED_DOCUMENTS];
                // Records the found document in this document's own linked-documents list, in
                // addition to the single linked-document field.
                ObjectHolder.AddObjects(attributeDescription, new DS.OID[] { linkedDocumentOID });

                // запоминаем документ для создания обратной ссылки.
                _BackLinkDocumentOID = linkedDocumentOID;

                // A new document waits for ObjectHolder_AfterSave to write the back link after a
                // successful server save. A document that already exists writes it immediately.
                if (IsNew == true)
                    ObjectHolder.AfterSave += ObjectHolder_AfterSave;
                else
                    _MakeBackLinkToDocument();

                // чистим ссылочные переменные
                regNumber = String.Empty;
                // Resetting the category stops the next BeforeSave from searching again.
                _ToNumberCategory = Converters.OID.Unspecified;
            }
        }

        /// <summary>
        /// Создает обратную ссылку на текущий документ в указанном (associated) документе.
        /// </summary>
        private void _MakeBackLinkToDocument()
        {
            try
            {
                // Adds this document's ID to the linked-documents list of the other document,
                // stored on the server.
                ObjectHolder.Session.ObjectDataManager.AddChild(_BackLinkDocumentOID,
                    Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_LINKED_DOCUMENTS, ObjectHolder.Id);
                // Cleared only on success. After a failure the OID stays set, so Shutdown still
                // detaches any AfterSave handler.
                _BackLinkDocumentOID = Converters.OID.Unspecified;
            }
            catch (global::Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied exc)
            {
                // В проектной папке блокируем сообщения об ошибке в доступе.
                if (DS.OIDExtensions.IsEquals(ObjectHolder.Parent.Id, ProjectsFolderOID))
                    return;

                // Access-denied errors are shown in the access-control form, except for documents
                // whose parent is the user's projects folder.
                ObjectModel.DataRepresentation.View.AccessControl.AccessDenied.AccessDeniedForm
                    .ShowForm(ObjectHolder.Session, exc);
            }
            catch (Exception e)
            {
                FUIS.ErrorUI.ExceptionForm.ShowException(Resources.MakeBackLinkToDocumentException, e.ToString(),
                                                         Resources.MakeBackLinkToDocumentExceptionCaption);
            }
        }

        /// <summary>
        /// Создает обратную ссылку на текущий документ в указанном (associated) документе,
        /// при требовании регистрации отметки о регистрации идет после регистрации исх. документа
        /// (Попытка решить проблему DatumAlreadyExist).
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Dravodor.JalmeZo.ObjectModel.Data.AfterSaveObjectHolderEventArgs"/> instance containing the event data.</param>
        private void ObjectHolder_AfterSave(object sender, Data.AfterSaveObjectHolderEventArgs e)
        {
            // Local saves and failed saves leave the handler attached, so the next save to the
            // server tries again. After one attempt on a successful save, the handler removes
            // itself, whether or not the link succeeded.
            if (e.SavingToServer && e.Succeeded)
            {
                _MakeBackLinkToDocument();
                ObjectHolder.AfterSave -= ObjectHolder_AfterSave;
            }
        }

        #endregion

        #region Разное

        /// <summary>
        /// Возвращает признак - текущий пользователь автор документа?
        /// </summary>
        protected bool CurrentUserIsAuthor
        {
            get
            {
                if (ObjectHolder == null)
                    return false;

                // An unsaved document counts as authored by the current user. Otherwise the
                // document's owner property must exist and equal the user the session acts as.
                return IsNew ||
                    (ObjectHolder[global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID].Exists &&
                        Converters.OID.Equals(ObjectHolder[global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID].OID, ObjectHolder.Session.ActAsUserOID));
            }
        }

        /// <summary>
        /// Возвращает признак - текущий пользователь член группы «Регистраторы»?
        /// </summary>
        protected bool CurrentUserIsRegister
        {
            get
            {
                if (ObjectHolder == null)
                    return false;

                // Same single-group check as in _InitRegistration, with index 0 for the registrar
                // group.
                return ObjectHolder.Session.IsUserInGroups(new DS.OID[] { Schema.Groups.Registers })[0];
            }
        }

        /// <summary>
        /// Возвращает OID папки для размещения проектов.
        /// </summary>
        protected DS.OID ProjectsFolderOID
        {
            get
            {
                // With no object holder, the Unspecified OID is returned without caching, so a
                // later read with a holder still computes the value.
                if (ObjectHolder == null)
                    return global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                else if (_ProjectsFolderOID != null)
                    return (DS.OID)_ProjectsFolderOID;

                DS.ObjectProperty[] i =
                    ObjectHolder.Session.ObjectDataManager.GetProperties(ObjectHolder.Session.ActAsUserOID,
                        new DS.TPropertyTag[] { Schema.PropertyTags.User_ProjectSubsystem.Projects });

                // The OID is read and cached only when the first returned value has the
                // discriminator checked here. Any other result caches Unspecified, which the
                // create-project command treats as "no folder".
                if (i != null && i.Length > 0 && i[0].Value.Discriminator == 3840)
                    _ProjectsFolderOID = i[0].Value.GetoidVal();
                else
                    _ProjectsFolderOID = global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;

                return (DS.OID)_ProjectsFolderOID;
            }
        }
        /// <summary>
        /// Null means not computed yet. After the first read with an object holder, it holds either
        /// the folder OID or Unspecified for the rest of the form's life.
        /// </summary>
        private DS.OID? _ProjectsFolderOID;

        #endregion

        #region Subscription to Activate events

        /// <summary>
        /// The embedded execution form whose activation is watched. It is kept so Shutdown can
        /// unsubscribe and release it.
        /// </summary>
        private ObjectModel.DataRepresentation.Plugins.Forms.IInplaceFormView _DocumentExecutionInplaceFormView;

        public override void InstallInContainerComplete(ObjectModel.DataRepresentation.Plugins.Forms.IInplaceFormView inplaceFormView)
        {
            // Embedded forms exist only after installation in the container, so the subscription
            // is made here and not in the constructor.
            base.InstallInContainerComplete(inplaceFormView);

            // Подписка на активизацию группы
            _SubscribeToActivateDocumentExecution();
        }

        private void _SubscribeToActivateDocumentExecution()
        {

            // Only the first embedded form whose name starts with this prefix is watched. If none
            // exists, nothing is subscribed.
            _DocumentExecutionInplaceFormView = _GetInplaceFormViewByNamePrefix("EDMS_FIELD_DOCUMENT_EXECUTION");
            if (_DocumentExecutionInplaceFormView == null) return;

            _DocumentExecutionInplaceFormView.OnInplaceFormActivated += DocumentForm_OnDocumentExecutionInplaceFormActivated;
        }

        private void _UnsubscribeToActivateDocumentExecution()
        {
            if (_DocumentExecutionInplaceFormView == null) return;

            _DocumentExecutionInplaceFormView.OnInplaceFormActivated -= DocumentForm_OnDocumentExecutionInplaceFormActivated;
            _DocumentExecutionInplaceFormView = null;
        }

        /// <summary>
        /// Отключает кнопку Включить ссылки в отметке об исполнении документа.
        /// </summary>
        private void DocumentForm_OnDocumentExecutionInplaceFormActivated()
        {
            // Runs on each activation of the embedded execution form, so the button stays disabled
            // even after that form re-enables it.
            _HideButtonByActionName(_DocumentExecutionInplaceFormView, ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.AppendReferences);
        }

        /// <summary>
        /// Отключает кнопки встроенной формы по именам команд.
        /// </summary>
        /// <param name="inplaceFormView"></param>
        /// <param name="names"></param>
        private void _HideButtonByActionName(ObjectModel.DataRepresentation.Plugins.Forms.IInplaceFormView inplaceFormView, params string[] names)
        {
            // An empty name list or a missing view does nothing.
            if (inplaceFormView == null || names == null || names.Length == 0)
                return;

            // Only embedded forms that are object containers expose an action manager. Any other
            // form type is left untouched.
            ObjectModel.DataRepresentation.View.ObjectContainer.IObjectContainerInplaceForm objContInplaceForm =
                inplaceFormView.InplaceForm as ObjectModel.DataRepresentation.View.ObjectContainer.IObjectContainerInplaceForm;
            if (objContInplaceForm == null)
                return;

            foreach (string name in names)
            {
                ObjectModel.DataRepresentation.Plugins.Commands.IAction action = objContInplaceForm.ActionManager.FindAction(name);
                if (action != null)
                    action.Enabled = false;
            }
        }

        /// <summary>
        /// Возвращает первое представление встроенной формы с указанным префиксом имени.
        /// </summary>
        /// <param name="formUniqueNamePrefix"></param>
        /// <returns></returns>
        private ObjectModel.DataRepresentation.Plugins.Forms.IInplaceFormView _GetInplaceFormViewByNamePrefix(string formUniqueNamePrefix)
        {
            ObjectModel.DataRepresentation.Plugins.Forms.IInplaceFormView[] specialCaseStatusInplaceFormViews =
                        InplaceFormCollectionContainer.FindFormView(formUniqueNamePrefix);

            if (specialCaseStatusInplaceFormViews == null || specialCaseStatusInplaceFormViews.Length == 0)
                return null;

            // When several views share the prefix, only the first one returned is used.
            return specialCaseStatusInplaceFormViews[0];
        }

        #endregion

        public override void ActionPerform(string actionUniqueName)
        {
            // The base class handles the action first. The create-project command then runs only
            // for its own action name.
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == ActionNames.ActionCreateProject)
            {
                _ActionCreateProject_Perform();
                return;
            }
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer-generated disposal of the component container, followed by base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
