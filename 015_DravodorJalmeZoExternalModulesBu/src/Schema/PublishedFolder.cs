/*
 * Holds only the name and identifier of the published folder category, with no attribute tags
 * declared here.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class PublishedFolder
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Published folder";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004726FB5D585F14D7DB36F3AA2775CF94A");
        }
    }
}
