namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee
{
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

    /// <summary>
    /// The persons who act on behalf of a user (attribute "Acting actors" of the category "User
    /// with acting actors"), shown as an object list. The container attribute comes from the
    /// form's registration. Internal: plug-ins name the department form of the same name
    /// (<see cref="Department.ActingActors"/>), and both namespaces are open in some of them.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    internal class ActingActors : ObjectContainerInplaceForm
    {
        /// <summary>
        /// Identity and display texts under which the host registers this form.
        /// </summary>
        public static string UniqName = typeof(ActingActors).FullName;
        public static string FormName = Dravodor.JalmeZo.ObjectModel.Properties.Resources.ActingActorsFormName;
        public static string Description = Dravodor.JalmeZo.ObjectModel.Properties.Resources.ActingActorsDescription;

        protected override string FormUniqueName
        {
            get { return UniqName; }
        }
    }
}
