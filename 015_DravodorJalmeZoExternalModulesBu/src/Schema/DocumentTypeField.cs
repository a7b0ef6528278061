
/*
 * Holds constants for the "Document type field" category and six attributes: CurrencySymbol, Min,
 * Max, NumberOfDecimalPlaces, LinksData and LinksExist. Each nested class pairs a const display
 * name with an identifier and a property tag that are created once at type initialization. Callers
 * read them by path, and no call order is needed.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class DocumentTypeField
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Document type field";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000045F776D5711AB4DC19875B6C52BB5B59F");
        }

        public static class Attributes
        {
            public static class CurrencySymbol
            {
                public const string Name = "Currency symbol";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004F087D1EAE683428680228E286018776B");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x827C001E);
            }

            public static class Min
            {
                public const string Name = "Min";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000405307C6FC08B4202852FB8F09432725B");
                /// <summary>
                /// Min's tag, 0x827F0005, sits one above Max's, 0x827E0005, so anything that
                /// matches these by numeric order instead of by class would swap them.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x827F0005);
            }

            public static class Max
            {
                public const string Name = "Max";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000472BEC1ADF1F84173974DE0DBDA0FD18B");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x827E0005);
            }

            public static class NumberOfDecimalPlaces
            {
                public const string Name = "Number of decimal places";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D779AEECBC50443FB2666241DD384B35");
                /// <summary>
                /// Every tag in this class is at or above 0x80000000, so FromUInt32 is used
                /// throughout.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x81820003);
            }

            public static class LinksData
            {
                /// <summary>
                /// Unlike the other Name values in this class, LinksData and LinksExist contain no
                /// spaces, so any lookup by Name must use these exact strings.
                /// </summary>
                public const string Name = "LinksData";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042CBD60C176A74B30A89B2B7A610EABE5");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x802F0102);
            }

            public static class LinksExist
            {
                public const string Name = "LinksExist";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004ACC79FAB2D34470783D77C30CF5AADF8");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x8031000B);
            }
        }
    }
}
