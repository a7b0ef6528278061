/*
 * Holds one category's file-handling settings: a record ID, the category ID fixed at construction,
 * an enabled flag and the allowed extensions array.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Controller
{
    internal class DocTypeSettingsRecord
    {
        public DocTypeSettingsRecord(DS.OID categoryID)
        {
            CategoryID = categoryID;
        }

        public DS.OID RecordID { get; set; }

        public DS.OID CategoryID { get; private set; }

        public bool Enabled { get; set; }

        public string[] AllowedFileExtensions { get; set; }
    }
}
