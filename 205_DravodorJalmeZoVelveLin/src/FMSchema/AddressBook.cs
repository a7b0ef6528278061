/*
 * Declares schema identifiers for address-book objects: an object OID, a category OID, and an
 * Attributes class that derives from AddressBookFolder.Attributes and adds the FABs tag.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.VelveLin.FMSchema.BusinessLogic.Department;

namespace Dravodor.JalmeZo.VelveLin.FMSchema
{
    public abstract class AddressBook : Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.AddressBook
    {
        public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000001064BA3950A144D728F4DC1D3C6CBC031");

        protected AddressBook()
        {

        }

        public static class Category
        {
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004985E881EA13E414A89F163B99E9DEE9C");
        }

        public abstract class Attributes : AddressBookFolder.Attributes
        {
            protected Attributes()
            {
            }
            public static class FABs
            {
                /// <summary>
                /// The unchecked cast is needed because 0x81F5 (33269) exceeds short.MaxValue. The
                /// cast wraps it to -32267 instead of failing to compile.
                /// </summary>
                public static DS.TPropertyTag Tag = new DS.TPropertyTag(0x1F00, unchecked((short)0x81F5));          
            }
        }

    }
}
