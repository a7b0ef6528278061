namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Library.DocumentTypeContainer
{
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

    /// <summary>
    /// Container of the document types of a documents library (attribute "Document types" of the
    /// library category). Deleting document types here deletes the type categories themselves, not
    /// only the references.
    /// </summary>
    public class DocumentTypeContainerForm : ObjectContainerInplaceForm
    {
        /// <summary>
        /// Unique name of the form (its full type name).
        /// </summary>
        public static string UniqueName = typeof(DocumentTypeContainerForm).FullName;

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// The library's "Document types" attribute; null while no object is set.
        /// </summary>
        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                if (ObjectHolder == null)
                    return null;
                return ObjectHolder.Category[DocumentsLibrary.Attributes.DocumentTypes.Tag];
            }
        }

        /// <summary>
        /// Deletes the selected document types (the container has already asked the user).
        /// </summary>
        public override void DeleteSelectedObjectsProcessing(DS.OID[] objectsToRemove, bool moveToWasteBasket)
        {
            bool allDeleted;
            _DeleteCategories(ObjectHolder, objectsToRemove, Text, out allDeleted);
            _ObjectContainerControl.Reload();
        }

        /// <summary>
        /// Deletes the document-type categories <paramref name="categoryOIDs"/> of the library
        /// <paramref name="libraryHolder"/> after asking the user. Deleting a category deletes the
        /// category object; the server takes it out of the library's containers.
        /// Nothing is deleted when the library is read-only (DenyRemove or ReadOnly).
        /// </summary>
        /// <param name="libraryHolder">The library.</param>
        /// <param name="viewSite">The view site of the calling form (kept for the callers; not needed here).</param>
        /// <param name="categoryOIDs">The document types to delete.</param>
        /// <param name="caption">Caption of the message boxes.</param>
        /// <param name="allDeleted">true when every category was deleted.</param>
        public static void DeleteCategoriesWithLinkedObjectsAndCloseForIfNeed(IObjectHolder libraryHolder, IViewSite viewSite,
            DS.OID[] categoryOIDs, string caption, out bool allDeleted)
        {
            allDeleted = false;
            if (libraryHolder == null || categoryOIDs == null || categoryOIDs.Length == 0)
                return;
            if (MessageBox.Show(Resources.DeleteDocumentTypesConfirmation, caption,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                return;
            _DeleteCategories(libraryHolder, categoryOIDs, caption, out allDeleted);
        }

        private static void _DeleteCategories(IObjectHolder libraryHolder, DS.OID[] categoryOIDs, string caption, out bool allDeleted)
        {
            allDeleted = false;
            if (libraryHolder == null || categoryOIDs == null || categoryOIDs.Length == 0)
                return;
            if (LibraryHelper.IsLibraryReadOnly(libraryHolder))
            {
                MessageBox.Show(Resources.LibraryReadOnlyText, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            using (new FUIS.SystemWaitCursor())
            {
                bool[] results = libraryHolder.Session.ObjectDataManager.DeleteObjects(categoryOIDs);
                allDeleted = results != null && results.Length == categoryOIDs.Length && System.Array.TrueForAll(results, r => r);
            }
            if (!allDeleted)
                MessageBox.Show(Resources.DocumentTypesNotAllDeletedText, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
