/*
 * Describes one node of a contact-folder tree. Its ID, parent ID, name and category are fixed at
 * construction, and SubFolders can be attached afterwards.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments
{
    [Serializable]
    public class ContactFolder
    {
        public ContactFolder(OID folderID, OID parentFolderID, string name, OID categoryOID)
        {
        	this.ID = folderID;
        	this.ParentFolderID = parentFolderID;
        	this.Name = name;
        	this.CategoryID = categoryOID;
        }

        public OID ID { get; private set; }

        public OID ParentFolderID { get; private set; }

        public string Name { get; private set; }

        public OID CategoryID { get; private set; }

        /// <summary>
        /// The constructor doesn't set this, so it stays null until the child folders are filled
        /// in.
        /// </summary>
        public ContactFolder[] SubFolders { get; set; }
    }
}
