/*
 * Shows a document's transfer-journal entries in an in-place container and adds to them in two
 * ways. The create action runs a route wizard where the user picks recipients. This form is the
 * wizard's site: it creates one journal entry per chosen executor in the shared entry storage and
 * attaches all of them to the document's TransferJournal attribute. The WritingInAffair action
 * lets nomenclature operators pick an affair from a dictionary and fill in a new nomenclature
 * record, which is then attached to the same attribute. Both actions check a session licence flag
 * and group membership. Both also read the session through ObjectHolder and open storage objects
 * lazily, which Shutdown later disposes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.PersistentLock;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.EDMS.Plugins.Controllable;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema;
using Entry = Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry;
using Dravodor.JalmeZo.ExternalModules.EDMS.Nomenklature.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;
using Dravodor.JalmeZo.EDMS.Plugins;
using Dravodor.TemplateLibrary;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentsTransferJournal
{
    /// <summary>
    /// Форма редактирования журнала пердач документов.
    /// </summary>
    [Browsable(false)]
    [ToolboxItem(false)]
    public partial class TransferJournalInplaceContainerForm : PreviewInplaceContainerForm, IRouteWizardSite
    {
        #region Ресурсы.

        // Уникальное имя.
        public static String UniqueName = "TransferJournalInplaceContainerForm_00000000400D7D29B72C4FB8B108F85E443D11C1";

        #endregion Ресурсы.

        #region Данные.

        /// <summary>
        /// Категория записи номенклатуры.
        /// </summary>
        private ICategoryDescriptionHolder _CategoryNomanclatureEntry;

        /// <summary>
        /// Хранилище записей ЖПД.
        /// </summary>
        private IObjectHolder _DocumentsTransferJournalEntryStorage;

        /// <summary>
        /// Атрибут контейнера с записями ЖПД.
        /// </summary>
        private IAttributeDescriptionHolder _EntriesInDocumentsTransferJournalEntryStorage;

        /// <summary>
        /// Хранилище записей номенклатуры.
        /// </summary>
        private IObjectHolder _NomenklatureEntryStorage;

        /// <summary>
        /// Атрибут контейнера с записями номенклатуры.
        /// </summary>
        private IAttributeDescriptionHolder _EntriesInNomenklatureEntryStorage;

        /// <summary>
        /// Мастер создания маршрута.
        /// </summary>
        private IRouteWizard _RouteWizard;

        #endregion Данные.

        /// <summary>
        /// Only builds the designer layout; all data-bound members wait until ObjectHolder is set.
        /// </summary>
        public TransferJournalInplaceContainerForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The container control lists children of this attribute of the bound document's category,
        /// so entries attached by SaveRoute or the WritingInAffair path appear here.
        /// </summary>
        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                // With no bound object there is no category to look in, so the container has no
                // attribute.
                if (ObjectHolder == null)
                    return null;

                return ObjectHolder.Category[DocumentsWithTransferJournal.Attributes.TransferJournal.Tag];
            }
        }
        /// <summary>
        /// Уникальное имя формы.
        /// </summary>
        protected override string FormUniqueName
        {
            // UniqueName is a static field, so every instance reports the same form name.
            get { return UniqueName; }
        }

        /// <summary>
        /// Наличие лицензии.
        /// </summary>
        private Boolean _LicenseAllowed
        {
            get
            {
                // Without an object or session the licence counts as absent, so both actions
                // refuse.
                if (ObjectHolder == null || Session == null)
                    return false;
                Boolean val;
                // TryParse leaves val false for a missing or unparsable value, so only text such
                // as "True" or "false" (any case) matters: "True" gives true, while "1" or "yes"
                // give false.
                Boolean.TryParse(Session.GetLicenseValue("DocumentTransferJournal"), out val);
                return val;
            }
        }

        #region Реализация форм, команд и страниц.

        /// <summary>
        /// Освобождает ресурсы.
        /// </summary>
        public override void Shutdown()
        {
            // The base shuts down first. Then the two storage holders opened lazily by their
            // getters are released; the cached category and attribute descriptions are kept.
            base.Shutdown();

            Disposable.TryDisposeAndClear(ref _DocumentsTransferJournalEntryStorage);
            Disposable.TryDisposeAndClear(ref _NomenklatureEntryStorage);
        }

        #region Управление доступом к действиям.

        /// <summary>
        /// Инициализирует выполнязаемые действия контейнера.
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            // The base creates the standard actions first. The code below only relabels the ones
            // it finds, and skips any that are absent.
            base.InitializeActionsButtons();

            IAction actAdd = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.CreateObject);

            if (actAdd != null)
            {
                actAdd.Description = Resources.ActionAdd_Description;
                actAdd.Image = Resources.image_TransferJournal_Add;
                actAdd.Text = Resources.ActionAdd_Text;
            }

            IAction actEdit = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.OpenObjects);

            if (actEdit != null)
            {
                actEdit.Description = Resources.ActionEdit_Description;
                actEdit.Image = Resources.image_TransferJournal_Edit;
                actEdit.Text = Resources.ActionEdit_Text;
            }

            IAction actDelete = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.DeleteObjectsReferences);

            if (actDelete != null)
            {
                actDelete.Description = Resources.ActionDelete_Description;
                actDelete.Image = Resources.image_TransferJournal_Delete;
                actDelete.Text = Resources.ActionDelete_Text;
            }


        }

        private IAction _FindActionByName(String name)
        {
            // Every caller checks for null, so a form without an action manager just skips its
            // action tweaks.
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindAction(name);
        }


        protected override string[] StandardActionNamesToHide
        {
            // Hides the standard delete-object action; the delete-references action relabelled
            // above stays as the way to remove entries.
            get { return new String[] { Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.StandardActionNames.ActionDeleteObject }; }
        }

        /// <summary>
        /// Признак наличия несохранённых изменений.
        /// </summary>
        public override Boolean Dirty
        {
            get
            {
                // Unsaved edits on the bound document count as dirty even when the base has
                // nothing pending.
                if (ObjectHolder != null && ObjectHolder.Dirty)
                    return true;
                return base.Dirty;
            }
        }

        /// <summary>
        /// Категория записи номенклатуры.
        /// </summary>
        private ICategoryDescriptionHolder CategoryNomanclatureEntry
        {
            get
            {
                // Returns null before an object is bound; once found, the category stays cached
                // for the form's lifetime.
                if (ObjectHolder == null)
                    return null;
                // The lookup goes through the bound object's session and takes the first category
                // returned for that name.
                if (_CategoryNomanclatureEntry == null)
                    _CategoryNomanclatureEntry = ((ISessionHolder)ObjectHolder).Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.Business logic.Nomenclature.Record" })[0];
                return _CategoryNomanclatureEntry;
            }
        }

        /// <summary>
        /// Хранилище записей ЖПД.
        /// </summary>
        private IObjectHolder DocumentsTransferJournalEntryStorage
        {
            get
            {
                // Opens the fixed journal entry storage once, through the session of ObjectHolder,
                // so an object must already be bound. Both the wizard and SaveRoute use this same
                // holder, which Shutdown disposes.
                if (_DocumentsTransferJournalEntryStorage == null)
                    _DocumentsTransferJournalEntryStorage = ((ISessionHolder)ObjectHolder).Session.OpenObject(Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.EntryStorage.Objects.EntryStorage);
                return _DocumentsTransferJournalEntryStorage;
            }
        }

        /// <summary>
        /// Хранилище записей номенклатуры.
        /// </summary>
        private IObjectHolder NomenklatureEntryStorage
        {
            get
            {
                // Opens the nomenclature records storage once; new nomenclature records are
                // created in its Records attribute.
                if (_NomenklatureEntryStorage == null)
                    _NomenklatureEntryStorage = ((ISessionHolder)ObjectHolder).Session.OpenObject(Dravodor.JalmeZo.ExternalModules.EDMS.Nomenklature.Schema.RecordsStorage.OID);
                return _NomenklatureEntryStorage;
            }
        }

        /// <summary>
        /// Атрибут контейнера с записями ЖПД.
        /// </summary>
        private IAttributeDescriptionHolder EntriesInDocumentsTransferJournalEntryStorage
        {
            get
            {
                // The attribute description comes from the storage's category, so reading it
                // forces the storage to be opened first.
                if (_EntriesInDocumentsTransferJournalEntryStorage == null)
                    _EntriesInDocumentsTransferJournalEntryStorage = DocumentsTransferJournalEntryStorage.
                        Category[Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.EntryStorage.Attributes.Entries.Name];
                return _EntriesInDocumentsTransferJournalEntryStorage;

            }
        }

        /// <summary>
        /// Атрибут контейнера с записями номенклатуры.
        /// </summary>
        private IAttributeDescriptionHolder EntriesInNomenklatureEntryStorage
        {
            get
            {
                // Looked up by the attribute name "Records" on the nomenclature storage category
                // and cached after the first call.
                if (_EntriesInNomenklatureEntryStorage == null)
                    _EntriesInNomenklatureEntryStorage = NomenklatureEntryStorage.Category["Records"];
                return _EntriesInNomenklatureEntryStorage;
            }
        }

        /// <summary>
        /// Создает новый объект и добавляет его в контейнер.
        /// </summary>
        /// <remarks>
        /// Для того чтобы изменения отразились как на объекте, так и на контейнере
        /// необходимо вызвать метод Save.
        /// </remarks>
        public override void CreateObject()
        {
            // The wait cursor stays on for the whole operation, including while the wizard dialog
            // is open.
            using (new Dravodor.FUIS.SystemWaitCursor())
            {
                try
                {

                    // Without the licence flag the user gets a warning and nothing is created.
                    if (!_LicenseAllowed)
                    {
                        MessageBox.Show(Parent,
                            Controllable.Resources.LicenseViolation,
                            Resources.ActionAdd_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // The wizard is kept in a field so that the site callbacks, such as SaveRoute,
                    // can reach it while its dialog runs. Outside this method the field is null.
                    _RouteWizard = ViewSite.BusinessLogic.CreateRouteWizard();
                    try
                    {
                        // The wizard opens without its start-route page.
                        _RouteWizard.ShowStartRoutePage = false;
                        IPersistComponentSettings settings = _RouteWizard as IPersistComponentSettings;

                        IJalmeZoSession session = ((ISessionHolder)ObjectHolder).Session;
                        OID currentUser = session.UserId;
                        
                        // если пользователь не является операторм журнала передач документов
                        if (!session.IsUserInGroups(new OID[] { Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Groups.DocumentsTransferJournalOperators.OID })[0])
                        {
                            // IsUserInGroups returns one flag per OID passed, so index 0 is
                            // membership in the journal operators group. Anyone else sees an
                            // information message and no wizard.
                            MessageBox.Show(Dravodor.JalmeZo.EDMS.Plugins.DocumentsTransferJournal.Resources.NotHaveRightCreateRecordTransferJournal, Dravodor.JalmeZo.EDMS.Plugins.DocumentsTransferJournal.Resources.ThereNotRights, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        // Asks for the journal Entry category by OID. Any result other than
                        // exactly one non-null category ends the call silently.
                        ICategoryDescriptionHolder[] categories = ((ISessionHolder)ObjectHolder).Session.CategoriesManager.GetCategories(new OID[] { Entry.Category.OID });
                        if (categories == null || categories.Length != 1)
                            return;
                        ICategoryDescriptionHolder catstat = categories[0];
                        if (catstat == null)
                            return;

                        // New route points become Entry objects in the Entries attribute of the
                        // journal storage. This form is passed as the site, so the wizard can call
                        // its IRouteWizardSite members.
                        _RouteWizard.RouteObject = DocumentsTransferJournalEntryStorage;
                        _RouteWizard.WizardSite = this;
                        _RouteWizard.Caption = Dravodor.JalmeZo.EDMS.Plugins.DocumentsTransferJournal.Resources.ChooseUserForTransferDocument;
                        _RouteWizard.Session = session;
                        // Several departments or people can be picked at once, and each executor
                        // later gets its own journal entry; address books are hidden.
                        _RouteWizard.DepartmentControl.MultiSelect = true;
                        _RouteWizard.DepartmentControl.ShowAddressBooks = false; // скроем адресники
                        // The current user may be chosen as a recipient.
                        _RouteWizard.CanCreatePointToMySelf = true;
                        
                        _RouteWizard.RoutePointsCategory = catstat;
                        _RouteWizard.RoutePointContainerAttribute = EntriesInDocumentsTransferJournalEntryStorage;
                        // Загрузка настроек.
                        if (settings != null)
                        {
                            // Settings are keyed by this form's full type name, so all instances
                            // share them. They load before the dialog and save only when
                            // ShowDialog returns normally.
                            settings.SettingsKey = GetType().FullName;
                            settings.LoadComponentSettings();
                        }

                        // Entries are created while this modal dialog runs, through the site
                        // callbacks; CreateObject itself saves nothing afterwards.
                        _RouteWizard.WizardMasterForm.ShowDialog();

                        // Сохранение настроек.
                        if (settings != null)
                            settings.SaveComponentSettings();
                    }
                    finally
                    {
                        // The inner finally disposes the wizard even after an early return. The
                        // outer finally then clears the field.
                        if (_RouteWizard != null)
                            _RouteWizard.Dispose();
                    }
                }
                catch (JalmeZoObjectLockedException ex)
                {
                    // A locked object met anywhere in the steps above is reported with the
                    // adding-entries caption instead of propagating.
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UIException.ShowJalmeZoObjectLockedException(((ISessionHolder)ObjectHolder).Session, ex, Resources.AddingEntries);
                }
                finally
                {
                    // Cleared on every exit path, so a SaveRoute call after this point returns
                    // without creating entries.
                    _RouteWizard = null;
                }
            }
        }

        /// <summary>
        /// Наименование диалога подтверждающего удаление объектов из контейнера.
        /// </summary>
        protected override string DeleteObjectsMessageBoxCaption
        {
            get
            {
                // Example: with an attribute named "Journal", its display name fills the
                // RemovingObjects format; with no attribute, an empty string is used.
                return string.Format(Resources.RemovingObjects, (ObjectContainerControl.ContainerAttribute != null) ? ObjectContainerControl.ContainerAttribute.DisplayName : string.Empty);
            }
        }

        /// <summary>
        /// Обновить состояние кнопок действий.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            // The base runs first. Nothing more changes when the WritingInAffair action is missing
            // or the form is not activated.
            base.UpdateActionsButtons();

            IAction actionWritingInAffair = _FindActionByName(ActionNames.WritingInAffair);
            IAction actionCreateObject = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.CreateObject);

            if (actionWritingInAffair == null)
                return;
            if (!Activated)
                return;
            // A new, unsaved document disables both WritingInAffair and create. Both paths attach
            // children to ObjectHolder.Id.
            if (IsNew)
            {
                actionWritingInAffair.Enabled = false;
                if (actionCreateObject != null)
                    actionCreateObject.Enabled = false;
                return;
            }
            actionWritingInAffair.Enabled = true;
            // The flags follow the order of the two OIDs: general nomenclature operators, then
            // operators in a department. The action is shown if either flag is true.
            bool[] res = ((ISessionHolder)ObjectHolder).Session.IsUserInGroups(new OID[] { Dravodor.JalmeZo.ExternalModules.EDMS.Nomenklature.Schema.Groups.UserGroupOperators, Dravodor.JalmeZo.ExternalModules.EDMS.Nomenklature.Schema.Groups.UserGroupOperatorsInDepartment });
            actionWritingInAffair.Visible = true;
            if (!res[0] && !res[1])
            {
                actionWritingInAffair.Visible = false;
            }
            if (actionCreateObject != null)
                actionCreateObject.Enabled = true;

            // Reached only for a saved document, so for a new one the MoveToFolder action keeps
            // whatever state the base gave it.
            IAction actionAddToFolder = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.MoveToFolder);

            if (actionAddToFolder != null)
                actionAddToFolder.Visible = false;
        }

        /// <summary>
        /// The licence is checked first, then membership in either nomenclature operator group.
        /// After that the nomenclature dictionary opens modally for a single choice. The choice is
        /// handled in selectionProvider2_SelectedObjectsChoosed while the dialog is still open.
        /// </summary>
        private void _ActionWritingInAffair_Perform()
        {
            // Конвертер: при передаче документа на исполнение формируем запись в номенклатуре.
            if (!_LicenseAllowed)
            {
                MessageBox.Show(Parent,
                    Controllable.Resources.LicenseViolation,
                    Resources.ActionWritingInAffair_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            OID userId = ((ISessionHolder)ObjectHolder).Session.ActAsUserOID;
            // Membership is checked for the session's act-as user. res[0] and res[1] match the two
            // group OIDs in order.
            bool[] res = ((ISessionHolder)ObjectHolder).Session.
                AccessControlManager.UserManagment.IsUserInGroups(userId, new OID[] { Dravodor.JalmeZo.ExternalModules.EDMS.Nomenklature.Schema.Groups.UserGroupOperators, Dravodor.JalmeZo.ExternalModules.EDMS.Nomenklature.Schema.Groups.UserGroupOperatorsInDepartment });
            bool isGroupOperators = res[0];
            bool isGroupOperatorsInDepartment = res[1];
            if (isGroupOperators == false && isGroupOperatorsInDepartment == false)
            {
                MessageBox.Show(Dravodor.JalmeZo.EDMS.Plugins.DocumentsTransferJournal.Resources.NotIncludeGroupUserOperators, Dravodor.JalmeZo.EDMS.Plugins.DocumentsTransferJournal.Resources.WritingBusiness, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The dictionary form is disposed when the using block ends, after ShowModal returns.
            using (IWindowForm form = FormManager.OpenForm(((ISessionHolder)ObjectHolder).Session, null, Dravodor.JalmeZo.ExternalModules.EDMS.Nomenklature.Schema.Dictionary.Objects.Dictionary, this, false) as IWindowForm)
            {
                form.Form.StartPosition = FormStartPosition.CenterParent;
                if (form == null)
                    throw new InvalidOperationException("Opened form not supports IWindowForm interface.");
                ISelectionProvider2 selectionProvider2 = form as ISelectionProvider2;
                if (!(form is ISelectionProvider2))
                    throw new InvalidOperationException("Opened form not supports ISelectionProvider2 interface.");
                // Single selection means the handler only ever reads the first selected index.
                selectionProvider2.SelectionMode = SelectionModeEnum.SingleSelect;
                selectionProvider2.SelectedObjectsChoosed += new CancelEventHandler(selectionProvider2_SelectedObjectsChoosed);
                form.ShowModal();
            }
        }
        /// <summary>
        /// Runs when the user confirms a choice in the dictionary. With nothing selected it returns
        /// and leaves the form untouched.
        /// </summary>
        private void selectionProvider2_SelectedObjectsChoosed(object sender, CancelEventArgs e)
        {
            IWindowForm form = sender as IWindowForm;
            if (form == null)
                return;
            ISelectionProvider selectionProvider = sender as ISelectionProvider;
            OID selectObjectOID = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
            int selectedIndex = selectionProvider.GetFirstSelectedIndex();
            if (selectedIndex < 0)
                return;
            selectObjectOID = selectionProvider.GetObjectOID(selectedIndex);
            // An affair already used by one of this document's journal entries is refused with a
            // warning, and no record is created.
            if (_IsNomenklatureValid(selectObjectOID) == false)
            {
                MessageBox.Show(Dravodor.JalmeZo.EDMS.Plugins.DocumentsTransferJournal.Resources.NomenclatureIsExist, Dravodor.JalmeZo.EDMS.Plugins.DocumentsTransferJournal.Resources.SelecetOfNomenclatureOfAffair, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Example: the user picks affair A, and no entry references A. The record form opens.
            // If it is saved as R, the dictionary closes unless the user cancels the save query,
            // the container reloads, and R is selected. An unspecified result leaves everything as
            // it was.
            OID result = _CreateWritingInAffairObject(selectObjectOID);
            if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(result))
            {
                if (form.QueryShutdown(ShutdownMode.QuerySaveChanges) != ShutdownStatus.UserCancel)
                    form.Shutdown();
                ObjectContainerControl.Selection.ResetSelection();
                ObjectContainerControl.Reload();
                ObjectContainerControl.Selection.SetSelection(new OID[] { result });
            }
        }

        /// <summary>
        /// Returns false as soon as the document's transfer-journal children hold any record whose
        /// Affair equals the chosen OID. The restriction is an AND over that single equality, and
        /// the children container is disposed by the using block.
        /// </summary>
        private bool _IsNomenklatureValid(OID selectObjectOID)
        {
            // 3. Если существует запись ЖПД, в где для выбранные в WinForm дело совпадает с делом для записи номенклатуры,
            //    то необходимо предупредить пользователя и остановить выполнение конвертера.

            using (IObjectContainer c = this.ObjectHolder[Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.DocumentsWithTransferJournal.Attributes.TransferJournal.Tag].OpenChildrenObjectsContainer())
            {
                //Применяем рестрикт, для нахождения записей, в которые добавлен данный файл
                c.Restriction = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(
                    DS.resAND.ConstVal,
                    new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.IRestrictionHelper[]
                    {
                        new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(Dravodor.JalmeZo.ExternalModules.EDMS.Nomenklature.Schema.Record.Attributes.Affair.Tag,
                        selectObjectOID, DS.relopEQ.ConstVal)
                    }).GetTableRestriction();
                if (c.Count > 0) return false;
            }
            return true;
        }

        /// <summary>
        /// Создает запись номенклатуры по дело указанному в selectObjectOID.
        /// </summary>
        /// <param name="nomenklatureOID">Дело.</param>
        /// <returns>OID объекта типа запись номенклатуры.</returns>
        private OID _CreateWritingInAffairObject(OID nomenklatureOID)
        {
            // An empty or unspecified OID yields the unspecified OID, which the caller treats as
            // "nothing created".
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(nomenklatureOID))
                return Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
            // Reads the Department property of the chosen affair. Only an OID-typed value is
            // accepted; otherwise the user is warned and nothing is created.
            ObjectProperty[] nomenProps = ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.GetProperties(nomenklatureOID, new TPropertyTag[]
            {
                Dravodor.JalmeZo.ExternalModules.EDMS.Nomenklature.Schema.Nomenclature.Attributes.Department.Tag
            });
            if (nomenProps == null || nomenProps[0].Value.Discriminator != DS.ptOID.ConstVal)
            {
                MessageBox.Show(Dravodor.JalmeZo.EDMS.Plugins.DocumentsTransferJournal.Resources.NomenclatureNotFind, Dravodor.JalmeZo.EDMS.Plugins.DocumentsTransferJournal.Resources.SelecetOfNomenclatureOfAffair, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;

            }
            IObjectHolder newObj = null;
            try
            {
                // Opens the window form of the nomenclature-record category. It must support both
                // IWindowForm and IPersistObject, or an ArgumentException is thrown.
                using (IWindowForm form = ((IInfoManagerSupport)CategoryNomanclatureEntry).FormInfoManager.OpenForm(FormContext.Window, this) as IWindowForm)
                {
                    IPersistObject obj = form as IPersistObject;
                    if (form == null || obj == null)
                        throw new ArgumentException();
                    form.SetSite(ViewSite);
                    IObjectSite newObjectSite;
                    // Creates the new holder inside the Records attribute of the nomenclature
                    // storage. A null site ends the call with the unspecified OID.
                    ViewSite.GetNewObjectSite(obj, NomenklatureEntryStorage, EntriesInNomenklatureEntryStorage, out newObj, out newObjectSite);
                    if (newObjectSite == null)
                        return Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                    // The form opens prefilled: the affair chosen, the affair's department, the
                    // act-as user as sender, and the current document.
                    newObj.Category = CategoryNomanclatureEntry;
                    newObj[Dravodor.JalmeZo.ExternalModules.EDMS.Nomenklature.Schema.Record.Attributes.Affair.Tag].OID = nomenklatureOID;
                    newObj[Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.Department.Tag].OID = nomenProps[0].Value.GetoidVal();
                    newObj[Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.SenderEmployee.Tag].OID = ((ISessionHolder)ObjectHolder).Session.ActAsUserOID;
                    newObj[Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.Entry.Attributes.Document.Tag].OID = ObjectHolder.Id;
                    obj.InitNewObject(newObj, EntriesInNomenklatureEntryStorage, newObjectSite);
                    form.Form.StartPosition = FormStartPosition.CenterParent;
                    form.ShowModal();
                    // If the object is still new after the dialog, the user did not save it, so
                    // nothing is linked. Otherwise the saved record is added as a child of the
                    // document's TransferJournal attribute.
                    if (newObj.IsNew)
                        return Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                    // Добавляем новую запись номенклатуры в ЖПД.
                    ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.AddChild(ObjectHolder.Id, 
                        DocumentsWithTransferJournal.Attributes.TransferJournal.Tag, 
                        newObj.Id);
                    return newObj.Id;
                }
            }
            finally
            {
                // The new holder is released on every path, including early returns and
                // exceptions; its Id has already been read for the return value.
                Disposable.TryDisposeAndClear(ref newObj);
            }
        }

        /// <summary>
        /// Требует или нет маршрутизируемый объект кастомную реализацию сохранения.
        /// </summary>
        public bool CustomSaving
        {
            // Returns true on every call; the entries are created by SaveRoute below.
            get { return true; }
        }

        /// <summary>
        /// Возникает перед сохранением.
        /// </summary>
        /// <param name="progressInfo">Информация об интерфейсе.</param>
        public void OnBeforeSave(Dravodor.JalmeZo.ObjectModel.Data.IProgressInfo progressInfo)
        {
        }

        /// <summary>
        /// Возникает после сохранения.
        /// </summary>
        /// <param name="completed">Успещно завершено.</param>
        public void OnAfterSave(Boolean completed)
        {
        }

        /// <summary>
        /// Сохраняет маршрут.
        /// </summary>
        /// <param name="progressInfo">Информация об интерфейсе.</param>
        public void SaveRoute(IProgressInfo progressInfo)
        {
            // The progress step is counted before any early return, so there is exactly one step
            // per call.
            progressInfo.DoStep();

            // Null outside CreateObject, so calls made at any other time do nothing.
            if (_RouteWizard == null)
                return;
            // Collects the route points the wizard saved plus every entry created below. The
            // finally attaches all of them to the document even if ApplyToAllExecutors is false or
            // a later step throws.
            List<OID> processedOIDs = new List<OID>();
            try
            {
                processedOIDs.AddRange(_RouteWizard.SavedRoutePointsOIDs);
                if (_RouteWizard.ApplyToAllExecutors == false)
                    return;
                IObjectHolder templateObject = _RouteWizard.NewRoutePointTemplateObject;
                // All executor IDs are checked before any copy is made. One empty ID throws, and
                // only the wizard's own saved points get attached.
                RoutePointExecutor[] executors = _RouteWizard.TemplateRoutePointExecutors2;
                OID[] oids = new OID[executors.Length];
                for (int i = 0; i < executors.Length; i++)
                {
                    RoutePointExecutor exec = executors[i];
                    if (exec.ExecutorID.IsEmptyOrUnspecified())
                        throw new ApplicationException("exec.ExecutorID.IsEmptyOrUnspecified - report to developer!");
                    oids[i] = exec.ExecutorID;
                }

                // Example with executors X, Y and Z: if the template is unsaved, three new entries
                // are created in the storage and the template's properties are copied into each.
                // Otherwise the saved template is copied three times on the server and each copy
                // is reopened. Each entry then gets its own receiver, is saved, and its OID is
                // added.
                if (templateObject.IsNew)
                {
                    for (int i = 0; i < oids.Length; i++)
                    {
                        // Создаем запись журнала для каждого исполнителя.
                        using (IObjectHolder obj = DocumentsTransferJournalEntryStorage.CreateObject(
                            ((IRouteDesigner)_RouteWizard).RoutePointContainerAttribute,
                            _RouteWizard.RoutePointsCategory))
                        {
                            templateObject.CopyTo(obj, new DS.TPropertyTag[0]);
                            // Настраиваем поля.
                            ApplyRoutePointExecutor(obj, oids[i]);
                            obj.SaveChanges();
                            processedOIDs.Add(obj.Id);
                        }
                    }
                }
                else
                {
                    if (oids != null && oids.Length > 0)
                    {
                        for (int i = 0; i < oids.Length; i++)
                        {
                            OID newEntryOID = ((IRouteDesigner)_RouteWizard).Session.ObjectDataManager.
                                CopyObject(templateObject.Id,
                                            Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.EntryStorage.Objects.EntryStorage,
                                            Dravodor.JalmeZo.ExternalModules.EDMS.DocumentsTransferJournal.Schema.EntryStorage.Attributes.Entries.Tag, null);
                            using (IObjectHolder obj = ((IRouteDesigner)_RouteWizard).Session.OpenObject(newEntryOID))
                            {
                                // Настраиваем поля.
                                ApplyRoutePointExecutor(obj, oids[i]);
                                obj.SaveChanges();
                                processedOIDs.Add(newEntryOID);
                            }
                        }
                    }
                }
            }
            finally
            {
                // All collected OIDs are attached in one AddChildren call on the document's
                // TransferJournal attribute; with none collected, nothing is called.
                if (processedOIDs.Count > 0)
                {
                    // Добавляем записи в документ.
                    ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.AddChildren(ObjectHolder.Id, DocumentsWithTransferJournal.Attributes.TransferJournal.Tag,
                        processedOIDs.ToArray());

                }
            }
        }

        public void OnPageLoad(Object pageObject, IForm pageForm)
        {
            // Only route-point pages are changed: the close-main-form and start-route-on-finish
            // options are hidden. Other pages pass through untouched.
            RoutePointFormPage page = pageObject as RoutePointFormPage;
            if (page != null)
            {
                page.CloseMainFormAfterWizardFinishedVisible = false;
                page.StartRouteOnFinishVisible = false;
            }
        }

        /// <summary>
        /// Применяет данные автора.
        /// </summary>
        /// <param name="routePointObject">Объект-точка маршрута.</param>
        /// <param name="authorOID">OID автора.</param>
        /// <returns>Результат.</returns>
        public Boolean ApplyRoutePointAuthor(IObjectHolder routePointObject, OID authorOID)
        {
            // No author data is written; the method reports success.
            return true;
        }

        /// <summary>
        /// Применяет данные исполнителя.
        /// </summary>
        /// <param name="routePointObject">Объект-точка маршрута.</param>
        /// <param name="executorOID">OID исполнителя.</param>
        /// <returns>Результат.</returns>
        public Boolean ApplyRoutePointExecutor(IObjectHolder routePointObject, OID executorOID)
        {
            // Устанавляиваем получателя.
            routePointObject[Entry.Attributes.RecieverEmployee.Tag].OID = executorOID;
            // Opens the executor's own object. The department is copied only when the executor has
            // one, after ReSetFetchedAttributes on the department and display name. The executor's
            // display name becomes the location text, and the act-as user becomes the sender.
            // Returns true on every call.
            using (IObjectHolder holder = ((ISessionHolder)ObjectHolder).Session.OpenObject(executorOID))
            {
                // Подстановка подразделения.
                if (holder[Employee.Attributes.Department.Tag].Exists)
                {
                    holder.ReSetFetchedAttributes(
                        Employee.Attributes.Department.Tag, PropertyTags.DisplayName);

                    routePointObject[Entry.Attributes.Department.Tag].OID = holder[Employee.Attributes.Department.Tag].OID;
                }
                routePointObject[Entry.Attributes.LocationAsText.Tag].StringValue = holder.DisplayName;
                routePointObject[Entry.Attributes.SenderEmployee.Tag].OID = ((ISessionHolder)ObjectHolder).Session.ActAsUserOID;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Выполнить действие, указанное по имени этого действия.
        /// </summary>
        /// <param name="actionUniqueName">Уникальное имя действия.</param>
        public override void ActionPerform(string actionUniqueName)
        {
            // The base handles every action first; only WritingInAffair gets the extra handling
            // here.
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == ActionNames.WritingInAffair)
            {
                _ActionWritingInAffair_Perform();
                return;
            }
        }

        #endregion Реализация форм, команд и страниц.
    }
}
