/*
 * Edits an object's control attributes as a properties panel with three parts: a checkbox that
 * switches control on, a status reference picker, and a supervisory person picker. ActivateRoutine
 * resets the cached state, checks whether the session user is in the Monitors group and looks up
 * the users-and-departments module. It then loads the stored values and, only for Monitors
 * members, attaches value-change handlers that push edits to the object holder through
 * ProcessValueChanged and ProcessValueDeleted. The old-value fields hold the last loaded or saved
 * OIDs, and SaveCompleted refreshes them. CanSave adds two checks that mark the pickers through
 * ErrorProvider messages, and Shutdown undoes what activation attached.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using GuiDS = Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using GuiView = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using ExternalModules = Dravodor.JalmeZo.ExternalModules;
using Dravodor.FUIS.Controls.AdditionalInformation;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema;

namespace Dravodor.JalmeZo.EDMS.Plugins.Controllable
{
    using Controllable = Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.Controllable;

    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public partial class StatementOnControlForm : GuiView.BasePropertiesControl
    {
        /// <summary>
        /// Both providers are created anew by each _LoadControlValues call, one bound to each
        /// picker. Calling SetError with String.Empty clears the icon.
        /// </summary>
        private ErrorProvider _Error_SupervisisoryPerson;
        private ErrorProvider _Error_Control;

        /// <summary>
        /// These hold the last loaded or saved value of each attribute and are passed as the old
        /// value to ProcessValueChanged. OID.Unspecified means no value was loaded or saved.
        /// </summary>
        private DS.OID _SupervisisoryPersonOld;
        private DS.OID _ControlOld;

        /// <summary>
        /// True when the session user belongs to the Monitors group. It decides whether the change
        /// handlers are attached and how _CallControlGroupUser prefills the supervisor.
        /// </summary>
        private bool _IsControlUserGroup;

        /// <summary>
        /// Built from the session's external module manager in ActivateRoutine, given to the
        /// supervisor picker, and released in Shutdown.
        /// </summary>
        private ObjectDescriptorGetter _UserGetter;

        /// <summary>
        /// Stays null until _InitWarningControlHelper creates it on demand for the license warning.
        /// </summary>
        private AdditionalInformationControlHelper _WarningControlHelper;

        /// <summary>
        /// Remains unset if the module lookup in ActivateRoutine throws. _CallControlGroupUser
        /// checks it for null before use.
        /// </summary>
        private ExternalModules.BusinessLogic.UsersAndDepartments.IUsersAndDepartmentsManager2 _UsersAndDepartmentsManager2;
        /// <summary>
        /// Caches the Monitors group users so that SearchUsers runs only until it returns a
        /// non-null array. ActivateRoutine resets the cache to null.
        /// </summary>
        private ExternalModules.BusinessLogic.UsersAndDepartments.UserInfo[] _MonitorUsers;

        /// <summary>
        /// Уникальное название контрола. Используется для добавления в системные ресурсы.
        /// </summary>
        public static string UniqueName = typeof(StatementOnControlForm).FullName;

        #region [+] StatementOnControlForm() ...

        /// <summary>
        /// Конструктор по-умолчанию.
        /// </summary>
        public StatementOnControlForm() {
            this.InitializeComponent();
        }

        #endregion /StatementOnControlForm() ...

        #region Переопределенные методы

        #region [+] ActivateRoutine() ...

        /// <summary>
        /// Order matters here. _LoadControlValues runs before _AdviseOnValuesChanged, so the values
        /// written into the pickers while loading are not reported to the object holder as edits.
        /// </summary>
        protected override void ActivateRoutine() {
            _SupervisisoryPersonOld = JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            _ControlOld = JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            _MonitorUsers = null;
            // IsUserInGroups receives a one-element array, so element [0] is the answer for the
            // Monitors group.
            _IsControlUserGroup = this.Session.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups.Monitors })[0];
            _WarningControlHelper = null;

            this._UserGetter = new ObjectDescriptorGetter(this.Session.ExternalModuleManager);
            this._SupervisisoryPerson.ObjectDescriptorsGetter = _UserGetter;

            // The handler is a static helper method. Shutdown removes it with a new delegate,
            // which C# delegate equality matches to this one.
            this._SupervisisoryPerson.OnBeforeSelectionFormShow += new EventHandler(GuiView.BusinessLogic.UserDepartmentForm.DepartmentSelectionFormShow.BeforeSelectionFormShowHelper);

            // If the lookup throws, the exception is shown to the user and activation still goes
            // on. The monitor lookup then skips the search while the manager is null.
            try {
                this._UsersAndDepartmentsManager2 = (ExternalModules.BusinessLogic.UsersAndDepartments.IUsersAndDepartmentsManager2)Session.ExternalModuleManager.GetExternalModuleInterface
                                                                                                                        ("Business logic",
                                                                                                                        typeof(ExternalModules.BusinessLogic.UsersAndDepartments.IUsersAndDepartmentsManager2).FullName);
            }
            catch (Exception ex) {
                FUIS.ErrorUI.ExceptionForm.ShowException(ex, Resources.StatementOnControlText);
            }

            base.ActivateRoutine();

            this._LoadControlValues();
            this._AdviseOnValuesChanged();
        }

        #endregion /ActivateRoutine() ...

        #region [-] _InitWarningControlHelper() ...

        /// <summary>
        /// Инициализация и настройка вспомогательного класса для предупреждения пользователя.
        /// </summary>
        private void _InitWarningControlHelper() {
            // Creating the helper only once means repeated license checks reuse it.
            // ActivateRoutine nulls the field, so each activation builds a fresh helper on
            // this.Parent and applies the font to its warning control.
            if (this._WarningControlHelper == null) {
                this._WarningControlHelper = new AdditionalInformationControlHelper(this.Parent);
                GuiView.FontApplier.ApplyFont(this._WarningControlHelper.GetAdditionalInformationControl(AdditionalInformationImageType.Warning));
            }
        }

        #endregion /_InitWarningControlHelper() ...

        #region [-] _LoadControlValues() ...

        /// <summary>
        /// Resets both pickers, binds them to attributes of the object's category, and for an
        /// existing object copies the stored OIDs into the pickers and the old-value fields.
        /// </summary>
        private void _LoadControlValues() {
            this._AutoSetCheckBox.Checked = false;
            this._ComboBoxControl.Enabled = false;
            this._SupervisisoryPerson.Enabled = false;

            this._Error_SupervisisoryPerson = new ErrorProvider(this._SupervisisoryPerson);
            this._Error_Control = new ErrorProvider(this._ComboBoxControl);

            // The status picker lists entries of the status dictionary container. Its value starts
            // null, so a new object shows nothing stale.
            this._ComboBoxControl.Attribute = base.ObjectHolder.Category[Controllable.Attributes.Control.Tag];
            this._ComboBoxControl.DictionaryContainerContents = DictionaryStatusControl.Attributes.Status.Tag;
            this._ComboBoxControl.Value = null;

            this._SupervisisoryPerson.Attribute = base.ObjectHolder.Category[Controllable.Attributes.SupervisoryPerson.Tag]; ;
            this._SupervisisoryPerson.FormManager = this.FormManager;
            this._SupervisisoryPerson.Value = null;

            // New objects have no stored attributes. For an existing object, an attribute that is
            // missing or not Exists leaves its old-value field at Unspecified.
            if (!this.IsNew) {
                IObjectPropertyHolder _control = base.ObjectHolder[Controllable.Attributes.Control.Tag];
                IObjectPropertyHolder _supervisisoryPerson = base.ObjectHolder[Controllable.Attributes.SupervisoryPerson.Tag];

                this._ControlOld = JalmeZo.ApplicationServer.Converters.OID.Unspecified;

                if (_control != null && _control.Exists) {
                    this._ComboBoxControl.Value = this._ControlOld = _control.OID;
                }

                this._SupervisisoryPersonOld = JalmeZo.ApplicationServer.Converters.OID.Unspecified;

                if (_supervisisoryPerson != null && _supervisisoryPerson.Exists) {
                    this._SupervisisoryPerson.Value = this._SupervisisoryPersonOld = _supervisisoryPerson.OID;
                    // Checking the box only when a supervisor is stored means a stored status
                    // alone leaves the pickers disabled. Checking raises
                    // _AutoSetCheckBox_CheckedChanged, which assigns StatusControl.Control to the
                    // status picker and enables both pickers.
                    this._AutoSetCheckBox.Checked = true;
                    this._ComboBoxControl.Enabled = true;
                    this._SupervisisoryPerson.Enabled = true;
                }
            }

            // Without the ControllableDocument license, every input is disabled, overriding the
            // enabling above, and a warning is shown through the helper.
            if (!this._LicenseAllowed) {
                this._AutoSetCheckBox.Enabled = false;
                this._ComboBoxControl.Enabled = false;
                this._SupervisisoryPerson.Enabled = false;
                this._InitWarningControlHelper();
                this._WarningControlHelper.Show(Resources.LicenseViolation, AdditionalInformationImageType.Warning);
            }
        }

        #endregion /_LoadControlValues() ...

        #region [-] _ComboBoxControl_OnValueChanged() ...

        /// <summary>
        /// Attached only for Monitors members. A non-null status is recorded against _ControlOld,
        /// its error is cleared and a supervisor prefill is attempted. A null status marks the
        /// attribute deleted.
        /// </summary>
        private void _ComboBoxControl_OnValueChanged(object sender, EventArgs e) {
            if (this._ComboBoxControl.Value != null) {
                this.ProcessValueChanged<DS.OID>(Controllable.Attributes.Control.Tag, this._ControlOld, (DS.OID)this._ComboBoxControl.Value);
                this._Error_Control.SetError(this._ComboBoxControl, String.Empty);
                this._CallControlGroupUser();
            } else {
                base.ProcessValueDeleted(Controllable.Attributes.Control.Tag);
            }
        }

        #endregion /_ComboBoxControl_OnValueChanged() ...

        #region  [-] _CallControlGroupUser() ...

        /// <summary>
        /// Вызов контролера, если он один.
        /// </summary>
        private void _CallControlGroupUser() {
            // Fills only an empty supervisor. A licensed Monitors member gets the session's acting
            // user. Anyone else gets the single Monitors user: a search returning [A] selects A,
            // while a search returning two users selects nobody.
            if (this._SupervisisoryPerson.Value == null) {
                if (this._IsControlUserGroup) {
                    if (this._LicenseAllowed) {
                        this._SupervisisoryPerson.Value = ((ISessionHolder)ObjectHolder).Session.ActAsUserOID; //контролер
                    }
                }
                else {
                    if (this._UsersAndDepartmentsManager2 != null && this._MonitorUsers == null) {
                        this._MonitorUsers = this._UsersAndDepartmentsManager2.SearchUsers(ExternalModules.BusinessLogic.UsersAndDepartments.SearchFields.AllFields, null, JalmeZo.ApplicationServer.Converters.OID.Unspecified, ExternalModules.EDMS.Schema.Groups.Monitors);
                    }

                    if (this._MonitorUsers != null && this._MonitorUsers.Length == 1 && this._MonitorUsers[0] != null) {
                        this._SupervisisoryPerson.Value = this._MonitorUsers[0].UserOID; //контролер
                    }
                }
            }
        }

        #endregion /_CallControlGroupUser() ...

        #region [-] _LicenseAllowed ...

        /// <summary>
        /// Returns false when there is no object holder or session. Otherwise bool.TryParse reads
        /// the license value, so "True" or "true" give true and missing or other text gives false.
        /// </summary>
        private bool _LicenseAllowed {
            get {
                if (base.ObjectHolder == null || base.Session == null) { return false; }

                bool allow;
                bool.TryParse(base.Session.GetLicenseValue("ControllableDocument"), out allow);

                return allow;
            }
        }

        #endregion /_LicenseAllowed ...
        #region [-] _SupervisisoryPerson_OnValueChanged() ...

        /// <summary>
        /// Mirrors the status handler for the supervisor, recording changes against
        /// _SupervisisoryPersonOld, but triggers no prefill.
        /// </summary>
        private void _SupervisisoryPerson_OnValueChanged(object sender, EventArgs e) {
            if (this._SupervisisoryPerson.Value != null) {
                this.ProcessValueChanged<DS.OID>(Controllable.Attributes.SupervisoryPerson.Tag, this._SupervisisoryPersonOld, (DS.OID)this._SupervisisoryPerson.Value);
                this._Error_SupervisisoryPerson.SetError(this._SupervisisoryPerson, String.Empty);
            } else {
                base.ProcessValueDeleted(Controllable.Attributes.SupervisoryPerson.Tag);
            }
        }

        #endregion /_SupervisisoryPerson_OnValueChanged() ...

        #region [-] StatementOnControlForm_Load() ...

        /// <summary>
        /// Restricts the supervisor picker to the Monitors group. This runs on the Load event
        /// rather than during activation.
        /// </summary>
        private void StatementOnControlForm_Load(object sender, EventArgs e) {
            this._SupervisisoryPerson.UserGroup = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups.Monitors;
        }

        #endregion /StatementOnControlForm_Load() ...

        #region [-] _AdviseOnValuesChanged() ...

        /// <summary>
        /// Only Monitors members get these handlers. For other users, picker edits are not passed
        /// to the object holder.
        /// </summary>
        private void _AdviseOnValuesChanged() {
            if (this._IsControlUserGroup) {
                this._SupervisisoryPerson.OnValueChanged += this._SupervisisoryPerson_OnValueChanged;
                this._ComboBoxControl.OnValueChanged += this._ComboBoxControl_OnValueChanged;
            }
        }
    
        #endregion /_AdviseOnValuesChanged() ...

        #region [-] _UnadviseOnValuesChanged() ...

        /// <summary>
        /// Removing a handler that was never added has no effect in C#, so this works whether or
        /// not _AdviseOnValuesChanged attached them.
        /// </summary>
        private void _UnadviseOnValuesChanged() {
            this._SupervisisoryPerson.OnValueChanged -= this._SupervisisoryPerson_OnValueChanged;
            this._ComboBoxControl.OnValueChanged -= this._ComboBoxControl_OnValueChanged;
        }

        #endregion /_UnadviseOnValuesChanged() ...

        #region [~] CanSave ...

        /// <summary>
        /// Passes when the box is unchecked. Otherwise it clears the old message and sets a
        /// negative icon padding, which pulls the icon toward the picker. It fails only when a
        /// supervisor is chosen but no status is.
        /// </summary>
        private bool _CanSave_Control {
            get {
                if (!this._AutoSetCheckBox.Checked) { return true; }

                this._Error_Control.SetError(this._ComboBoxControl, String.Empty);
                this._Error_Control.SetIconPadding(this._ComboBoxControl, -36);

                if (this._SupervisisoryPerson.Value != null && this._ComboBoxControl.Value == null) {
                    this._Error_Control.SetError(this._ComboBoxControl, Resources.NotSetControlStatus);
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Trace with the box checked: a null status gives false without a message, and a status
        /// other than ToControl or Control gives true. For those two statuses a supervisor is
        /// required, and that supervisor's department must carry the FoldersInObjects.Control
        /// property; otherwise NotCorrcetSupervisisoryPerson is shown.
        /// </summary>
        private bool _CanSave_SupervisisoryPerson {
            get {
                if (!this.Activated) { return true; }

                this._Error_SupervisisoryPerson.SetError(this._SupervisisoryPerson, String.Empty);
                
                if (!this._AutoSetCheckBox.Checked) { return true; }

                if (this._ComboBoxControl.Value == null) { return false; }

                if (!JalmeZo.ApplicationServer.Converters.OID.Equals((DS.OID)this._ComboBoxControl.Value, StatusControl.ToControl) && !JalmeZo.ApplicationServer.Converters.OID.Equals((DS.OID)this._ComboBoxControl.Value, StatusControl.Control)) { return true; }

                this._Error_SupervisisoryPerson.SetIconPadding(this._SupervisisoryPerson, -56);

                if (this._SupervisisoryPerson.Value != null) {
                    // One tag is requested, and the first returned property counts as present only
                    // when its tag equals the requested one. Any other tag is treated as the
                    // attribute being absent.
                    DS.ObjectProperty[] props = this.Session.ObjectDataManager.GetProperties((DS.OID)this._SupervisisoryPerson.Value, new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag });

                    if (JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(props[0].PropertyTag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag)) {
                        DS.OID department_oid = props[0].Value.GetoidVal();

                        // The department's own properties are checked the same way, with one tag
                        // requested and a match on the first entry.
                        if (JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(this.Session.ObjectDataManager.GetProperties(department_oid, new DS.TPropertyTag[] { FoldersInObjects.Control })[0].PropertyTag, FoldersInObjects.Control)) {
                            return true;
                        }
                    }
                }
                else {
                    this._Error_SupervisisoryPerson.SetError(this._SupervisisoryPerson, Resources.NotSetSupervisisoryPerson);
                    return false;
                }

                this._Error_SupervisisoryPerson.SetError(this._SupervisisoryPerson, Resources.NotCorrcetSupervisisoryPerson);
                return false;
            }
        }

        /// <summary>
        /// The &amp;&amp; operator short-circuits, so when the supervisor check fails,
        /// _CanSave_Control is not evaluated and its error icon is not refreshed.
        /// </summary>
        public override bool CanSave {
            get {
                if (!this.Activated) { return true; }

                return base.CanSave && this._CanSave_SupervisisoryPerson && this._CanSave_Control;
            }
        }

        #endregion /CanSave ...

        #region [+] SaveCompleted() ...

        /// <summary>
        /// Runs the base save handling first and does nothing more if the panel is not activated.
        /// The current picker values become the new old values, and a null value becomes
        /// Unspecified, so later edits are compared with the saved state.
        /// </summary>
        public override void SaveCompleted() {
            base.SaveCompleted();

            if (!this.Activated) { return; }

            if (this._SupervisisoryPerson.Value != null) {
                this._SupervisisoryPersonOld = (DS.OID)this._SupervisisoryPerson.Value;
            } else {
                this._SupervisisoryPersonOld = JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            }

            if (this._ComboBoxControl.Value != null) {
                this._ControlOld = (DS.OID)this._ComboBoxControl.Value;
            } else {
                this._ControlOld = JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            }
        }

        #endregion /SaveCompleted() ...

        #region [-] _AutoSetCheckBox_CheckedChanged() ...

        /// <summary>
        /// When checked, the status defaults to StatusControl.Control, and a missing status or
        /// supervisor is flagged immediately. If the status assignment raises the attached change
        /// handler, a supervisor may be prefilled before the null check below. When unchecked, both
        /// pickers are disabled and emptied and their errors are cleared.
        /// </summary>
        private void _AutoSetCheckBox_CheckedChanged(object sender, EventArgs e) {
            if (this._AutoSetCheckBox.Checked) {
                this._ComboBoxControl.Value = StatusControl.Control;
                if (this._ComboBoxControl.Value == null) { 
                    this._Error_Control.SetIconPadding(this._ComboBoxControl, -36);
                    this._Error_Control.SetError(this._ComboBoxControl, Resources.NotSetControlStatus);
                }
                if (this._SupervisisoryPerson.Value == null) { 
                    this._Error_SupervisisoryPerson.SetIconPadding(this._SupervisisoryPerson, -56);
                    this._Error_SupervisisoryPerson.SetError(this._SupervisisoryPerson, Resources.NotSetSupervisisoryPerson);
                }
                this._ComboBoxControl.Enabled = true;
                this._SupervisisoryPerson.Enabled = true;
            } else {
                this._ComboBoxControl.Enabled = false;
                this._SupervisisoryPerson.Enabled = false;
                this._ComboBoxControl.Value = null;
                this._SupervisisoryPerson.Value = null;
                this._Error_Control.SetError(this._ComboBoxControl, String.Empty);
                this._Error_SupervisisoryPerson.SetError(this._SupervisisoryPerson, String.Empty);
            }
        }

        #endregion /_AutoSetCheckBox_CheckedChanged() ...

        #region [+] LayoutEngine ...

        /// <summary>
        /// Для компоновки используется отдельный класс.
        /// </summary>
        public override LayoutEngine LayoutEngine { get { return StatementOnControlFormLayoutEngine.Instance; } }

        #endregion /LayoutEngine ...

        /// <summary>
        /// Деактивация формы.
        /// </summary>
        public override void Shutdown() {
            // Runs the teardown only when activated. It detaches the change and selection
            // handlers, clears any visible error icons, then releases the descriptor getter and
            // the module interface acquired in ActivateRoutine. base.Shutdown runs in every case.
            if (this.Activated) {
                this._UnadviseOnValuesChanged();
                
                if (this._Error_SupervisisoryPerson != null) {
                    this._Error_SupervisisoryPerson.SetError(this._SupervisisoryPerson, String.Empty);
                }

                if (this._Error_Control != null) {
                    this._Error_Control.SetError(this._ComboBoxControl, String.Empty);
                }

                this._SupervisisoryPerson.OnBeforeSelectionFormShow -= new EventHandler(GuiView.BusinessLogic.UserDepartmentForm.DepartmentSelectionFormShow.BeforeSelectionFormShowHelper);
                Disposable.TryDisposeAndClear<ObjectDescriptorGetter>(ref this._UserGetter);
                Disposable.TryDisposeAndClear(ref this._UsersAndDepartmentsManager2);
            }

            base.Shutdown();
        }

        #endregion /Переопределенные методы
    }
}
