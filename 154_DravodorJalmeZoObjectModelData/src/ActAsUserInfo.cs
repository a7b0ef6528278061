namespace Dravodor.JalmeZo.ObjectModel.Data
{
    /// <summary>
    /// A user the current user may act as: the connection string that logs in on that user's behalf, the name to show,
    /// and the user's public and private root folders.
    /// </summary>
    public class ActAsUserInfo
    {
        public string ConnectionString;

        public string DisplayName;

        public DS.OID PublicFolderOID;

        public DS.OID PrivateFolderOID;
    }
}
