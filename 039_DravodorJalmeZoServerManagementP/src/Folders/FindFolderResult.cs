/*
 * Holds one match of the unique-name search: the folder, its container and container details.
 */
namespace Dravodor.JalmeZo.ServerManagement.Plugin.Folders
{
   internal class FindFolderResult
   {
      public DS.OID FolderID { get; set; }

      public DS.OID FolderParentID { get; set; }

      public bool ParentFolderIsACLParent { get; set; }

      public string FolderParentUniqueName { get; set; }
   }
}
