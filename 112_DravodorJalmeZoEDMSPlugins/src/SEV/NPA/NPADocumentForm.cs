/*
 * Card form for an NPA project document that adds project actions to the base document card:
 * revoking the project, extending its deadline, closing the current stage, showing and printing
 * the approval status, and creating outgoing letters either for approval or to hand the project to
 * another organization. Two flags, _Revoked and _Finished, are rebuilt from stored properties on
 * each activation, and _UpdateActions uses them to enable or disable the extra actions. Every
 * action handler first saves local edits through ObjectSite. Most handlers then call the EDMS NPA
 * manager, which is fetched from the session's external module manager for that call and disposed
 * right after it. The two outgoing-letter actions open a new card modally and attach an AfterSave
 * handler; once the letter reaches the server, that handler links it to the project and copies
 * signed files through an interface that is acquired lazily and released in Shutdown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using JALMEZO = Dravodor.JalmeZo;
using FUIS = Dravodor.FUIS;
using EDMS = Dravodor.JalmeZo.ExternalModules.EDMS;
using Schema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using DT = Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using DMC = Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using DVDC = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;

namespace Dravodor.JalmeZo.EDMS.Plugins.SEV.NPA
{
	/// <summary>
	/// Форма картки документу.
	/// </summary>
	[Browsable(false)]
	[ToolboxItem(false)]
	public class NPADocumentForm: Documents.DocumentForm
	{
		/// <summary>
		/// Used as the name of the temporary subfolder that receives the generated approval report
		/// PDF.
		/// </summary>
		public const string NPA = "NPA";
		/// <summary>
		/// Уникальное имя формы.
		/// </summary>
		public static string UniqueName = typeof(NPADocumentForm).FullName;
		/// <summary>
		/// These names are compared with == in ActionPerform, which is an ordinal, case-sensitive
		/// match, so they must equal the registered action names character for character.
		/// </summary>
		const string Action_CreateOutgoing	= "NPA.Action.CreateOutgoingLetter"; //Создвть документ "лист"
		const string Action_RevokeProject	= "NPA.Action.RevokeProject";		//Отменить проект
		const string Action_AddMoreTime		= "NPA.Action.AddMoreTime";			//Добавить срок
		const string Action_CloseStage		= "NPA.Action.CloseStage";			//Завершить этап
		const string Action_Status			= "NPA.Action.ApprovalStatus";		//Статус согласования
		const string Action_Dovidka			= "NPA.Action.ApprovalReport.PDF";	//Справка о прохождении согласования
		//Передать на другую организацию
		const string Action_Transfer_To_Other_Org = "NPA.Action.Transfer to other organization";//Передать на другую организацию
		
		
		/// <summary>
		/// Fetched on first use by either outgoing-letter action, reused by both AfterSave
		/// handlers, and disposed in Shutdown.
		/// </summary>
		private EDMS::IFilesWithDigitalSignature		_FilesWithDigitalSignature = null;
		/// <summary>
		/// True when the stored project has a revoke date, or after _ActionRevoke_Perform succeeds
		/// in this session; it disables every extra action except the report.
		/// </summary>
		private bool									_Revoked					= false;
		/// <summary>
		/// True when the stored stage is above 3 or a transfer date exists, or after a transfer
		/// letter is saved to the server; it disables the same actions as _Revoked.
		/// </summary>
		private bool									_Finished					= false;

#region создание и инициализация формы

        /// <summary>
		/// Конструктор для Framework.
		/// </summary>
		public NPADocumentForm()
		{
		}



        /// <summary>
        /// Действия при инициализации - заполнение поля GUID
        /// </summary>
        protected override void _InitFields()
        {
            // Base initialization runs first. The defaults below are then written only for objects
            // not yet saved, so reopening an existing project never overwrites its stored GUID or
            // stage.
            base._InitFields();
            if (this.ObjectHolder.IsNew)
            {
                // The indexer may return null when the card layout has no such field, and then the
                // default is simply not written.
                DVDC::IDocumentCardField field = this.Fields[Schema.SEV.NPADocument.Attributes.NPAGuid.Tag];
                if (field != null)
                {
                    // Guid.ToString() gives the hyphenated 36-character form, which is then
                    // upper-cased, for example "3F2504E0-4F89-11D3-9A0C-0305E82C3301".
                    string val = Guid.NewGuid().ToString().ToUpper();
                    field.Value = val;
                }
                DVDC::IDocumentCardField stageField = this.Fields[Schema.SEV.NPADocument.Attributes.NPAStage.Tag];
                if (stageField != null)
                {
                    // The manager is disposed by the using block as soon as the default stage has
                    // been read.
                    using (EDMS::SEV.INPAManager npaMan = (EDMS::SEV.INPAManager)this.Session.ExternalModuleManager.GetExternalModuleInterface("EDMS", typeof(EDMS::SEV.INPAManager).ToString()))
                    {
                        EDMS::SEV.NPAStage initialStage = npaMan.GetDefaultInitialStage();
                        // The enum is stored as its integer value; ActivateRoutine and
                        // _TryGetStage later read it back as an int and compare it numerically.
                        stageField.Value = (int)initialStage;
                    }
                }
            }
        }



        /// <summary>
        /// Действия при активации.
        /// </summary>
        protected override void ActivateRoutine()
        {
            // Both flags are cleared before anything else, so each activation reflects only the
            // properties of the object now held, never those of an earlier one.
            _Revoked = false;
            _Finished = false;
            base.ActivateRoutine();
            // Only the presence of a revoke date counts; its value is not inspected.
            JALMEZO::ObjectModel.Data.IObjectPropertyHolder revokeDate = this.ObjectHolder[Schema.SEV.NPADocument.Attributes.RevokeDate.Tag];
            if (revokeDate != null && revokeDate.Exists)
            {
                _Revoked = true;
            }
            JALMEZO::ObjectModel.Data.IObjectPropertyHolder stageProp = this.ObjectHolder[Schema.SEV.NPADocument.Attributes.NPAStage.Tag];
            // Any stage number above 3 counts as finished. For example, stage 4 sets the flag,
            // while stage 3 leaves it false unless a transfer date also exists.
            if (stageProp != null && stageProp.Exists && stageProp.IntValue > 3)
            {
                _Finished = true;
            }
            //если передали экземпляр во внешнюю организацию тогда этот процесс завершён.
            JALMEZO::ObjectModel.Data.IObjectPropertyHolder transferToOtherOrgDate = this.ObjectHolder[Schema.SEV.NPADocument.Attributes.TransferDate.Tag];
            // This is checked independently of the stage, so a transfer at stage 3 also marks the
            // project finished.
            if (transferToOtherOrgDate != null && transferToOtherOrgDate.Exists)
            {   
                _Finished = true;
            }
            
            // Runs after both flags are final, so the button states match the stored project.
            _UpdateActions();
        }


#endregion //создание и инициализация формы

#region работа с действиями формы

        /// <summary>
        /// Отменить проект
        /// </summary>
        void _ActionRevoke_Perform()
        {
            // Any exception from saving, the dialog or the server call is caught and shown with
            // this action's caption; nothing propagates to the caller.
            try
            {
                //сохранить сначала локальные изменения
                DT::ActionStatus saveStatus = ObjectSite.SaveObject();
                // Only Failed aborts; any other save status lets the action continue.
                if (DT::ActionStatus.Failed == saveStatus)
                {
                    return;	//была нажначата отмена сохранения, выходим
                }
                // Revoking needs an activated project, which is judged by the presence of its URN
                // property (see _ProjectWasActivated).
                if (!_ProjectWasActivated())
                {//если проект не активированный - то не позволим отменить
                    MessageBox.Show(Parent, Resource.NPAProjectNotActivated, Resource.ActionNPARevoke, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                RevokeForm frm = new RevokeForm();
                DT::View.FontApplier.ApplyFont(frm);
                DialogResult result = frm.ShowDialog(Parent); //тут меняются значения полей текущей формы.
                // If the dialog is cancelled or closed, nothing is sent to the server and the
                // flags stay unchanged.
                if (result != DialogResult.OK)
                {
                    return;
                }
                string comment = frm.RevokeComment;
                // Line breaks are collapsed so the comment is sent as a single line.
                // Environment.NewLine is replaced first, so on Windows "a\r\nb" becomes "a b" with
                // one space rather than two; any stray lone \r or \n is then replaced too. A null
                // comment is passed through unchanged.
                if (comment != null) comment = comment.Replace(Environment.NewLine, " ").Replace('\r', ' ').Replace('\n', ' ');
                // The wait cursor is disposed when the block exits, even if Revoke throws.
                using (new FUIS::SystemWaitCursor())
                {
                    using (EDMS::SEV.INPAManager npaManager = (EDMS::SEV.INPAManager)this.Session.ExternalModuleManager.GetExternalModuleInterface("EDMS", typeof(EDMS::SEV.INPAManager).ToString()))
                    {
                        npaManager.Revoke(ObjectHolder.Id, comment);
                    }
                }
                // The flag is set only after Revoke returns without an exception, and refreshing
                // the actions then disables the revoke, extend, close, create and transfer
                // actions.
                _Revoked = true;
                _UpdateActions();


                MessageBox.Show(Parent, Resource.Done, Resource.ActionNPARevoke, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception error)
            {
                FUIS::ErrorUI.ExceptionForm.ShowException(error, Resource.ActionNPARevoke);
            }
        }



        /// <summary>
        /// Добавить срок
        /// </summary>
        void _ActionAddMoreTime_Perform()
        {
            // This action changes no flags, so it does not refresh the action buttons.
            try
            {
               //сохранить сначала локальные изменения
                DT::ActionStatus saveStatus = ObjectSite.SaveObject();
                if (DT::ActionStatus.Failed == saveStatus)
                {
                    return;	//была нажначата отмена сохранения, выходим
                }

                // The same activation check as revoking applies, with this action's caption on the
                // warning.
                if (!_ProjectWasActivated())
                {//если проект не активированный - то не позволим отменить
                    MessageBox.Show(Parent, Resource.NPAProjectNotActivated, Resource.ActionNPAAddMoreTime, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                SetNewDueDateForm frm = new SetNewDueDateForm();
                DT::View.FontApplier.ApplyFont(frm);
                DialogResult result = frm.ShowDialog(Parent); //тут меняются значения полей текущей формы.
                if (result != DialogResult.OK)
                {
                    return;
                }
                // The date chosen in the dialog is passed to Extend unchanged.
                DateTime newDateTime = frm.NewDueDate; 
                using (new FUIS::SystemWaitCursor())
                {
                    using (EDMS::SEV.INPAManager npaManager = (EDMS::SEV.INPAManager)this.Session.ExternalModuleManager.GetExternalModuleInterface("EDMS", typeof(EDMS::SEV.INPAManager).ToString()))
                    {
                        npaManager.Extend(ObjectHolder.Id, newDateTime);
                    }
                }
                MessageBox.Show(Parent, Resource.Done, Resource.ActionNPAAddMoreTime, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception error)
            {
                FUIS::ErrorUI.ExceptionForm.ShowException(error, Resource.ActionNPAAddMoreTime);
            }
        }

        /// <summary>
        /// Reads the stage from the server rather than from the card, so callers that have just
        /// saved see the stored value. It throws ObjectNotExists, carrying the id as text, when no
        /// property array comes back, and it returns false when the first returned property carries
        /// a tag other than NPAStage.
        /// </summary>
        private bool _TryGetStage(out int stage)
        {
            stage = 0;
            DS.ObjectProperty[] propInfos = Session.ObjectDataManager.GetProperties(ObjectHolder.Id, new DS.TPropertyTag[] { Schema.SEV.NPADocument.Attributes.NPAStage.Tag });
            if (propInfos == null)
            {
                throw new ApplicationServer.ObjectDataManagment.ObjectNotExists(DS.OIDExtensions.ToStringRepresentation(ObjectHolder.Id));
            }
            if (!DS.TPropertyTagExtensions.IsEquals(propInfos[0].PropertyTag, Schema.SEV.NPADocument.Attributes.NPAStage.Tag))
            {
                return false;
            }
            // The value is read as an integer, matching the int cast used when the default stage
            // was written.
            stage = propInfos[0].Value.GetlVal();
            return true;
        }

        /// <summary>
        /// Завершить этап
        /// </summary>
        void _ActionCloseStage_Perform()
        {
            try
            {
                //сохранить сначала локальные изменения
                DT::ActionStatus saveStatus = ObjectSite.SaveObject();
                if (DT::ActionStatus.Failed == saveStatus)
                {
                    return;	//была нажначата отмена сохранения, выходим
                }

                if (!_ProjectWasActivated())
                {//если проект не активированный - то не позволим отменить
                    MessageBox.Show(Parent, Resource.NPAProjectNotActivated, Resource.ActionNPACloseStage, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                int stage;
                // A missing stage is turned into an exception, which the catch below shows to the
                // user.
                if (!_TryGetStage(out stage))
                {
                    throw new ApplicationException(Resource.NoStage);
                }
                // Stages above 3 are refused as finished. This uses the server value, so it holds
                // even if _Finished was computed from an older state.
                if (stage > 3)
                {
                    MessageBox.Show(Parent, Resource.NPAProjectFinished, Resource.ActionNPACloseStage, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                CloseStageForm frm = new CloseStageForm();
                // The current stage is passed to the dialog before it is shown.
                frm.CurrentStage = stage;
                DT::View.FontApplier.ApplyFont(frm);
                DialogResult result = frm.ShowDialog(Parent); //тут меняются значения полей текущей формы.
                if (result != DialogResult.OK)
                {
                    return;
                }
                // These defaults are sent for every stage below 3. Only closing stage 3 takes a
                // registration date and number from the dialog. For example, closing stage 2 calls
                // CloseStage(id, null, DateTime.MinValue).
                DateTime date = DateTime.MinValue;
                String num = null;
                if (stage == 3)
                {
                    date = frm.StateRegDate;
                    num = frm.StateRegNumber;
                }
                using (new FUIS::SystemWaitCursor())
                {
                    using (EDMS::SEV.INPAManager npaManager = (EDMS::SEV.INPAManager)this.Session.ExternalModuleManager.GetExternalModuleInterface("EDMS", typeof(EDMS::SEV.INPAManager).ToString()))
                    {
                        // The flags and buttons are not updated here; _Finished is recomputed from
                        // the stored stage on the next activation.
                        npaManager.CloseStage(ObjectHolder.Id, num, date);
                    }
                }
                MessageBox.Show(Parent, Resource.Done, Resource.ActionNPACloseStage, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception error)
            {
                FUIS::ErrorUI.ExceptionForm.ShowException(error, Resource.ActionNPACloseStage);
            }
        }



        /// <summary>
        /// Создвть документ "лист"
        /// </summary>
        void _ActionCreateOutgoing_Perform()
        {
            try
            {
                // A revoked project returns silently, before any save is attempted.
                if (_Revoked) return;
                //сохранить сначала локальные изменения
                DT::ActionStatus saveStatus = ObjectSite.SaveObject();
                if (DT::ActionStatus.Failed == saveStatus)
                {
                    return;	//была нажначата отмена сохранения, выходим
                }

                int stage;
                // The stored stage selects which approval organizations become the letter's
                // correspondents.
                if (!_TryGetStage(out stage))
                {
                    throw new ApplicationException(Resource.NoStage);
                }
                DS.OID[] ids;
                using (EDMS::SEV.INPAManager npaManager = (EDMS::SEV.INPAManager)this.Session.ExternalModuleManager.GetExternalModuleInterface("EDMS", typeof(EDMS::SEV.INPAManager).ToString()))
                {
                    // If this returns null, the correspondents property of the new letter is left
                    // untouched.
                    ids = npaManager.GetApprovalOrganizationsForStage(stage);
                }
                DS.OID depId;
                // The holder disposes the department interface once the outbox folder id has been
                // read; the new letter is created in that folder.
                using (JALMEZO::ObjectModel.Data.ExternalModules.InterfaceHolder<EDMS::Interfaces.IDepartment> department = new ObjectModel.Data.ExternalModules.InterfaceHolder<EDMS::Interfaces.IDepartment>(this.ObjectHolder.Session, "EDMS", typeof(EDMS::Interfaces.IDepartment).ToString()))
                {
                    depId = department.Interface.OutboxFolder;
                }
                JALMEZO::ObjectModel.Data.ICategoryDescriptionHolder[] categories = this.ObjectHolder.Session.CategoriesManager.GetCategories(new DS.OID[] { Schema.CA_OutgoingLetter.CategoryId });
                // Exactly one non-null category is required. In any other case the action ends
                // silently, with no message.
                if (categories == null || categories.Length != 1 || categories[0] == null) return;
                JALMEZO::ObjectModel.Data.ICategoryDescriptionHolder category = categories[0];

                // The folder holder lives until the modal letter card closes and is disposed with
                // it.
                using (JALMEZO::ObjectModel.Data.IObjectHolder folder = this.ObjectHolder.Session.OpenObject(depId))
                {
                    JALMEZO::ObjectModel.Data.IObjectHolder newObjectHolder;
                    using (JALMEZO::ObjectModel.DataRepresentation.Plugins.Forms.IWindowForm newForm = FormManager.CreateNewForm(folder, folder.Category[JALMEZO::ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag], category, this, false, out newObjectHolder))
                    {
                        if (newForm == null)
                        {
                            throw new InvalidOperationException("Opened form not supports IWindowForm interface.");
                        }
                        // These properties are written to the new holder before ShowModal, so the
                        // letter card opens already prefilled and the user can still change them.
                        JALMEZO::ObjectModel.Data.IObjectPropertyHolder documentPurpose = newObjectHolder[Schema.SEV.OutgoingLetterExt.Attributes.DocumentPurpose.Tag];
                        if (documentPurpose != null)
                        {
                            //Цель документа - на согласование 1.
                            documentPurpose.OID = Schema.SEV.DocumentPurpose.PurposeForApproval_1_ID;
                        }
                        String content = null;
                        // Content is taken from the card field, not from the stored property. An
                        // empty field or a missing field leaves content null.
                        DVDC::IDocumentCardGridField field = Fields[Schema.SEV.NPADocument.Attributes.Content.Tag] as DVDC::IDocumentCardGridField;
                        if (field != null && !field.Empty)
                        {
                            content = (String)field.Value;
                        }
                        JALMEZO::ObjectModel.Data.IObjectPropertyHolder docContent = newObjectHolder[Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DOCUMENT_CONTENT];
                        if (docContent != null)
                        {
                            // When content is null, null is written, which clears the letter's
                            // content.
                            docContent.StringValue = content;
                        }
                        JALMEZO::ObjectModel.Data.IObjectPropertyHolder korresp = newObjectHolder[Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS];
                        if (korresp != null)
                        {
                            // The correspondents are set only when the manager returned a list.
                            if (ids != null)
                            {
                                korresp.OIDs = ids;
                            }
                        }
                        // The interface is acquired before the handler is attached, because the
                        // AfterSave handler uses it without a null check.
                        if (_FilesWithDigitalSignature == null)
                        {
                            _FilesWithDigitalSignature = (EDMS::IFilesWithDigitalSignature)this.Session.ExternalModuleManager.GetExternalModuleInterface("EDMS", typeof(EDMS::IFilesWithDigitalSignature).FullName);
                        }
                        // The handler is attached before the card is shown. It detaches itself on
                        // the first successful save to the server, so the link and file copy
                        // happen once per letter.
                        newObjectHolder.AfterSave += new JALMEZO::ObjectModel.Data.AfterSaveObjectHolderEventHandler(_ObjectHolderNewOutgoingForm_AfterSave);
                        // This blocks until the user closes the letter card; the save, and
                        // therefore the handler, happens while it is open.
                        newForm.ShowModal();
                    }
                }
            } 
            catch (Exception error)
            {
                // Errors here are shown with the generic document caption instead of an
                // action-specific one.
                FUIS::ErrorUI.ExceptionForm.ShowException(error, Documents.Resources.CaptionMessageBox);
            }
        }

        /// <summary>
        /// Действия по открытию формы статуса согласования НПА.
        /// </summary>
        void _ActionStatus_Perform()
        {
            try
            {
                //сохранить сначала локальные изменения
                DT::ActionStatus saveStatus = ObjectSite.SaveObject();
                if (DT::ActionStatus.Failed == saveStatus)
                {
                    return;	//была нажначата отмена сохранения, выходим
                }

                // The status dialog is shown inside the using block, so the manager stays open
                // until the dialog closes.
                using (EDMS::SEV.INPAManager npaManager = (EDMS::SEV.INPAManager)this.Session.ExternalModuleManager.GetExternalModuleInterface("EDMS", typeof(EDMS::SEV.INPAManager).ToString()))
                {
                    // This uses GetStatusForDocument, while the PDF report below uses
                    // GetServiceStatusForDocument.
                    EDMS::SEV.NPAStatus npaStatus = npaManager.GetStatusForDocument(ObjectHolder.Id);
                    ApprovalStatusForm frm = new ApprovalStatusForm();
                    frm.ProjectStatus = npaStatus;
                    // The dialog is given the session along with the status before it is shown.
                    frm.Session = this.Session;
                    frm.ShowDialog(this.Parent);
                }
            } 
            catch (Exception error)
            {
                FUIS::ErrorUI.ExceptionForm.ShowException(error, Documents.Resources.CaptionMessageBox);
            }
        }

        /// <summary>
        /// Действия для получения справки о согласовании
        /// </summary>
        void _Action_Dovidka_Perform()
        {
            try
            {
                //сохранить сначала локальные изменения
                DT::ActionStatus saveStatus = ObjectSite.SaveObject();
                if (DT::ActionStatus.Failed == saveStatus)
                {
                    return;	//была нажначата отмена сохранения, выходим
                }

                // The user must confirm before the report is generated; Cancel ends the action
                // with nothing created.
                if (MessageBox.Show(Parent, Resource.NPAAskGenerateDovidka, Resource.ActionNPAReportPDF, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }

                String path;
                using (new FUIS::SystemWaitCursor())
                {
                    using (EDMS::SEV.INPAManager npaManager = (EDMS::SEV.INPAManager)this.Session.ExternalModuleManager.GetExternalModuleInterface("EDMS", typeof(EDMS::SEV.INPAManager).ToString()))
                    {
                        EDMS::SEV.NPAStatus npaStatus = npaManager.GetServiceStatusForDocument(ObjectHolder.Id);
                        // The approval sheet is made here from the project's status by the plug-in's PDF report (PDFReport).
                        path = new PDFReport.ApprovalNPAReportBuilder(Session.ObjectDataManager).Build(ObjectHolder.Id, npaStatus, null,
                            TemplateLibrary.IO.TempFolder.CreateTempFolder("Dravodor-On-Line", NPADocumentForm.NPA));
                    }
                }
                // Opens the generated file with the application the shell associates with it; a
                // failure there is caught and shown like any other error.
                Process.Start(path);
            }
            catch (Exception error)
            {
                FUIS::ErrorUI.ExceptionForm.ShowException(error, Documents.Resources.CaptionMessageBox);
            }
        }



        /// <summary>
        /// Действия для создания "исходящего" для передачи 
        /// экземпляра НПА на другую организацию.
        /// </summary>
        void _Action_Transfer_To_Other_Org_Perform()
        {
            try
            {
                //сохранить сначала локальные изменения
                DT::ActionStatus saveStatus = ObjectSite.SaveObject();
                if (DT::ActionStatus.Failed == saveStatus)
                {
                    return;	//была нажначата отмена сохранения, выходим
                }
                // This check runs after the save, so even a silent refusal still stores the local
                // edits.
                if (_Finished || _Revoked)
                {
                    return;
                }

                //проверка текущего этапа проекта на 3.
                int stage;
                // The stage is read from the server, so the check below uses the saved value.
                if (!_TryGetStage(out stage))
                {
                    throw new ApplicationException(Resource.NoStage);
                }
                // Transfer is allowed only at stage 3; stages above 3 are finished and are
                // refused here as well, even if _Finished was not set on activation.
                if (stage != 3)
                {   
                    MessageBox.Show(Parent, Resource.TransferNotAllowedStageIncorrect, Resource.ActionNPATransfer, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                //Спросим о том, что непременно хочешь переместить и сохранить проект на др. сервере.
                if (MessageBox.Show(Parent, Resource.AskAboutNPATransfer, Resource.ActionNPATransfer, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
				{
					// Declining the confirmation ends the action before any letter is created.
					return;
				}

                DS.OID depId;
                // Here the department interface is cast and disposed directly, rather than wrapped
                // in an InterfaceHolder as in _ActionCreateOutgoing_Perform.
                using (EDMS::Interfaces.IDepartment department = (EDMS::Interfaces.IDepartment)this.Session.ExternalModuleManager.GetExternalModuleInterface("EDMS", typeof(EDMS::Interfaces.IDepartment).ToString()))
                {
                    depId = department.OutboxFolder;
                }
                JALMEZO::ObjectModel.Data.ICategoryDescriptionHolder[] categories = this.ObjectHolder.Session.CategoriesManager.GetCategories(new DS.OID[] { Schema.CA_OutgoingLetter.CategoryId });
                if (categories == null || categories.Length != 1 || categories[0] == null) return;
                JALMEZO::ObjectModel.Data.ICategoryDescriptionHolder category = categories[0];

                using (JALMEZO::ObjectModel.Data.IObjectHolder folder = this.ObjectHolder.Session.OpenObject(depId))
                {
                    JALMEZO::ObjectModel.Data.IObjectHolder newObjectHolder;
                    using (JALMEZO::ObjectModel.DataRepresentation.Plugins.Forms.IWindowForm newForm = FormManager.CreateNewForm(folder, folder.Category[JALMEZO::ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag], category, this, false, out newObjectHolder))
                    {
                        if (newForm == null)
                        {
                            throw new InvalidOperationException("Opened form not supports IWindowForm interface.");
                        }
                        //Признак передачи на другую организацию
                        JALMEZO::ObjectModel.Data.IObjectPropertyHolder transferProp = newObjectHolder[Schema.SEV.OutgoingLetterExt.Attributes.TransferToOtherOrganization.Tag];
                        if (transferProp != null)
                        {
                            transferProp.BoolValue = true;
                        }
                        //Цель документа - информация 0.
                        JALMEZO::ObjectModel.Data.IObjectPropertyHolder documentPurpose = newObjectHolder[Schema.SEV.OutgoingLetterExt.Attributes.DocumentPurpose.Tag];
                        if (documentPurpose != null)
                        {
                            documentPurpose.OID = Schema.SEV.DocumentPurpose.PurposeInformation_0_ID;
                        }
                        //Содержание исходящего.
                        String content = null;
                        // Content is copied from the card field in the same way as for the
                        // approval letter, and stays null when the field is empty or missing.
                        DVDC::IDocumentCardGridField field = Fields[Schema.SEV.NPADocument.Attributes.Content.Tag] as DVDC::IDocumentCardGridField;
                        if (field != null && !field.Empty)
                        {
                            content = (String)field.Value;
                        }
                        JALMEZO::ObjectModel.Data.IObjectPropertyHolder docContent = newObjectHolder[Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_DOCUMENT_CONTENT];
                        if (docContent != null)
                        {
                            docContent.StringValue = content;
                        }
                        // Acquired here for the same reason as in the approval-letter action: the
                        // transfer handler uses it without a null check.
                        if (_FilesWithDigitalSignature == null)
                        {
                            _FilesWithDigitalSignature = (EDMS::IFilesWithDigitalSignature)this.Session.ExternalModuleManager.GetExternalModuleInterface("EDMS", typeof(EDMS::IFilesWithDigitalSignature).FullName);
                        }
                        // This handler also records the transfer date and marks the project
                        // finished, on top of linking the letter and copying files.
                        newObjectHolder.AfterSave += new JALMEZO::ObjectModel.Data.AfterSaveObjectHolderEventHandler(_ObjectHolderNewOutgoingForm_TransferOwnership_AfterSave);
                        newForm.ShowModal();
                    }
                }
            } 
            catch (Exception error)
            {
                FUIS::ErrorUI.ExceptionForm.ShowException(error, Documents.Resources.CaptionMessageBox);
            }
        }

        /// <summary>
        /// Runs after every save of the new letter but acts only on the first successful save to
        /// the server; local or failed saves leave the handler attached for a later attempt.
        /// </summary>
        private void _ObjectHolderNewOutgoingForm_TransferOwnership_AfterSave(object sender, JALMEZO::ObjectModel.Data.AfterSaveObjectHolderEventArgs e)
        {
            JALMEZO::ObjectModel.Data.IObjectHolder objectHolder = sender as JALMEZO::ObjectModel.Data.IObjectHolder;
            if (e.SavingToServer && e.Succeeded)//Отреагируем на событие:"Объект был непосредственно сохранен на сервер" и при этом - успешно
            {
                objectHolder.AfterSave -= _ObjectHolderNewOutgoingForm_TransferOwnership_AfterSave;//снимем обработчик
                DS.OID newDocumentId = objectHolder.Id;
                ApplicationServer.ObjectDataManagment.IObjectDataManager om = this.Session.ObjectDataManager;
                // The new letter is linked to the project through LinkedOutgoing directly on the
                // server, independent of the project card's unsaved state.
                om.AddChild(this.ObjectHolder.Id, Schema.SEV.NPADocument.Attributes.LinkedOutgoing.Tag, newDocumentId);//Задаем связш " Порожден"
                // The transfer date is the session's UTC time converted to local time. It is
                // written straight to the server, and the next ActivateRoutine reads it and sets
                // _Finished.
                DS.ObjectProperty dateProperty = JALMEZO::ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(this.Session.UTCTime.ToLocalTime(), Schema.SEV.NPADocument.Attributes.TransferDate.Tag);
                om.SetProperties(this.ObjectHolder.Id, new DS.ObjectProperty[] { dateProperty });//Сетим дату передачи.
                
                //коментроль по цифровым подписям.
                _FilesWithDigitalSignature.CopyFilesWithSignatures(this.ObjectHolder.Id, newDocumentId);
                
                //Закрепим 
                _Finished = true;
            }
        }

        /// <summary>
        /// Same one-shot pattern as the transfer handler: on the first successful server save it
        /// links the letter and copies the signed files, without writing a date or changing flags.
        /// </summary>
        void _ObjectHolderNewOutgoingForm_AfterSave(object sender, JALMEZO::ObjectModel.Data.AfterSaveObjectHolderEventArgs e)
        {
            JALMEZO::ObjectModel.Data.IObjectHolder objectHolder = sender as JALMEZO::ObjectModel.Data.IObjectHolder;
            if (e.SavingToServer && e.Succeeded)//Отреагируем на событие:"Объект был непосредственно сохранен на сервер" и при этом - успешно
            {
                objectHolder.AfterSave -= _ObjectHolderNewOutgoingForm_AfterSave;//снимем обработчик
                DS.OID newDocumentId = objectHolder.Id;
                ObjectHolder.Session.ObjectDataManager.AddChild(this.ObjectHolder.Id, Schema.SEV.NPADocument.Attributes.LinkedOutgoing.Tag, newDocumentId);//Задаем связш " Порожден"
                _FilesWithDigitalSignature.CopyFilesWithSignatures(this.ObjectHolder.Id, newDocumentId);
            }
        }
#endregion //работа с действиями формы
        
#region работа с кнопками и действиями формы.
        /// <summary>
        /// Обновление действий. 
        /// </summary>
        void _UpdateActions()
        {
            // The base card's create-project action is hidden on every NPA card, whatever the
            // project state.
            DMC::IAction transferAction = _FindActionByName(Documents.ActionNames.ActionCreateProject);
            if (transferAction != null)
            {
                transferAction.Visible = false;
            }

            // IsNew is read once so that all the actions below use the same value.
            Boolean isNew = IsNew;
            DMC::IAction actionAddTime = _FindActionByName(Action_AddMoreTime);
            if (actionAddTime != null) 
            {
                // Extend, close stage, create letter, revoke and transfer all share this rule:
                // enabled only for a saved project that is neither revoked nor finished. For
                // example, a saved project at stage 3 with no revoke or transfer date has all five
                // enabled.
                actionAddTime.Enabled = !_Revoked && !_Finished && !isNew; 
            }

            DMC::IAction actionClose = _FindActionByName(Action_CloseStage);
            if (actionClose != null) 
            {
                actionClose.Enabled = !_Revoked && !_Finished && !isNew; 
            }

            DMC::IAction actionCreateOut = _FindActionByName(Action_CreateOutgoing);
            if (actionCreateOut != null) 
            {
                actionCreateOut.Enabled = !_Revoked && !_Finished && !isNew; 
            }

            DMC::IAction actionRevokeProject = _FindActionByName(Action_RevokeProject);
            if (actionRevokeProject != null) 
            {
                actionRevokeProject.Enabled = !_Revoked && !_Finished && !isNew; 
            }

            DMC::IAction actionDovidka = _FindActionByName(Action_Dovidka);
            if (actionDovidka != null)
            {
                // The report needs only a saved object, so it stays enabled for revoked and
                // finished projects. The status action is not touched here and keeps whatever
                // state the base card gives it.
                actionDovidka.Enabled = !isNew;
            }
            DMC::IAction actionTransferToOtherOrganization = _FindActionByName(Action_Transfer_To_Other_Org);
            if (actionTransferToOtherOrganization != null)
            {
                actionTransferToOtherOrganization.Enabled = !_Revoked && !_Finished && !isNew;
            }
        }
        /// <summary>
        /// Активирован ли проект (был сохранен с помощью кнопки "Отправить")
        /// </summary>
        private Boolean _ProjectWasActivated()
        {
            // A project counts as activated once its URN property exists; its value is not
            // inspected.
            JALMEZO::ObjectModel.Data.IObjectPropertyHolder nrpaDocIndexProp = this.ObjectHolder[Schema.SEV.NPADocument.Attributes.URN.Tag];
            if (nrpaDocIndexProp != null && nrpaDocIndexProp.Exists)
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// Выполняет обновление дополнительных кнопок на панели задач.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            //Обновить стандартные кнопки
            base.UpdateActionsButtons();
            //Обновить дополнительные кнопки                        
            _UpdateActions();
        }

        /// <summary>
        /// Поиск действия по имени.
        /// </summary>
        /// <param name="name">Имя действия.</param>
        private DMC::IAction _FindActionByName(String name)
        {
            // With no action manager every lookup returns null, so _UpdateActions skips every
            // button instead of failing.
            if (_ActionManager == null)
            {
                return null;
            }

            return _ActionManager.FindAction(name);
        }
        /// <summary>
        /// Действия при выполнении пункта меню
        /// </summary>
        /// <param name="actionUniqueName">Идентификатор события</param>
        public override void ActionPerform(string actionUniqueName)
        {
            // The base class handles every name first; only the NPA names below add behaviour, and
            // unknown names reach the base alone.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == Action_CreateOutgoing)
            {
                _ActionCreateOutgoing_Perform();
            }
            else if (actionUniqueName == Action_RevokeProject)
            {
                _ActionRevoke_Perform();
            }
            else if (actionUniqueName == Action_AddMoreTime)
            {
                _ActionAddMoreTime_Perform();
            }
            else if (actionUniqueName == Action_CloseStage)
            {
                _ActionCloseStage_Perform();
            }
            else if (actionUniqueName == Action_Status)
            {
                _ActionStatus_Perform();
            }
            else if (actionUniqueName == Action_Dovidka)
            {
                _Action_Dovidka_Perform();
            }
            else if (actionUniqueName == Action_Transfer_To_Other_Org)
            {
                _Action_Transfer_To_Other_Org_Perform();
            }
        }
#endregion //работа с кнопками и действиями формы.


        /// <summary>
        /// The base shutdown runs first. The lazily acquired signature interface is then disposed,
        /// and the field is passed by reference so the helper can clear it.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
            if (_FilesWithDigitalSignature != null)
            {
                // Any exception from disposing is swallowed, so shutdown always completes.
                try
                {
                    TemplateLibrary.Disposable.TryDisposeAndClear(ref _FilesWithDigitalSignature);
                }
                catch (System.Exception) { }
            }
        }
    }
}
