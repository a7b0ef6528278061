/*
 * A department-role property page built on the template-owner role control. It supplies
 * department-specific attribute names, messages and an icon. It picks a template from the combo
 * box, or failing that the template dictionary's default template, or failing that the first
 * template in the dictionary's hierarchy, and collects that template's public folders into the
 * base map _PublicFoldersToAdd. For existing roles, saving passes the template and folder OIDs to
 * a DefferedSaver together with the department-management interface. The UpdateDepartment action
 * asks the user to confirm, then runs UpdateDepartment for the held object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using FUIS = Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TemplateOwner;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department.Role
{
    internal class RolePropertyControl : JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TemplateOwner.RolePropertyControl
    {
        #region Fields
        /// <summary>
        /// Identifier returned by FormUniqueName.
        /// </summary>
        public const String UniqueName = "{8AA29B91-111A-4d75-89F7-79E55E16B259}";

        /// <summary>
        /// Action name matched in ActionPerform and enabled in Init.
        /// </summary>
        public static String ActionUpdateFolderName = "UpdateDepartmentFolder"; 

        private IToolStripProvider _ToolStripProvider;

        private const string _TemplatesHierarchyAttributeName = "Templates";

        private const string _TemplateAttributeName = "Template";

        private const string _TemplatePublicFoldersAttributeName = "Public folders";

        private const string _DefaultTemplateAttributeName = "Default template";

        /// <summary>
        /// Created during a save of an existing role and disposed and cleared right after it, so
        /// every save builds a new one.
        /// </summary>
        private DefferedSaver _DefferedSaver = null;
        #endregion

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        #region Constructors
        /// <summary>
        /// Passes to the base control the attribute names and message resources this page uses.
        /// </summary>
        public RolePropertyControl()
            : base("Required folders",
            "Public folders",
            null,
            null,
            null,
            "Department template dictionary",
            _DefaultTemplateAttributeName,
            _TemplatesHierarchyAttributeName,
            _TemplateAttributeName,
            "Folder",
            JalmeZo.ObjectModel.Properties.Resources.DepartmentRoleManagementBusinessLogicNotStarted,
            JalmeZo.ObjectModel.Properties.Resources.DepartmentRoleManagementTemplateMustSpecified,
            JalmeZo.ObjectModel.Properties.Resources.DepartmentRoleManagementSaveError)
        {
            // Layout is suspended so the three row changes apply in one pass. Rows 0 and 1 get
            // equal height and row 2 collapses to zero.
            _TableLayoutPanel.SuspendLayout();

            _TableLayoutPanel.RowStyles[0].Height = 50f;
            _TableLayoutPanel.RowStyles[1].Height = 50f;
            _TableLayoutPanel.RowStyles[2].Height = 0f; 

            _TableLayoutPanel.ResumeLayout();
        }
        #endregion

        public override void Activate()
        {
            base.Activate();
        }

        /// <summary>
        /// Returns null when the base control has no action manager.
        /// </summary>
        IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
            {
                return null;
            }

            return _ActionManager.FindAction(name);
        }

        /// <summary>
        /// Rejects only NoContext. In every other context it stores the tool strip provider and
        /// reports success without adding commands.
        /// </summary>
        public override bool InstallCommands(ViewContext viewContext, JalmeZo.ObjectModel.DataRepresentation.IViewSite viewSite, JalmeZo.ObjectModel.DataRepresentation.ISelectionContext selectionContext, IToolStripProvider toolStripProvider)
        {
            if (viewContext == ViewContext.NoContext)
            {
                return false;
            }

            _ToolStripProvider = toolStripProvider;

            return true;
        }

        /// <summary>
        /// Proceeds only if the user chooses OK. Any exception from the update is shown in the
        /// error form and not rethrown, and the wait cursor covers only the server call.
        /// </summary>
        void _ActionUpdaterFolder_Perform()
        {
            DialogResult dr = MessageBox.Show(JalmeZo.ObjectModel.Properties.Resources.UpdateDepartmentForTemplate,
                JalmeZo.ObjectModel.Properties.Resources.UpdateDepartment,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            if (dr != DialogResult.OK)
            {
                return;
            }

            using (new FUIS.SystemWaitCursor())
            {
                try
                {
                    DS.OID departmentOID = this.ObjectHolder.Id;

                    BusinessLogic2.Interface.DepartmentManagement.UpdateDepartment(departmentOID);
                }
                catch (Exception ex)
                {
                    FUIS.ErrorUI.ExceptionForm.ShowException(ex, JalmeZo.ObjectModel.Properties.Resources.UpdateDepartment);
                }
            }
        }

        /// <summary>
        /// The update action is enabled only after the base initialisation and only if the action
        /// manager finds it.
        /// </summary>
        protected override void Init(JalmeZo.ObjectModel.Data.IObjectHolder objectHolder, JalmeZo.ObjectModel.DataRepresentation.IObjectSite objectSite, bool creation)
        {
            base.Init(objectHolder, objectSite, creation);

            IAction ia = _FindActionByName(ActionUpdateFolderName);
            if (ia != null)
            {
                ia.Enabled = true;
            }
        }

        public override void Deactivate()
        {
            base.Deactivate();
        }

        protected override string MessageBoxCaption
        {
            get { return JalmeZo.ObjectModel.Properties.Resources.DepartmentRoleManagementMessageBoxText; }
        }

        protected override string CreationFormText
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// For a new role, resolves the template dictionary and the default template, which also
        /// collects its public folders, and then always returns false. _GetDefaultTemplate(false)
        /// throws when no template can be found. Existing roles use the base check.
        /// </summary>
        protected override bool CheckSaveAllowedWhenNotActivated()
        {
            if (!this.IsNew)
            {
                return base.CheckSaveAllowedWhenNotActivated();
            }

            GetTemplateDictionaryOID();

            _GetDefaultTemplate(false);

            return false;
        }

        protected override void GetDefaultTemplate()
        {
            _GetDefaultTemplate(true);
        }

        /// <summary>
        /// With activating true it only sets _DefaultTemplateOID, returns quietly when no template
        /// exists, and never collects folders. With false it also fills _PublicFoldersToAdd and
        /// throws the "template must be specified" message when the hierarchy property is missing
        /// or returns no objects. An explicit default template always takes priority over the
        /// hierarchy.
        /// </summary>
        protected void _GetDefaultTemplate(bool activating)
        {
            using (IObjectHolder templateDictionaryObject = this.ObjectHolder.Session.OpenObject(_TemplateDictionaryOID))
            {
                templateDictionaryObject.ReSetFetchedAttributes(_DefaultTemplateAttributeName);

                _DefaultTemplateOID = GetOID(templateDictionaryObject[_DefaultTemplateAttributeName]);

                if (!ApplicationServer.Converters.OID.IsUnspecified (_DefaultTemplateOID))
                {
                    if (!activating)
                    {
                        using (IObjectHolder defaultTemplateObject = this.ObjectHolder.Session.OpenObject(_DefaultTemplateOID))
                        {
                            _FillPublicFoldersToAdd(defaultTemplateObject);
                        }
                    }

                    return;
                }

                IObjectPropertyHolder templateHierarchyProperty = templateDictionaryObject[_TemplatesHierarchyAttributeName];
                if (templateHierarchyProperty == null)
                {
                    if (activating)
                    {
                        return;
                    }

                    throw new Exception(JalmeZo.ObjectModel.Properties.Resources.DepartmentRoleManagementTemplateMustSpecified);
                }

                using (IObjectContainer templatesContainer = templateHierarchyProperty.OpenChildrenObjectsContainer())
                {
                    templatesContainer.ReSetFetchedAttributes(new DS.TPropertyTag[0]);

                    templatesContainer.AutoDisposeQueryObjects = true;

                    IObjectHolder[] templateObjectHolders = templatesContainer.QueryObjects(2, false);
                    if (templateObjectHolders == null || templateObjectHolders.Length == 0)
                    {
                        if (activating)
                        {
                            return;
                        }

                        throw new Exception(JalmeZo.ObjectModel.Properties.Resources.DepartmentRoleManagementTemplateMustSpecified);
                    }

                    // The first queried template becomes the default. It is used only inside the
                    // container's using block because the container auto-disposes queried objects.
                    _DefaultTemplateOID = templateObjectHolders[0].Id;

                    if (activating)
                    {
                        return;
                    }

                    _FillPublicFoldersToAdd(templateObjectHolders[0]);
                }
            }
        }

        /// <summary>
        /// Adds each public folder's Id as a key with a null value, so duplicates collapse. Nothing
        /// is removed here, so repeated calls add to the existing entries.
        /// </summary>
        void _FillPublicFoldersToAdd(IObjectHolder templateObject)
        {
            templateObject.ReSetFetchedAttributes(_TemplatePublicFoldersAttributeName);

            IterateContainer(templateObject[_TemplatePublicFoldersAttributeName],
                (IObjectHolder objectHolder) =>
                {
                    _PublicFoldersToAdd[objectHolder.Id] = null;
                },
                true,
                _DisplayNameAttributeName);
        }

        public override Icon FormIcon
        {
            get { return JalmeZo.ObjectModel.Properties.Resources.IconDepartmentFolders; }
            // Assigning an icon has no effect.
            set { }
        }

        /// <summary>
        /// The combo selection wins. Without one, _GetDefaultTemplate(false) runs, which can throw
        /// and also adds the default template's folders to _PublicFoldersToAdd.
        /// </summary>
        public DS.OID SelectedTemplateOID
        {
            get
            {
                JalmeZo.ObjectModel.Data.IObjectHolder templateObjectHolder = _TemplateComboBox.SelectedItem as JalmeZo.ObjectModel.Data.IObjectHolder;
                if (templateObjectHolder != null)
                {
                    return templateObjectHolder.Id;
                }

                _GetDefaultTemplate(false);
                return _DefaultTemplateOID;
            }
        }

        /// <summary>
        /// Returns an empty array, never null, when there are no folders.
        /// </summary>
        public DS.OID[] PublicFolders
        {
            get
            {
                if (_PublicFoldersToAdd.Count == 0)
                {
                    return new DS.OID[0];
                }

                DS.OID[] publicFolders = new DS.OID[_PublicFoldersToAdd.Count];
                _PublicFoldersToAdd.Keys.CopyTo(publicFolders, 0);
                return publicFolders;
            }
        }

        /// <summary>
        /// Only existing roles are saved here, and only when the BusinessLogic2 interface has been
        /// retrieved. Arguments are evaluated left to right, so SelectedTemplateOID can fill
        /// _PublicFoldersToAdd before PublicFolders copies it.
        /// </summary>
        protected override void SaveRoutine()
        {
            using (new FUIS.SystemWaitCursor())
            {
                if (!this.IsNew
                    && BusinessLogic2.InterfaceRetrieved)
                {
                    if (_DefferedSaver == null)
                    {
                        _DefferedSaver = new DefferedSaver();
                        _DefferedSaver.Attach(this.ObjectHolder);
                        _DefferedSaver.DefaultErrorMsgBoxCaption = JalmeZo.ObjectModel.Properties.Resources.RoleSavingError;
                    }

                    _DefferedSaver.SetDataForSaving(BusinessLogic2.Interface.DepartmentManagement,
                        this.SelectedTemplateOID, this.PublicFolders);

                    _DefferedSaver.Save();

                    Disposable.TryDisposeAndClear<DefferedSaver>(ref _DefferedSaver);
                }
            }
        }

        /// <summary>
        /// The base control handles the action first; this page then runs only the
        /// update-department action.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);

            if (actionUniqueName == ActionUpdateFolderName)
            {
                this._ActionUpdaterFolder_Perform();

                return;
            }
        }
    }
}
