namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Department.DepartmentContainer
{
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

    /// <summary>
    /// List of the sub-departments of a department or of the department dictionary (attribute "Departments").
    /// The container attribute comes from the form's registration.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public class DepartmentContainerControl : ObjectContainerInplaceForm
    {
        /// <summary>
        /// Unique name of the form (its full type name).
        /// </summary>
        public static string UniqueName = typeof(DepartmentContainerControl).FullName;

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }
    }
}
