/*
 * Holds only the name and identifier of the dictionary document category, with no attribute tags
 * declared here.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class DictionaryDocument
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Dictionary document";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E8799005468642AB85C1115E2F06CCED");
        }
    }
}
