namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department.DepartmentSmartDeleter
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Dravodor.FUIS.ErrorUI;
    using Dravodor.JalmeZo.BusinessLogic;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
    using OID = DS.OID;

    /// <summary>
    /// Invisible form of a department (or of the department dictionary) that makes deleting
    /// sub-departments from the "Departments" list go through the business logic
    /// (IDepartmentManagement.Remove, which also removes the department's group, account and
    /// folders) instead of removing the references: the list's own deletion is cancelled.
    /// </summary>
    [ToolboxItem(false)]
    [Browsable(false)]
    public class DepartmentContainerDeleter : BasePropertiesControl
    {
        /// <summary>
        /// Unique name of the form (its full type name).
        /// </summary>
        public static string UniqName = typeof(DepartmentContainerDeleter).FullName;

        private static readonly string[] _ContainerFormNames =
        {
            DepartmentContainer.DepartmentContainerControl.UniqueName,
            @"JalmeZo.System.Object.ObjectContainerInplaceForm\JalmeZo.Business logic.Department\Departments",
            @"JalmeZo.System.Object.ObjectContainerInplaceForm\JalmeZo.Business logic.Department dictionary\Departments",
        };

        private readonly List<IObjectContainerInplaceForm> _ContainerForms = new List<IObjectContainerInplaceForm>();

        /// <summary>
        /// No visible part.
        /// </summary>
        public override Control Control
        {
            get { return null; }
        }

        protected override string FormUniqueName
        {
            get { return UniqName; }
        }

        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);
            foreach (string name in _ContainerFormNames)
            {
                var containerForm = FindInplaceForm<IObjectContainerInplaceForm>(name);
                if (containerForm == null || _ContainerForms.Contains(containerForm))
                    continue;
                containerForm.BeforeDeleteSelectedObjects += _ContainerForm_BeforeDeleteSelectedObjects;
                _ContainerForms.Add(containerForm);
            }
        }

        public override void Shutdown()
        {
            foreach (IObjectContainerInplaceForm containerForm in _ContainerForms)
                containerForm.BeforeDeleteSelectedObjects -= _ContainerForm_BeforeDeleteSelectedObjects;
            _ContainerForms.Clear();
            base.Shutdown();
        }

        private void _ContainerForm_BeforeDeleteSelectedObjects(object sender, CancelEventArgs e)
        {
            var containerForm = sender as IObjectContainerInplaceForm;
            if (containerForm == null || ObjectHolder == null)
                return;
            e.Cancel = true;

            List<OID> departments = SelectionProviderHelper.GetSelectedOIDs(containerForm.ObjectContainerView.Selection);
            if (departments.Count == 0)
                return;
            if (MessageBox.Show(Resources.DeleteConfirmation, Resources.Name, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                return;

            try
            {
                using (new FUIS.SystemWaitCursor())
                {
                    var businessLogic = (IBusinessLogic2)ObjectHolder.Session.ExternalModuleManager.GetExternalModuleInterface("Business logic", "Business logic 2");
                    using (businessLogic)
                    {
                        foreach (OID department in departments)
                            businessLogic.DepartmentManagement.Remove(ObjectHolder.Id, department);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, Resources.Name);
            }
            finally
            {
                containerForm.Reload();
            }
        }
    }
}
