/*
 * Serves one contact folder by OID and clears cached data from change-event details: either one
 * object tag with a new category, or a set of modified tags.
 */
using DS;
using DS.Events;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Contacts.Folders
{
    internal interface IContactFoldersCache
    {
        ContactFolder GetFolder(OID folderID);
        void ClearCache(OID objectOID, OID objectCategoryOID, TPropertyTag objectTag, OID newObjectCategoryOID, _Event _Event);
        void ClearCache(OID objectOID, OID objectCategoryOID, DS.TPropertyTag[] modifiedTags, DS.Events._Event _Event);
    }
}
