using System;
using System.ComponentModel;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.InplaceForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.EDMS.Plugins.Routes;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Coordination.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Documents;
using Dravodor.JalmeZo.QRCodes.Plugin;
using Dravodor.JalmeZo.QRCodes.Plugin.Data;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.EncodedImage;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileNameCompose;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.FileSelect;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.QRImage;
using Dravodor.JalmeZo.QRCodes.Plugin.Data.WordTemplate;
using Dravodor.JalmeZo.ExternalModules.EDMS.QRCodes.Schema;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.EDMS.Plugins.Routes.AccompliceInplaceForm;
using Dravodor.TemplateLibrary;
using Groups = Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema.Groups;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval
{
	/// <summary>
	/// Форма отчета об исполнении задачи для электронной подписи
	/// </summary>
	internal partial class SignatureAuthorExecutorForm : EDMS.Plugins.Routes.BaseAuthorExecutorForm.BaseAuthorExecutorForm, ISignatureForm
	{
		/// <summary>
		/// Код ошибки DCOM (отсутствие Word)
		/// </summary>
		public const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);
		/// <summary>
		/// Создаёт объект типа <see cref="SignatureAuthorExecutorForm"/>
		/// </summary>
		public SignatureAuthorExecutorForm()
		{
			// InitializeComponent must run first, because the label text and its resize below act
			// on controls created by the base form's setup.
			InitializeComponent();
			// The task type is fixed for this form (see ResolveTaskType), so the user is not
			// offered a choice.
			HideTaskType = true;
			_LabelExecutor.Text = Resources.Signing;
			// Resizing after setting the text makes the label fit the new caption.
			ResizeLabel(_LabelExecutor);
		} // ctor

		#region Protected methods

        /// <summary>
        /// Форма была включена в контейнер и загружена
        /// </summary>
        /// <param name="inplaceFormView">Объект для взаимодействия с формой маршрута</param>
        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);

            // The collaborators form may be absent from the container. In that case no group
            // filter is applied to collaborators.
            IInplaceFormView[] collaboratorsFormViews = this.InplaceFormCollectionContainer.FindFormView(typeof(CollaboratorsInplaceForm).FullName);
            if (collaboratorsFormViews == null || collaboratorsFormViews.Length == 0)
                return;

            _CollaboratorsFormView = collaboratorsFormViews[0];
            if (_CollaboratorsFormView == null)
                return;

            // The collaborators form is only filtered once it is activated, so the filter is set
            // in the activation handler rather than here.
            _CollaboratorsFormView.OnInplaceFormActivated += new InplaceFormActivationChanged(_CollaboratorsFormView_OnInplaceFormActivated);
        } // InstallInContainerComplete

        /// <summary>
        /// Резолвинг значения поля "TaskType"<br />
        /// Для каждого типа формы оно может быть различным
        /// </summary>
        protected override void ResolveTaskType()
        {
            _TaskType.Value = Task.TaskType.Signing;
        } // ResolveTaskType

		/// <summary>
		/// Загрузить значение поля "TaskType"<br />
		/// загружает "TaskType" из "DocType", при условии, что документ не новый,
		/// иначе резолвит
		/// </summary>
		protected override void LoadTaskTypeValue()
		{
			// If the document type is set, it wins. If it is not, only a new document gets
			// Signing, and an existing document keeps whatever _TaskType already holds.
			IObjectPropertyHolder docType = this.ObjectHolder[PropertyTags.EDMS_Routes_BasePoint.EDMS_FIELD_DOC_TYPE];
			if (docType != null && docType.Exists)
			{   // существует
				_TaskType.Value = docType.OID;
			}
			else
			{   // не существует
				if (this.IsNew)
					_TaskType.Value = Task.TaskType.Signing;
			}
		} // LoadTaskTypeValue

		/// <summary>
		/// База для неинициализированного имени документа (имени вкладки формы)
		/// </summary>
		protected override string CreationFormText
		{
			get { return Resources.SignatureAutorForm_Text; }
		} // CreationFormText

		/// <summary>
		/// Базовое имя документа (имени вкладки формы)
		/// </summary>
		protected override string FormText
		{
			get { return Resources.SignatureAutorForm_Text; }
		} // FormText

		/// <summary>
		/// Текст, который добавляет к имени <see cref="DocumentNameAppendTemplate">шаблон</see> по умолчанию
		/// </summary>
		protected override string DefaultContentForNewDocument
		{
			get { return Resources.OnSignature; }
		} // DefaultContentForNewDocument

		/// <summary>
		/// Признак видимости галки "для сведения"
		/// </summary>
		public override bool IsActionRevisionVisible
		{
			get { return false; }
		} // IsActionRevisionVisible

		/// <summary>
		/// Текст для кнопки "Утверждено"
		/// </summary>
		protected override string ApprovalAgreementText_Agree
		{
			get { return Resources.SignedReportText; }
		} // ApprovalAgreementText_Agree

        /// <summary>
        /// Отображаемое имя создаваемого/редактируемого объекта, в случае, если в конечном объекте оно не
        /// было заполнено пользователем.
        /// </summary>
        protected override string CurrentDisplayName
        {
            get
            {
                // в конечном объекте ничего не заполнено пользователем... (новый объект)
                if (this.ObjectHolder != null && this.ObjectHolder[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].Exists)
                    return base.CurrentDisplayName;

                return Resources.SignatureFormName;    
            }
        }

		/// <summary>
		/// Текст в поле Status, информирующее что сделал текущий исполнитель.
		/// </summary>
		protected override string LabelStatusText
		{
			get
			{
                // The status is empty when there is no coordination result yet, or when the result
                // is neither agree nor not-agree.
                IObjectPropertyHolder pointResult = this.ObjectHolder[PropertyTags.EDMS_Routes_VisePoint.CoordinationResult];
                if ((pointResult == null) || !pointResult.Exists)
                    return string.Empty;

                OID pointResultValue = pointResult.OID;
                if (pointResultValue.IsEquals(Result.AgreeOID))
                    return string.Format(Resources.StatusText, Resources.SignedStatus);

                if (pointResultValue.IsEquals(Result.NotAgreeOID))
                    return string.Format(Resources.StatusText, Resources.NotAgree);
				
				return string.Empty;
			}
		} // LabelStatusText

		/// <summary>
		/// Завершить работу с формой
		/// </summary>
		public override void Shutdown()
		{
		    // The flag is cleared so the sign-and-PDF action stays hidden until the next
		    // activation evaluates it again.
		    this._ShowSignWithPDFCommand = false;

            // Removing handlers with a new delegate instance works because delegates compare equal
            // by target and method. Removing one that is not subscribed does nothing.
            _Executor.OnBeforeSelectionFormShow -= new EventHandler(DepartmentSelectionFormShow.BeforeSelectionFormShowHelper);
		    Disposable.TryDisposeAndClear(ref _UserGetter);

            // The activation handler may already have unsubscribed itself. Removing it again is
            // harmless.
            if (_CollaboratorsFormView != null)
                _CollaboratorsFormView.OnInplaceFormActivated -= new InplaceFormActivationChanged(_CollaboratorsFormView_OnInplaceFormActivated);
            _CollaboratorsFormView = null;

			// Own subscriptions and the getter are released before the base teardown runs.
			base.Shutdown();
		} // Shutdown

		/// <summary>
		/// Обработка активации формы
		/// </summary>
		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();

            // A new getter is created on each activation. The previous one is disposed here, the last one in Shutdown.
            Disposable.TryDisposeAndClear(ref _UserGetter);
            _UserGetter = new ObjectDescriptorGetter(Session.ExternalModuleManager);
		    _Executor.ObjectDescriptorsGetter = _UserGetter;
			_Executor.OnBeforeSelectionFormShow -= new EventHandler(DepartmentSelectionFormShow.BeforeSelectionFormShowHelper);
			_Executor.OnBeforeSelectionFormShow += new EventHandler(DepartmentSelectionFormShow.BeforeSelectionFormShowHelper);

            // The flag is reset first, so any failed check below leaves the command hidden.
            this._ShowSignWithPDFCommand = false;
            // зачитывать доступность команды только при наличии лицензии модуля штрихкодирования документов
            string barcodingLicenseValue = Session.GetLicenseValue("EDMS_BarcodingDocuments");
            bool barcodingAvailable;
            // The command needs all of these: a license value that parses as a boolean true
            // (case-insensitive), and the current user being the executor. An empty or unparseable
            // license value keeps it off.
            if (!string.IsNullOrEmpty(barcodingLicenseValue) && bool.TryParse(barcodingLicenseValue, out barcodingAvailable) && barcodingAvailable && IsCurrentUserExcutor)
            {
                IPropertyValueHolder[] props = Session.GetObjectProperties(Dravodor.JalmeZo.ExternalModules.EDMS.QRCodes.Schema.GlobalSettings.ObjectID,
                                                             new DS.TPropertyTag[] {
                                                                Dravodor.JalmeZo.ExternalModules.EDMS.QRCodes.Schema.GlobalSettings.Attributes.ShowSignAndPDFGenerateCommand.Tag
                                                             });
                // If the global setting is missing, the command stays hidden even when licensed.
                if (props != null && props.Length > 0 && props[0].Exists)
                {
                    this._ShowSignWithPDFCommand = props[0].Property.GetbVal();
                }
            }
        } // ActivateRoutine

        /// <summary>
        /// Обновить видимость и доступность действий формы
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();

            // This literal must match
            // SignatureAuthorExecutorFormInfo.ACTION_SIGN_AND_GENEARATE_PDF and the check in
            // ActionPerform. If it does not, the action is never shown or handled.
            IAction action = this._FindActionByName("Action Sign and Generate PDF");
            if (action != null)
            {
                // The command is shown only where the agree buttons are, because it ends by
                // agreeing.
                action.Visible = this._ShowSignWithPDFCommand &&
                    IsVisibleAgreeButtons;
            }
        }

        /// <summary>
        /// Инициализировать действия формы (нагрузить текстом)
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            base.InitializeActionsButtons();
            // The agree action is relabelled as signing. Its text and description are the same
            // string.
            IAction item = _FindActionByName(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionAgree);
            if (item != null)
                item.Text = item.Description = Resources.SignPerform;
        }

        /// <summary>
        /// Найти действие формы по имени
        /// </summary>
        /// <param name="name">Уникальное имя действия</param>
        /// <returns>Действие или null, если менеджер действий отсутствует</returns>
        private IAction _FindActionByName(string name)
        {
            // The action manager may not exist yet, so every caller must handle a null result.
            if (this._ActionManager == null)
                return null;

            return this._ActionManager.FindAction(name);
        }

        /// <summary>
        /// Подписать и сгенерировать PDF
        /// </summary>
        private void _SignWithPDF()
        {
            try
            {
                /* Генератор PDF с QRкодом */
                QRSettings qrServerSettings;
                TemplateFill templateFiller;
                FileDigitSignPreload signPreload;
                FilesSelector filesSelector;
                UniqFileNameComposer fileNameComposer;
                SourceFileDownloader downloader;
                QRSettings qrImageSettings;
                DocumentRegistrationSupply regSupply;
                PDFWithQRCodeCreator pdfCreator;

                // qrServerSettings is read only for its GeneratePDFAndAddQRCodes flag. A separate
                // instance, qrImageSettings, is handed to the PDF creator.
                qrServerSettings = new QRSettings(Session.ObjectDataManager);
                templateFiller = new TemplateFill(this.Session, this.ViewSite, this);
                signPreload = new FileDigitSignPreload(Session.Session);
                // Only .docx and .rtf attachments are selected as sources for the PDF.
                filesSelector = new FilesSelector(Session.Session, signPreload, true, new string[] { ".docx", ".rtf" });
                fileNameComposer = new UniqFileNameComposer();
                downloader = new SourceFileDownloader(this.Session.ObjectDataManager);
                qrImageSettings = new QRSettings(Session.ObjectDataManager);
                regSupply = new DocumentRegistrationSupply(Session.ObjectDataManager);
                // A document without a stored registration date gets the moment of generation as
                // its date in the PDF.
                regSupply.ForceDateTimeNowAsRegistrationDate = true;

                pdfCreator = new PDFWithQRCodeCreator(this.Session, filesSelector, templateFiller, fileNameComposer, downloader, qrImageSettings, regSupply);

                /* Генератор подписи docx файла и PDF c QRкодом */
                SignWithPDFGenerate pdfGen =
                    new SignWithPDFGenerate(Session);

                // получить документ
                OID linkedDocOID = this.LinkedDocument.Value;
                // The document holder stays open through signing, PDF generation, agreeing and the
                // preview reload, and is disposed after all of them.
                using (IObjectHolder docHolder = Session.OpenObject(linkedDocOID))
                {
                    //Подпись docx файла
                    if (!pdfGen.SignDocument(docHolder))
                        return;

                    /* Форма состояния: генерация PDF */
                    ProgressExecutor form = new ProgressExecutor()
                    {
                        ManualProgress = true,
                        Progress = 0,
                        Text = Resources.ActionSignAndGenPDFText,
                        ProgressString = Resource.PDFGenerationBegin,
                        ShowStopButton = false,
                    };
                    FontApplier.ApplyFont(form.ProgressForm.Form);

                    /* Генерация pdf */
                    bool result = false;
                    // The work runs under the progress form. Its outcome leaves the delegate only
                    // through the captured result variable.
                    form.ExecuteWithProgressForm(this.Parent, delegate()
                    {
                        form.Progress = 0;
                        result = pdfGen.GeneratePDF(pdfCreator, docHolder, form, qrServerSettings.GeneratePDFAndAddQRCodes);
                        // The caption and 90% are set inside the delegate as its last step, so
                        // they describe the reporting that follows once the form closes.
                        form.ProgressString = Resource.ApprovalPointReporting;
                        form.Progress = 90;
                    });

                    // When PDF generation fails, the signature made above is already in place.
                    // Only the agree result and the preview refresh are skipped.
                    if (!result)
                        return;

                    /* Действия в заметка, согласовать */

                    _ActionsAgreeNotAgree(Result.AgreeOID);

                    /* Обновить предпросмотр*/
                    _ReloadMainFormAttachesPreview();
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // A class-not-registered COM error (REGDB_E_CLASSNOTREG) becomes an error about
                // missing MS Office. Other COM errors are rethrown unchanged. Both leave this
                // method, because the catch clause below does not catch exceptions thrown from a
                // sibling catch.
                if (ex.ErrorCode == SignatureAuthorExecutorForm.REGDB_E_CLASSNOTREG)
                    throw new Dravodor.JalmeZo.ApplicationServer.JalmeZoException(Resource.MsOfficeErrorNotFound, ex);
                else
                    throw;
            }
            catch (Exception msgEx)
            {
                // Any other exception is shown to the user and not rethrown.
                ExceptionForm.ShowException(msgEx, Resources.ActionSignAndGenPDFText);
            }
        }
            
        
        /// <summary>
        /// Обновить предпросмотры
        /// </summary>
        private void _ReloadMainFormAttachesPreview()
        {
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IInplaceFormCollectionContainer container = null;
            // A container is found only when the context form is RouteInplaceForm3 or RouteForm
            // and its parent is an IDefaultWindowForm. Otherwise no previews are reloaded.
            if (ViewSite.ContextForm is RouteInplaceForm3)
            {
                Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IDefaultWindowForm form = (ViewSite.ContextForm as RouteInplaceForm3).ParentForm
                    as Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IDefaultWindowForm;
                if (form != null)
                    container = form.InplaceFormCollectionContainer;
            }
            else if (ViewSite.ContextForm is RouteForm)
            {
                Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IDefaultWindowForm form = (ViewSite.ContextForm as RouteForm).ParentForm
                    as Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IDefaultWindowForm;
                if (form != null)
                    container = form.InplaceFormCollectionContainer;
            }

            if (container != null)
            {
                container.ReloadAttachmentsPreview();
            }
        }

		/// <summary>
		/// Обработка дейтсвия с именем <paramref name="actionUniqueName"/>
		/// </summary>
		/// <param name="actionUniqueName"></param>
		public override void ActionPerform(string actionUniqueName)
		{
			// The base form handles every action first. The sign-and-PDF action is then handled
			// here.
			base.ActionPerform(actionUniqueName);

            if (actionUniqueName == "Action Sign and Generate PDF")
            {
                this._SignWithPDF();
                return;
            }
		} // ActionPerform

        protected override void InitializeControls()
        {
            base.InitializeControls();

            // A new document has no report yet, so the executor's report fields and the result
            // page are disabled.
            if (IsNew)
            {
                _TextBoxContentsExecutionExecutor.TextBox.Enabled = false;
                _DateTimePickerReportDate.Enabled = false;
                _DateTimePickerExamination.Enabled = false;

                _HideResultOfApproval();
            }

            // The executor can be picked only from the signing-authority group. This applies to
            // new and existing documents alike.
            _Executor.UserGroup = Groups.AuthorityDocumentsSign.OID;
        } // InitializeControls

        /// <summary>
        /// Обработчик события активации формы коллаборантов.
        /// </summary>
        private void _CollaboratorsFormView_OnInplaceFormActivated()
        {
            // The handler unsubscribes itself, so the filter is applied only on the first
            // activation.
            _CollaboratorsFormView.OnInplaceFormActivated -= new InplaceFormActivationChanged(_CollaboratorsFormView_OnInplaceFormActivated);

            CollaboratorsInplaceForm form = _CollaboratorsFormView.InplaceForm as CollaboratorsInplaceForm;
            if (form == null)
                return;

            // Collaborators are limited to the same signing-authority group as the executor.
            form.UserGroupFilter = Groups.AuthorityDocumentsSign.OID;
        } // _CollaboratorsFormView_OnInplaceFormActivated

        /// <summary>
        /// Скрывает страницу решения об исполнении.
        /// </summary>
        private void _HideResultOfApproval()
        {
            IInplaceFormView[] formView = InplaceFormCollectionContainer.FindFormView(ResultOfApprovalFormInfo.UniqueName);
            if ((formView == null) || (formView.Length == 0))
                return;
            // Only the first matching view is disabled. It is disabled, not removed.
            formView[0].Enabled = false;
        } // _HideResultOfApproval

        #endregion

		#region Fields

		/// <summary>
		/// Объект для получения имени и идентификатора подразделения или пользователя
		/// </summary>
		private ObjectDescriptorGetter _UserGetter;
        /// <summary>
        /// Объект для взаимодействия с формой соисполнителей
        /// </summary>
        private IInplaceFormView _CollaboratorsFormView;
		#endregion

        /// <summary>
        /// Признак доступности команды "Подписать и PDF"
        /// </summary>
        private bool _ShowSignWithPDFCommand;
        /// <summary>
        /// Уникальное имя действия "Подписать документ"
        /// </summary>
        public const string ActionSignAndAddPDFWithDigitalSignName = "_ActionSignAndAddPDFWithDigitalSign";

        /// <summary>
        /// Тип подписи документа
        /// </summary>
        protected override DS.OID CurrentDigitalSignatureType
        {
            get
            {
                // The default type is task execution. An executor who is not also the author signs
                // an approval report instead, and an author-executor keeps task execution.
                DS.OID signType = Dravodor.JalmeZo.DigitalSignature.SignatureTypes.TaskExecution;
                if (IsCurrentUserExcutor && !IsCurrentUserAuthor) {
                    signType = Dravodor.JalmeZo.DigitalSignature.SignatureTypes.ApprovalReport;
                }
                return signType;
            }
        }

        /// <summary>
        /// Уникальное имя формы
        /// </summary>
        protected override string FormUniqueName
        {
            // The form's unique name comes from its info class, which uses the full type name.
            get { return SignatureAuthorExecutorFormInfo.UniqueName; }
        }
    } // SignatureAuthorExecutorForm
}
