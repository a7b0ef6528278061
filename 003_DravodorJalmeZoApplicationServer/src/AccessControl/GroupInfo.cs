namespace Dravodor.JalmeZo.ApplicationServer.AccessControl
{
    /// <summary>
    /// Serializable record of a group's name, description and OID.
    /// </summary>
    [System.Serializable]
    public class GroupInfo
    {
        public string Name;
        public string Description;
        public DS.OID GroupOID;
    }
}
