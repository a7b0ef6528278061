/*
 * Pairs an OID with a display name. ToString yields the name, so list controls display it while
 * the OID stays attached.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder
{
    class FolderCategoryLibInfo
    {
        public DS.OID Oid
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public FolderCategoryLibInfo(DS.OID oid, string name)
        {
            Oid = oid;
            Name = name;
        }
        public override string ToString()
        {
            return Name;
        }
    }
}
