/*
 * Provides the action list for an employee role property control and the control itself, which
 * extends a template-owner role control with an "update employee" toolbar action and
 * department-folder handling. Activation builds the toolbar buttons once from the action manager
 * and adds them to the tool strip received in InstallCommands; deactivation removes them again.
 * Saving sends the template, optional roles and public folders to the business logic interface,
 * then the department folders. RenewDepartmentFolders gathers the department folder unique names
 * declared by the template and lists the department's child folders whose unique names match.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.Properties;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TemplateOwner;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using System.Windows.Forms;
using System.Drawing;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee.Role
{
    public static class RolePropertyControlActions
    {
        public static IActionInfo[] ActionInfos
        {
            get
            {
                // A new list is built on every read, so callers get a fresh array holding the base
                // property-control actions followed by the update action.
                List<IActionInfo> actionInfos = new List<IActionInfo>();
                actionInfos.AddRange(BasePropertiesControlActions.ActionInfos);
                // The action's name is RolePropertyControl.ActionUpdateEmployeeName, which is how
                // _FindActionByName and ActionPerform find it later; it is flagged as not needing
                // a writable object.
                ActionInfo actionUpdate = new ActionInfo(
                    RolePropertyControl.ActionUpdateEmployeeName,
                    Resources.EmployeeRoleManagementUpdate,
                    Resources.EmployeeRoleManagementUpdate, Resources.ImageUpdate,
                    -1, ToolStripItemDisplayStyle.Image,
                    /*requiresWritableObject*/false,
                    StandardMenuNames.MenuItemFile,
                    null, true, Shortcut.None, -1);
                actionInfos.Add(actionUpdate);
                return actionInfos.ToArray();
            }
        }
    }

internal class RolePropertyControl : TemplateOwner.RolePropertyControl, ICommandsExtension
{
    // {498FCF76-B647-489e-B3CC-359187B70253}
    public const string UniqueName = "{498FCF76-B647-489e-B3CC-359187B70253}";

    // Actions
    public static string ActionUpdateEmployeeName = "UpdateEmployeeRole";

    /// <summary>
    /// Attribute of the role object that refers to its department; DepartmentHolder reads it
    /// lazily.
    /// </summary>
    private const string _DepartmentAttributeName = "Department";

    // Tool strip
    private IToolStripProvider _ToolStripProvider;
    /// <summary>
    /// Null until _InitializeActions finds the update action; while null, installing and
    /// uninstalling commands do nothing.
    /// </summary>
    private ToolStripItem[] _ToolbarButtons;

    // Department which folders were loaded
    private IObjectHolder _DepartmentHolder;

    // Commands installing Switcher
    private bool _CommandsInstalled;

    // Department folders registered in template
    private Dictionary<string, object> _TemplateDepartmentFolderUniqueNames =
        new Dictionary<string, object>();

    public RolePropertyControl() :
        base(
        // Required folders
        "Required folders",
        // Public Folders
        "Public folders",
        // Department folders
        "Department folders",
        // Roles
        "Roles",
        // Optional roles
        "Optional roles",
        // Dictionary
        "Employee template dictionary",
        // Default Template
        "Default template",
        // Templates
        "Templates",
        // Template
        "Template",
        // Entry point folder
        "Entry point folder",
        Resources.EmployeeRoleManagementBusinessLogicNotStarted,
        Resources.EmployeeRoleManagementTemplateMustSpecified,
        Resources.EmployeeRoleManagementSaveError)
    {
        // The base constructor has already run here, so this replaces whatever caption it gave
        // groupBox3.
        groupBox3.Text = Resources.EmployeeRoleManagementCommonAndDepartmentFolders;
    }

    #region Captions

    protected override string MessageBoxCaption
    {
        get 
        {
            return Resources.EmployeeRoleManagementMessageBoxCaption;
        }
    }

