/*
 * Builds the "no right" error messages for folders. Given an object name and the tag of the
 * collection where a create or delete was refused, each method compares the tag with five known
 * collections: documents, subfolders, document filters, user views and views. On a match it
 * formats the matching localized resource string with the name. ObjectCategory returns the folder
 * category identifier for this supplier.
 */
using FS = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.Data.AccessControl
{
    class FolderMessages : IErrorMessageSupplier
    {
        public DS.OID ObjectCategory
        {
            get { return FS.Category.OID; }
        }

        /// <summary>
        /// Tags are checked in a fixed order and the first match wins. A tag outside the five
        /// collections leaves message null, so the method returns false.
        /// </summary>
        public bool TryDetectMessageDeletion(string objectName, DS.TPropertyTag containerTag, out string message)
        {
            message = null;

            if (containerTag.IsEquals(FS.Attributes.Documents.Tag))
                message = string.Format(Resource.NoRightDeleteDocumentInFolder, objectName);
            else
            if (containerTag.IsEquals(FS.Attributes.Folders.Tag))
                message = string.Format(Resource.NoRightDeleteFolderInFolder, objectName);
            else
            if (containerTag.IsEquals(FS.Attributes.DocumentFilters.Tag))
                message = string.Format(Resource.NoRightDeleteSearchFiltersInFolder, objectName);
            else
            if (containerTag.IsEquals(ApplicationServer.ObjectDataManagment.Views.Schema.ObjectWithViews.Attributes.UserViews.Tag))
                message = string.Format(Resource.NoRightDeleteUserViewsInFolder, objectName);
            else
            if (containerTag.IsEquals(ApplicationServer.ObjectDataManagment.Views.Schema.ObjectWithViews.Attributes.Views.Tag))
                message = string.Format(Resource.NoRightDeleteAdminViewsInFolder, objectName);

            // The result is true only when one of the branches assigned a formatted message.
            return (message != null);
        }

        /// <summary>
        /// Checks the same five collection tags as the deletion method but formats the creation
        /// resource strings, so the two methods stay parallel.
        /// </summary>
        public bool TryDetectMessageCreation(string objectName, DS.TPropertyTag containerTag, out string message)
        {
            message = null;

            if (containerTag.IsEquals(FS.Attributes.Documents.Tag))
                message = string.Format(Resource.NoRightCreateDocumentInFolder, objectName);
            else
            if (containerTag.IsEquals(FS.Attributes.Folders.Tag))
                message = string.Format(Resource.NoRightCreateFolderInFolder, objectName);
            else
            if (containerTag.IsEquals(FS.Attributes.DocumentFilters.Tag))
                message = string.Format(Resource.NoRightCreateSearchFiltersInFolder, objectName);
            else
            if (containerTag.IsEquals(ApplicationServer.ObjectDataManagment.Views.Schema.ObjectWithViews.Attributes.UserViews.Tag))
                message = string.Format(Resource.NoRightCreateUserViewsInFolder, objectName);
            else
            if (containerTag.IsEquals(ApplicationServer.ObjectDataManagment.Views.Schema.ObjectWithViews.Attributes.Views.Tag))
                message = string.Format(Resource.NoRightCreateAdminViewsInFolder, objectName);

            return (message != null);
        }
    }
}
