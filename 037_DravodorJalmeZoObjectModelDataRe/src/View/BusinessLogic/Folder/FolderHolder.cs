/*
 * An immutable record of a folder's OID, its name and whether it may be modified. ToString returns
 * the name so lists can display it.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder
{
    class FolderHolder
    {
        public FolderHolder(DS.OID folderID, bool canModify, string folderName)
        {
            ID = folderID;
            CanModify = canModify;
            FolderName = folderName;
        }
        public string FolderName { get; private set; }
        public DS.OID ID { get; private set; }
        public bool CanModify { get; private set; }
        /// <summary>
        /// Returns FolderName, so the text a list shows is exactly the name given to the
        /// constructor.
        /// </summary>
        public override string ToString()
        {
            return FolderName;
        }
    }
}
