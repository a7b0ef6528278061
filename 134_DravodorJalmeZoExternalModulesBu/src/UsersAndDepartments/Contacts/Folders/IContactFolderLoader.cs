/*
 * Loads contact folders for the given OIDs and returns them keyed by folder OID.
 */
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Contacts.Folders
{
    internal interface IContactFolderLoader
    {
        Dictionary<OID, ContactFolderInternal> GetFolders(OID[] folderIDs);
    }
}
