/*
 * Groups the schema identifiers for objects that carry a route prefix: a category OID and one
 * string property tag, each built from a hex string by a static field initializer. The protected
 * constructors leave the classes usable only as bases, and they hold no instance state.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.VelveLin.Address;

namespace Dravodor.JalmeZo.VelveLin.FMSchema.BusinessLogic.Department
{
    public abstract class ObjectWithGalviNorAddressPrefix
    {
        protected ObjectWithGalviNorAddressPrefix(){}

        public static class Category
        {
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000424EA5512165545DCB211B3B777D4C1D8");
        }

        public abstract class Attributes
        {
            protected Attributes(){}
            public static class PrefixGalviNorAddress
            {
                /// <summary>
                /// The prefix is a route string without the box level, in the form produced by
                /// GalviNorAddressBuilder.AddressPrefix.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0x6703001E");
            }
        }
    }
}
