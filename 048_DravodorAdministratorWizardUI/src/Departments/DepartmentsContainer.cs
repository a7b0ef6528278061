/*
 * Lets an administrator browse the department tree and manage departments and their users. The
 * constructor builds context menus that mirror the toolbar, loads the department dictionary as the
 * tree root and sets the initial button state. Each later tree selection re-runs _UpdateButtons,
 * which enables or disables actions and rebinds the actors list to the selected node. Department
 * and user actions go through the session's FormManager, BusinessLogic and AccessControlManager.
 * Several category and attribute lookups are cached lazily in fields, and they all read
 * _DravodorAdministrativeSession, so the session must be stored before the first of them runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Tree;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department;
using Dravodor.FUIS.HelpLink;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic;
using Dravodor.JalmeZo.ObjectModel.Data.Exceptions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserAndGroupDeleter;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using System.ComponentModel;
using System.Configuration;
using Dravodor.FUIS;
using DS;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.AdministratorWizard.UI.Departments
{
    /// <summary>
    /// Контейнер для отделов
    /// </summary>
    public partial class DepartmentsContainer : UserControl, IHelpLink
    {


        /// <summary>
        /// Сессия администратора
        /// </summary>
        IDravodorAdministrativeSession _DravodorAdministrativeSession;

        /// <summary>
        /// Context menu for the tree. Its items copy text and image from the matching toolbar
        /// buttons, and _UpdateButtons copies the buttons' Enabled state onto them.
        /// </summary>
        ContextMenuStrip _ContextMenuStrip;
        ToolStripItem _ToolStripItemAdd;
        ToolStripItem _ToolStripItemEdit;
        ToolStripItem _ToolStripItemDelete;
        ToolStripItem _ToolStripItemMove;

        /// <summary>
        /// Context menu for the actors list. Edit and Delete are re-evaluated by
        /// _UpdateActionButtons every time this menu opens.
        /// </summary>
        ContextMenuStrip _ContextMenuStripForUserContainer;
        ToolStripItem _ToolStripItemAddUser;
        ToolStripItem _ToolStripItemEditUser;
        ToolStripItem _ToolStripItemDeleteUser;


        /// <summary>
        /// Lazy caches for the getters below. Each stays null until the first read, then keeps its
        /// value for the control's lifetime.
        /// </summary>
        IObjectHolder _DepartmentsDictionary;
        IAttributeDescriptionHolder _DepartmentContainer;
        ICategoryDescriptionHolder _DepartmentCategory;
        IAttributeDescriptionHolder _DepartmentsAttribute;
        ICategoryDescriptionHolder _DepartmentCategoryDescription;
        ICategoryDescriptionHolder _CategoryEmployeeDictionary;


        /// <summary>
        /// Контейнер для отделов
        /// </summary>
        /// <param name="dravodorAdministrativeSession">Сессия администратора</param>
        public DepartmentsContainer(IDravodorAdministrativeSession dravodorAdministrativeSession)
        {
            // InitializeComponent must run first, because _InitializeContextMenuStrip reads the
            // Text and Image of the designer-created buttons and attaches menus to designer
            // controls.
            InitializeComponent();
            _InitializeContextMenuStrip();


            // Save Session
            _DravodorAdministrativeSession = dravodorAdministrativeSession;

            // The session is already assigned at this point, which this call needs:
            // DepartmentsDictionary opens the root object through it.
            _LoadDepartments();


            // Called explicitly because the AfterSelect handler is attached only on the next line,
            // so the node selection made inside _LoadDepartments does not reach
            // _ObjectsTreeViewControl_AfterSelect.
            _UpdateButtons();


            // From here on, every tree selection change re-runs _UpdateButtons, which also reloads
            // the actors list for the new node.
            _ObjectsTreeViewControl.AfterSelect += new EventHandler(_ObjectsTreeViewControl_AfterSelect);

        }


        /// <summary>
        /// Tree menu handlers call the same worker methods as the toolbar buttons, so a menu item
        /// and its button always behave the same. The actors list menu takes its captions from
        /// resource strings instead of from buttons.
        /// </summary>
        private void _InitializeContextMenuStrip()
        {

            _ContextMenuStrip = new ContextMenuStrip();
            _ToolStripItemAdd = _ContextMenuStrip.Items.Add(_AddDepartmentToolStripButton.Text, _AddDepartmentToolStripButton.Image);
            _ToolStripItemAdd.Click += new EventHandler(_ToolStripItemAdd_Click);
            _ToolStripItemEdit = _ContextMenuStrip.Items.Add(_EditDepartmentToolStripButton.Text, _EditDepartmentToolStripButton.Image);
            _ToolStripItemEdit.Click += new EventHandler(_ToolStripItemEdit_Click);
            _ToolStripItemDelete = _ContextMenuStrip.Items.Add(_DeleteDepartamentToolStripButton.Text, _DeleteDepartamentToolStripButton.Image);
            _ToolStripItemDelete.Click += new EventHandler(_ToolStripItemDelete_Click);
            _ToolStripItemMove = _ContextMenuStrip.Items.Add(_MoveDepartmentToolStripButton.Text, _MoveDepartmentToolStripButton.Image);
            _ToolStripItemMove.Click += new EventHandler(_ToolStripItemMove_Click);
            _ObjectsTreeViewControl.ContextMenuStrip = _ContextMenuStrip;

            _ContextMenuStripForUserContainer = new ContextMenuStrip();
            _ToolStripItemAddUser = _ContextMenuStripForUserContainer.Items.Add(Resources.AddUser, Dravodor.AdministratorWizard.UI.Properties.Resources.user1_add);
            _ToolStripItemAddUser.Click += new EventHandler(_ToolStripItemAddUser_Click);
            _ToolStripItemEditUser = _ContextMenuStripForUserContainer.Items.Add(Resources.EditUser, Dravodor.AdministratorWizard.UI.Properties.Resources.user1_edit);
            _ToolStripItemEditUser.Click += new EventHandler(_ToolStripItemEditUser_Click);
            _ToolStripItemDeleteUser = _ContextMenuStripForUserContainer.Items.Add(Resources.DeleteUser, Dravodor.AdministratorWizard.UI.Properties.Resources.user1_delete);
            _ToolStripItemDeleteUser.Click += new EventHandler(_ToolStripItemDeleteUser_Click);

            // Runs on each opening, so Edit and Delete match whether an actor is selected at that
            // moment, replacing the values _UpdateButtons set earlier.
            _ContextMenuStripForUserContainer.Opening += new CancelEventHandler(_ContextMenuStripForUserContainer_Opening);

            _DepartmentActorsList.ContextMenuStrip = _ContextMenuStripForUserContainer;
        }

        void _ToolStripItemMove_Click(object sender, EventArgs e)
        {
            _MoveDepartment();
        }

        /// <summary>
        /// The designer wires the Move actor toolbar button to this handler; the move has no
        /// context menu item.
        /// </summary>
        void _ToolStripItemMoveActor_Click(object sender, EventArgs e)
        {
            _MoveActorForm();
        }

        /// <summary>
        /// Only Edit and Delete depend on the list selection; Add keeps the state set by
        /// _UpdateButtons.
        /// </summary>
        void _ContextMenuStripForUserContainer_Opening(object sender, CancelEventArgs e)
        {
            _UpdateActionButtons();
        }

        void _ToolStripItemAddUser_Click(object sender, EventArgs e)
        {
            _CreateActorForm();
        }
        void _ToolStripItemEditUser_Click(object sender, EventArgs e)
        {
            _OpenActorForm();
        }
      
        void _ToolStripItemDeleteUser_Click(object sender, EventArgs e)
        {
            _DeleteActorForm();
        }
        /// <summary>
        /// Opens the edit form for the actor selected in the list. With no selection,
        /// SelectedActorOID yields OID.Unspecified and the method returns without opening anything.
        /// </summary>
        private void _OpenActorForm()
        {
            DS.OID selectedActorOID = SelectedActorOID;
            if (selectedActorOID.IsEmptyOrUnspecified())
            {
                return;
            }

            // Advertising hook runs before the form opens, as in the other create, open and delete
            // actions.
            _IsShowAD();
            // Create form
            _DravodorAdministrativeSession.FormManager.OpenForm(_DravodorAdministrativeSession.JalmeZoSession, null, selectedActorOID, null, true);
        }

        /// <summary>
        /// Builds a MoveActorToDepartment helper for the department selected in the tree, runs the
        /// move, disposes the helper, then calls Refresh, which also reloads the actors list.
        /// </summary>
        private void _MoveActorForm()
        {
            Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department.MoveActorToDepartment moveActor = new MoveActorToDepartment(_DravodorAdministrativeSession.JalmeZoSession, this, _ObjectsTreeViewControl.SelectedObject.Id);
            moveActor.MoveActor();
            moveActor.Dispose();
            this.Refresh();
        }

        /// <summary>
        /// Обновить список пользователей и метод родителя
        /// </summary>
        public override void Refresh()
        {
            // Actors are reloaded before the base Refresh repaints the control, so the repaint
            // shows the current list.
            RefreshActorsList();
            base.Refresh();
        }

        /// <summary>
        /// Deletes the selected actor after confirmation. The confirm dialog shows the actor's
        /// display name; on OK the user is deleted through UserManagment, and on success the list
        /// is reloaded.
        /// </summary>
        private void _DeleteActorForm()
        {
            DS.OID selectedActorOID = SelectedActorOID;
            if (selectedActorOID.IsEmptyOrUnspecified())
            {
                return;
            }

            _IsShowAD();
            using (ConfirmUsersDeleteForm usersDeleteForm = new ConfirmUsersDeleteForm(
                new string[] { _DravodorAdministrativeSession.JalmeZoSession.GetObjectDisplayName(selectedActorOID) }))
            {

                // Any result other than OK aborts before anything is deleted; the using block
                // disposes the dialog on both paths.
                if (usersDeleteForm.ShowDialog() != DialogResult.OK)
                    return;

            }

            try
            {
                // Удаляем пользователя
                _DravodorAdministrativeSession.JalmeZoSession.Session.AccessControlManager.UserManagment.Delete(
                    selectedActorOID);
            }
            catch (Exception exc)
            {
                // On failure the error is shown with the product name as caption, and the return
                // skips the list refresh.
                ExceptionForm.ShowException(exc, Resources.ProductName);
                return;
            }

            // Обновляем 
            RefreshActorsList();

        }

        /// <summary>
        /// Select executer
        /// </summary>
        protected DS.OID SelectedActorOID
        {
            // Uses only the first selected index, so in the multi-select mode set by
            // RefreshActorsList any other selected actors are ignored. An index of -1 means
            // nothing is selected and maps to OID.Unspecified, which callers test with
            // IsEmptyOrUnspecified.
            get
            {
                int selectedindex = _DepartmentActorsList.SelectionProvider.GetFirstSelectedIndex();
                if (selectedindex == -1)
                    return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                return _DepartmentActorsList.SelectionProvider.GetObjectOID(selectedindex);
            }
        }

        void _ToolStripItemDelete_Click(object sender, EventArgs e)
        {
            _DeleteSelectedDepartment();
        }

        void _ToolStripItemEdit_Click(object sender, EventArgs e)
        {
            _OpenDepartentForm();
        }

        void _ToolStripItemAdd_Click(object sender, EventArgs e)
        {
            _CreateDepartmentForm();
        }

        /// <summary>
        /// Keeps buttons, menus and the actors list in step with the tree selection.
        /// </summary>
        void _ObjectsTreeViewControl_AfterSelect(object sender, EventArgs e)
        {
            _UpdateButtons();
        }

        /// <summary>
        /// Three cases decide the state. With no selection, everything is disabled. For the
        /// dictionary root, whose OID equals DepartmentDictionary.Folder.OID, only adding a
        /// sub-department stays enabled. Any other node enables every action and reloads its
        /// actors. Example: selecting the root leaves Add enabled, so _ToolStripItemAdd ends
        /// enabled while Edit, Delete and Move end disabled.
        /// </summary>
        private void _UpdateButtons()
        {
            if (_ObjectsTreeViewControl.SelectedObject == null)
            {
                // Create
                _AddDepartmentToolStripButton.Enabled = false;
                // Edit
                _EditDepartmentToolStripButton.Enabled = false;
                // Delete
                _DeleteDepartamentToolStripButton.Enabled = false;
                // Move
                _MoveDepartmentToolStripButton.Enabled = false;
                // Add actor
                _AddActorToDepartmentToolStripButton.Enabled = false;
                // Move actor
                _MoveActorToolStripButton.Enabled = false;

                // The actor menu items are set here as well; _UpdateActionButtons later refines
                // Edit and Delete when the menu opens.
                _ToolStripItemAddUser.Enabled = false;
                _ToolStripItemEditUser.Enabled = false;
                _ToolStripItemDeleteUser.Enabled = false;

            }
            else
            {
                // Create
                _AddDepartmentToolStripButton.Enabled = true;
                // Edit, delete, move
                if (!_ObjectsTreeViewControl.SelectedObject.Id.IsEquals(DepartmentDictionary.Folder.OID))
                {
                    _EditDepartmentToolStripButton.Enabled = true;
                    _DeleteDepartamentToolStripButton.Enabled = true;
                    _MoveDepartmentToolStripButton.Enabled = true;
                    _AddActorToDepartmentToolStripButton.Enabled = true;
                    _MoveActorToolStripButton.Enabled = true;

                    _ToolStripItemAddUser.Enabled = true;
                    _ToolStripItemEditUser.Enabled = true;
                    _ToolStripItemDeleteUser.Enabled = true;

                    // RefreshActorsList binds the list to this department, loads it and switches
                    // it to multi-select.
                    RefreshActorsList();
                }
                else
                {
                    _EditDepartmentToolStripButton.Enabled = false;
                    _DeleteDepartamentToolStripButton.Enabled = false;
                    _MoveDepartmentToolStripButton.Enabled = false;
                    // Does not display the Users to technical department
                    _AddActorToDepartmentToolStripButton.Enabled = false;
                    _MoveActorToolStripButton.Enabled = false;

                    _ToolStripItemAddUser.Enabled = false;
                    _ToolStripItemEditUser.Enabled = false;
                    _ToolStripItemDeleteUser.Enabled = false;

                    // For the root, the list is bound and reloaded directly instead of through
                    // RefreshActorsList. Here the selection mode is not changed and no choose
                    // handler is attached.
                    _DepartmentActorsList.DepartmentObject = _ObjectsTreeViewControl.SelectedObject;
                    _DepartmentActorsList.Reload();
                }
            }


            // The tree menu copies the toolbar state after both branches, so every path leaves the
            // menu consistent with the buttons.
            _ToolStripItemAdd.Enabled = _AddDepartmentToolStripButton.Enabled;
            _ToolStripItemEdit.Enabled = _EditDepartmentToolStripButton.Enabled;
            _ToolStripItemDelete.Enabled = _DeleteDepartamentToolStripButton.Enabled;
            _ToolStripItemMove.Enabled = _MoveDepartmentToolStripButton.Enabled;

        }



        /// <summary>
        /// Fills the tree from scratch: builds the category-to-section names, clears the tree,
        /// appends the department dictionary as the only root, then expands and selects the first
        /// node.
        /// </summary>
        private void _LoadDepartments()
        {
            CategoriesNamesCollection SectionNames = new CategoriesNamesCollection();
            // Categories for multilanguage navigation
            SectionNames.Add("JalmeZo.Business logic.Department dictionary").Add("Departments");
            SectionNames.Add("JalmeZo.Business logic.Department").Add("Departments");


            // Clear before
            _ObjectsTreeViewControl.Clear();


            // Create root
            // Department dictionary root
            DepartmentsDictionary.SetRoot();
            _ObjectsTreeViewControl.AppendRootObject(DepartmentsDictionary, SectionNames);
            
            // The check keeps Nodes[0] from being read when appending produced no node.
            if (_ObjectsTreeViewControl.TreeView.Nodes.Count != 0)
            {
                _ObjectsTreeViewControl.TreeView.Nodes[0].Expand();
                _ObjectsTreeViewControl.TreeView.SelectedNode = _ObjectsTreeViewControl.TreeView.Nodes[0];
            }
        }


        /// <summary>
        /// Словарь отделов
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected IObjectHolder DepartmentsDictionary
        {
            // On first access, opens the department dictionary folder object through the session
            // and caches it; every later read returns that same holder.
            get
            {
                if (_DepartmentsDictionary == null)
                {
                    _DepartmentsDictionary = _DravodorAdministrativeSession.JalmeZoSession.OpenObject(DepartmentDictionary.Folder.OID);
                }
                return _DepartmentsDictionary;
            }
        }

        /// <summary>
        /// Поле содержающее список отделов
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected IAttributeDescriptionHolder DepartmentContainer
        {
            // Reads the AllDepartments attribute from the dictionary's category, opening the
            // dictionary first if it has not been opened yet.
            get
            {
                if (_DepartmentContainer == null)
                {
                    _DepartmentContainer = this.DepartmentsDictionary.Category[DepartmentDictionary.Attributes.AllDepartments.Tag];
                }
                return _DepartmentContainer;
            }
        }

        /// <summary>
        /// Категория описывающая объект ОТдел
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected ICategoryDescriptionHolder DepartmentCategory
        {
            // Finds the department category by name and caches the first match.
            get
            {
                if (_DepartmentCategory == null)
                {
                    // Find department category
                    _DepartmentCategory = _DravodorAdministrativeSession.JalmeZoSession.CategoriesManager.FindCategories(new string[] { "JalmeZo.Business logic.Department" })[0];
                }
                return _DepartmentCategory;
            }
        }

        private void _AddDepartmentToolStripButton_Click(object sender, EventArgs e)
        {
            _CreateDepartmentForm();

        }


        /// <summary>
        /// Create form
        /// </summary>
        private void _CreateDepartmentForm()
        {
            // With no selected node there is no parent to create a department under.
            if (_ObjectsTreeViewControl.SelectedObject == null)
            {
                return;
            }

            // After the advertising hook, a new department form is created under the selected
            // node. This also works for the root, since Add stays enabled there. The call is given
            // DepartmentsAttribute and DepartmentCategoryDescription.
            _IsShowAD();

            // Create object
            IObjectHolder newObject;
            // Create new department
            _DravodorAdministrativeSession.FormManager.CreateNewForm(_ObjectsTreeViewControl.SelectedObject, DepartmentsAttribute, DepartmentCategoryDescription, null, out newObject);
        }

        /// <summary>
        /// Поле содержащее список отделов
        /// </summary>
        IAttributeDescriptionHolder DepartmentsAttribute
        {
            // Depends on DepartmentCategoryDescription, so the first read can trigger both lookups
            // in turn.
            get
            {
                if (_DepartmentsAttribute == null)
                {
                    _DepartmentsAttribute = DepartmentCategoryDescription[Department.Attributes.Departments.Tag];
                }
                return _DepartmentsAttribute;
            }
        }

        /// <summary>
        /// Описание категории отделов
        /// </summary>
        ICategoryDescriptionHolder DepartmentCategoryDescription
        {
            // Fetches the category description by Department.Category.OID and caches the first
            // element of the result.
            get
            {
                if (_DepartmentCategoryDescription == null)
                {
                    _DepartmentCategoryDescription = _DravodorAdministrativeSession.JalmeZoSession.CategoriesManager.GetCategories(new DS.OID[] { Department.Category.OID })[0];
                }
                return _DepartmentCategoryDescription;
            }
        }


        /// <summary>
        /// The designer wires the Edit toolbar button to this handler.
        /// </summary>
        void _ToolStripButton_Click(object sender, EventArgs e)
        {
            _OpenDepartentForm();
        }

        /// <summary>
        /// Opens form of selected department
        /// </summary>
        private void _OpenDepartentForm()
        {
            if (_ObjectsTreeViewControl.SelectedObject == null)
            {
                return;
            }

            // The root check matches _UpdateButtons, so Edit does nothing for the dictionary
            // folder even if called some other way.
            DS.OID selectedItemOid = _ObjectsTreeViewControl.SelectedObject.Id;

            // Если выбранный объект не отдел, то выходим
            if (selectedItemOid.IsEquals(DepartmentDictionary.Folder.OID))
                return;

            // Open form
            _DravodorAdministrativeSession.FormManager.OpenForm(_DravodorAdministrativeSession.JalmeZoSession, null, selectedItemOid, null, true);
        }


        private void _DeleteDepartamentToolStripButton_Click(object sender, EventArgs e)
        {
            _DeleteSelectedDepartment();
        }

        /// <summary>
        /// Delete selected department
        /// </summary>
        private void _DeleteSelectedDepartment()
        {
            // Without a selected node there is nothing to delete.
            if (_ObjectsTreeViewControl.SelectedObject == null)
            {
                return;
            }

            // The confirmation text is formatted with the selected node's display name; any answer
            // but OK cancels.
            if (MessageBox.Show(string.Format(Resources.QuestionDeleteDepartment, _ObjectsTreeViewControl.SelectedObject.DisplayName), Resources.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
            {
                return;
            }


            try
            {

                // The parent is read before the removal because Remove takes both the parent's OID
                // and the department's OID.
                IObjectHolder parentObject = _ObjectsTreeViewControl.SelectedObject.Parent;


                // The wait cursor is scoped by using, so it is disposed whether Remove returns or
                // throws.
                using (new SystemWaitCursor())
                {
                    // Delete object
                    _DravodorAdministrativeSession.BusinessLogic.DepartmentManagement.Remove(parentObject.Id, _ObjectsTreeViewControl.SelectedObject.Id);
                }
            }
            catch (Exception exc)
            {
                // The error is shown with the product name as caption, and the method returns.
                ExceptionForm.ShowException(exc, Resources.ProductName);
                return;
            }
        }

        #region IHelpLink Members

        /// <summary>
        /// Help registratior
        /// </summary>
        public string Url
        {
            // Fixed identifier returned as the help link required by IHelpLink.
            get { return "00000004222DDD1D490F4553B0274FAEA32BCC0C"; }
        }

        #endregion

        private void _AddActorToDepartmentToolStripButton_Click(object sender, EventArgs e)
        {
            _CreateActorForm();
        }

        /// <summary>
        /// Creates a new employee in the selected department. Steps: advertising hook;
        /// CreateNewForm for the Employees attribute of the employee dictionary category; settings
        /// load; presetting the department; activating the employee view; modal show; then saving
        /// settings and reloading the list.
        /// </summary>
        private void _CreateActorForm()
        {
            _IsShowAD();

            using (new SystemWaitCursor())
            {
                // Create object
                IObjectHolder newObject;

                // Create new employee
                using (IWindowForm createdForm = _DravodorAdministrativeSession.FormManager.CreateNewForm(
                    _ObjectsTreeViewControl.SelectedObject,
                    CategoryEmployeeDictionary[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.EmployeeDictionary.Attributes.Employees.Tag],
                    null,
                    null, false, out newObject))
                {
                    if (createdForm == null)
                    {
                        // Throws when the form is null; nothing has been changed before this
                        // point.
                        throw new InvalidOperationException("Opened form not supports IWindowForm interface.");
                    }

                    // Для сохранения состояния настроек
                    IPersistComponentSettings persistSettings = createdForm as IPersistComponentSettings;
                    if (persistSettings != null) // fixed bug #10049
                    {
                        // Settings are keyed by this control's full type name, so every employee
                        // form created from here shares one settings entry. They are loaded before
                        // the form is shown and saved after it closes.
                        persistSettings.SettingsKey = this.GetType().FullName;
                        persistSettings.LoadComponentSettings();
                    }

                    // Если форма отображена успешно - устанавливаем отделение для вновь создаваемого сотрудника
                    if (newObject != null)
                    {
                        // The new employee's Department attribute is set to the selected node's
                        // OID before the form is shown, so the employee starts out assigned to
                        // that department.
                        newObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag].OID = _ObjectsTreeViewControl.SelectedObject.Id;
                    }

                    // Открытие формы сотрудника. Показываем сотрудника

                    IDefaultWindowForm defaultForm = createdForm as IDefaultWindowForm;
                    // Remembers the first active in-place view, so it can be reactivated after the
                    // employee view is briefly toggled.
                    IInplaceFormView selectedInplaceInAdministrationForm = null;

                    if (defaultForm.InplaceFormCollectionContainer.ActiveFormViews != null &&
                        defaultForm.InplaceFormCollectionContainer.ActiveFormViews.Length > 0)
                    {

                        if (defaultForm.InplaceFormCollectionContainer.ActiveFormViews[0] != null)
                            selectedInplaceInAdministrationForm = defaultForm.InplaceFormCollectionContainer.ActiveFormViews[0];

                    }

                    IInplaceFormView[] inplaceFormen = defaultForm.InplaceFormCollectionContainer.FindFormView(
                        Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee.Forms.Employee.UniqueName);

                    if (inplaceFormen != null && inplaceFormen.Length > 0)
                    {
                        if (inplaceFormen[0] != null)
                        {
                            // Per the comment below, the employee view is activated and
                            // deactivated only to trigger its activity handler. The finally block
                            // reactivates the remembered view even if Activate or Deactivate
                            // throws.
                            try
                            {
                                // Нужно чтоб включился обработчик OnInplaceFormActivity
                                inplaceFormen[0].InplaceForm.Activate();
                                inplaceFormen[0].InplaceForm.Deactivate();

                            }
                            finally
                            {
                                if (selectedInplaceInAdministrationForm != null)
                                {
                                    // Продолжаем работу вкладка атрибутов
                                    selectedInplaceInAdministrationForm.InplaceForm.Activate();
                                }
                            }
                        }
                    }

                    // Blocks until the form closes.
                    createdForm.ShowModal();

                    // Для сохранения состояния настроек
                    if (persistSettings != null) // fixed bug #10049
                    {
                        // The actors list reload sits inside this check, so it happens only when
                        // the form implements IPersistComponentSettings.
                        persistSettings.SaveComponentSettings();
                        RefreshActorsList();
                    }
                }
            }
        }

        /// <summary>
        /// Обновить список пользователей
        /// </summary>
        public void RefreshActorsList()
        {
            // Switches the list to multi-select on every call, replacing the SingleSelect set in
            // the designer.
            _DepartmentActorsList.SelectionProvider.SelectionMode = SelectionModeEnum.MultiSelect;

            // Bug #15196: Не очищается панель с описанием объекта управления доступом при переходе в другое подразделение
            _DepartmentActorsList.DepartmentObject = _ObjectsTreeViewControl.SelectedObject;
            // DepartmentObject is assigned before Load, so the list loads the actors of the
            // selected department, using the session of that node.
            _DepartmentActorsList.Load(_ObjectsTreeViewControl.SelectedObject.Session);

            // Removing before adding keeps exactly one subscription no matter how often this runs,
            // so one choose event opens the actor form once.
            _DepartmentActorsList.SelectionProvider.SelectedObjectsChoosed -= new System.ComponentModel.CancelEventHandler(SelectionProvider_SelectedObjectsChoosed);
            _DepartmentActorsList.SelectionProvider.SelectedObjectsChoosed += new System.ComponentModel.CancelEventHandler(SelectionProvider_SelectedObjectsChoosed);
        }

        /// <summary>
        /// Категория ActorsList, для отображения словаря сотрудников
        /// </summary>
        ICategoryDescriptionHolder CategoryEmployeeDictionary
        {
            get
            {
                // Looks up the category through the selected node's session, so a node must be
                // selected. The result is cached only if exactly one category matches; otherwise
                // null is returned and the next read tries again.
                if (_CategoryEmployeeDictionary == null)
                {
                    ICategoryDescriptionHolder[] categories =
                        _ObjectsTreeViewControl.SelectedObject.Session.CategoriesManager.FindCategories(
                        new string[] { "JalmeZo.Business logic.Employee dictionary" });

                    if (categories == null || categories.Length != 1)
                    {
                        return null;
                    }

                    _CategoryEmployeeDictionary = categories[0];
                }
                return _CategoryEmployeeDictionary;
            }
        }

        /// <summary>
        /// When the list reports that objects were chosen, opens the form of the first selected
        /// actor.
        /// </summary>
        void SelectionProvider_SelectedObjectsChoosed(object sender, CancelEventArgs e)
        {
            _OpenActorForm();
        }

        private void _UpdateActionButtons()
        {
            // Example: with no row selected the index is -1, so selected is false and Edit and
            // Delete are disabled, while Add keeps its state from _UpdateButtons.
            bool selected = _DepartmentActorsList.SelectionProvider.GetFirstSelectedIndex() != -1;

            _ToolStripItemEditUser.Enabled =
                _ToolStripItemDeleteUser.Enabled = selected;
        }

        private void _MoveDepartmentToolStripButton_Click(object sender, EventArgs e)
        {
            _MoveDepartment();
        }

        /// <summary>
        /// Перемещает выбранный отдел в другое место
        /// </summary>
        private void _MoveDepartment()
        {
            // Without a selected node there is nothing to move.
            if (_ObjectsTreeViewControl.SelectedObject == null)
            {
                return;
            }

            // As in _OpenDepartentForm, the dictionary root is excluded because it is not a
            // department.
            DS.OID selectedItemOid = _ObjectsTreeViewControl.SelectedObject.Id;

            // Если выбранный объект не отдел, то выходим
            if (selectedItemOid.IsEquals(DepartmentDictionary.Folder.OID))
                return;

            // A ViewSite set to the session's server culture supplies the department selection
            // dialog. MoveDepartment gets the session, the department's OID, that dialog and this
            // control.
            ISelectDepartmentDialog dialog = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.ViewSite() { ServerCultureInfo = _DravodorAdministrativeSession.JalmeZoSession.ServerCultureInfo }.BusinessLogic.CreateSelectDepartmentDialog(_DravodorAdministrativeSession.JalmeZoSession);

            MoveDepartment move = new MoveDepartment(_DravodorAdministrativeSession.JalmeZoSession, selectedItemOid, dialog, this);
            move.ShowDialog();
        }


        /// <summary>
        /// Shows the advertising form, owned by this control, only when the session implements
        /// IAdvertisingSession and has a non-null AdvertisingManager; otherwise it does nothing.
        /// </summary>
        private void _IsShowAD()
        {
            IAdvertisingSession adSession = _DravodorAdministrativeSession.JalmeZoSession as IAdvertisingSession;
            if (adSession != null)
            {
                if (adSession.AdvertisingManager != null)
                {
                    adSession.AdvertisingManager.ShowAdvertisingForm(this);
                }
            }

        }

        #region Designer

        /// <summary>
        /// The tree is cleared only when disposing and components is non-null, and that happens
        /// after components has been disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing && (components != null))
            {
                components.Dispose();

                if (_ObjectsTreeViewControl != null)
                {
                    _ObjectsTreeViewControl.Clear();
                }
            }

            base.Dispose(disposing);
        }

        #endregion



    }
}
