namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.LibraryStorage
{
    using Dravodor.FUIS.ErrorUI;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

    /// <summary>
    /// The list of document type libraries (attribute "Libraries" of the documents library
    /// storage; the container attribute comes from the form's registration), with the library
    /// import (the import wizard) besides the list actions.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public class DocumentsLibraryStorageForm : ObjectContainerInplaceForm
    {
        /// <summary>
        /// Unique name of the form (its full type name).
        /// </summary>
        public static string UniqueName = typeof(DocumentsLibraryStorageForm).FullName;

        /// <summary>
        /// Name of the "import library" action.
        /// </summary>
        public const string ActionImportLibraryName = "DocumentsLibraryStorageForm.ActionImportLibrary";

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName != ActionImportLibraryName || ObjectHolder == null)
                return;
            try
            {
                using (var wizard = new Import.Wizard(ObjectHolder))
                {
                    wizard.ShowDialog(this);
                }
                _ObjectContainerControl.Reload();
            }
            catch (System.Exception ex)
            {
                ExceptionForm.ShowException(ex, Resources.ImportLibraryText);
            }
        }
    }
}