    protected override string CreationFormText
    {
        // The creation form gets no caption.
        get { return string.Empty; }
    }

    protected override string FormText
    {
        get
        {
            return Resources.EmployeeRoleManagementPropertiesControl;
        }
    }

    #endregion

    #region Overriding

    public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
    {
        base.InstallInContainerComplete(inplaceFormView);
        // Without a container there is no sibling view to adjust.
        if (InplaceFormCollectionContainer == null)
            return;
        // Looks up a sibling form view by a fixed unique name and disables it when it is present;
        // a missing view is ignored.
        IInplaceFormView descriptionView =
            InplaceFormCollectionContainer.GetFormView(
            "{9B23FE6D-5F08-4d4e-8EF3-51FCA4AB5E61}");
        if (descriptionView != null)
            descriptionView.Enabled = false;
    }

    // Icons
    [System.ComponentModel.DesignerSerializationVisibilityAttribute(
        System.ComponentModel.DesignerSerializationVisibility.Hidden)]
    [System.ComponentModel.Browsable(false)]
    public override Icon FormIcon
    {
        get
        {
            return Resources.IconHumanContacts;
        }
        // The setter discards the value, so the icon always comes from resources.
        set
        {
        }
    }

    #endregion

    // Realization

    protected override void Init(IObjectHolder objectHolder,
        IObjectSite objectSite, bool creation)
    {
        base.Init(objectHolder, objectSite, creation);

        // Check Update action
        IAction actionUpdate = _FindActionByName(ActionUpdateEmployeeName);
        // The update action stays disabled while the object is being created; SaveCompleted
        // enables it once the object has been saved.
        if (actionUpdate != null)
            actionUpdate.Enabled = !creation;
    }

    public override void Activate()
    {
        // Order matters: the buttons must exist before _InstallCommands, which returns early while
        // _ToolbarButtons is null.
        _InitializeActions();
        _InstallCommands();
        base.Activate();
    }

    public override void Deactivate()
    {
        base.Deactivate();
        _UninstallCommands();
    }

    protected override void SaveRoutine()
    {
        // If the business logic interface is unavailable, nothing is saved and no error is raised
        // here.
        if (!BusinessLogic2.InterfaceRetrieved)
            return;
        // The template call is made only for a new object or when something other than the
        // department folders is dirty, and it uses the item selected in the template combo box.
        if (AnyExceptDepartmentFoldersDirty || IsNew)
            BusinessLogic2.Interface.EmployeeManagement.ChangeTemplate(
                ObjectHolder.Id, ObjectHolder.CategoryId,
                ((IObjectHolder)_TemplateComboBox.SelectedItem).Id,
                Dravodor.TemplateLibrary.Sets.GetKeyArray(_OptionalRolesToAdd),
                Dravodor.TemplateLibrary.Sets.GetKeyArray(_PublicFoldersToAdd));
        // Department folders are sent after the template change in every save that reaches this
        // line; ValidateDepartmentFolders checks its own flag.
        ValidateDepartmentFolders();
    }

    /// <summary>
    /// To validate external department folders
    /// </summary>
    public void ValidateDepartmentFolders()
    {
        if (!NeedValidateDepartmentFolders)
            return;
        if (!BusinessLogic2.InterfaceRetrieved)
            return;
        // With no department, the unspecified OID is sent; the template OID comes from the role's
        // Template attribute through _GetOIDValue.
        BusinessLogic2.Interface.EmployeeManagement.ChangeDepartmentFolders(
            ObjectHolder.Id, DepartmentHolder == null ? Objects.UnspecifiedObjectOID
            : DepartmentHolder.Id, _GetOIDValue(ObjectHolder["Template"]),
            Dravodor.TemplateLibrary.Sets.GetKeyArray(_DepartmentFoldersUniqueNamesToAdd));
    }

