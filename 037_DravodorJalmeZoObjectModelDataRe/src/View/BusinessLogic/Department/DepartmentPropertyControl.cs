/*
 * Shows and edits one department: its display name in a text box, its head user in an
 * object-reference editor, and its employees in an actors list. It also runs employee and
 * department actions picked from the action manager. ActivateRoutine fills the controls from
 * ObjectHolder, and edits reach the base class through ProcessValueChanged and
 * ProcessValueDeleted. CanSave and SaveAllowed check name uniqueness, administrator membership and
 * the license before SaveRoutine passes the object to an ObjectHolderDefferedSaver. The business
 * logic service comes from a linked RolePropertyControl or from an InterfaceHolder built on
 * demand.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department.Role;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;
using Dravodor.JalmeZo.ObjectModel.Properties;
using Dravodor.FUIS;
using Dravodor.TemplateLibrary;
using String = System.String;
using Resources = Dravodor.JalmeZo.ObjectModel.Properties.Resources;


#endregion

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department
{
    /// <summary>
    ///   Control with department properties.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.ToolboxItem(false)]
    public class DepartmentPropertyControl : BasePropertiesControl, IDepartmentPropertyControl
    {
        #region Boilerplate code

        /// <summary>
        /// Releases the designer container only on an explicit dispose and only when it exists,
        /// then lets the base class release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: each control takes its localized settings and error-icon placement from
        /// resources. TextChanged is wired to name validation, and the actors list's selection and
        /// choose events are wired to the edit-employee logic. The actors list loads its persisted
        /// settings before layout resumes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DepartmentPropertyControl));
            this._GroupBox1 = new System.Windows.Forms.GroupBox();
            this._HeadUserControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._LabelHeadUser = new System.Windows.Forms.Label();
            this._TextBox = new System.Windows.Forms.TextBox();
            this._Label = new System.Windows.Forms.Label();
            this._GroupBox = new System.Windows.Forms.GroupBox();
            this._ActorsList = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department.DepartmentActorsList();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this._GroupBox1.SuspendLayout();
            this._GroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // _GroupBox1
            // 
            resources.ApplyResources(this._GroupBox1, "_GroupBox1");
            this._GroupBox1.Controls.Add(this._HeadUserControl);
            this._GroupBox1.Controls.Add(this._LabelHeadUser);
            this._GroupBox1.Controls.Add(this._TextBox);
            this._GroupBox1.Controls.Add(this._Label);
            this.errorProvider1.SetError(this._GroupBox1, resources.GetString("_GroupBox1.Error"));
            this.errorProvider1.SetIconAlignment(this._GroupBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GroupBox1.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this._GroupBox1, ((int)(resources.GetObject("_GroupBox1.IconPadding"))));
            this._GroupBox1.Name = "_GroupBox1";
            this._GroupBox1.TabStop = false;
            // 
            // _HeadUserControl
            // 
            resources.ApplyResources(this._HeadUserControl, "_HeadUserControl");
            this._HeadUserControl.Autocomplete = false;
            this._HeadUserControl.DisableAutoselect = false;
            this._HeadUserControl.DisplayAttributeTag = null;
            this.errorProvider1.SetError(this._HeadUserControl, resources.GetString("_HeadUserControl.Error"));
            this._HeadUserControl.FormManager = null;
            this.errorProvider1.SetIconAlignment(this._HeadUserControl, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_HeadUserControl.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this._HeadUserControl, ((int)(resources.GetObject("_HeadUserControl.IconPadding"))));
            this._HeadUserControl.Name = "_HeadUserControl";
            this._HeadUserControl.ReadOnly = false;
            this._HeadUserControl.RecursiveDictionaryQuery = false;
            this._HeadUserControl.SelectButtonOnly = false;
            this._HeadUserControl.SelectIfContentMatched = false;
            // 
            // _LabelHeadUser
            // 
            resources.ApplyResources(this._LabelHeadUser, "_LabelHeadUser");
            this.errorProvider1.SetError(this._LabelHeadUser, resources.GetString("_LabelHeadUser.Error"));
            this.errorProvider1.SetIconAlignment(this._LabelHeadUser, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_LabelHeadUser.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this._LabelHeadUser, ((int)(resources.GetObject("_LabelHeadUser.IconPadding"))));
            this._LabelHeadUser.Name = "_LabelHeadUser";
            // 
            // _TextBox
            // 
            resources.ApplyResources(this._TextBox, "_TextBox");
            this.errorProvider1.SetError(this._TextBox, resources.GetString("_TextBox.Error"));
            this.errorProvider1.SetIconAlignment(this._TextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_TextBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this._TextBox, ((int)(resources.GetObject("_TextBox.IconPadding"))));
            this._TextBox.Name = "_TextBox";
            this._TextBox.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // _Label
            // 
            resources.ApplyResources(this._Label, "_Label");
            this.errorProvider1.SetError(this._Label, resources.GetString("_Label.Error"));
            this.errorProvider1.SetIconAlignment(this._Label, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Label.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this._Label, ((int)(resources.GetObject("_Label.IconPadding"))));
            this._Label.Name = "_Label";
            // 
            // _GroupBox
            // 
            resources.ApplyResources(this._GroupBox, "_GroupBox");
            this._GroupBox.Controls.Add(this._ActorsList);
            this.errorProvider1.SetError(this._GroupBox, resources.GetString("_GroupBox.Error"));
            this.errorProvider1.SetIconAlignment(this._GroupBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_GroupBox.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this._GroupBox, ((int)(resources.GetObject("_GroupBox.IconPadding"))));
            this._GroupBox.Name = "_GroupBox";
            this._GroupBox.TabStop = false;
            // 
            // _ActorsList
            // 
            resources.ApplyResources(this._ActorsList, "_ActorsList");
            this._ActorsList.ActorsVisibility = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.ActorsListEx.ActorsVisibilityEnum.User;
            this.errorProvider1.SetError(this._ActorsList, resources.GetString("_ActorsList.Error"));
            this._ActorsList.HideAdministrator = true;
            this._ActorsList.HideAdministratorsGroup = true;
            this.errorProvider1.SetIconAlignment(this._ActorsList, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ActorsList.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this._ActorsList, ((int)(resources.GetObject("_ActorsList.IconPadding"))));
            this._ActorsList.Name = "_ActorsList";
            this._ActorsList.SelectionMode = Dravodor.JalmeZo.ObjectModel.DataRepresentation.SelectionModeEnum.None;
            this._ActorsList.ShowFilter = false;
            this._ActorsList.SelectionChanged += new System.EventHandler(this.actorsList_SelectionChanged);
            this._ActorsList.SelectedObjectsChoosed += new System.ComponentModel.CancelEventHandler(this.SelectionProvider_SelectedObjectsChoosed);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            resources.ApplyResources(this.errorProvider1, "errorProvider1");
            // 
            // DepartmentPropertyControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this._GroupBox);
            this.Controls.Add(this._GroupBox1);
            this.errorProvider1.SetError(this, resources.GetString("$this.Error"));
            this.errorProvider1.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
            this.errorProvider1.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
            this.Name = "DepartmentPropertyControl";
            this._GroupBox1.ResumeLayout(false);
            this._GroupBox1.PerformLayout();
            this._GroupBox.ResumeLayout(false);
            ((System.Configuration.IPersistComponentSettings)(this._ActorsList)).LoadComponentSettings();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        /// <summary>
        /// Edits the department head reference; its Attribute and Value are set in ActivateRoutine
        /// and its handlers are removed in Shutdown.
        /// </summary>
        private ObjectReferenceValueEditorControl _HeadUserControl;
        /// <summary>
        /// Holds the department display name; DisplayNameTextBox exposes it, and CanSave,
        /// SaveAllowed and SaveRoutine read it directly.
        /// </summary>
        protected TextBox _TextBox;
        protected Label _Label;
        protected GroupBox _GroupBox;
        /// <summary>
        /// Employees of the department; _RefreshActorsList reloads it and resets it to single
        /// selection each time.
        /// </summary>
        protected DepartmentActorsList _ActorsList;
        protected GroupBox _GroupBox1;
        protected Label _LabelHeadUser;

        #endregion Boilerplate code

        #region Public constructor

        public DepartmentPropertyControl()
            : base()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the child controls already exist when the fonts
            // are applied to this control.
            FontApplier.ApplyFont(this);

            // A negative icon padding of 25 pixels pulls the name error icon in toward the text
            // box instead of leaving the default gap outside it.
            this.errorProvider1.SetIconPadding(_TextBox, -25);
        }
        #endregion

        #region Implementation of IDepartmentPropertyControl
        #endregion

        #region Constants

        /// <summary>
        ///   Form unique name.
        /// </summary>
        public const string UniqueName = "{D2810844-EA19-4398-B2DB-F435A13786DE}";

        /// <summary>
        ///   Name of external module, containing Business logic service.
        /// </summary>
        protected const string BusinessLogicExternalModuleName = "Бизнес-логика";

        #endregion

        #region Private embedded structures

        /// <summary>
        /// Identifier of the dictionaries of users.
        /// </summary>
        private readonly DS.OID _UsersDictionary = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID;

        private readonly DS.TPropertyTag _TagUsers = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer;
        private readonly DS.TPropertyTag _TagObjectCategory = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID;
        private readonly DS.TPropertyTag _TagObjectParent = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID;

        /// <summary>
        /// Set in InstallInContainerComplete only when the role form view exists and holds a
        /// RolePropertyControl. While it is null, _BusinessLogic2 builds its own InterfaceHolder
        /// and SaveRoutine uses the default department template with no public folders.
        /// </summary>
        private RolePropertyControl _RolePropertyControl;
        /// <summary>
        /// Head OID as last loaded or saved, used as the old value for ProcessValueChanged;
        /// OID.Unspecified stands for "no head".
        /// </summary>
        private DS.OID _HeadUserInitial;
        /// <summary>
        /// Cache filled lazily by CategoryEmployeeDictionary and cleared in Shutdown, so the next
        /// activation looks the category up again.
        /// </summary>
        private ICategoryDescriptionHolder _CategoryEmployeeDictionary;
        /// <summary>
        /// Combined with base.Dirty in the Dirty override; SaveCompleted and Shutdown reset it to
        /// false.
        /// </summary>
        private bool _Dirty;

        /// <summary>
        /// These action names serve both for lookup in UpdateButtons and for dispatch in
        /// ActionPerform. Because they are static and writable, changing one changes both places
        /// for every instance.
        /// </summary>
        public static string ActionCreateUserName = "ActionCreateUser";
        public static string ActionEditUserName = "ActionEditUser";
        public static string ActionMoveUserName = "ActionMoveUser";
        public static string ActionMoveUserToAnotherDepartmentName = "ActionMoveUserToAnotherDepartment";
        public static string ActionMoveDepartmentName = "ActionMoveDepartment";
        #endregion

        #region Employee Dictionary

        /// <summary>
        /// Возвращает категорию справочника сотрудников.
        /// </summary>
        private ICategoryDescriptionHolder CategoryEmployeeDictionary
        {
            // Looks the category up by its fixed path on first use. When the search returns null,
            // none or more than one category, it returns null without caching, so the next read
            // tries again.
            get
            {
                if (_CategoryEmployeeDictionary == null)
                {
                    ICategoryDescriptionHolder[] categories = Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.Business logic.Employee dictionary" });
                    if (categories == null || categories.Length != 1)
                        return null;


                    _CategoryEmployeeDictionary = categories[0];
                }
                return _CategoryEmployeeDictionary;
            }
        }
        #endregion

        #region Non public actions

        /// <summary>
        /// Выполняет перемещение подразделения
        /// </summary>
        private void _ActionMoveDepartment_Perform()
        {
            // Without a ViewSite no select-department dialog can be created, so the action does
            // nothing.
            if (ViewSite == null)
                return;

            // The wait cursor stays for the whole modal MoveDepartment dialog and ends when the
            // using block exits after ShowDialog returns.
            using (SystemWaitCursor waitCursor = new SystemWaitCursor())
            {
                ISelectDepartmentDialog selectDepartmentDialog = ViewSite.BusinessLogic.CreateSelectDepartmentDialog(ObjectHolder.Session);
                // The form gets the session, this department's id, the department chooser and this
                // control. Its dialog result is not checked here and no list refresh follows.
                MoveDepartment moveDpForm = new MoveDepartment(ObjectHolder.Session, ObjectHolder.Id, selectDepartmentDialog, this);
                moveDpForm.ShowDialog();

                return;
            }
        }

        /// <summary>
        /// Выполняет перемещение сотрудников в другое подразделение
        /// </summary>
        private void _ActionMoveUserToAnotherDepartment_Perform()
        {
            // The using block disposes the form whatever the dialog result; only OK leads to any
            // change.
            using (MoveActorToAnotherDepartment moveUserToAnotherDepartmentForm = new MoveActorToAnotherDepartment(ObjectHolder, FormManager))
            {
                //// Отображаем форму выбора и перемещения
                if (moveUserToAnotherDepartmentForm.ShowDialog(this) == DialogResult.OK)
                {
                    //Получаем выбранное подразделение в которое нужно переместить сотрудников
                    //Получаем выбранных сотрудников для перемещения
                    DS.OID selectedDep = moveUserToAnotherDepartmentForm.SelectedDepartment;
                    DS.OID[] selectedEmps = moveUserToAnotherDepartmentForm.SelectedEmployees;

                    //Создаём свойство с выбранным подразделением
                    DS.ObjectProperty departmentProperty = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(selectedDep, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag);

                    // Builds one single-element property array per employee, all sharing the same
                    // departmentProperty. The arrays stay parallel to selectedEmps; for example,
                    // three employees give three arrays, each setting Department to selectedDep.
                    List<DS.ObjectProperty[]> properties = new List<DS.ObjectProperty[]>();
                    
                    for (int i = 0; i < selectedEmps.Length; i++)
                        properties.Add(new DS.ObjectProperty[] { departmentProperty });

                    // One batched call moves all chosen employees. With zero chosen employees,
                    // both arrays passed are empty.
                    ObjectHolder.Session.ObjectDataManager.SetProperties(selectedEmps, properties.ToArray());

                    //Обновляем список сотрудников
                    _RefreshActorsList();
                }
            }
        }

        /// <summary>
        /// Выполняет перемещение сотрудника в другое подразделение
        /// </summary>
        private void _ActionMoveUser_Perform()
        {
            // MoveActorToDepartment runs the whole choose-and-move interaction inside MoveActor
            // for this department and is then disposed.
            MoveActorToDepartment moveUserForm = new MoveActorToDepartment(ObjectHolder.Session, this, ObjectHolder.Id);
            moveUserForm.MoveActor();
            moveUserForm.Dispose();

            // The overridden Refresh reloads the actors list before the base refresh, so moved
            // employees disappear from the list.
            Refresh();
        }

        /// <summary>
        /// Выполняет редактирование существующего сотрудника
        /// </summary>
        private void _ActionEditUser_Perform()
        {
            // Opens the form of the employee selected in the list; when no row is selected nothing
            // opens, but the list is still reloaded.
            _ChangeSelectedEmployee();

            _RefreshActorsList();
        }

        /// <summary>
        ///   Opens the form of a new employee of the department.
        /// </summary>
        private void _ActionCreateUser_Perform()
        {
            // Предварительно устанавливаем курсор в положение ожидания завершения действия.
            using (SystemWaitCursor waitCursor = new SystemWaitCursor())
            {
                IObjectHolder employee;
                // Creates a new-object form in the employees attribute of the employee dictionary
                // category, with this department's holder passed as the first argument; employee
                // receives the new object holder.
                using (IWindowForm employeeForm = FormManager.CreateNewForm(ObjectHolder, CategoryEmployeeDictionary[EmployeeDictionary.Attributes.Employees.Tag], null, null, false, out employee))
                {
                    if (employeeForm == null)
                        throw new InvalidOperationException("Opened form not supports IWindowForm interface.");

                    // The settings key is this control's full type name, so every employee form
                    // opened from a department shares one saved layout.
                    IPersistComponentSettings seting = employeeForm as IPersistComponentSettings;
                    if (seting != null)
                    {
                        seting.SettingsKey = this.GetType().FullName;
                        seting.LoadComponentSettings();
                    }

                    if (employee != null)
                    {
                        // Pre-fills the new employee's Department attribute with this department's
                        // id.
                        employee[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag].OID = ObjectHolder.Id;

                        // Walks up the parent chain until the holder's parent is the department
                        // dictionary folder, or sets null on reaching the root object. For Root >
                        // Folder > A > B starting at B, B's parent A is not the folder, so it
                        // moves to A. A's parent is the folder, so the loop stops with A.
                        IObjectHolder currentObjectHolder = ObjectHolder;
                        DS.OID root = DepartmentDictionary.Folder.OID;
                        while (true)
                        {
                            if (OID.Equals(currentObjectHolder.Id, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.RootObjectOID))
                            {
                                currentObjectHolder = null;
                                break;
                            }

                            if (DS.OIDExtensions.IsEquals(currentObjectHolder.Parent.Id, root))
                                break;

                            currentObjectHolder = currentObjectHolder.Parent;
                        }
                    }
                    // employeeForm is treated as an IDefaultWindowForm to reach its inplace form
                    // container.
                    IDefaultWindowForm defWindowForm = employeeForm as IDefaultWindowForm;

                    // Remembers the first active inplace view so that activation can be handed
                    // back to it after the employee view is touched.
                    IInplaceFormView prevActiveForm = null;
                    if (defWindowForm.InplaceFormCollectionContainer.ActiveFormViews != null &&
                        defWindowForm.InplaceFormCollectionContainer.ActiveFormViews.Length > 0 &&
                        defWindowForm.InplaceFormCollectionContainer.ActiveFormViews[0] != null)
                    {
                        prevActiveForm = defWindowForm.InplaceFormCollectionContainer.ActiveFormViews[0];
                    }
                    IInplaceFormView[] formView = defWindowForm.InplaceFormCollectionContainer.FindFormView(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee.Forms.Employee.UniqueName);
                    if (formView != null && formView.Length > 0 && formView[0] != null)
                    {
                        try
                        {
                            // The employee inplace view is activated and at once deactivated
                            // before the form is shown. The finally block then reactivates the
                            // earlier view, even if either call throws.
                            formView[0].InplaceForm.Activate();
                            formView[0].InplaceForm.Deactivate();
                        } 
                        finally
                        {
                            if (prevActiveForm != null)
                                prevActiveForm.InplaceForm.Activate();
                        }
                    }

                    // Settings are saved and the list reloaded after the modal form closes, and
                    // only when the form supports IPersistComponentSettings.
                    employeeForm.ShowModal();

                    if (seting != null)
                    {
                        seting.SaveComponentSettings();

                        // Обновляем информацию.
                        _RefreshActorsList();
                    }
                }
            }
        }
        #endregion

        #region Accessors
        /// <summary>
        /// The first read asks the session whether the current user is in the administrators group;
        /// index 0 answers the only group passed. The answer is cached in _isAdmin for the
        /// control's lifetime and is not reset in Shutdown.
        /// </summary>
        protected bool CurrentUserAdministrator
        {
            get
            {
                if (_isAdmin.HasValue == false)
                    _isAdmin = ObjectHolder.Session.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID })[0];
                return _isAdmin.Value;
            }
        }

        /// <summary>
        /// Create, move-employee, move-to-another-department and move-department are enabled only
        /// once the department is saved. Edit-employee is left to the selection logic. For
        /// non-administrators all five actions are hidden.
        /// </summary>
        private void UpdateButtons()
        {
            IAction actionCreateUser = _FindActionByName(ActionCreateUserName);
            IAction actionEditUser = _FindActionByName(ActionEditUserName);
            IAction actionMoveUser = _FindActionByName(ActionMoveUserName);
            IAction actionMoveUserToAnotherDepartment = _FindActionByName(ActionMoveUserToAnotherDepartmentName);
            IAction actionMoveDepartment = _FindActionByName(ActionMoveDepartmentName);

            if (actionCreateUser != null)
                actionCreateUser.Enabled = IsNew == false;
            if (actionMoveUser != null)
                actionMoveUser.Enabled = IsNew == false;
            if (actionMoveDepartment != null)
                actionMoveDepartment.Enabled = IsNew == false;
            if (actionMoveUserToAnotherDepartment != null)
                actionMoveUserToAnotherDepartment.Enabled = IsNew == false;

            if (!CurrentUserAdministrator)
            {
                if (actionCreateUser != null)
                    actionCreateUser.Visible = false;
                if (actionEditUser != null)
                    actionEditUser.Visible = false;
                if (actionMoveUser != null)
                    actionMoveUser.Visible = false;
                if (actionMoveUserToAnotherDepartment != null)
                    actionMoveUserToAnotherDepartment.Visible = false;
                if (actionMoveDepartment != null)
                    actionMoveDepartment.Visible = false;

                // The delete action's visibility is recorded only the first time it is hidden, so
                // later calls cannot overwrite the original value with false; Shutdown restores
                // the recorded value.
                if (!_ActionDeleteVisibilityStatus.HasValue)
                {
                    IAction actionDelete = _FindAction(StandardActionNames.ActionDeleteObject);
                    if (actionDelete != null)
                    {
                        _ActionDeleteVisibilityStatus = actionDelete.Visible;
                        actionDelete.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when there is no action manager, and every caller checks for null before
        /// using the action.
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
                return null;
            return _ActionManager.FindAction(name);
        }

        /// <summary>
        /// The base update runs first, so the enabled and visible states set by UpdateButtons take
        /// precedence.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
            UpdateButtons();
        }

        bool? _isAdmin;

        /// <summary>
        /// Null until UpdateButtons hides the delete action; after that it holds that action's
        /// visibility from before it was hidden.
        /// </summary>
        bool? _ActionDeleteVisibilityStatus;

        /// <summary>
        /// Shows the delete action of the inplace container while active; Deactivate hides it
        /// again.
        /// </summary>
        public override void Activate()
        {
            base.Activate();

            //Делаем видимой кнопку удалить во вкладке Календари
            base.InplaceFormCollectionContainer.ActionDeleteVisibility = true;

            //Выключаем инплейс форму "Календари", если пользователь открывший форму 
            //не является администратором и не состоит в группе "Подразделение кадров"
            bool[] isAdmin = ObjectHolder.Session.IsUserInGroups(new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources.HumanResourcesDepartment.OID });
            // Index 0 answers the administrators group and index 1 the human resources group. Any
            // other result leaves every inplace view as it is.
            if (isAdmin == null || isAdmin.Length != 2) return;

            foreach (IInplaceFormView inplaceFormView in InplaceFormCollectionContainer)
            {
                // The view with this unique name is disabled only when the user is in neither
                // group; for example, [false, true] leaves it enabled. Nothing here enables it
                // again.
                if (string.Equals(inplaceFormView.FormUniqueName, "{03FE1BD1-0369-47f3-AF5C-9FAC749AE69C}") &&
                    !isAdmin[0] && !isAdmin[1])
                    inplaceFormView.Enabled = false;
            }
        }

        public override void Deactivate()
        {
            base.Deactivate();

            //Скрываем кнопку удалить во вкладке Календари
            base.InplaceFormCollectionContainer.ActionDeleteVisibility = false;
        }

        /// <summary>
        /// Order matters. Buttons are updated first. Then the saved name goes into the text box,
        /// whose TextChanged reports the same old and new value. The head attribute is bound, and
        /// the value is cleared before any existing head OID is loaded.
        /// </summary>
        protected override void ActivateRoutine()
        {
            UpdateButtons();

            // Reading _BusinessLogic2 when no role control is linked builds an InterfaceHolder and
            // tries to get the service.
            IBusinessLogic2 businessLogic = _BusinessLogic2;

            _TextBox.Text = SavedDepartmentDisplayName;

            IAttributeDescriptionHolder headAttribute = ObjectHolder.Category[ObjectWithDepartmentHead.Attributes.DepartmentHead.Tag];
            if (headAttribute != null)
            {
                _HeadUserControl.Attribute = headAttribute;
            }

            _HeadUserControl.Value = null;
            _HeadUserInitial = OID.Unspecified;

            var headPropholder = ObjectHolder[ObjectWithDepartmentHead.Attributes.DepartmentHead.Tag];
            if (headPropholder != null && headPropholder.Exists == true)
            {
                // One assignment sets both the editor value and the baseline, so
                // ProcessValueChanged later compares against exactly what was loaded.
                _HeadUserControl.Value = _HeadUserInitial = headPropholder.OID;
            }

            // Handlers are attached after the initial value is set, so that assignment does not
            // reach _HeadUserControl_OnValueChanged.
            _HeadUserControl.OnValueChanged += new EventHandler(_HeadUserControl_OnValueChanged);
            _HeadUserControl.OnBeforeSelectionFormShow += new EventHandler(_HeadUserControl_OnBeforeSelectionFormShow);

            _RefreshActorsList();

            _TextBox.Select();
            // Only administrators can edit the name and the head; the list and the actions follow
            // UpdateButtons.
            bool isAdmin = CurrentUserAdministrator;
            this._TextBox.Enabled = isAdmin;
            this._HeadUserControl.Enabled = isAdmin;
        }

        /// <summary>
        /// The sender is the selection form about to open. Its inplace container comes from a
        /// DefaultWindowForm, or from a BrowserForm's current view. Any other sender, or a missing
        /// user-department view, leaves the form unchanged.
        /// </summary>
        private void _HeadUserControl_OnBeforeSelectionFormShow(object sender, EventArgs e)
        {
            IInplaceFormCollectionContainer container = null;
            DefaultWindowForm defWindowForm = sender as DefaultWindowForm;

            if (defWindowForm != null)
            {
                container = defWindowForm.InplaceFormCollectionContainer;
            }
            else
            {
                BrowserForm browser = sender as BrowserForm;

                if (browser != null)
                {
                    container = browser.CurrentViewForm;
                }
            }

            if (container == null)
            {
                return;
            }

            IInplaceFormView formView = container.GetFormView(UserDepartmentInplaceForm.UniqueName);

            if (formView == null || formView.InplaceForm == null)
            {
                return;
            }

            IUserDepartmentInplaceForm userDepartmentForm = (IUserDepartmentInplaceForm)formView.InplaceForm;

            if (userDepartmentForm == null) return;

            // Turns off department selection and hides routing address books, distribution lists
            // and address books in the head user chooser.
            userDepartmentForm.DepartamentSelect = false;
            userDepartmentForm.ActorsControl.ShowRoutingAddressBooks = false;
            userDepartmentForm.ActorsControl.DistributionListsVisiblity = false;
            userDepartmentForm.ActorsControl.ShowAddressBooks = false;
            userDepartmentForm.ActorsControl.DepartamentSelect = false;
        }

        private void _HeadUserControl_OnValueChanged(object sender, EventArgs e)
        {
            // A cleared editor is reported as deletion of the head attribute, not as a change to
            // an empty value.
            if (_HeadUserControl.Value == null)
            {
                this.ProcessValueDeleted(ObjectWithDepartmentHead.Attributes.DepartmentHead.Tag);
                return;
            }

            DS.OID newValue = (DS.OID)_HeadUserControl.Value;
            // Compares the new head against _HeadUserInitial, the value from the last load or
            // save.
            this.ProcessValueChanged<DS.OID>(ObjectWithDepartmentHead.Attributes.DepartmentHead.Tag, _HeadUserInitial, newValue);
        }

        /// <summary>
        ///   Finds the linked role control and subscribes to activation of the numerators and calendars forms.
        /// </summary>
        /// <param name="inplaceFormView"> Inplace form view, containing this control.</param>
        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);

            // Looks the role view up by unique name; if it is missing or holds another type,
            // _RolePropertyControl stays null.
            IInplaceFormView roleLinkedFormView = InplaceFormCollectionContainer.GetFormView("{8AA29B91-111A-4d75-89F7-79E55E16B259}");
            if (roleLinkedFormView != null)
                _RolePropertyControl = roleLinkedFormView.InplaceForm as RolePropertyControl;

            //Блокируем создание
            IInplaceFormView[] inplaceFormViews = InplaceFormCollectionContainer.FindFormView("Used numerators");
            // Only the first matching numerators view is used; the handler runs each time that
            // view is activated.
            if (inplaceFormViews != null && inplaceFormViews.Length > 0)
            {
                _InplaceFormView = inplaceFormViews[0];
                if (_InplaceFormView != null)
                    _InplaceFormView.OnInplaceFormActivated += new InplaceFormActivationChanged(inplaceFormView_OnInplaceFormActivated);
            }

            //Блокируем создание календарей
            inplaceFormViews = InplaceFormCollectionContainer.FindFormView("Calendars");
            if (inplaceFormViews != null && inplaceFormViews.Length > 0)
            {
                _CalendarsInplaceFormView = inplaceFormViews[0];
                if (_CalendarsInplaceFormView != null)
                    _CalendarsInplaceFormView.OnInplaceFormActivated += new InplaceFormActivationChanged(_CalendarsInplaceFormView_OnInplaceFormActivated);
            }
        }

        /// <summary>
        /// For an unsaved department, disables the calendars container's create-object action on
        /// each activation. For a saved one it changes nothing, so an action disabled earlier stays
        /// disabled.
        /// </summary>
        void _CalendarsInplaceFormView_OnInplaceFormActivated()
        {
            IObjectContainerInplaceForm containerForm = _CalendarsInplaceFormView.InplaceForm as IObjectContainerInplaceForm;

            if (IsNew && containerForm != null)
            {
                IAction createObjectAction = containerForm.ActionManager.FindAction("ObjectContainerInplaceForm.CreateObject");
                if (createObjectAction != null)
                    createObjectAction.Enabled = false;
            }
        }

        IInplaceFormView _CalendarsInplaceFormView;

        /// <summary>
        /// Same rule as for calendars, applied to the numerators view: no objects can be created
        /// there until the department is saved.
        /// </summary>
        void inplaceFormView_OnInplaceFormActivated()
        {
            IObjectContainerInplaceForm containerForm = _InplaceFormView.InplaceForm as IObjectContainerInplaceForm;

            if (IsNew && containerForm != null)
            {
                IAction createObjectAction = containerForm.ActionManager.FindAction("ObjectContainerInplaceForm.CreateObject");
                if (createObjectAction != null)
                    createObjectAction.Enabled = false;
            }
        }
        IInplaceFormView _InplaceFormView;
        #endregion

        #region Overrides

        /// <summary>
        ///   The text for the displayed name modification writing to history.
        /// </summary>
        protected override string ModifiedDisplayName
        {
            // Returns the raw text box content, not trimmed, unlike the value reported in
            // textBox1_TextChanged.
            get { return _TextBox.Text; }
        }

        /// <summary>
        ///   Gets message box caption.
        /// </summary>
        protected override string MessageBoxCaption
        {
            get { return string.Format(Resources.DepartmentPropertyControlMessageBoxText, CurrentDisplayName); }
        }

        /// <summary>
        ///   Gets form text.
        /// </summary>
        protected override string CreationFormText
        {
            get { return Resources.DepartmentPropertyControlCreation; }
        }

        /// <summary>
        ///   Gets a value indicating whether this instance has modifications.
        /// </summary>
        public override Boolean Dirty
        {
            // Dirty if either the base tracking or this control's own flag says so.
            get { return base.Dirty || _Dirty; }
        }

        /// <summary>
        ///   Gets deletion confirmation question message (for messages and alert dialogs).
        /// </summary>
        protected override string DeleteConfirmation
        {
            get { return string.Format(Resources.DeleteConfirmation, CurrentDisplayName); }
        }


        /// <summary>
        ///   Gets deletion allowance of user interactively without checking any dependencies.
        /// </summary>
        public override bool IsDeleteUserInteractive
        {
            // Always true, so deletion is offered to the user without any dependency check.
            get { return true; }
        }

        /// <summary>
        ///   Гets form unique name.
        /// </summary>
        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }
        #endregion

        #region Виртуальная модель данных

        /// <summary>
        ///   Gets save state of display name.
        /// </summary>
        private string SavedDepartmentDisplayName
        {
            get
            {
                // Reads the category's display attribute from the object. A missing or
                // non-existing property gives an empty string, which is what a new department
                // shows.
                IObjectPropertyHolder displayAttr = ObjectHolder[ObjectHolder.Category.DisplayAttribute.Tag];
                return ((displayAttr == null) || (displayAttr.Exists == false) ? String.Empty : displayAttr.ToString());
            }
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Trims the text first. A blank name shows the error and reports nothing, so the base
        /// class keeps its last reported value. Otherwise the error is cleared and the trimmed name
        /// is reported against the saved name.
        /// </summary>
        private void textBox1_TextChanged(Object sender, EventArgs e)
        {
            string userDepartment = this._TextBox.Text.Trim();
            if (string.IsNullOrWhiteSpace(userDepartment))
            {
                this.errorProvider1.SetError(this._TextBox, Resource.NameError);

                return;
            }

            this.errorProvider1.SetError(_TextBox, null);
            this.ProcessValueChanged<string>(ObjectHolder.Category.DisplayAttribute.Name, this.SavedDepartmentDisplayName, userDepartment);
        }

        /// <summary>
        /// The duplicate check runs only when the trimmed text differs from the saved name. For
        /// example, saved "Sales" and typed "Sales " trim to equal strings, so no query is made.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                string text = _TextBox.Text.Trim();
                if (text.CompareTo(SavedDepartmentDisplayName) != 0)
                {
                    // A single case-insensitive equality restriction on DisplayName, wrapped in an
                    // AND table restriction.
                    TableRestrictionHelper restrictions = new TableRestrictionHelper(DS.resAND.ConstVal,
                                                                                              new
                                                                                                  PropertyRestrictionHelper
                                                                                                  (Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.
                                                                                                    DisplayName,
                                                                                               text,
                                                                                               DS.relopEQ.ConstVal,
                                                                                               RestrictionParametersBuilder
                                                                                                    .Create(
                                                                                                      DS.flIgnoreCase.ConstVal)));
                    // Searches the Departments attribute of the department dictionary folder. Any
                    // match shows the duplicate-name error and blocks the save; this error is not
                    // cleared here on success.
                    if (ObjectHolder.Session.ObjectDataManager.GetChildren(new DS.OID[] { DepartmentDictionary.Folder.OID }, new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Departments.Tag }, restrictions, false).Length > 0)
                    {
                        errorProvider1.SetError(_TextBox, Resource.RepetitiveNemes);
                        return false;
                    }
                }


                // With no duplicate found, or the name unchanged, the base class decides.
                return base.CanSave;
            }
        }

        /// <summary>
        /// Edit-employee is enabled only when a row is selected and the user is an administrator.
        /// </summary>
        private void actorsList_SelectionChanged(object sender, EventArgs e)
        {
            IAction actionChangeUser = _FindActionByName(ActionEditUserName);
            if (actionChangeUser != null)
                actionChangeUser.Enabled = _ActorsList.SelectionProvider.GetSelectedRowCount() > 0 && CurrentUserAdministrator;
        }

        /// <summary>
        /// Производит изменение выбранного сотрудника
        /// </summary>
        private void _ChangeSelectedEmployee()
        {
            // Returns a negative index when nothing is selected, in which case no form is opened.
            int selectedUser = _ActorsList.SelectionProvider.GetFirstSelectedIndex();
            if (selectedUser < 0)
                return;

            // The holder opened from the row's OID is disposed when the employee form closes.
            using (IObjectHolder user = ObjectHolder.Session.OpenObject(_ActorsList.SelectionProvider.GetObjectOID(selectedUser)))
            {
                _OpenEmployeeForm(user);
            }
        }

        #endregion


        /// <summary>
        /// Обновляем информацию об отображаемом представлении
        /// </summary>
        public override void Refresh()
        {
            // Reloads the list before the base refresh.
            _RefreshActorsList();

            base.Refresh();
        }

        /// <summary>
        /// Обновление списка сотрудников
        /// </summary>
        private void _RefreshActorsList()
        {
            // Selection mode, department and session are set again before each Load. The edit
            // action is then re-evaluated, because reloading can change the selection.
            _ActorsList.SelectionProvider.SelectionMode = SelectionModeEnum.SingleSelect;
            _ActorsList.DepartmentObject = ObjectHolder;
            _ActorsList.Load(ObjectHolder.Session);

            IAction actionChangeUser = _FindActionByName(ActionEditUserName);
            if (actionChangeUser != null)
                actionChangeUser.Enabled = _ActorsList.SelectionProvider.GetSelectedRowCount() > 0 && CurrentUserAdministrator;
        }

        /// <summary>
        /// Открывает форму сотрудника выбранного в списке пользователей
        /// </summary>
        /// <param name="user">Сотрудник</param>
        private void _OpenEmployeeForm(IObjectHolder user)
        {
            using (SystemWaitCursor waitCursor = new SystemWaitCursor())
            {
                // The form comes from the employee category's form manager in window context. It
                // is returned quietly when the form is not both an IWindowForm and an
                // IPersistObject.
                using (IWindowForm frm = ((IInfoManagerSupport)user.Category).FormInfoManager.OpenForm(FormContext.Window, null) as IWindowForm)
                {
                    IPersistObject persistObject = frm as IPersistObject;
                    if (frm == null || persistObject == null)
                        return;

                    Position.FormObjectSite formSite = new Position.FormObjectSite(frm, user, this);

                    // The site is set before LoadObject, so the form has its view site while
                    // loading the employee from its parent container attribute.
                    frm.SetSite(ViewSite);
                    persistObject.LoadObject(user, user.ParentContainerAttribute, formSite);

                    frm.ShowModal();
                }
            }
        }

        /// <summary>
        /// Choosing objects in the list acts like the edit action, opening the selected employee
        /// and reloading the list; the Cancel flag is left untouched.
        /// </summary>
        private void SelectionProvider_SelectedObjectsChoosed(object sender, CancelEventArgs e)
        {
            _ChangeSelectedEmployee();

            _RefreshActorsList();
        }

        private void _ShowBusinessLogic2RetrievingError(bool deletion)
        {
            // Shows nothing when no role control is linked, because the retrieval error is read
            // from that control's holder.
            if (_RolePropertyControl == null)
                return;

            Exception exception = _RolePropertyControl.BusinessLogic2.InterfaceRetrievingException;
            // Interface retrieval and argument errors give a warning whose text depends on whether
            // a delete or a create was attempted; any other exception is shown as is.
            if ((exception is EXT.InterfaceRetrievingError) || (exception is ArgumentException) || (exception is ArgumentNullException))
                ShowWarning(deletion ? Resources.DepartmentManagementBusinessLogicNotStartedDeletionNotAllowed : Resources.DepartmentManagementBusinessLogicNotStartedCreationNotAllowed);
            else
                ShowException(exception);
        }

        /// <summary>
        /// Finds actions through the container's tool-strip provider rather than _ActionManager;
        /// the standard delete action is reached this way.
        /// </summary>
        private IAction _FindAction(string name)
        {
            IToolStripProvider toolStripProvider = InplaceFormCollectionContainer as IToolStripProvider;
            if (toolStripProvider != null)
            {
                IActionManager actionManager = toolStripProvider.ActionManager;
                if (actionManager != null)
                    return actionManager.FindAction(name);
            }

            return null;
        }

        /// <summary>
        /// Non-administrators get a warning and Ignored, and a missing service gives Failed.
        /// Otherwise the department is removed under its parent by the service, and exceptions from
        /// Remove reach the caller.
        /// </summary>
        protected override ActionStatus DeleteRoutine()
        {
            if (!CurrentUserAdministrator)
            {
                ShowWarning(Resources.MsgOnlyAdminsCanChangeDepSettings);
                return ActionStatus.Ignored;
            }


            if (_BusinessLogic2 == null)
            {
                _ShowBusinessLogic2RetrievingError(true);
                return ActionStatus.Failed;
            }

            using (SystemWaitCursor waitCursor = new SystemWaitCursor())
            {
                _BusinessLogic2.DepartmentManagement.Remove(ObjectHolder.Parent.Id, ObjectHolder.Id);

                return ActionStatus.Done;
            }
        }

        protected override bool SaveAllowed
        {
            get
            {
                // When the control was never activated no check is made, since its controls hold
                // no user edits.
                if (!Activated)
                    return true;

                // Non-administrators are stopped by an exception carrying the message, not by
                // returning false.
                if (!CurrentUserAdministrator)
                    throw new ApplicationException(Resources.MsgOnlyAdminsCanChangeDepSettings);

                string newDepartmentName = Activated ? _TextBox.Text : SavedDepartmentDisplayName;
                // A new department can only be created through the service, so a missing service,
                // or an exception while getting it, shows the error and refuses the save.
                if (IsNew)
                {
                    try
                    {
                        if (_BusinessLogic2 == null)
                        {
                            _ShowBusinessLogic2RetrievingError(false);
                            return false;
                        }
                    }
                    catch
                    {
                        _ShowBusinessLogic2RetrievingError(false);
                        return false;
                    }
                }

                // The license check runs only when the service is available and the name is not
                // blank, with the parent id and the raw name. For an existing department without
                // the service it is skipped.
                if (_BusinessLogic2 != null && !string.IsNullOrWhiteSpace(newDepartmentName))
                {
                    IDepartmentManagement2 department = (IDepartmentManagement2)_BusinessLogic2.DepartmentManagement;

                    DS.OID parentId = ObjectHolder.Parent.Id;
                    if (!department.DepartmentCreationAllowedByLicense(
                            parentId,
                            newDepartmentName)
                        )
                    {
                        throw new ApplicationException(Resource.DepartmentNotLicensed);
                    }
                }

                // A blank name is checked after the license check and throws an exception rather
                // than returning false.
                if (string.IsNullOrWhiteSpace(newDepartmentName))
                    throw new ApplicationException(Resources.DepartmentManagementNameMustSpecified);

                return true;
            }
        }

        /// <summary>
        /// Business logic service, taken from the role control when it is on the form.
        /// 
        /// Can be null if the service is not available.
        /// </summary>
        protected Dravodor.JalmeZo.BusinessLogic.IBusinessLogic2 _BusinessLogic2
        {
            // Without a role control each read builds a fresh InterfaceHolder, replaces
            // _BusinessLogic2X with it, tries to get the interface and returns it, which may be
            // null. With a role control it returns that control's interface.
            get
            {
                if (_RolePropertyControl == null)
                {
                    _BusinessLogic2X = new InterfaceHolder<Dravodor.JalmeZo.BusinessLogic.IBusinessLogic2>(BusinessLogicExternalModuleName, _BusinessLogicInterfaceName);
                    _BusinessLogic2X.Session = ObjectHolder.Session;
                    _BusinessLogic2X.TryGetInterface();
                    return _BusinessLogic2X.Interface;
                }
                else
                    return _RolePropertyControl.BusinessLogic2.Interface;
            }
        }

        private const string _BusinessLogicInterfaceName = "Business logic 2";

        /// <summary>
        /// You can always use <see cref="_BusinessLogic2"/> property. It will return business logic whether it is brought via RolePropertyControl or not. This field is only for internal use.
        /// </summary>
        internal InterfaceHolder<Dravodor.JalmeZo.BusinessLogic.IBusinessLogic2> _BusinessLogic2X;

        public override void SaveCompleted()
        {
            // Moves the head baseline to the saved value, so later head edits are compared with
            // what was just stored.
            _Dirty = false;
            if (_HeadUserControl.Value != null)
                _HeadUserInitial = (DS.OID)_HeadUserControl.Value;
            else
                _HeadUserInitial = OID.Unspecified;

            // Reports a clean state before the base completes its own save handling.
            this.RaiseDirtyChanged(false);

            base.SaveCompleted();
        }

        public override void Shutdown()
        {
            // Restores the delete action's recorded visibility only if UpdateButtons hid it
            // earlier.
            if (_ActionDeleteVisibilityStatus.HasValue)
            {
                IAction actionDelete = _FindAction(StandardActionNames.ActionDeleteObject);
                if (actionDelete != null)
                {
                    actionDelete.Visible = _ActionDeleteVisibilityStatus.Value;
                }
            }

            _Dirty = false;
            this.RaiseDirtyChanged(false);
            _CategoryEmployeeDictionary = null;

            // Detaches the session from the holder only when the interface was actually retrieved.
            if (_BusinessLogic2X != null && _BusinessLogic2X.InterfaceRetrieved)
                _BusinessLogic2X.Session = null;

            // Removes the handlers added in ActivateRoutine; a new delegate for the same method
            // and target is equal to the one added, so removal works.
            _HeadUserControl.OnValueChanged -= new EventHandler(_HeadUserControl_OnValueChanged);
            _HeadUserControl.OnBeforeSelectionFormShow -= new EventHandler(_HeadUserControl_OnBeforeSelectionFormShow);

            base.Shutdown();
        }
        /// <summary>
        /// For an existing department it saves and is disposed within one SaveRoutine call. For a
        /// new one it only receives creation data here and stays attached to ObjectHolder.
        /// </summary>
        private ObjectHolderDefferedSaver _ObjectHolderDefferedSaver;
        protected override void SaveRoutine()
        {
            // Предварительно устанавливаем курсор в положение ожидания завершения действия.
            using (SystemWaitCursor waitCursor = new SystemWaitCursor())
            {
                if (_ObjectHolderDefferedSaver != null)
                {
                    // A disposed saver, or any saver while the department is new, is discarded, so
                    // creation data is always set on a fresh saver.
                    if (_ObjectHolderDefferedSaver.Disposed || IsNew)
                        Disposable.TryDisposeAndClear(ref _ObjectHolderDefferedSaver);
                }
                if (_ObjectHolderDefferedSaver == null)
                {
                    _ObjectHolderDefferedSaver = new ObjectHolderDefferedSaver();
                    _ObjectHolderDefferedSaver.Attach(ObjectHolder);
                    _ObjectHolderDefferedSaver.DefaultErrorMsgBoxCaption = Resources.DepartmentSaveErrorMsgBoxCaption;
                }

                if (IsNew)
                {
                    // Uses the role control's selected template and public folders when it is
                    // linked, otherwise the default department template and no folders. The name
                    // passed is the untrimmed text.
                    _ObjectHolderDefferedSaver.SetDataForCreation(
                        _BusinessLogic2.DepartmentManagement,
                        _RolePropertyControl == null ? Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Templates.Department : _RolePropertyControl.SelectedTemplateOID,
                        _TextBox.Text,
                        _RolePropertyControl == null ? null : _RolePropertyControl.PublicFolders);
                }

                if (!IsNew)
                {
                    _ObjectHolderDefferedSaver.Save();
                    Disposable.TryDisposeAndClear(ref _ObjectHolderDefferedSaver);
                }
            }
            // The base save runs after the wait cursor has been released.
            base.SaveRoutine();
        }

        public TextBox DisplayNameTextBox
        {
            get
            {
                return _TextBox;
            }
        }

        /// <summary>
        /// The base class handles the action first. Then an exact name match picks one of the five
        /// actions, and any other name reaches only the base.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionCreateUserName)
                _ActionCreateUser_Perform();
            else if (actionUniqueName == ActionEditUserName)
                _ActionEditUser_Perform();
            else if (actionUniqueName == ActionMoveUserName)
                _ActionMoveUser_Perform();
            else if (actionUniqueName == ActionMoveUserToAnotherDepartmentName)
                _ActionMoveUserToAnotherDepartment_Perform();
            else if (actionUniqueName == ActionMoveDepartmentName)
                _ActionMoveDepartment_Perform();
        }
    }
}
