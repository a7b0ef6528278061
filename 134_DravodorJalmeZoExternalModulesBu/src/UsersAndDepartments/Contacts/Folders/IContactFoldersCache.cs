using DS;
using DS.Events;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Contacts.Folders
{
    /// <summary>
    /// Folder cache that is cleared from container or property change events.
    /// </summary>
    internal interface IContactFoldersCache
    {
        ContactFolder GetFolder(OID folderID);
        void ClearCache(OID parentID, OID parentCategoryID, TPropertyTag contTag, OID objectCategoryID, _Event ev);
        void ClearCache(OID objectID, OID objectCategoryID, DS.TPropertyTag[] tags, DS.Events._Event ev);
    }
}
