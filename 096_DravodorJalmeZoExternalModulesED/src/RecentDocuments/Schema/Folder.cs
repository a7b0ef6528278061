/*
 * Supplies the name and OID that identify a folder category; the OID stays fixed after Category's
 * static initialization.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RecentDocuments.Schema
{
    public static class Folder
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.MyDocuments.Folder";
            public static readonly DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000048D2C00AB9A594B85B0B7CE16AB12431B");
        }
    }
}
