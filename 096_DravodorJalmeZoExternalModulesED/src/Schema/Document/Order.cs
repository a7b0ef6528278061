/*
 * Supplies the name and OID of an order document category; the OID is readonly, so it cannot be
 * reassigned after initialization.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Document
{
    public static class Order
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Document.Order";
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004036B2BD5B3784E1AB660A488C4D43C35");
        }
    }
}
