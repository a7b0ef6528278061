/*
 * Serializable bag of strings describing a client: its type, platform, version and update MD5
 * hash.
 */
namespace Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater
{

    [System.Serializable]
    public class ClientInformation
    {
        public string ClientType { get; set; }

        public string PlatformType { get; set; }

        public string ClientVersion { get; set; }
        public string UpdateMD5Hash { get; set; }

    }

}
