namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department.Role
{
    using Dravodor.JalmeZo.BusinessLogic;

    /// <summary>
    /// Saver of the role (template) part of a department: applies the chosen template and its
    /// public folders through the department management (see <see cref="ObjectHolderDefferedSaver"/>).
    /// </summary>
    public class DefferedSaver : ObjectHolderDefferedSaver
    {
        /// <summary>
        /// Data to apply on <see cref="ObjectHolderDefferedSaver.Save"/>: the template and the chosen
        /// public folders.
        /// </summary>
        public void SetDataForSaving(IDepartmentManagement departmentManagement, DS.OID templateOID, DS.OID[] publicFolders)
        {
            SetData(departmentManagement, templateOID, publicFolders);
        }
    }
}
