/*
 * Extends the messaging schema's address-book folder type with only a protected constructor and a
 * category OID built from a hex string.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.VelveLin.FMSchema
{
    public abstract class AddressBookFolder : Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBookFolder
    {
        protected AddressBookFolder()
        {
        }

        public static class Category
        {
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004A5C1944B24264E418F3A8958BBDECF74");
        }
    }
}