    /// <summary>
    /// Retrieves the OID from the property
    /// </summary>
    /// <param name="objectPropertyHolder">Property holder</param>
    /// <returns>OID or Unspecified OID</returns>
    private static OID _GetOIDValue(IObjectPropertyHolder objectPropertyHolder)
    {
        // Falls back to the unspecified OID when the property is null, is not of OID type, or does
        // not exist, so callers never need a null check.
        if (objectPropertyHolder == null ||
            objectPropertyHolder.Tag.Type != (int)DS.ptOID.ConstVal || !objectPropertyHolder.Exists)
            return Objects.UnspecifiedObjectOID;
        return objectPropertyHolder.OID;
    }

    public override void SaveCompleted()
    {
        base.SaveCompleted();

        // Check Update action
        IAction actionUpdate =
            _FindActionByName(ActionUpdateEmployeeName);
        // Once a save completes the object exists, so the update action is enabled even if it was
        // disabled at creation.
        if (actionUpdate != null)
            actionUpdate.Enabled = true;
    }

    public override void Shutdown()
    {
        base.Shutdown();
        // Dropping the cached department makes DepartmentHolder reload it from the attribute on
        // its next use.
        _DepartmentHolder = null;
        _TemplateDepartmentFolderUniqueNames.Clear();
    }

    // For implementation of department folders

    internal override IObjectHolder DepartmentHolder
    {
        get
        {
            // Opened at most once per cache; if the attribute is missing the field stays null and
            // the lookup is retried on the next read.
            if (_DepartmentHolder == null && ObjectHolder != null)
            {
                IObjectPropertyHolder department = ObjectHolder[_DepartmentAttributeName];
                if (department != null && department.Exists)
                    _DepartmentHolder = department.OpenObject(new IAttributeDescriptionHolder[0]);
            }
            return _DepartmentHolder;
        }
        set
        {
            _DepartmentHolder = value;
        }
    }

