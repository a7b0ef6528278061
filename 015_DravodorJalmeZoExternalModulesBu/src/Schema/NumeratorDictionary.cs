
/*
 * Defines the "Numerator dictionary" category, the identifier of one dictionary object, and three
 * attributes: Numerators, DateUpdateNumerators and AutomaticNumerators. Each attribute has a const
 * name, an identifier and a tag.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class NumeratorDictionary
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Numerator dictionary";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000044A97A88C5B6F48FDAA24A9066E8714E0");
        }

        public static class Object
        {
            /// <summary>
            /// Object holds only an identifier, with no name or tag. As in GenderDictionary, it
            /// sits beside Category rather than inside Attributes.
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000000FD054CD449D2493397BC538B49ABAF61");
        }

        public static class Attributes
        {
            public static class Numerators
            {
                public const string Name = "Numerators";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000405E2220BBF1F44328AAE81BCD18D40EF");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x80EE1F00);
            }

            public static class DateUpdateNumerators
            {
                public const string Name = "Date update numerators";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000463B29B47DF31482AA71D90E067382879");
                /// <summary>
                /// DateUpdateNumerators (0x7FFC0040) and AutomaticNumerators (0x52EC000B) are below
                /// 0x80000000 yet go through FromUInt32 all the same; Numerators' 0x80EE1F00 needs
                /// the unsigned overload.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x7FFC0040);
            }
            public static class AutomaticNumerators
            {
                public const string Name = "Automatic numerators";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000049C09ADBC88F44E05A98C4FC6E977603E");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x52EC000B);
            }
        }
    }
}
