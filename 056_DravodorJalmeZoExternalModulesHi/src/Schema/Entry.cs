using System;

namespace Dravodor.JalmeZo.ExternalModules.History.Schema
{
    /// <summary>
    /// Defines constants used for description of the structures
    /// representing the history entry.
    /// </summary>
    public static class Entry
    {
        /// <summary>
        /// Document history entry category
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Category name.
            /// </summary>
            public const String
                Name = "JalmeZo.History.Entry";

            /// <summary>
            /// Category OID.
            /// </summary>
            public static readonly DS.OID
                OID = ApplicationServer.Converters.OID.FromString(
                    "00000004170A88E451464AD39F139422A9782A04");
        }

        /// <summary>
        /// Object attributes.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Author of the change
            /// </summary>
            public static class Author
            {
                /// <summary>
                /// Attribute name.
                /// </summary>
                public const System.String Name = "Author";

                /// <summary>
                /// Attribute identifier.
                /// </summary>
                public static readonly DS.OID
                    OID = ApplicationServer.Converters.OID.FromString(
                        "00000004B73DCA36738348D48CACEE5B53620F29");

                /// <summary>
                /// Attribute property tag.
                /// </summary>
                public static readonly DS.TPropertyTag Tag =
                    ApplicationServer.Converters.PropertyTag.FromInt32(0x46010F00);
            }

            /// <summary>
            /// Author of the change (if impersonating)
            /// </summary>
            public static class ActingAuthor
            {
                /// <summary>
                /// Attribute name.
                /// </summary>
                public const System.String Name = "Acting author";

                /// <summary>
                /// Attribute identifier.
                /// </summary>
                public static readonly DS.OID
                    OID = ApplicationServer.Converters.OID.FromString(
                        "00000004CB0BDA0FCB2B44E286501A0519CF37EF");

                /// <summary>
                /// Attribute property tag.
                /// </summary>
                public static readonly DS.TPropertyTag Tag =
                    ApplicationServer.Converters.PropertyTag.FromInt32(0x46020F00);
            }

            /// <summary>
            /// Last modification time
            /// </summary>
            public static class LastModificationTime
            {
                /// <summary>
                /// Attribute name.
                /// </summary>
                public const System.String Name = "Last modification time";

                /// <summary>
                /// Attribute identifier.
                /// </summary>
                public static readonly DS.OID
                    OID = ApplicationServer.Converters.OID.FromString(
                        "0000000432851A9EEC25455BBF0C6BFADCE424C8");

                /// <summary>
                /// Attribute property tag.
                /// </summary>
                public static readonly DS.TPropertyTag Tag =
                    ApplicationServer.Converters.PropertyTag.FromInt32(0x46050040);
            }

            /// <summary>
            /// The creation time of the document
            /// </summary>
            public static class DocumentCreationTime
            {
                /// <summary>
                /// Attribute name.
                /// </summary>
                public const System.String Name = "Document creation time";

                /// <summary>
                /// Attribute identifier.
                /// </summary>
                public static readonly DS.OID
                    OID = ApplicationServer.Converters.OID.FromString(
                        "0000000405D61CA5D3B143D0941CE207A8AAABDA");

                /// <summary>
                /// Attribute property tag.
                /// </summary>
                public static readonly DS.TPropertyTag Tag =
                    ApplicationServer.Converters.PropertyTag.FromInt32(0x46040040);
            }

            /// <summary>
            /// Additional, custom data.
            /// </summary>
            public static class AdditionalData
            {
                /// <summary>
                /// Attribute name.
                /// <remarks>
                /// This is a multi-value text attribute.
                /// </remarks>
                /// </summary>
                public const System.String Name = "Additional data";

                /// <summary>
                /// Attribute identifier.
                /// </summary>
                public static readonly DS.OID
                    OID = ApplicationServer.Converters.OID.FromString(
                        "00000004D21C5B34F9FC456D8A2E3F78B01A2138");

                /// <summary>
                /// Attribute property tag.
                /// </summary>
                public static readonly DS.TPropertyTag Tag =
                    ApplicationServer.Converters.PropertyTag.FromInt32(0x46030102);
            }
        }
    }
}