    internal override void RenewDepartmentFolders(IObjectHolder selectedTemplate, bool templateChanged)
    {
        // When the template is unchanged, department folders added by a previous call are removed
        // from the public folders list before they are rebuilt, which avoids duplicates.
        if (!templateChanged)
        {
            // Remove existent department folders from public folders
            for (int i = 0; i < _PublicFoldersListView.Items.Count; i++)
            {
                IObjectHolder publicFolder = _PublicFoldersListView.Items[i].Tag as IObjectHolder;
                if (publicFolder != null && _DepartmentFolders.ContainsKey(publicFolder.Id))
                {
                    _PublicFoldersListView.Items.RemoveAt(i);
                    // Stepping the index back keeps it on the item that moved into the removed
                    // slot.
                    i--;
                }
            }
        }

        IObjectHolder openedTemplate = null;
        // When no template is passed, the combo box selection is used; if that is empty too, the
        // template is opened from the role's Template attribute.
        if (selectedTemplate == null)
        {
            selectedTemplate = _TemplateComboBox.SelectedItem as IObjectHolder;
            if (selectedTemplate == null)
            {
                // A template opened from the attribute has no cached names yet, so it is treated
                // as changed to force them to load.
                templateChanged = true;
                // Object: EmployeeRoleTemplate
                // Attribute: Template
                IObjectPropertyHolder templateOwner = ObjectHolder["Template"];
                if (templateOwner == null || !templateOwner.Exists)
                    return;
                // Attribute: Template.Department folders
                selectedTemplate = openedTemplate = templateOwner.OpenObject(new IAttributeDescriptionHolder[0]);
                selectedTemplate.ReSetFetchedAttributes(
                    new string[] { _DisplayNameAttributeName, "Department folders" });
            }
        }
        // All department-folder sets and the dirty flag are reset before rebuilding, so only
        // folders matched by this call remain.
        _DepartmentFolders.Clear();
        _ExistentDepartmentFolders.Clear();
        _DepartmentFoldersToAdd.Clear();
        _DepartmentFoldersUniqueNamesToAdd.Clear();
        _DepartmentFoldersDirty = false;
        // The template's folder names are reloaded only on a template change; otherwise the set
        // from an earlier call is reused.
        if (templateChanged)
        {
            _TemplateDepartmentFolderUniqueNames.Clear();
            // Department folders from template
            IterateContainer(
                selectedTemplate["Department folders"],
                delegate(IObjectHolder objectHolder)
                {
                    IObjectPropertyHolder uniqueNameHolder = objectHolder[_UniqueNameAttributeName];
                    if (uniqueNameHolder == null || !uniqueNameHolder.Exists)
                        return;
                    // The dictionary serves as a set of unique names, so duplicate names in the
                    // template collapse into one entry.
                    _TemplateDepartmentFolderUniqueNames[uniqueNameHolder.StringValue] = null;
                }, true, new string[] { _UniqueNameAttributeName });
        }
        if (openedTemplate != null)
            openedTemplate.Dispose();
        // No department
        if (_TemplateDepartmentFolderUniqueNames.Count == 0 || DepartmentHolder == null) 
            return;

        // Object: Department
        // Attribute: Department.Folder
        DepartmentHolder.ReSetFetchedAttributes(
            new string[] { _DisplayNameAttributeName, "Folder" });
        IObjectPropertyHolder folder = DepartmentHolder["Folder"];
        if (folder == null || !folder.Exists)
            return;
        // Object: Folder
        // Attribute: Folder.Folders
        using (IObjectHolder parentFolder = folder.OpenObject(new IAttributeDescriptionHolder[0]))
        {
            parentFolder.ReSetFetchedAttributes(
                new string[] { "Folders" });
            IterateContainer(
                parentFolder["Folders"],
                delegate(IObjectHolder objectHolder)
                {
                    IObjectPropertyHolder folders = objectHolder[_UniqueNameAttributeName];
                    if (folders == null || !folders.Exists)
                        return;
                    string uniqueName = folders.StringValue;
                    // Only department child folders whose unique name the template declares are
                    // listed.
                    if (!_TemplateDepartmentFolderUniqueNames.ContainsKey(uniqueName))
                        return;

                    _DepartmentFolders[objectHolder.Id] = null;
                    ListViewItem item = new ListViewItem(objectHolder.ToString(), 0);
                    item.Tag = objectHolder;
                    // A folder is checked for a new object, or when it already appears in
                    // _ExistentFolders. Example: a saved role with template names {A, B} and
                    // department folders A (existing), B (not existing) and C gives C skipped, A
                    // checked and B unchecked.
                    if (IsNew || _ExistentFolders.ContainsKey(objectHolder.Id))
                    {
                        _DepartmentFoldersToAdd[objectHolder.Id] = null;
                        _DepartmentFoldersUniqueNamesToAdd[uniqueName] = null;
                        item.Checked = true;
                        // The existent set is filled only for saved objects, so for a new object
                        // it stays empty and any checked folder makes the list dirty.
                        if (!IsNew)
                            _ExistentDepartmentFolders[objectHolder.Id] = null;
                    }
                    _PublicFoldersListView.Items.Add(item);
                }, new string[] { _DisplayNameAttributeName, _UniqueNameAttributeName });
        }

        // Dirty means the checked set differs from what already exists. In the example above both
        // sets hold only A, so the flag is false.
        _DepartmentFoldersDirty = 
            !Dravodor.TemplateLibrary.Sets.KeysEquals(_ExistentDepartmentFolders, _DepartmentFoldersToAdd);
    }

