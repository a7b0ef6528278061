using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.Folder;
using JalmeZo.WebApi.Interfaces.Folders;
using MessagesFolder = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.MessagesFolder;

namespace JalmeZo.WebApi.Data.Folders
{
    /// <summary>
    /// A folder's counter for the web: which counter the folder shows (its extended folder flags, as the
    /// desktop client's folder card sets them) and the number to display.
    /// </summary>
    public class DisplayCountersLoader
    {
        private ISession _Session;

        public DisplayCountersLoader(ISession session)
        {
            _Session = session;
        }

        /// <summary>
        /// A folder without extended folder flags shows its unread documents, as in the desktop client.
        /// </summary>
        public TypesCounter GetTypeCounter(OID folderOID)
        {
            ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(folderOID, MessagesFolder.PR_EXTENDED_FOLDER_FLAGS);
            ExtendedFolderFlagEnum flag = ExtendedFolderFlagEnum.ShowUnreadCount;
            if (properties != null && properties.Length > 0 && properties[0].PropertyTag.IsEquals(MessagesFolder.PR_EXTENDED_FOLDER_FLAGS))
                flag = ExtendedFolderFlagsHelper.GetExtendedFlag(properties[0].Value.GetbinVal());

            switch (flag)
            {
                case ExtendedFolderFlagEnum.ShowUnreadCount:
                    return TypesCounter.ShowNewCount;
                case ExtendedFolderFlagEnum.ShowContentCount:
                    return TypesCounter.ShowAllCount;
                default:
                    return TypesCounter.DontShow;
            }
        }

        /// <summary>
        /// ShowNewCount counts the documents the user has not read, ShowAllCount all documents; other types show no number (0).
        /// </summary>
        public int GetCount(OID folderOID, TypesCounter typeCounter)
        {
            switch (typeCounter)
            {
                case TypesCounter.ShowNewCount:
                    return _Session.ObjectDataManager.GetChildrenCount(folderOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                        ExtendedFolderFlagsHelper.UnReadCountRestriction, true);
                case TypesCounter.ShowAllCount:
                    return _Session.ObjectDataManager.GetChildrenCount(folderOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag,
                        default(TableRestriction), true);
                default:
                    return 0;
            }
        }

        public CounterInfo GetCounterInfo(OID folderOID)
        {
            CounterInfo info = new CounterInfo();
            info.TypeCounter = GetTypeCounter(folderOID);
            info.DisplayCounter = GetCount(folderOID, info.TypeCounter);
            return info;
        }
    }
}
