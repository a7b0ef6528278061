namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.FoldersConatainer
{
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

    /// <summary>
    /// List of the folder types of a documents library (attribute "Folders" of the library).
    /// The container attribute comes from the form's registration.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public class FoldersConatainerForm : ObjectContainerInplaceForm
    {
        /// <summary>
        /// Unique name of the form (its full type name).
        /// </summary>
        public static string UniqueName = typeof(FoldersConatainerForm).FullName;

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }
    }
}
