/*
 * Edits an object's control attributes inside a host form: control status, supervising person,
 * state of execution, three dates and three text fields. ActivateRoutine resets the saved "old"
 * values, checks whether the current user belongs to Groups.Monitors, obtains the
 * users-and-departments module, fills the editors from ObjectHolder and then subscribes the change
 * handlers. Each handler passes the edited value, with its old value where it has one, to the base
 * class's ProcessValueChanged, ProcessStringValueChanged, ProcessDateTimeValueChanged or
 * ProcessValueDeleted. SaveCompleted copies the current editor values into the old-value fields,
 * CanSave adds two extra checks, and Shutdown removes the subscriptions and releases the helpers.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.FUIS.Controls.AdditionalInformation;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema;
using Dravodor.JalmeZo.EDMS.Plugins.Routes.Resolution;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.TemplateLibrary;

using Dravodor.JalmeZo.EDMS.Plugins.Routes.ExecutionAuthorExecutorForm;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm;
using Attributes = Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema.Controllable.Attributes;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
namespace Dravodor.JalmeZo.EDMS.Plugins.Controllable
{
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public partial class InplaceForm : BasePropertiesControl
    {
        /// <summary>
        /// Указывает, какая группа является контролёрами - группа текущего пользователя или группа
        /// контролёров всех сотрудников.
        /// </summary>
        private bool _IsControlUserGroup = false;
        /// <summary>
        /// Контрол для вывода предупреждений.
        /// </summary>
        protected AdditionalInformationControlHelper _WarningControlHelper;
        /// <summary>
        /// Created on every activation from the session's external module manager and handed to the
        /// supervisor editor; Shutdown disposes it and clears the field.
        /// </summary>
        private ObjectDescriptorGetter _UserGetter;
        /// <summary>
        /// Comes from the "Business logic" external module during activation and stays null if that
        /// lookup throws, in which case no monitor users are ever loaded.
        /// </summary>
        private IUsersAndDepartmentsManager2 _UsersAndDepartmentsManager2;
        /// <summary>
        /// Cache of the users found in Groups.Monitors, filled by the first _LoadMonitorUsers call
        /// that has a manager; nothing in this class resets it afterwards.
        /// </summary>
        private UserInfo[] _MonitorUsers;

        /// <summary>
        /// The "Old" fields keep the last loaded or saved value of each attribute, so a handler can
        /// pass the previous value along with the new one; OID.Unspecified stands for "no
        /// reference", DateTime.MinValue for "no date" and string.Empty or null for "no text".
        /// </summary>
        DS.OID _SupervisisoryPersonOld;
        DS.OID _ControlOld;
        DS.OID _StateOfExecutionOld;
        DateTime _PlanedDateOld;
        DateTime _IntermediateDateOld;
        DateTime _ActualDateOld;
        string _GroundsForRemovalFromControlOld, _MotionOfExecutionOld, _InformationAboutNewPlannedDateOld;

        /// <summary>
        /// Static and computed once from the type's full name, so every instance reports the same
        /// FormUniqueName.
        /// </summary>
        public static string UniqueName = typeof (InplaceForm).FullName;

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        protected override bool IsReportingAvalible
        {
            get { return true; }
        }

        public override System.Drawing.Icon FormIcon
        {
            get { return Resources.CommandControllableIcon; }
        }


        #region WarningsAnouncements

        /// <summary>
        /// The helper is created once, on first use, and attached to Parent, so it needs the
        /// control to already be in its container; later calls reuse the same instance.
        /// </summary>
        private void _InitWarningControlHelper()
        {
            if (_WarningControlHelper == null)
            {
                _WarningControlHelper = new AdditionalInformationControlHelper(Parent);
                Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(_WarningControlHelper.GetAdditionalInformationControl(AdditionalInformationImageType.Information));
            }
        }

        /// <summary>
        /// Gets text of warning message.
        /// </summary>
        public virtual string WarningMessage
        {
            // The license check comes before the monitor-group check, so a form whose license
            // fails shows only the license message even when the group is also empty; null means
            // no warning.
            get
            {
                if (!_LicenseAllowed)
                {
                    return Resources.LicenseViolation;
                }
                if (_IsControlGroupEmpty())
                {
                    return Resources.NoUsersInControlGroup;

                }
                return null;
            }
        }

        /// <summary>
        /// Updates state of warning panel.
        /// </summary>
        protected virtual void UpdateWarningsState()
        {
            // The try/finally pairs SuspendLayout with ResumeLayout, so layout resumes even when
            // the early return hides the panel or a call throws.
            try
            {
                _InitWarningControlHelper();

                SuspendLayout();
                base.ActivateRoutine();

                var warningMessage = WarningMessage;
                // An empty or null message hides the panel and stops here; otherwise the message
                // is shown with the information image.
                if (string.IsNullOrEmpty(warningMessage) && _WarningControlHelper!=null)
                {
                    _WarningControlHelper.Hide();
                    return;
                }
                if (_WarningControlHelper != null)
                    _WarningControlHelper.Show(warningMessage, AdditionalInformationImageType.Information);
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Gets whether current license allows this functionality.
        /// </summary>
        private bool _LicenseAllowed
        {
            // Without an object holder or a session the feature counts as not licensed.
            get
            {
                if (this.ObjectHolder == null || this.Session == null)
                    return false;
                Boolean result;
                // bool.TryParse leaves result false when the license value is missing or is not a
                // boolean text, so only a value such as "true" or "True" enables the feature.
                bool.TryParse(this.Session.GetLicenseValue("ControllableDocument"), out result);
                return result;
            }
        }

        #endregion

        /// <summary>
        /// Fills the supervisor only when it is still empty, so a person the user chose is never
        /// replaced. A monitor user gets their own ActAsUserOID. Any other user gets a person only
        /// when exactly one monitor exists: with three monitors, or none, the field stays empty.
        /// </summary>
        private void _CallControlGroupUser()
        {
            if (_SupervisisoryPerson.Value == null)
            {
                if (_IsControlUserGroup)
                    _SupervisisoryPerson.Value = ObjectHolder.Session.ActAsUserOID;
                else
                {
                    _LoadMonitorUsers();
                    if (_MonitorUsers != null && _MonitorUsers.Length == 1 && _MonitorUsers[0] != null)
                        _SupervisisoryPerson.Value = _MonitorUsers[0].UserOID;
                }
                 
            }
        }

        /// <summary>
        /// Queries the server at most once: when the manager is null, or the cache is already
        /// filled, nothing is queried.
        /// </summary>
        private void _LoadMonitorUsers()
        {
            if (this._UsersAndDepartmentsManager2 != null)
            {
                if (_MonitorUsers == null)
                {
                    // Searches all fields with no search text, with no restriction by OID, and
                    // only within Groups.Monitors.
                    _MonitorUsers = _UsersAndDepartmentsManager2.SearchUsers(SearchFields.AllFields, null,
                                                                      OID.Unspecified, Groups.Monitors);
                }
             
            }
        }

        /// <summary>
        /// A missing manager leaves the cache null, which also counts as an empty group, so
        /// warnings and field locking work the same when the module lookup fails as when nobody is
        /// a monitor.
        /// </summary>
        private bool _IsControlGroupEmpty()
        {
            _LoadMonitorUsers();
            if (_MonitorUsers == null || _MonitorUsers.Length == 0)
                return true;
            return false;
        }

        #region Members

        /// <summary>
        /// Separate error providers mark the supervisor and the control-status editors;
        /// _LoadControlValues replaces the supervisor's provider on every load.
        /// </summary>
        ErrorProvider _Error_SupervisisoryPerson = new System.Windows.Forms.ErrorProvider();
        ErrorProvider _Error_ControlStatus = new System.Windows.Forms.ErrorProvider();

        private string _UniqueNameExecutionAuthorForm = ExecutionAuthorExecutorFormInfo.UniqueName;
        private string _UniqueNameResolutionInplaceForm = ResolutionInplaceForm.UniqueName;

        #endregion Members
          
        #region Constructor

        /// <summary>
        /// Fonts are applied after InitializeComponent, because the child controls they reach do
        /// not exist before it runs.
        /// </summary>
        public InplaceForm()
        {
            this.InitializeComponent();
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);
        }


        #endregion Constructor

        #region Events

        /// <summary>
        /// A chosen person is reported with the saved old OID and any earlier validation mark is
        /// cleared; clearing the editor reports the attribute as deleted.
        /// </summary>
        private void _SupervisisoryPerson_OnValueChanged(object sender, EventArgs e)
        {
            if (this._SupervisisoryPerson.Value != null)
            {
                this.ProcessValueChanged<DS.OID>(Attributes.SupervisoryPerson.Tag, this._SupervisisoryPersonOld, (DS.OID)this._SupervisisoryPerson.Value);
                this._Error_SupervisisoryPerson.SetError(this._SupervisisoryPerson, string.Empty);
 
               
            }
            else
            {
                this.ProcessValueDeleted(Attributes.SupervisoryPerson.Tag);
            }
        }

        private void _TextBoxMotionOfExecution_TextChanged(object sender, EventArgs e)
        {
            ProcessStringValueChanged(this._TextBoxMotionOfExecution, Attributes.MotionOfExecution.Tag);
        }

        private void _TextBoxGroundsForRemovalFromControl_TextChanged(object sender, EventArgs e)
        {
            ProcessStringValueChanged(this._TextBoxGroundsForRemovalFromControl, Attributes.GroundsForRemovalFromControl.Tag);
       }

        private void _TextBoxInforamationAboutTransference_TextChanged(object sender, EventArgs e)
        {
            ProcessStringValueChanged(this._TextBoxInforamationAboutTransference, Attributes.InformationAboutTransferenceOfTerms.Tag);
         }

        /// <summary>
        /// Reports the new planned date. When the intermediate date is unset and a planned date had
        /// already been loaded or saved, the previous planned date moves into the intermediate
        /// field: planned 10th changed to 20th leaves intermediate at the 10th. A form whose
        /// planned date started empty (MinValue) copies nothing.
        /// </summary>
        private void _DateTimePlannedDateOfExecution_ValueChanged(object sender, EventArgs e)
        {
            ProcessDateTimeValueChanged(_DateTimePlannedDateOfExecution, Attributes.PlannedDateOfExecution.Tag);
            if (!this._DateTimeIntemediateDateOfExecution.Checked)
            {
                if (_PlanedDateOld != DateTime.MinValue)
                {
                    this._DateTimeIntemediateDateOfExecution.Checked = true;
                    // Setting this value also raises the intermediate picker's ValueChanged when
                    // its handler is subscribed, which reports the AdvancedDateOfExecution change
                    // as well.
                    this._DateTimeIntemediateDateOfExecution.Value = _PlanedDateOld;
                }
               
            }
          
        }

        private void _DateTime_IntemediateDateOfExecution_ValueChanged(object sender, EventArgs e)
        {
            ProcessDateTimeValueChanged(_DateTimeIntemediateDateOfExecution, Attributes.AdvancedDateOfExecution.Tag);
        }

        private void _DateTimeActualDateOfExecution_ValueChanged(object sender, EventArgs e)
        {
            ProcessDateTimeValueChanged(_DateTimeActualDateOfExecution, Attributes.ActualDateOfExecution.Tag);
      }

        /// <summary>
        /// Choosing a status reports it, clears the status error and may fill the supervisor
        /// through _CallControlGroupUser. Clearing it reports deletion. In both cases the status
        /// icon is refreshed.
        /// </summary>
        private void _ComboBoxControl_OnValueChanged(object sender, EventArgs e)
        {
            if (this._ComboBoxControl.Value != null)
            {
                this.ProcessValueChanged(Attributes.Control.Tag, this._ControlOld, (DS.OID)this._ComboBoxControl.Value);
                _Error_ControlStatus.SetError(_ComboBoxControl, string.Empty);
                _CallControlGroupUser();
            }
            else
            {
                ProcessValueDeleted(Attributes.Control.Tag);
            }
            _SetIconForControl();
         }

        /// <summary>
        /// Same pattern as the other reference editors: a value is reported with its old OID, and
        /// an empty value as a deletion.
        /// </summary>
        private void _ComboBox_StateOfExecution_OnValueChanged(object sender, EventArgs e)
        {
            if (this._ComboBox_StateOfExecution.Value != null)
            {
                this.ProcessValueChanged(Attributes.StateOfExecution.Tag, this._StateOfExecutionOld, (DS.OID)this._ComboBox_StateOfExecution.Value);
             }
            else
            {
                ProcessValueDeleted(Attributes.StateOfExecution.Tag);
            }
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// Locks the dates, the texts and the execution state; the status and supervisor editors
        /// stay as they are so that the caller can decide on them.
        /// </summary>
        private void _EnabledFALSEControl()
        {
            _DateTimeActualDateOfExecution.Enabled = false;
            this._DateTimeIntemediateDateOfExecution.Enabled = false;
            this._DateTimePlannedDateOfExecution.Enabled = false;
            this._TextBoxGroundsForRemovalFromControl.Enabled = false;
            this._TextBoxMotionOfExecution.Enabled = false;
            this._TextBoxInforamationAboutTransference.Enabled = false;
            this._ComboBox_StateOfExecution.Enabled = false;
        }

        /// <summary>
        /// Unsubscribing first lets this be called repeatedly without stacking duplicate handlers,
        /// because removing a delegate that is not subscribed does nothing.
        /// </summary>
        private void _AdviseOnValuesChanged()
        {
            _UnadviseOnValuesChanged();
            // Monitor users get every handler. Other users get the remaining fields locked; on a
            // new object they may still set status and supervisor, while on an existing object
            // those two are locked and no handler is subscribed.
            if (_IsControlUserGroup)
            {
                _DateTimeActualDateOfExecution.ValueChanged += new EventHandler(_DateTimeActualDateOfExecution_ValueChanged);
                _DateTimeIntemediateDateOfExecution.ValueChanged += new EventHandler(_DateTime_IntemediateDateOfExecution_ValueChanged);
                _DateTimePlannedDateOfExecution.ValueChanged += new EventHandler(_DateTimePlannedDateOfExecution_ValueChanged);
                _TextBoxGroundsForRemovalFromControl.TextChanged += new EventHandler(_TextBoxGroundsForRemovalFromControl_TextChanged);
                _TextBoxMotionOfExecution.TextChanged += new EventHandler(_TextBoxMotionOfExecution_TextChanged);
                _TextBoxInforamationAboutTransference.TextChanged += new EventHandler(_TextBoxInforamationAboutTransference_TextChanged);
                _ComboBox_StateOfExecution.OnValueChanged += new EventHandler(_ComboBox_StateOfExecution_OnValueChanged);
                _ComboBoxControl.OnValueChanged += new EventHandler(_ComboBoxControl_OnValueChanged);
                _SupervisisoryPerson.OnValueChanged += new EventHandler(_SupervisisoryPerson_OnValueChanged);
             }
            else
            {
                this._EnabledFALSEControl();

                if (this.IsNew)
                {
                    _ComboBoxControl.OnValueChanged += new EventHandler(_ComboBoxControl_OnValueChanged);
                    _SupervisisoryPerson.OnValueChanged += new EventHandler(_SupervisisoryPerson_OnValueChanged);
                }
                else
                {
                    _ComboBoxControl.Enabled = false;
                    _SupervisisoryPerson.ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Must list every handler that _AdviseOnValuesChanged may add, so that Shutdown and
        /// re-subscription leave nothing attached.
        /// </summary>
        private void _UnadviseOnValuesChanged()
        {
            this._DateTimeActualDateOfExecution.ValueChanged -= new EventHandler(_DateTimeActualDateOfExecution_ValueChanged);
            this._DateTimeIntemediateDateOfExecution.ValueChanged -= new EventHandler(_DateTime_IntemediateDateOfExecution_ValueChanged);
            this._DateTimePlannedDateOfExecution.ValueChanged -= new EventHandler(_DateTimePlannedDateOfExecution_ValueChanged);
            this._TextBoxGroundsForRemovalFromControl.TextChanged -= new EventHandler(_TextBoxGroundsForRemovalFromControl_TextChanged);
            this._TextBoxMotionOfExecution.TextChanged -= new EventHandler(_TextBoxMotionOfExecution_TextChanged);
            this._TextBoxInforamationAboutTransference.TextChanged -= new EventHandler(_TextBoxInforamationAboutTransference_TextChanged);
            this._SupervisisoryPerson.OnValueChanged -= new EventHandler(_SupervisisoryPerson_OnValueChanged);
            this._ComboBoxControl.OnValueChanged -= new EventHandler(_ComboBoxControl_OnValueChanged);
            this._ComboBox_StateOfExecution.OnValueChanged -= new EventHandler(_ComboBox_StateOfExecution_OnValueChanged);
        } 

        /// <summary>
        /// New objects are wired before the fields are filled and existing objects only afterwards,
        /// so only new objects report the loaded values as edits. Each field is first reset to
        /// empty and its old value cleared, then set only when its holder exists, so values from a
        /// previous object never remain.
        /// </summary>
        private void _LoadControlValues()
        {
            if (IsNew)
                _AdviseOnValuesChanged();

            _Error_SupervisisoryPerson = new System.Windows.Forms.ErrorProvider(this._SupervisisoryPerson);

            // The indexer is looked up by attribute tag; a missing or non-existing holder leaves
            // the matching editor empty.
            Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder controlHolder = this.ObjectHolder[Attributes.Control.Tag];
            Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder supervisisoryPersonOld = this.ObjectHolder[Attributes.SupervisoryPerson.Tag];

            Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder stateOfExecution = this.ObjectHolder[Attributes.StateOfExecution.Tag];

            Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder motionOfExecution = this.ObjectHolder[Attributes.MotionOfExecution.Tag];

            Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder groundsForRemovalFromControl = this.ObjectHolder[Attributes.GroundsForRemovalFromControl.Tag];
            Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder plannedDateOfExecution = this.ObjectHolder[Attributes.PlannedDateOfExecution.Tag];
            Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder intermediateDateOfExecution = this.ObjectHolder[Attributes.AdvancedDateOfExecution.Tag];
            Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder informationAboutTransferenceOfTerms = this.ObjectHolder[Attributes.InformationAboutTransferenceOfTerms.Tag];
            Dravodor.JalmeZo.ObjectModel.Data.IObjectPropertyHolder actualDateOfExecution = this.ObjectHolder[Attributes.ActualDateOfExecution.Tag];

            _DateTimePlannedDateOfExecution.Checked = false;
            _PlanedDateOld = DateTime.MinValue;
            if (plannedDateOfExecution != null && plannedDateOfExecution.Exists)
            {
                _DateTimePlannedDateOfExecution.Checked = true;
                // The chained assignment stores the same date in the picker and in the old-value
                // field.
                _PlanedDateOld = _DateTimePlannedDateOfExecution.Value = plannedDateOfExecution.DateValue;
            }

            _DateTimeIntemediateDateOfExecution.Checked = false;
            _IntermediateDateOld = DateTime.MinValue;
            if (intermediateDateOfExecution != null && intermediateDateOfExecution.Exists)
            {
                _DateTimeIntemediateDateOfExecution.Checked = true;
                _DateTimeIntemediateDateOfExecution.Value = _IntermediateDateOld = intermediateDateOfExecution.DateValue;
            }
            _DateTimeActualDateOfExecution.Checked = false;
            _ActualDateOld = DateTime.MinValue;
            if (actualDateOfExecution != null && actualDateOfExecution.Exists)
            {
                _DateTimeActualDateOfExecution.Checked = true;
                _DateTimeActualDateOfExecution.Value = _ActualDateOld = actualDateOfExecution.DateValue;
            }

            _TextBoxGroundsForRemovalFromControl.Text = string.Empty;
            _GroundsForRemovalFromControlOld = string.Empty;

            if (groundsForRemovalFromControl != null && groundsForRemovalFromControl.Exists)
             {
                 // Multi-line text is read in its normalized form, and that same text becomes the
                 // old value, so a change compares against what the box shows.
                 _TextBoxGroundsForRemovalFromControl.Text = _GroundsForRemovalFromControlOld = groundsForRemovalFromControl.NormalizedMultiLineStringValue;
             }
            _TextBoxMotionOfExecution.Text = string.Empty;
            _MotionOfExecutionOld = string.Empty;
            if (motionOfExecution != null && motionOfExecution.Exists)
            {
                _TextBoxMotionOfExecution.Text = _MotionOfExecutionOld = motionOfExecution.NormalizedMultiLineStringValue;
            }
            _TextBoxInforamationAboutTransference.Text = string.Empty;
            _InformationAboutNewPlannedDateOld = string.Empty;
            if (informationAboutTransferenceOfTerms != null && informationAboutTransferenceOfTerms.Exists)
            {
                _TextBoxInforamationAboutTransference.Text = _InformationAboutNewPlannedDateOld = informationAboutTransferenceOfTerms.NormalizedMultiLineStringValue;
            }

            // The Attribute and FormManager are assigned before the value is set.
            _SupervisisoryPerson.Attribute = this.ObjectHolder.Category[Attributes.SupervisoryPerson.Tag];
            _SupervisisoryPerson.FormManager = this.FormManager;
             _SupervisisoryPerson.Value = null;
            _SupervisisoryPersonOld = OID.Unspecified;
            if (supervisisoryPersonOld != null && supervisisoryPersonOld.Exists)
            {
                _SupervisisoryPerson.Value = _SupervisisoryPersonOld = supervisisoryPersonOld.OID;
            }

            _ComboBox_StateOfExecution.Attribute = this.ObjectHolder.Category[Attributes.StateOfExecution.Tag];
            // Limits the choices to the state-of-execution dictionary contents.
            _ComboBox_StateOfExecution.DictionaryContainerContents = DictionaryStateOfExecution.Attributes.StateOfExecution.Tag;
            _ComboBox_StateOfExecution.Value = null;
            _StateOfExecutionOld = OID.Unspecified;
            if (stateOfExecution != null && stateOfExecution.Exists)
            {
                _ComboBox_StateOfExecution.Value = _StateOfExecutionOld = stateOfExecution.OID;

            }

            _ComboBoxControl.Attribute = this.ObjectHolder.Category[Attributes.Control.Tag];
            // Limits the choices to the control-status dictionary contents.
            _ComboBoxControl.DictionaryContainerContents = DictionaryStatusControl.Attributes.Status.Tag;
            _ComboBoxControl.Value = null; // Устанавливаем в конец, т.к. иначе вызывается перерасчет
            _ControlOld = OID.Unspecified;
            if (controlHolder != null && controlHolder.Exists)
            {

                _ComboBoxControl.Value = _ControlOld = controlHolder.OID; ;
            }

            // Called directly because, for existing objects, no handler is subscribed yet to
            // refresh the icon when the status is set.
            _SetIconForControl();

            if (!this.IsNew)
                _AdviseOnValuesChanged();
        }

        /// <summary>
        /// Maps the three known status OIDs to their images; an empty status or any other OID shows
        /// the unknown image.
        /// </summary>
        private void _SetIconForControl()
        {
            System.Drawing.Image image = Resources.unknown;
            if (this._ComboBoxControl.Value != null)
            {
                DS.OID statusControl = (DS.OID)this._ComboBoxControl.Value;
                if (OID.Equals(statusControl, StatusControl.Control))
                {
                    image = Resources.Control;
                }
                else if (OID.Equals(statusControl, StatusControl.ToControl))
                {
                    image = Resources.certification;
                }
                else if (OID.Equals(statusControl, StatusControl.TakenOffFromControl))
                {
                    image = Resources.DeleteFromControl;
                }
            }

            _PictureBox_Control.Image = image;

        }

        #endregion Methods

        /// <summary>
        /// Runs on every activation. The old values are reset before loading, and the monitor-group
        /// flag has to be known before _LoadControlValues subscribes handlers, because it decides
        /// which fields stay editable.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            _SupervisisoryPersonOld = OID.Unspecified;
            _ControlOld = OID.Unspecified;
            _StateOfExecutionOld = OID.Unspecified;
            _PlanedDateOld = new DateTime();
            _IntermediateDateOld = new DateTime();
            _ActualDateOld = new DateTime();
            _GroundsForRemovalFromControlOld = null;
            _MotionOfExecutionOld = null;
            _InformationAboutNewPlannedDateOld = null;

            // Asks about one group, so the first element of the result is the only answer.
            _IsControlUserGroup = Session.IsUserInGroups(new DS.OID[] { Groups.Monitors })[0];

            _UserGetter = new ObjectDescriptorGetter(Session.ExternalModuleManager);
            _SupervisisoryPerson.ObjectDescriptorsGetter = _UserGetter;
            // Subscribed on every activation and removed in Shutdown; activating twice without
            // Shutdown in between would attach it twice.
            _SupervisisoryPerson.OnBeforeSelectionFormShow += DepartmentSelectionFormShow.BeforeSelectionFormShowHelper;

            try
            {
                // A failure is shown to the user rather than thrown, and activation continues with
                // the manager still unset.
                _UsersAndDepartmentsManager2 = (IUsersAndDepartmentsManager2)Session.ExternalModuleManager.GetExternalModuleInterface("Business logic",
                    typeof(IUsersAndDepartmentsManager2).FullName);
            }
            catch (Exception exception)
            {
                ExceptionForm.ShowException(exception, Resources.StatementOnControlText);
            }

            // Загружаем значения полей
            _LoadControlValues();
            // This runs after _LoadControlValues has already wired handlers; earlier subscriptions
            // are removed first, so each handler stays wired once.
            // Existing objects are wired only once, after loading, so that filling the controls
            // here does not report changes.
            _AdviseOnValuesChanged();

            // With no monitors available, status and supervisor are locked even for a new object,
            // overriding what _AdviseOnValuesChanged allowed.
            if (_IsControlGroupEmpty())
            {
                this._ComboBoxControl.Enabled = false;
                _SupervisisoryPerson.ReadOnly = true;
            }

            //Updates state of warning panel.
            UpdateWarningsState();
        }

        /// <summary>
        /// Removes the selection hook and the value handlers before the base shutdown runs, and
        /// then clears any error marks left on the status and supervisor editors.
        /// </summary>
        public override void Shutdown()
        {
            _SupervisisoryPerson.OnBeforeSelectionFormShow -= DepartmentSelectionFormShow.BeforeSelectionFormShowHelper;
            Disposable.TryDisposeAndClear(ref this._UserGetter);
            Disposable.TryDisposeAndClear(ref this._UsersAndDepartmentsManager2);

            this._UnadviseOnValuesChanged();
            base.Shutdown();

            // Убираем информацию об ошибках

            _Error_SupervisisoryPerson.SetError(this._SupervisisoryPerson, string.Empty);
            _Error_ControlStatus.SetError(this._ComboBoxControl, string.Empty);
        }

        /// <summary>
        /// Skipped while inactive. Otherwise it makes the values that were just saved the new
        /// baseline for change reports: an unchecked date becomes MinValue, an empty reference
        /// becomes OID.Unspecified, and the texts are copied exactly as shown.
        /// </summary>
        public override void SaveCompleted()
        {
            base.SaveCompleted();

            if (!Activated)
                return;

            UpdateWarningsState();

            //тут сохраняем старые значения
            _PlanedDateOld = DateTime.MinValue;
            if (_DateTimePlannedDateOfExecution.Checked)
            {
                _PlanedDateOld = _DateTimePlannedDateOfExecution.Value;
            }
            _IntermediateDateOld = DateTime.MinValue;
            if (_DateTimeIntemediateDateOfExecution.Checked)
            {
                _IntermediateDateOld = _DateTimeIntemediateDateOfExecution.Value;
            }
            _ActualDateOld = DateTime.MinValue;
            if (_DateTimeActualDateOfExecution.Checked)
            {
                _ActualDateOld = _DateTimeActualDateOfExecution.Value;
            }
            _GroundsForRemovalFromControlOld = _TextBoxGroundsForRemovalFromControl.Text;
            _MotionOfExecutionOld = _TextBoxMotionOfExecution.Text;
            _InformationAboutNewPlannedDateOld = _TextBoxInforamationAboutTransference.Text;
            if (_SupervisisoryPerson.Value != null)
            {
                _SupervisisoryPersonOld = (DS.OID)_SupervisisoryPerson.Value;
            }
            else
            {
                _SupervisisoryPersonOld = OID.Unspecified;
            }
            if (_ComboBox_StateOfExecution.Value != null)
            {
                _StateOfExecutionOld = (DS.OID)_ComboBox_StateOfExecution.Value;
            }
            else
            {
                _StateOfExecutionOld = OID.Unspecified;
            }
            if (_ComboBoxControl.Value != null)
            {
                _ControlOld = (DS.OID)this._ComboBoxControl.Value;
            }
            else
            {
                _ControlOld = OID.Unspecified;
            }
        }

        /// <summary>
        /// Hides the standard delete action in the container's toolbar, when that toolbar provides
        /// one.
        /// </summary>
        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);
            if (ToolStripProvider != null)
            {
                IAction action = ToolStripProvider.ActionManager.FindAction(StandardActionNames.ActionDeleteObject);
                if (action != null)
                    action.Visible = false;
            }
        }

        #region Validate

        /// <summary>
        /// Fails only when a supervisor is set but no status is chosen. The earlier mark is cleared
        /// first, and the padding of -36 moves the error icon back over the editor.
        /// </summary>
        private bool _CanSave_ControlStatus
        {
            get
            {
                _Error_ControlStatus.SetError(this._ComboBoxControl, string.Empty);
                _Error_ControlStatus.SetIconPadding(this._ComboBoxControl, -36);
                if (this._SupervisisoryPerson.Value != null)
                    if (this._ComboBoxControl.Value == null)
                    {
                        _Error_ControlStatus.SetError(this._ComboBoxControl, Resources.NotSetControlStatus);
                        return false;
                    }

                return true;
            }
        }

        /// <summary>
        /// Is checked only for the ToControl and Control statuses, and always passes while inactive
        /// or when no status is set. For those two statuses a supervisor is required, and the
        /// supervisor's Department has to return a FoldersInObjects.Control property. Every other
        /// result marks the editor as incorrect.
        /// </summary>
        private bool _CanSave_SupervisisoryPerson
        {
            get
            {
                if (!this.Activated)
                    return true;

                this._Error_SupervisisoryPerson.SetError(this._SupervisisoryPerson, string.Empty);

                if (this._ComboBoxControl.Value == null)
                {
                    return true;
                }

                if (!OID.Equals((DS.OID)this._ComboBoxControl.Value, StatusControl.ToControl)
                    && !OID.Equals((DS.OID)this._ComboBoxControl.Value, StatusControl.Control))
                    return true;

                this._Error_SupervisisoryPerson.SetIconPadding(this._SupervisisoryPerson, -66);

                if (this._SupervisisoryPerson.Value != null)
                {
                    // Fetches only the Department property of the chosen employee. The returned
                    // tag is compared with the requested one, and only a match is treated as a
                    // real department value.
                    DS.ObjectProperty[] objectProperties = ObjectHolder.Session.ObjectDataManager.GetProperties((DS.OID)this._SupervisisoryPerson.Value, new DS.TPropertyTag[] { Employee.Attributes.Department.Tag });
                    if (PropertyTag.Equals(objectProperties[0].PropertyTag, Employee.Attributes.Department.Tag))
                    {
                        DS.OID department = objectProperties[0].Value.GetoidVal();
                        if (PropertyTag.Equals(ObjectHolder.Session.ObjectDataManager.GetProperties(department, new DS.TPropertyTag[] { FoldersInObjects.Control })[0].PropertyTag, FoldersInObjects.Control))
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    _Error_SupervisisoryPerson.SetError(this._SupervisisoryPerson, Resources.NotSetSupervisisoryPerson);
                    return false;
                }


                _Error_SupervisisoryPerson.SetError(this._SupervisisoryPerson, Resources.NotCorrcetSupervisisoryPerson);
                return false;
            }
        }

        #endregion Validate

        /// <summary>
        /// Because &amp;&amp; stops at the first false result, the status check runs only when the
        /// base check and the supervisor check pass, so its error mark is updated only then.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                if (!Activated)
                    return base.CanSave;

                return base.CanSave && _CanSave_SupervisisoryPerson && _CanSave_ControlStatus;
            }
        }

        /// <summary>
        /// Limits the supervisor editor to members of Groups.Monitors.
        /// </summary>
        private void _InplaceForm_Load(object sender, EventArgs e)
        {
            _SupervisisoryPerson.UserGroup = Groups.Monitors;
        }
     
    }
}
