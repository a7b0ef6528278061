namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.UsersContainer
{
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

    /// <summary>
    /// List of the user groups of an object (attribute "Users groups" of "Object with Users groups").
    /// The container attribute comes from the form's registration.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public class UsersContainerForm : ObjectContainerInplaceForm
    {
        /// <summary>
        /// Unique name of the form (its full type name).
        /// </summary>
        public static string UniqueName = typeof(UsersContainerForm).FullName;

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }
    }
}
