namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Dictionary.Document
{
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

    /// <summary>
    /// List of the documents of a dictionary (attribute "Documents" of a dictionary folder), registered through DictionaryDocumentsContainerFormInfo.
    /// The container attribute comes from the form's registration.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public class DictionaryDocumentsContainerForm : ObjectContainerInplaceForm
    {
        /// <summary>
        /// Unique name of the form (its full type name).
        /// </summary>
        public static string UniqueName = typeof(DictionaryDocumentsContainerForm).FullName;

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }
    }
}
