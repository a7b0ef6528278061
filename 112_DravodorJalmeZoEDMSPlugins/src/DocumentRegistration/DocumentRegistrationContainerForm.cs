/*
 * Shows a document's registration records as an inplace list and lets a user in the registrars
 * group register the document in their own department. On activation it reads group membership,
 * whether a numerator exists, whether a reserved number exists and whether the document is already
 * registered there. These flags drive button visibility, the enable-numerator dialog and
 * RegisterDocument. Registration opens a new registration-record form modally, links the record to
 * the document and reads back the saved number and date; deleting and moving records do nothing. A
 * descriptor class publishes the form for the registration-records attribute, lists the registrars
 * group and adds the enable-numerator action.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Exceptions;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System.Collections.Generic;
using TL = Dravodor.TemplateLibrary;
using System;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;

using System.Linq;
using PO = Dravodor.JalmeZo.ObjectModel;

using Dravodor.FUIS.ErrorUI;


using System.Diagnostics;


using Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentProject;


using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using InplaceForm = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;


namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
{
/// <summary>
/// Встроенное окно со списком регистрационных записей документа,
/// позволяющее зарегистрировать документ в подразделении текущего пользователя.
/// </summary>
[ToolboxItem(false)]
[Browsable(false)]
public class DocumentRegistrationContainerForm
	: Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.
        PreviewInplaceContainerForm.PreviewInplaceContainerForm
    , IDocumentRegistrationContainerForm
{
    /// <summary>
    /// Full type name, shared by FormUniqueName and the descriptor so that lookups by name find
    /// this form.
    /// </summary>
    public static readonly string UniqueName =
        typeof(DocumentRegistrationContainerForm).ToString();

    protected override string FormUniqueName { get { return UniqueName; } }

	/// <summary>
	/// ActionPerform matches this name, and the descriptor's action info uses it; the two must stay
	/// equal.
	/// </summary>
	public const string ActionEnableNumeratorName = "ActionEnableNumerator";

    #region Свойства, затрагивающие состояния

    /// <summary>
    /// Set in ActivateRoutine when the registration manager reports a numerator for the document's
    /// category; when it is false, the enable-numerator action refuses to run.
    /// </summary>
    private bool _NumeratorActive;  // Активен ли нумератор?

    // Если нумератор назначен, то надо сразу пытаться регистрироваться.
    private bool _UseNumeratorForRegistration;

    /// <summary>
    /// True when the document carries the reserved-number property; the enable-numerator action
    /// then refuses to run.
    /// </summary>
    private bool _ReservedNumberFound;

    /// <summary>
    /// Set last in ActivateRoutine; while it is false, RegisterDocument asks the manager about the
    /// numerator instead of using the stored choice.
    /// </summary>
    private bool _Activated;

    /// <summary>
    /// Параметр обновляется методом activate и после создания записи о регистрации.
    /// </summary>
	private bool _RegisteredInCurrentDepartment;

    /// <summary>
    /// Cached from group membership at activation. When false, both registration buttons are hidden
    /// and SaveCompleted skips its server check.
    /// </summary>
    private bool _IsUserRegistrator;

    #endregion

    private System.ComponentModel.IContainer components;

    #region 

    /// <summary>
    /// Создает экземпляр класса.
    /// </summary>
    public DocumentRegistrationContainerForm()
        : base()
	{
		InitializeComponent();
	}

    /// <summary>
    /// Deletion is blocked both here and through DeleteAllowed, consistent with the empty delete
    /// and move overrides further down.
    /// </summary>
    protected override bool _DeleteNotAllowed
    {
        get { return true; }
    }

    public override bool DeleteAllowed
    {
        get { return false; }
    }

    /// <summary>
    /// Returns null until an object holder is attached; otherwise returns the registration-records
    /// attribute of the document category, which this list shows and under which new records are
    /// created.
    /// </summary>
    public override IAttributeDescriptionHolder ContainerAttribute
    {
        get
        {
            if (ObjectHolder == null)
                return null;
            return ObjectHolder.Category[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Tag];
        }
    }

    private IRegistrationManager2 __RegistrationManager;
    /// <summary>
    /// Resolved on first use from the session's external module manager and then cached. Shutdown
    /// passes the field by reference to a dispose-and-clear helper; if the field ends up null, the
    /// next access resolves it again.
    /// </summary>
    private IRegistrationManager2 _RegistrationManager
    {
        get
        {
            if (__RegistrationManager == null)
            {
                this.__RegistrationManager =
                (IRegistrationManager2)
                        this.Session.ExternalModuleManager.GetExternalModuleInterface(
                                        "Business logic",
                                        typeof(IRegistrationManager2).FullName);
            }

            return this.__RegistrationManager;
        }
    }

    #endregion

    #region Activation

    /// <summary>
    /// Выполняет действия по инициализации окна при извещении,
    /// что контейнерная IModeForm не является видимой и активной.
    /// </summary>
    protected override void ActivateRoutine()
    {
        // Base activation runs first, and then every state flag is reset so nothing carries over
        // from an earlier document.
        base.ActivateRoutine();

        this._NumeratorActive = false;
        this._UseNumeratorForRegistration = false;
        this._Activated = false;
        this._RegisteredInCurrentDepartment = false;
        this._ReservedNumberFound = false;

        // Only one group is asked about, so element 0 holds that group's answer.
        _IsUserRegistrator = base.Session.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups.Registers })[0];

        // When the category has a numerator, registration defaults to using it, and the presence
        // of a reserved-number property is recorded.
        if (_RegistrationManager.CheckNumerator(this.ObjectHolder.CategoryId))
        {
            this._NumeratorActive = true;
            IObjectPropertyHolder numberProperty = 
                this.ObjectHolder[Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentProject.Schema.Document.Attributes.ReservedNumber.Tag];
            // A missing property leaves the reserved-number flag false.
            if (numberProperty != null)
                this._ReservedNumberFound = numberProperty.Exists;
            this._UseNumeratorForRegistration = true;
        }

        // A new, unsaved object cannot have a registration of its own, so the server query is
        // skipped and the flag stays false.
        if (!this.IsNew)
        {
            // Если объект существует, то обновляем обработку регистрации в своем подразделении
            this._RegisteredInCurrentDepartment = _IsRegisteredInCurrentDepartment();
        }

        // Обновляем состояние только после обновления полей, активных в новом состоянии.
        this._Activated = true;
    }


    /// <summary>Проверяет, является ли документ зарегистрированным в подразделении текущего пользователя.</summary>
    private bool _IsRegisteredInCurrentDepartment()
    {
        // Queries the registration manager with the document id on every call; callers store the
        // answer in _RegisteredInCurrentDepartment.
        return _RegistrationManager.IsRegistredInCurrentUserDepartment(this.ObjectHolder.Id);
    }

	#endregion


	/// <summary>
	/// Relabels the two standard container actions: create becomes the register action and open
	/// becomes the edit-registration action, each with its own text and icon. A missing action is
	/// skipped.
	/// </summary>
	protected override void InitializeActionsButtons()
	{
		base.InitializeActionsButtons();
		
		// ActionAdd_Text
		IAction actionAddDoc = this._FindActionByName(InplaceForm.Actions.CreateObject);
		if (actionAddDoc != null)
		{
			actionAddDoc.Text = Resources._ActionAdd_Text; //"Дополнить"
			actionAddDoc.Description = Resources._ActionAdd_Text; // "Дополнить регистрационными данными"
            actionAddDoc.Image = Resources.Зарегистрировать_документ;
		}

		IAction actionOpenObjects = this._FindActionByName(InplaceForm.Actions.OpenObjects);
		if (actionOpenObjects != null)
		{
			actionOpenObjects.Text = Resources._ActionEdit_Text;
			actionOpenObjects.Description = Resources._ActionEdit_Text;
            actionOpenObjects.Image = Resources.Изменить_регистрационный_номер;
		}

		return;
	}

	private IAction _FindActionByName(string name)
	{
		if (_ActionManager == null) return null;
		return _ActionManager.FindAction(name);
	}

    /// <summary>
    /// Включает нумератор для регистрации текущего документа.
    /// </summary>
    private void _ActionEnableNumerator_Perform2()
    {
        // The checks run in this order: no numerator, a reserved number, the cached registration
        // flag, and then a fresh server check, so a registration made elsewhere since activation
        // is still caught. Each failed check shows a message and stops.
        try
        {
            if (!_NumeratorActive)
            {
                MessageBox.Show(this.Parent, Resources.NoNumeratorsForCurrentDocType,
                    Resources.ActionEnableNumerator_Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (_ReservedNumberFound)
            {
                MessageBox.Show(this.Parent, Resources.ReservedNumberFound,
                    Resources.ActionEnableNumerator_Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (this._RegisteredInCurrentDepartment)
            {
                MessageBox.Show(this.Parent, Resources.DocumentAlreadyRegistered_Msg,
                    Resources.ActionEnableNumerator_Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Refreshing the cached flag here also affects later button updates and
            // RegisterDocument.
            this._RegisteredInCurrentDepartment = _IsRegisteredInCurrentDepartment();
            if (_RegisteredInCurrentDepartment)
            {
                MessageBox.Show(this.Parent, Resources.DocumentAlreadyRegistered_Msg,
                    Resources.ActionEnableNumerator_Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            DocumentProjectStateHelper dph =
                new DocumentProjectStateHelper(this.ObjectHolder);


            // The dialog opens with the current choice. Cancelling keeps the old value; on OK the
            // choice is stored and later used by RegisterDocument.
            using (EnableNumeratorForm form = new EnableNumeratorForm())
            {
                form.UseNumerator = _UseNumeratorForRegistration;

                if (form.ShowDialog() != DialogResult.OK) return;

                _UseNumeratorForRegistration = form.UseNumerator;

                // For a new document that is not in a project, the choice is also pushed to the
                // document card in the same form collection. A missing card raises an exception
                // that the catch below shows to the user.
                if (dph.ProjectState == Dravodor.JalmeZo.ExternalModules.EDMS.DocumentProjectState.NotInProject && this.IsNew)
                {
                    var inplaceDocumentCard = _GetDocumentCardInplaceForm(this.InplaceFormCollectionContainer);
                    if (inplaceDocumentCard == null) throw new ApplicationException("Document card not found");
                    ((Dravodor.JalmeZo.EDMS.Plugins.Documents.IDocumentForm)inplaceDocumentCard).EnableNumerator = form.UseNumerator;
                }
            }
        }
        catch (Exception exc)
        {
            // Any failure is reported in an error window instead of propagating to the action
            // dispatcher.
            ExceptionForm.ShowException(
                            ExceptionHelper.GetExceptionMessage(exc, null),
                            exc.ToString(),
                            Resources.ActionEnableNumerator_Text);
        }
    }

    #region Управление доступностью кнопок

    /// <summary>
    /// The base refresh runs first, and then the registration rules override the visibility and
    /// enabled state of both actions.
    /// </summary>
    protected override void UpdateActionsButtons()
    {
        base.UpdateActionsButtons();

        _UpdateActionsButtons();
    }

    /// <summary>
    /// Только внутренний метод.
    /// </summary>
    private void _UpdateActionsButtons()
    {
        // ActionAdd_Text
        IAction actionReg = this._FindActionByName(InplaceForm.Actions.CreateObject);
        IAction actionAddReg = this._FindActionByName(InplaceForm.Actions.OpenObjects);

        // Both actions must exist; if either is missing, nothing is changed.
        if (actionReg == null || actionAddReg == null) return;

        bool isUserRegistrator = _IsUserRegistrator;
        if (!isUserRegistrator)
        {
            actionReg.Visible = false;
            actionReg.Enabled = false;

            actionAddReg.Visible = false;
            actionAddReg.Enabled = false;
        }
        else
        {
            // Пользователь регистратор:

            // Действие регистрации доступно, если объект сохранен
            // и не зарегистрирован в своем подразделении.
            bool actionRegisterVisibleAndEnabled = (!this.IsNew && !_RegisteredInCurrentDepartment);
            actionReg.Visible = actionRegisterVisibleAndEnabled;
            actionReg.Enabled = actionRegisterVisibleAndEnabled;

            // For registrars, the edit action is always shown and enabled. For example, a saved
            // document already registered here shows only edit, and a new document also shows only
            // edit, because registering needs a saved object.
            actionAddReg.Visible = isUserRegistrator;
            actionAddReg.Enabled = isUserRegistrator;
        }
    }

    #endregion

	#region Активирование / деактивирование

    /// <summary>
    /// Обработка действий после попытки сохранения объекта,
    /// открытого в данном окне, вызванной в окне или извне.
    /// </summary>
    public override void SaveCompleted()
    {
        base.SaveCompleted();

        // This check uses the base Activated state, not the local _Activated flag. Non-registrars
        // and documents already registered here skip the server query; otherwise the flag is
        // refreshed because the save may have created a registration.
        if (this.Activated)
        {
            if (!_IsUserRegistrator) return;

            // Если документ уже зарегистрирован, то повторная проверка не нужна.
            if (_RegisteredInCurrentDepartment) return;

            this._RegisteredInCurrentDepartment = _IsRegisteredInCurrentDepartment();
        }
    }

    public override void Shutdown()
    {
        // Resets the numerator flags and _Activated. _RegisteredInCurrentDepartment and
        // _IsUserRegistrator are left unchanged and are recomputed on the next activation.
        base.Shutdown();

        this._NumeratorActive = false;
        this._UseNumeratorForRegistration = false;

        this._ReservedNumberFound = false;

        this._Activated = false;

        TL.Disposable.TryDisposeAndClear(ref __RegistrationManager);
    }

	#endregion


	public override void CreateObject()
	{
		// Если объект не сохранен - выдать сообщение о необходимости сначала сохранить объект.
		if (IsNew)
		{
			MessageBox.Show(this.Parent, Resources.MustSaveDocumentBeforeRegistration,
                            Resources.DocumentRegistrationContainerForm_Name,
                            MessageBoxButtons.OK,
							MessageBoxIcon.Exclamation);
			return;
		}

        // Pending changes are saved first; if the save fails, registration stops without any
        // further message from this method.
        if (this.ObjectSite.SaveObject() == Dravodor.JalmeZo.ObjectModel.DataRepresentation.ActionStatus.Failed)
        {
            return;
        }

        // The description is built only for the trace line: the id's string form plus the category
        // name, or empty when no holder is attached.
        string objectDescription = string.Empty;
        if (this.ObjectHolder != null)
        {
            objectDescription =
                DS.OIDExtensions.ToStringRepresentation(this.ObjectHolder.Id)
                + " (" + this.ObjectHolder.Category.Name + ")";
        }
        Trace.WriteLine("DocumentRegistrationContainerForm.CreateObject - RegisterDocument " + objectDescription);

        // The returned registration info is discarded here; only the side effects of registering
        // are needed.
        RegisterDocument();
	}

	/// <summary>
    /// Регистрирует документ.
	/// </summary>
    public RegistrationInfo RegisterDocument()
	{
		// Returns the new record's number and date. Returns null when there is no document,
		// another user holds the lock, the document is already registered here, the dialog closes
		// without saving, or an error occurs; errors are shown in an error window.
		try 
		{
            if (this.ObjectHolder == null)
            {
                MessageBox.Show(Resources.ReferenceToDocumentNotSet_Msg,
                    Resources.DocumentRegistrationContainerForm_Name,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return null;
            }

            // 1. Получаем OID (если есть) заблокировавшего документ.
            DS.OID lockerOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            
            DS.OID docLockerOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            // A lock held by the acting user does not block registration; only a lock held by
            // someone else does, and that user's display name is shown.
            bool isLocked =
                this.Session.ObjectDataManager.TryGetLockObjectInfo(this.ObjectHolder.Id, out docLockerOID);
            lockerOID = docLockerOID;

            DS.OID curSessionOID = this.Session.ActAsUserOID;

            if (isLocked && 
                (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(curSessionOID, lockerOID)))
            {
                // Документ заблокирован другим пользователем.
                MessageBox.Show(
                    string.Format(Resources.DoNotRegistrationDocumentText,
                        ((ISessionHolder)this.ObjectHolder).Session.GetObjectsDisplayNames(new DS.OID[] { lockerOID })[0]),

                    Resources._ActionAdd_Text, // "Дополнение регистрации",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return null;
            }

            // Проверяем, регистрировался ли этот документ в текущем подразделении,
            // чтобы не создавать лишние регистрационные записи.
            this._RegisteredInCurrentDepartment = _IsRegisteredInCurrentDepartment();
            // On an existing registration, the buttons are refreshed directly so the register
            // action disappears at once.
            if (this._RegisteredInCurrentDepartment)
            {
                MessageBox.Show(Resources.DocumentAlreadyRegistered_Msg,
                    Resources.DocumentRegistrationContainerForm_Name,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this._UpdateActionsButtons();
                return null;
            }

			ICategoryDescriptionHolder[] categories;
			categories = this.Session.CategoriesManager.GetCategories(new DS.OID[] {RegistrationRecord.Category.OID});
			// The registration-record category must exist on the server; otherwise the exception
			// goes to the catch below and is shown.
			if ((categories == null) || (categories.Length == 0) || (categories[0] == null))
			{
				throw new ApplicationException("Category RegistrationRecord not found: " + DS.OIDExtensions.ToStringRepresentation(RegistrationRecord.Category.OID));
			}
			
			ICategoryDescriptionHolder cd = categories[0];
			
            //  Несохранненый образ объекта.
            IObjectHolder holder;

			// Окно отображения
            IWindowForm form = this.FormManager.CreateNewForm(this.ObjectHolder, this.ContainerAttribute, cd, this, false, out holder);
            // Along with the window, the form manager returns a new unsaved record holder through
            // the out parameter. The finally block disposes the window on every exit path.
            try
            {
                if (form == null)
                {
                    throw new InvalidOperationException("Opened form not supports IWindowForm interface.");
                }

                // Casts the window to DefaultWindowForm and searches its inplace forms for the
                // registration entry form.
                IDocumentRegistrationForm inplaceForm = _GetDocumentRegistrationForm(form);

                // Before activation, the numerator choice comes straight from the manager. After
                // activation, the stored choice is used, which the enable-numerator dialog may
                // have changed.
                if (!this._Activated)
                    inplaceForm.EnableNumerator = this._RegistrationManager.CheckNumerator(this.ObjectHolder.CategoryId);
                else
                    inplaceForm.EnableNumerator = this._UseNumeratorForRegistration;

                BeforeFormShowModal(form);

                // Links the new record to this document before the modal dialog opens.
                holder[RegistrationRecord.Attributes.LinkedDocument.Tag].OID = this.ObjectHolder.Id;

                // Загрузка параметров формы:
                System.Configuration.IPersistComponentSettings ipcs = form as System.Configuration.IPersistComponentSettings;
                if (ipcs != null)
                {
                    // Settings are keyed by this form's full type name; they are loaded before the
                    // dialog is shown and saved after it closes.
                    ipcs.SettingsKey = this.GetType().FullName;
                    ipcs.LoadComponentSettings();
                }

                // The id is captured before the dialog is shown and is then used to read the saved
                // record's properties.
                DS.OID oidObject = holder.Id;
                form.ShowModal(this.Parent);

                // Сохранение параметров формы
                if (ipcs != null)
                {
                    ipcs.SaveComponentSettings();
                }

                // If the holder is still new after the dialog, the record was not saved, so
                // nothing was registered.
                if (holder.IsNew)
                {
                    return null;
                }

                RegistrationInfo regInfo = new RegistrationInfo();

                DS.ObjectProperty[] properties = this.Session.Session.ObjectDataManager.GetProperties(
                    oidObject,
                    new DS.TPropertyTag[]
                    {
                        RegistrationRecord.Attributes.RegNumber.Tag,
                        RegistrationRecord.Attributes.RegDate.Tag
                    }
                    );
                if (properties == null) throw new ObjectNotExists("regProps == null: " + DS.OIDExtensions.ToStringRepresentation(oidObject));
                // Properties are read in request order, with the number at index 0 and the date at
                // index 1. Each value is used only when its tag matches, so an absent value leaves
                // that field unset.
                regInfo.OID = oidObject;

                // Значения свойств не всегда есть, поэтому проверяем теги:
                if (DS.TPropertyTagExtensions.IsEquals(properties[0].PropertyTag, RegistrationRecord.Attributes.RegNumber.Tag))
                    regInfo.FormattedNumber = properties[0].Value.GetstrVal();

                // The date is stored as a Windows file time and converted with
                // DateTime.FromFileTime.
                if (DS.TPropertyTagExtensions.IsEquals(properties[1].PropertyTag, RegistrationRecord.Attributes.RegDate.Tag))
                    regInfo.Date = DateTime.FromFileTime(properties[1].Value.GettVal()).ToLocalTime();

                // Marks the document as registered here without another server query, so later
                // actions see it at once.
                this._RegisteredInCurrentDepartment = true;

                return regInfo;
            }
            finally
            {
                // Disposal runs whether the dialog saved, was cancelled or threw.
                IDisposable disposableForm = form as IDisposable;
                if (disposableForm != null)
                {
                    disposableForm.Dispose();
                }
            }
		}
		catch (Exception exc)
		{
            ExceptionForm.ShowException(ExceptionHelper.GetExceptionMessage(exc, null), exc.ToString(), Resources._ActionAdd_Text);
		}
        return null;
	}

    /// <summary>
    /// Находит в коллекции форму для ввода регистрационных данных новой записи.
    /// </summary>
    /// <param name="container"></param>
    /// <returns></returns>
    private IDocumentRegistrationForm _GetDocumentRegistrationForm(IWindowForm container)
    {
        // Returns the first inplace form in the window that implements the registration form
        // interface, skipping empty views; returns null when none matches.
        IDocumentRegistrationForm form = null;
        foreach (IInplaceFormView inplaceView in ((DefaultWindowForm)container).InplaceFormCollectionContainer)
        {
            if (inplaceView == null) continue;
            if (inplaceView.InplaceForm == null) continue;


            if ((form = inplaceView.InplaceForm as IDocumentRegistrationForm) != null) break;

        }

        return form;
    }

    /// <summary>
    /// Удаление объектов из списка не выполняется.
    /// </summary>
    /// <param name="moveToWasteBasket"></param>
    /// <param name="objectOIDs"></param>
    protected override void DoDeleteSelectedObjects(bool moveToWasteBasket, params DS.OID[] objectOIDs)
    {
    }

    /// <summary>
    /// Перемещение объектов из списка в папку не выполняется.
    /// </summary>
    /// <param name="destinationFolderOID"></param>
    /// <param name="objectOIDs"></param>
    protected override void DoMoveSelectedObjectsToFolder(DS.OID destinationFolderOID, params DS.OID[] objectOIDs)
    {
    }

    /// <summary>
    /// Performs the same search as the method above, but over this form's own collection and for
    /// the document card; returns null when none matches.
    /// </summary>
    private IDocumentCardInplaceForm _GetDocumentCardInplaceForm(IInplaceFormCollectionContainer container)
    {
        IDocumentCardInplaceForm form = null;
        foreach (IInplaceFormView inplaceView in container)
        {
            if (inplaceView == null) continue;
            if (inplaceView.InplaceForm == null) continue;


            if ((form = inplaceView.InplaceForm as IDocumentCardInplaceForm) != null) break;
        }

        return form;
    }


    #region Store action perform

    /// <summary>
    /// Выполняет действия, связанные с выполнением команд действий документа.
    /// </summary>
    /// <param name="actionUniqueName">Уникальное имя действия.</param>
	public override void ActionPerform(string actionUniqueName)
	{
        // The base class handles the standard actions first; the enable-numerator name is then
        // handled here.
        base.ActionPerform(actionUniqueName);


        if (actionUniqueName == DocumentRegistrationContainerForm.ActionEnableNumeratorName)
        {
            this._ActionEnableNumerator_Perform2();
            return;
        }
    }

    #endregion



	#region Windows Forms Designer generated code

	/// <summary>
	/// Освобождает любые используемые ресурсы.
	/// </summary>
	/// <param name="disposing">
	/// Значение <b>true</b>, если управляемые ресурсы
	/// должны быть удалены; иначе значение <b>false</b>.
	/// </param>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Метод для поддержки конструктора.
	/// </summary>
	private void InitializeComponent()
	{
        this.SuspendLayout();
        // 
        // DocumentRegistrationContainerForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Name = "DocumentRegistrationContainerForm";
        this.Size = new System.Drawing.Size(483, 408);
        this.ResumeLayout(false);

	}



	#endregion
}


#region CategoryInfo

/// <summary>
/// Descriptor for the container form: inplace context, high priority, the registration-records
/// attribute of the registration document category, the registrars group, and the standard
/// container actions plus enable-numerator.
/// </summary>
public class DocumentRegistrationContainerFormInfo : IFormInfoOverride, IFormInfoUserGroup
{

	#region IFormInfo Members

	public FormContext Context
	{
        get { return FormContext.Inplace; }
	}

	public FormPriority Priority
	{
        get { return FormPriority.High; }
	}

	public IForm CreateInstance()
	{
		return new DocumentRegistrationContainerForm();
	}

	public IFormInfo Clone()
	{
		return null;
	}

	public System.Drawing.Image Icon
	{
		get { return null; }
	}

	public string UniqueName
	{
        get { return DocumentRegistrationContainerForm.UniqueName; }

	}

	public string Name
	{
		get { return Resources.DocumentRegistrationContainerForm_Name; }
	}

	public string Description
	{
        get { return Resources.DocumentRegistrationContainerForm_Name; }
	}

    #endregion

    #region IFormInfoEx Members

    public string[] OverridenFromsUniqueNames
    {
        get 
		{
            // No overridden form paths are given, unlike the settings form descriptor.
            return null;
        }
    }

    #endregion

    #region IExtensionContextInfo Members


    /// <summary>
    /// Категории, для которых данная форма должна использоваться для просмотра.
    /// </summary>
    public string[] CategoryNames
	{
		get { return new string[] { "JalmeZo.Business logic.Document registration.Document" }; }
	}

	public string[] GetCategoryAttributeNames(string categoryName)
	{
		// Returns the registration-records attribute name for any category name passed in.
		return new string[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Name };
	}
	#endregion
	
	#region IFormInfoUserGroup Members

	public DS.OID[] UserGroups
	{
		// Lists the registrars group, which is the same group the form checks at activation.
		get {return new DS.OID[] {Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups.Registers};}
	}

	#endregion

	#region ICommandsInfo Members

	/// <summary>
	/// Возвращает список информаций об действиях,
	/// действия которых должны быть поддерживаться объектами,
	/// полставщиками этого расширения.
	/// </summary>
	public IActionInfo[] ActionInfos
	{
		get
		{
			List<IActionInfo> infos = new List<IActionInfo>();

            infos.AddRange(ObjectContainerInplaceFormActions.ActionInfos);

            // The unique name must equal ActionEnableNumeratorName for ActionPerform to dispatch
            // the action; the action is placed in the actions menu with its own text, description
            // and numerator icon.
            ActionInfo actionInfoEnableNumerator =
                new ActionInfo(
                    DocumentRegistrationContainerForm.ActionEnableNumeratorName,
                    Resources.ActionEnableNumerator_Text,
                    Resources.ActionEnableNumerator_Description,
                    Resources.Numerator,
                    -1,
                    ToolStripItemDisplayStyle.ImageAndText,
                    false,
                    StandardMenuNames.MenuItemActions,
                    null,
                    true,
                    Shortcut.None,
                    -1);
            infos.Add(actionInfoEnableNumerator);


            return infos.ToArray();
		}
	}


    #endregion
}

#endregion
} // namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
