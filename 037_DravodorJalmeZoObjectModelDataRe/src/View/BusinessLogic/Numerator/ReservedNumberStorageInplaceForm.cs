namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Numerator
{
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

    /// <summary>
    /// Entries of a reserved number storage (attribute "Entries").
    /// The container attribute comes from the form's registration.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public class ReservedNumberStorageInplaceForm : ObjectContainerInplaceForm
    {
        /// <summary>
        /// Identity and display texts under which the host registers this form.
        /// </summary>
        public static string UniqName = typeof(ReservedNumberStorageInplaceForm).FullName;
        public static string FormName = Resources.ReservedNumberStorageFormName;
        public static string Description = Resources.ReservedNumberStorageDescription;

        protected override string FormUniqueName
        {
            get { return UniqName; }
        }
    }
}
