using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema {
    /// <summary>
    /// General schema of the JalmeZo.Business logic.Statistics.Entry category that implement all
    /// Statistics entry item functionality.
    /// </summary>
    public static class Entry {
        /// <summary>
        /// Category from general schema.
        /// </summary>
        public static class Category {
            /// <summary>
            /// Category name: JalmeZo.Business logic.Statistics.Entry
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Statistics.Entry";

            /// <summary>
            /// Category OID: 0000000428DB2EE45CF14CB4AB5B177DB9A615B1
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000428DB2EE45CF14CB4AB5B177DB9A615B1");
        }

        /// <summary>
        /// Attributes of the category
        /// </summary>
        public static class Attributes {
            /// <summary>
            /// User that is the subject of Statistics entry.
            /// </summary>
            public static class User {
                /// <summary>
                /// Property tag: 0x46070F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(1174867712);
            }

            /// <summary>
            /// User that really acted but not the user that working
            /// directly from subject user account. 
            /// </summary>
            public static class ActingUser {
                /// <summary>
                /// Property tag: 0x46080F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(1174933248);
            }

            /// <summary>
            /// Time when user first accessed to document.
            /// </summary>
            public static class FirstAccessTime {
                /// <summary>
                /// Property tag: 0x46020040
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(1174536256);
            }

            /// <summary>
            /// Time when user lates accessed to document.
            /// </summary>
            public static class LastAccessTime {
                /// <summary>
                /// Property tag: 0x46010040
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(1174470720);
            }

            /// <summary>
            /// Additional statistics body.
            /// </summary>
            public static class AdditionalData {
                /// <summary>
                /// Property tag: 0x46030102
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(1174601986);
            }

            /// <summary>
            /// Review count of document.
            /// </summary>
            public static class ReviewCount {
                /// <summary>
                /// Property tag: 0x46040003
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(1174667267);
            }

            /// <summary>
            /// Review time of document.
            /// </summary>
            public static class ReviewTime {
                /// <summary>
                /// Property tag: 0x46050014
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(1174732820);
            }

            /// <summary>
            /// Amount of document changes.
            /// </summary>
            public static class AmountOfChanges {
                /// <summary>
                /// Property tag: 0x46060014
                /// Type of the property: Long
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(1174798356);
            }
        }
    }

    /// <summary>
    /// General schema of the JalmeZo.Business logic.Statistics.Document category that implement all
    /// Document interacting item functionality.
    /// </summary>
    public static class Document {
        /// <summary>
        /// Category from general schema.
        /// </summary>
        public static class Category {
            /// <summary>
            /// Category name: JalmeZo.Business logic.Statistics.Document
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Statistics.Document";

            /// <summary>
            /// Category OID: 000000043D7D4C7BE3C4431C898371A473D0DB1E
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000043D7D4C7BE3C4431C898371A473D0DB1E");
        }

        /// <summary>
        /// Attributes of the category
        /// </summary>
        public static class Attributes {
            /// <summary>
            /// Document statistics.
            /// </summary>
            public static class StatisticsEntries {
                /// <summary>
                /// Property name: Work statistics
                /// </summary>
                public static readonly string Name = "Work statistics";

                /// <summary>
                /// Property tag: 0x45011F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(1157701376);

                /// <summary>
                /// Property OID: 00000004BFA276201B7E440F9D98A6FFC142A0F6
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004BFA276201B7E440F9D98A6FFC142A0F6");
            }

            /// <summary>
            /// Contains an ID of document that for current document is a linked document.
            /// Document collections directly point to linked ducuments.
            /// </summary>
            public static class LinkedDocument {
                /// <summary>
                /// Property name: EDMS_FIELD_LINKED_DOCUMENT
                /// </summary>
                public static readonly string Name = "EDMS_FIELD_LINKED_DOCUMENT";

                /// <summary>
                /// Property tag: 0x81D80F00
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(2178420480u);

                /// <summary>
                /// Property OID: 00000004DF4ACEC7267743C09A24DCA65766331F
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004DF4ACEC7267743C09A24DCA65766331F");
            }

            /// <summary>
            /// Last review time of document.
            /// </summary>
            public static class LastReviewTime {
                /// <summary>
                /// Property name: Last review time
                /// </summary>
                public static readonly string Name = "Last review time";

                /// <summary>
                /// Property tag: 0x50138040
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1343455296u);

                /// <summary>
                /// Property OID: 000000040BB8B4E3DC484F5D8DF76E36223C8B95
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000040BB8B4E3DC484F5D8DF76E36223C8B95");
            }

            /// <summary>
            /// Statistics body of document.
            /// </summary>
            public static class StatisticsBody {
                /// <summary>
                /// Property name: Statistics body
                /// </summary>
                public static readonly string Name = "Statistics body";

                /// <summary>
                /// Property tag: 0x450B0102
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(1158349058u);

                /// <summary>
                /// Property OID: 000000043AE60409512B4E168D775FC91F025F71
                /// </summary>
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000043AE60409512B4E168D775FC91F025F71");
            }
        }
    }
}
