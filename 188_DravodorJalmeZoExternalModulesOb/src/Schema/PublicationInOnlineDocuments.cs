/*
 * Declares the online documents publishing category's name and OID and two attribute Name and Tag
 * pairs.
 */
namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class PublicationInOnlineDocuments
    {
        public static class Category
        {
            public const string Name = @"JalmeZo.Oblero.Publishing to Online Documents";

            public static DS.OID ID = OID.FromString("00000004033C7CBB0A7A43608DB8CB591C665AD1");
        }

        public static class Attributes
        {
            /// <summary>
            /// Вихідний файл електронного документу
            /// </summary>
            public static class EDMS_FIELD_DOCUMENT_CONTENT
            {
                public const string Name = @"EDMS_FIELD_DOCUMENT_CONTENT";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x8065001E);
            }

            public static class Records
            {
                public const string Name = @"Records";

                /// <summary>
                /// This tag shares its 1F00 ending with ConsumptionPerYear; the record category is
                /// declared in PublicationInOnlineDocumentsRecord, whose name extends this
                /// category's with ".Record".
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x63021F00);
            }

        }
    }
}
