using System;
using System.Collections.Generic;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.Client.NotificatorTray
{
    class LocationStringBuilder
    {
        private const string _SEPARATOR = "/";

        public LocationStringBuilder() { }
        /// <summary>
        /// Builds "order path" for a folder, like:
        /// "RootFolderdisplayname", folderID, Folders_PT_OID, folderID, Folders_PT_OID, folderID
        /// </summary>
        /// <param name="folder">The folder itself</param>
        /// <param name="userAndFolders">It is needed to get parent folders and their display names</param>
        /// <param name="realRootNames">[FolderID, realDisplayName] of user folders; four root folders by default: Received, Operational, Archive, Trash</param>
        /// <returns></returns>
        public string Build(OID userID, FolderInfo folder, UserAndFolders userAndFolders, Dictionary<OID, string> realRootNames)
        {
            if (folder.ParentID.IsEmptyOrUnspecified()) return null;
            var folderInfo = folder;
            var retlst = new List<FolderInfo>();
            while (true)
            {
                retlst.Add(folderInfo);
                if (folderInfo.ParentID.IsEmptyOrUnspecified()) break;

                try
                {
                    folderInfo = userAndFolders.GetFolderInfo(userID, folderInfo.ParentID);
                }
                catch (KeyNotFoundException)
                {
                    break;
                }
            }
            retlst.Reverse();
            if (retlst.Count <= 0) return null;

            var folders = retlst.ToArray();
            var result = new StringBuilder();
            var rootName = folders[0].Name;

            if (realRootNames != null && realRootNames.TryGetValue(folders[0].ID, out var str))
            {
                rootName = str;
            }
            result.Append(rootName);

            result.Append(_SEPARATOR);

            for (var i = 0; i < folders.Length; i++)
            {
                var curfolder = folders[i];
                result.Append(curfolder.ID.ToStringRepresentation());
                if (i != folders.Length - 1) // last folder
                {
                    result.Append(_SEPARATOR);
                    result.Append(PropertyTag.ToString(Folder.Attributes.Folders.Tag));
                    result.Append(_SEPARATOR);
                }   
            }
            return result.ToString();
        }
    }
}
