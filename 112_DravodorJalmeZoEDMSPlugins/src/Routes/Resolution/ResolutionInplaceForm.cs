/*
 * The inplace form for a resolution route point. On activation it connects the author picker to a
 * user lookup. For a new object, it preselects the author when exactly one user can set
 * resolutions, and it defaults the document type to the resolution task type.
 * InitializeActionsButtons gives the inherited route actions resolution-specific text and appends
 * any actions queued earlier through AddExternalAction. The executors grid is built from the task
 * category, which is looked up once and cached. Before the author agreement or coordination data
 * is processed, an empty resolution text is filled with a default built from the executors. A
 * show-content toggle keeps its checked state in a settings object that is saved and reloaded with
 * the component settings.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Routes.Resolution
{
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using FUIS;
using Action = Dravodor.FUIS.Action;
using Dravodor.TemplateLibrary;

using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;

using Dravodor.JalmeZo.EDMS.Plugins.Vise;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.EDMS.Plugins.Interfaces.Routes.Resolution;
using ActionNames = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames;

#endregion
    
    /// <summary>
    /// Форма для выбора резолюции
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    internal class ResolutionInplaceForm : 
        ViseBaseForm,
        IResolutionRoutePointControl,
        IObjectContainerInplaceFormExternalActions
    {


        #region Fields
        
        /// <summary>
        /// Task category cache: the TaskCategory property fills it on first use, and Shutdown
        /// clears it.
        /// </summary>
        ICategoryDescriptionHolder _TaskCategory;

        /// <summary>
        /// Created on each activation from the session's external module manager and handed to the
        /// author control, which resolves users through it; Shutdown disposes it.
        /// </summary>
        ObjectDescriptorGetter _UserGetter;

        /// <summary>
        /// Actions queued by AddExternalAction. They reach the action manager only when
        /// InitializeActionsButtons runs, so actions queued after that call stay in this list.
        /// </summary>
        List<Action> _ExternalActions;

        IContainer components;

        #endregion

        #region Private fields

        /// <summary>
        /// A separate instance rather than the shared Default. It holds ShowContent, which the
        /// toggle writes and SaveComponentSettings persists.
        /// </summary>
        SettingsContent _Settings = new SettingsContent();

        #endregion


        #region Public constants

        /// <summary>
        /// Name of the show-content toggle. The form info registers an action under this name, and
        /// ActionPerform dispatches on it.
        /// </summary>
        public static String ActionShowContentName = "_ActionShowContent";

        /// <summary>
        /// The full type name serves as the form identifier, returned by FormUniqueName and by the
        /// form info's UniqueName.
        /// </summary>
        public static String UniqueName = typeof(ResolutionInplaceForm).ToString();
        
        #endregion

        #region Constructors

        
        /// <summary>
        /// Создает новый экземпляр <see cref="JalmeZo.EDMS.Plugins.Routes.Resolution.ResolutionInplaceForm"/> .
        /// </summary>
        public ResolutionInplaceForm()
        {
            InitializeComponent();
          
            ExecutorsLabel = Resource.ExecutorsLabel;
        }

        #endregion
        
        #region ViseBaseForm Members
        /// <summary>
        /// Вызывается при активации формы.
        /// </summary>
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();


            // The author picker resolves its candidates through this getter.
            _UserGetter = new ObjectDescriptorGetter(Session.ExternalModuleManager);
            _Author.ObjectDescriptorsGetter = _UserGetter;


            // Defaults are applied only to a new object that has a holder; existing resolutions
            // keep their stored values.
            if (IsNew && ObjectHolder != null)
            {
                var oids = Session.AccessControlManager.GroupManagment.GetActors(Groups.CanSetResolution);
                // The author is preselected only when the can-set-resolution group has exactly one
                // actor; with none or several, the author is left as it is.
                if (oids.Length == 1)
                {
                    _Author.Value = oids[0];
                }

                var docTypeProperty = ObjectHolder[PropertyTags.EDMS_Routes_BasePoint.EDMS_FIELD_DOC_TYPE];
                // The document type is written only when the property is present but holds no
                // value yet, so a type already set is not overwritten.
                if (docTypeProperty != null && !docTypeProperty.Exists)
                {
                    docTypeProperty.OID = Documents.Task.TaskType.Resolution;
                }
            }
        }

        protected override string DefaultDisplayName
        {
            get { return Resource.ResolutionFormName; }
        }

        /// <summary>
        /// Получает идентификатор формы по умолчанию.
        /// </summary>
        /// <value></value>
        /// <returns>Форма по умолчанию.</returns>
        protected override string FormUniqueName
        {
            get { return ResolutionInplaceForm.UniqueName; }
        }

        /// <summary>
        /// Возвращает или устанавливает признак, позволяющий определить возможность отображения кнопки CopyFile.
        /// </summary>
        protected override bool VisibleActionCopyAttachmentsInRoutePoint
        {
            // Hides the copy-attachments button for resolution route points.
            get { return false; }
        }

        protected override string MessageBoxCaption
        {
            get { return Resource.ResolutionFormName; }
        }

        protected override String CreationFormText
        {
            get { return Resource.ResolutionFormName; }
        }

        /// <summary>
        /// Finds the task category by name once and caches it. It returns null while there is no
        /// ObjectHolder, which makes InitColumns skip its work. The lookup must return at least one
        /// category, because the first element is indexed directly.
        /// </summary>
        ICategoryDescriptionHolder TaskCategory
        {
            get
            {
                if (ObjectHolder == null)
                {
                    return null;
                }
                if (_TaskCategory == null)
                {
                    _TaskCategory = Session.CategoriesManager.FindCategories(
                        new string[] { "Dravodor.Document.CA.Task" })[0];
                }
                return _TaskCategory;
            }
        }

        /// <summary>
        /// Points contained in a resolution are described by the task category.
        /// </summary>
        protected override ICategoryDescriptionHolder ContainedExecutionPointCategory
        {
            get { return TaskCategory; }
        }

        /// <summary>
        /// Asks a yes/no confirmation with the resolution caption; the result is returned to the
        /// caller as is.
        /// </summary>
        protected override DialogResult QueryClosePoint()
        {
            return MessageBox.Show
                (
                    Resource.CloseResolutionQuestion,
                    MessageBoxCaption,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question
                );
        }

        /// <summary>
        /// Инициализирует визуальное отображение кнопок выполнения действий.
        /// </summary>
        protected override void InitializeActionsButtons()
        {
            // The base call runs first so that the standard actions exist to be renamed and looked
            // up below.
            base.InitializeActionsButtons();

            // The notification actions use the same resource for text and description.
            RenameAction(ActionNames.ActionRoutePointClose, Resource.ActionCloseText, Resource.ActionCloseDesc);
            RenameAction(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNotifyStepClosed, Resource.ActionNotifyStepClosedTextForResolution, Resource.ActionNotifyStepClosedTextForResolution);
            RenameAction(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionNotifyPointClosed, Resource.ActionNotifyPointClosedTextForResolution, Resource.ActionNotifyPointClosedTextForResolution);


            // Each lookup yields null when the action manager or the action is missing, and that
            // action is then left untouched.
            IAction actionAdd = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionAdd);
            if (actionAdd != null)
            {
                actionAdd.Description = Resource.ActionAddDescription;
                actionAdd.Text = Resource.ActionAddText;
            }

            IAction actionEdit = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionEdit);
            if (actionEdit != null)
            {
                actionEdit.Description = Resource.ActionEditDescription;
                actionEdit.Text = Resource.ActionEditText;
            }

            IAction actionDelete = _FindActionByName(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.ActionNames.ActionDelete);
            if (actionDelete != null)
            {
                actionDelete.Description = Resource.ActionDeleteDescription;
                actionDelete.Text = Resource.ActionDeleteText;
            }

            // The start-route-on-save action is shown with both its icon and its text.
            var actionGoRouteOnTemplate = _FindActionByName(Dravodor.JalmeZo.EDMS.Plugins.Routes.ActionNames.ActionStartRouteOnSave);
            if (actionGoRouteOnTemplate != null)
            {
                actionGoRouteOnTemplate.Image = Dravodor.JalmeZo.EDMS.Plugins.Routes.Resources.GoRouteOnTemplate;
                actionGoRouteOnTemplate.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                actionGoRouteOnTemplate.Text = Resource.ActionStartRouteOnSaveName;
                actionGoRouteOnTemplate.Description = Resource.ActionStartRouteOnSaveDescription;
            }

            // Queued external actions are appended after the standard ones; nothing is added when
            // none were queued.
            if (_ExternalActions != null)
            {
                foreach(var item in _ExternalActions)
                {
                    _ActionManager.AppendAction(item);
                }
            }
        }

        /// <summary>
        /// Returns null instead of failing while the action manager does not exist yet.
        /// </summary>
        IAction _FindActionByName(String name)
        {
            if (_ActionManager == null)
            {
                return null;
            }
            return _ActionManager.FindAction(name);
        }

        /// <summary>
        /// Like _FindActionByName, but returns the FUIS action, whose Checked flag the show-content
        /// toggle uses.
        /// </summary>
        Action _FindFUISActionByName(String name)
        {
            if (_ActionManager == null)
            {
                return null;
            }
            return _ActionManager.FindFUISAction(name);
        }

        /// <summary>
        /// Flips the toggle and mirrors it into the settings and ShowContent. For example, an
        /// unchecked action becomes checked, the setting becomes true and content is shown. If the
        /// action is not found, the stored setting is re-applied unchanged.
        /// </summary>
        private void _ActionShowContent_Perform()
        {
            Action action = _FindFUISActionByName(ActionShowContentName);
            
            if (action != null)
            {
                if (action.Checked)
                {
                    action.Checked = false;
                }
                else
                {
                    action.Checked = true;
                }
                _Settings.ShowContent = action.Checked;
            }

            ShowContent = _Settings.ShowContent;
        }
        /// <summary>
        /// Инициализирует визуальное отображение контейнера объектов.
        /// </summary>
        protected override void InitColumns()
        {
            // The grid is built only when the holder, task category and executors control all
            // exist; otherwise the columns are left as they are.
            if (ObjectHolder == null || TaskCategory == null || _ExecutorsContainerControl == null)
            {
                return;
            }
            // Columns are added only to an empty grid, so repeated calls do not duplicate them.
            if (_ExecutorsContainerControl.Columns.Count == 0)
            {
                
                // Column order is category, executor, document type, deadline, content and report
                // date. The executor column sizes to its cells and gets its own caption, and the
                // rest fill the remaining width.
                _ExecutorsContainerControl.Columns.Add(
                    TaskCategory["Category"]);
                IDataGridViewFieldSettings executorColumn =  _ExecutorsContainerControl.Columns.Add(
                    TaskCategory[PropertyTags.CA_Task.EDMS_FIELD_EXECUTOR]);
                executorColumn.DataGridViewColumn.AutoSizeMode = 
                    DataGridViewAutoSizeColumnMode.AllCells;
                executorColumn.DisplayName = Resource.Executor;

                _ExecutorsContainerControl.Columns.Add(
                    TaskCategory[PropertyTags.CA_Task.EDMS_FIELD_DOC_TYPE]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                _ExecutorsContainerControl.Columns.Add(
                    TaskCategory[PropertyTags.CA_Task.EDMS_FIELD_DATE_FINISH_DEADLINE]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                _ExecutorsContainerControl.Columns.Add(
                    TaskCategory[PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                _ExecutorsContainerControl.Columns.Add(
                    TaskCategory[PropertyTags.CA_Task.EDMS_FIELD_REPORT_DATE]).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
        }


        /// <summary>
        /// Сохраняет значения визуальных контролов, отображающих значения свойств объекта.
        /// </summary>
        protected override void SaveRoutine()
        {
            // Nothing is written unless the form has changes and has been activated.
            if (!Dirty || !Activated)
            {
                return;
            }

            // The author's formatted value fills the first placeholder, and the date in the
            // current culture's short date form fills the second.
            String displayName = String.Format(Resource.ResolutionDisplayName,
                _Author.FormattedValue, _Date.Value.ToShortDateString());


            // The display name is set before base.SaveRoutine so that it is among the modified
            // properties the base save handles.
            ModifiedProperties[TagToName(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName)] = displayName;
            base.SaveRoutine();
        }

        protected override void ProcessAuthorAgreement()
        {
            // An empty resolution text is filled with the default before the base agreement step
            // runs.
            _UpdateResolutionText();
            base.ProcessAuthorAgreement();
        }

        protected override bool SaveCoordinationData(DS.OID oidResult)
        {
            // Same default-text fill as in ProcessAuthorAgreement, done before the base saves
            // coordination data.
            _UpdateResolutionText();
            return base.SaveCoordinationData(oidResult);
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();

            // Author choices are limited to the can-set-resolution group. The before-show handler
            // attached here is detached in Shutdown.
            _Author.UserGroup = Groups.CanSetResolution;
            _Author.OnBeforeSelectionFormShow += 
                new EventHandler(DepartmentSelectionFormShow.BeforeSelectionFormShowHelper);

            // Outside design mode, a new resolution needs at least one of the registers,
            // resolution, prepare-resolution or send-on-behalf memberships; otherwise creation
            // fails with a message that lists the relevant group names.
            if (IsNew && (!RegistersMember && !ResolutionMember && !_CanPrepareResolutionMember && !SendTaskBehalfAnotherPersonMember) && !IsDesignMode)
            {
                String[] actualGroups = Session.GetObjectsDisplayNames(
                    Groups.CanSetResolution, Groups.Registers, Groups.UserGroupSendTaskBehalfAnotherPerson, Groups.CanPrepareResolution
                    );
                throw new ApplicationException
                    (String.Format(Resource.DeniedToCreateResolutions, actualGroups));
            }
        }

        protected override Boolean CanChangeAuthorValue
        {
            get
            {
                return base.CanChangeAuthorValue;
            }
        }

        protected override String NeedToAppendExecutor
        {
            get
            {
                return Resource.NeedToAppendResolutionExecutor;
            }
        }

        protected override String ChooseExecutorsWizardCaption
        {
            get
            {
                return Resource.ChooseExecutorsWizardCaption;
            }
        }

        /// <summary>
        /// Asks the session about the current user's membership in the prepare-resolution group and
        /// reads the single result; it is queried on every access, not cached.
        /// </summary>
        Boolean _CanPrepareResolutionMember
        {
            get
            {
                return Session.IsUserInGroups(Groups.CanPrepareResolution)[0];
            }
        }

        protected override Boolean IsFormEnabled
        {
            get
            {
                // Outside design mode, the form is disabled for a user who matches none of the
                // resolution, executor, send-on-behalf, registers or preparer roles; otherwise the
                // base decides.
                if(!ResolutionMember && !IsCurrentUserExcutor && !SendTaskBehalfAnotherPersonMember && !RegistersMember && !_CanPrepareResolutionMember && !IsDesignMode)
                {
                    return false;
                }
                return base.IsFormEnabled;
            }
        }

        /// <summary>
        /// After the base shutdown, it releases the getter from ActivateRoutine, detaches the
        /// handler added in InitializeControls, and drops the cached category and queued actions.
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();

            Disposable.TryDisposeAndClear(ref _UserGetter);
            _Author.OnBeforeSelectionFormShow -= 
                new EventHandler(DepartmentSelectionFormShow.BeforeSelectionFormShowHelper);

            _TaskCategory = null;
            _ExternalActions = null;
        }

        protected override void LoadControlsValues()
        {
            base.LoadControlsValues();
            // A new resolution opened by a member of the resolution group with no author yet gets
            // the user the session acts as.
            if (IsNew && ResolutionMember && _Author.Value == null)
            {
                _Author.Value = ObjectHolder.Session.ActAsUserOID ;
            }
        }

        #region Private implementation methods

        /// <summary>
        /// Only an empty text is replaced, so text the user typed is kept.
        /// </summary>
        private void _UpdateResolutionText()
        {
            if (String.IsNullOrEmpty(_TextBoxContent.Text))
            {
                _TextBoxContent.Text = ResolutionPointHelper.DefaultResolutionText(_ExecutorsContainer);
            }
        }

        #endregion

        /// <summary>
        /// Queues actions for the next InitializeActionsButtons. A null or empty argument throws
        /// ArgumentException, and duplicates are not filtered: two calls with the same action
        /// append it twice.
        /// </summary>
        public void AddExternalAction(params Action[] actions)
        {
            if (actions == null || actions.Length == 0)
            {
                throw new ArgumentException("actions");
            }

            if (_ExternalActions == null)
            {
                _ExternalActions = new List<Action>(); 
            }

            _ExternalActions.AddRange(actions);
        }


        /// <summary>
        /// Reporting is always available on a resolution.
        /// </summary>
        protected override bool IsReportingAvalible
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region ISettingsEditControl Members

        /// <summary>
        /// Applies the stored flag to the form and to the toggle's checked mark before the base
        /// settings load.
        /// </summary>
        public override void LoadComponentSettings()
        {
            ShowContent = _Settings.ShowContent;

            var action = _FindFUISActionByName(ActionShowContentName);
            if (action != null)
                action.Checked = _Settings.ShowContent;

            base.LoadComponentSettings();
        }

        public override void SaveComponentSettings()
        {
            // Persists this form's settings instance, including ShowContent, before the base saves
            // its own settings.
            _Settings.Save();
            base.SaveComponentSettings();
        }

        public override void ActionPerform(string actionUniqueName)
        {
            // The base handles the action first, and the show-content toggle is then handled here.
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionShowContentName)
            {
                _ActionShowContent_Perform();
                return;
            }
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ResolutionInplaceForm));
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "ResolutionInplaceForm";
            ResumeLayout(false);
        }

        #endregion
    }
}