    #region ICommandsExtension Members
    public bool InstallCommands(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
    {
        // With no view context the provider is not kept, and the toolbar buttons can never be
        // installed.
        if (viewContext == ViewContext.NoContext)
            return false;

        _ToolStripProvider = toolStripProvider;

        return true;
    }

    public bool GetContextMenuCommands(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext, out ToolStripItem[] contextMenuItems)
    {
        // This control offers no context-menu commands.
        contextMenuItems = null;
        return false;
    }

    public void UpdateCommands(Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands.ViewContext viewContext, IViewSite viewSite, ISelectionContext selectionContext)
    {
    }
    #endregion

    #region Commands installing

    private void _InstallCommands()
    {
        // The flag prevents the same buttons from being added twice when Activate runs repeatedly.
        if (_ToolStripProvider == null || _ToolbarButtons == null || _CommandsInstalled)
            return;
        for (int i = 0; i < _ToolbarButtons.Length; i++)
            _ToolStripProvider.MainToolStrip.Items.Add(_ToolbarButtons[i]);
        _CommandsInstalled = true;
    }

    private void _UninstallCommands()
    {
        // Removal is skipped unless a matching install took place.
        if (_ToolStripProvider == null || _ToolbarButtons == null || !_CommandsInstalled)
            return;
        for (int i = 0; i < _ToolbarButtons.Length; i++)
            _ToolStripProvider.MainToolStrip.Items.Remove(_ToolbarButtons[i]);
        _CommandsInstalled = false;
    }

    private void _InitializeActions()
    {
        // The buttons are created only once and then reused on later activations.
        if (_ToolbarButtons != null)
            return;
        IAction actionUpdate = _FindActionByName(ActionUpdateEmployeeName);
        if (actionUpdate != null)
        {
            // A separator followed by an image-only button made from the update action.
            _ToolbarButtons = new ToolStripItem[2];
            _ToolbarButtons[0] = new ToolStripSeparator();
            _ToolbarButtons[1] = actionUpdate.CreateToolStripButton();
            _ToolbarButtons[1].DisplayStyle = ToolStripItemDisplayStyle.Image;
        }
    }

    #endregion

    #region Action helpers

    private IAction _FindActionByName(string name)
    {
        // Before the action manager exists no action can be found, and callers treat null as "no
        // action".
        if (_ActionManager == null)
            return null;
        return _ActionManager.FindAction(name);
    }

    private void _ActionUpdateEmployee_Perform()
    {
        // If the interface was never retrieved, the stored retrieval exception is shown instead of
        // calling the update.
        if (BusinessLogic2.InterfaceRetrieved)
        {
            try
            {
                using (new Dravodor.FUIS.SystemWaitCursor())
                {
                    // Begin employee update
                    BusinessLogic2.Interface.EmployeeManagement.UpdateEmployee(ObjectHolder.Id);
                }
            }
            catch (Exception e)
            {
                // Errors from the update call are reported to the user and not rethrown.
                _ShowBusinessLogicOperationError(e, false);
            }
        }
        else
        {
            _ShowBusinessLogicOperationError(
                BusinessLogic2.InterfaceRetrievingException, true);
        }
    }

    private void _ShowBusinessLogicOperationError(Exception exception, bool retrievingError)
    {
        // The flag tells the shared error display whether the failure came from retrieving the
        // interface or from the update operation itself.
        ShowRetrievingExternalModuleInterfaceError(exception,
            BusinessLogicExternalModuleName,
            Resources.EmployeeRoleManagementUnableToUpdate,
            Resources.EmployeeRoleManagementUpdateDescription,
            Resources.EmployeeRoleManagementErrorWhileUpdating, retrievingError);
    }

    protected override string[] StandardActionNamesToHide
    {
        get
        {
            // The standard delete action is hidden for this control.
            return new string[] { StandardActionNames.ActionDeleteObject };
        }
    }

    #endregion

    #region Action

    public override void ActionPerform(string actionUniqueName)
    {
        // The base handles every action name first; only the update action gets extra handling
        // here.
        base.ActionPerform(actionUniqueName);
        if (actionUniqueName == RolePropertyControl.ActionUpdateEmployeeName)
        {
            _ActionUpdateEmployee_Perform();
            return;
        }
    }

    #endregion
}

}
