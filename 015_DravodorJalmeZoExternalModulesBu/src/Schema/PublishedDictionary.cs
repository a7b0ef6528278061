/*
 * Holds only the name and identifier of the published dictionary category, with no attribute tags
 * declared here.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class PublishedDictionary
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Published dictionary";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F407601F7B57449C9715C32CC327BB12");
        }
    }
}
