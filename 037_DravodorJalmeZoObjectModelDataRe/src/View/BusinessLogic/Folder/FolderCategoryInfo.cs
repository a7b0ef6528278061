/*
 * Pairs a category OID with a display name. ToString returns the name, so list and combo controls
 * show the name while the OID stays available.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Folder
{
    class FolderCategoryInfo
    {
        public DS.OID Oid
        {
            get;
            set;
        }
        [System.Reflection.ObfuscationAttribute(Feature = "renaming", ApplyToMembers = false)]
        public string Name
        {
            get;
            set;
        }
        public FolderCategoryInfo(DS.OID oid, string name)
        {
            Oid = oid;
            Name = name;
        }
        /// <summary>
        /// A null Name makes list controls show an empty entry.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
