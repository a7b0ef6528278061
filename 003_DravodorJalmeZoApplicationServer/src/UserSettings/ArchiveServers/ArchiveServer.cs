/*
 * Serializable record of one archive server, holding a URL and two folder identifiers as strings.
 * UserSettingsData keeps an array of these and, when that array is replaced, matches entries by
 * ServerURL alone, so the folder OIDs play no part in its change check.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.UserSettings.ArchiveServers
{
    [Serializable]
    public class ArchiveServer
    {
        private string _ServerURL;
        public string ServerURL
        {
            get
            {
                return _ServerURL;
            }
            set
            {
                _ServerURL = value;
            }
        }

        private string _PublicFolderOID;
        public string PublicFolderOID
        {
            get
            {
                return _PublicFolderOID;
            }
            set
            {
                _PublicFolderOID = value;
            }
        }

        private string _PrivateFolderOID;
        public string PrivateFolderOID
        {
            get
            {
                return _PrivateFolderOID;
            }
            set
            {
                _PrivateFolderOID = value;
            }
        }
    }
}
