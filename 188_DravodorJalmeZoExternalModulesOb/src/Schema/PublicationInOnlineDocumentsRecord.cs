/*
 * Declares the publishing record category, whose dotted name extends PublicationInOnlineDocuments'
 * name with ".Record", plus three attribute Name and Tag pairs.
 */
namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class PublicationInOnlineDocumentsRecord
    {
        public static class Category
        {
            public const string Name = @"JalmeZo.Oblero.Publishing to Online Documents.Record";

            public static DS.OID ID = OID.FromString("00000004689BB1C0BE50434FBD2C43D26E457F84");
        }

        public static class Attributes
        {
            /// <summary>
            /// Корреспондент
            /// </summary>
            public static class EDMS_FIELD_KORRESPONDENT
            {
                public const string Name = @"EDMS_FIELD_KORRESPONDENT";

                /// <summary>
                /// Same Name and Tag as IncomingDocument's EDMS_FIELD_KORRESPONDENT, so both
                /// categories store the correspondent under one property.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x50D50F00);
            }

            public static class Status
            {
                public const string Name = @"Status";

                /// <summary>
                /// The Status and ErrorText tags, 0x63000F00 and 0x6301001E, sit just below the
                /// parent category's Records tag 0x63021F00.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x63000F00);
            }

            public static class ErrorText
            {
                public const string Name = @"ErrorText";

                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6301001E);
            }

        }
    }

}
