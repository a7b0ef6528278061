using System;

namespace Dravodor.JalmeZo.ExternalModules.History.Schema
{
    /// <summary>
    /// Defines constants used for description of the structures
    /// representing a storage of the history entries.
    /// </summary>
    public static class EntryStorage
    {
        /// <summary>
        /// Entry storage category
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Category name.
            /// </summary>
            public const String
                Name = "JalmeZo.History.Entry storage";

            /// <summary>
            /// Category OID.
            /// </summary>
            public static readonly DS.OID
                OID = ApplicationServer.Converters.OID.FromString(
                    "000000047D7FB78650DC45EAA024302D6E1A0C96");
        }

        /// <summary>
        /// The object providing additional data about the history entry.
        /// </summary>
        public static class Object
        {
            /// <summary>
            /// Object identifier.
            /// </summary>
            public static readonly DS.OID
                OID = ApplicationServer.Converters.OID.FromString(
                    "000000008379EC79394E4FAEA478309E68E53B8C");
        }

        /// <summary>
        /// Object attributes.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// The entries storage
            /// </summary>
            public static class Entries
            {
                /// <summary>
                /// Object name.
                /// </summary>
                public const System.String Name = "Entries";

                /// <summary>
                /// Object identifier.
                /// </summary>
                public static readonly DS.OID
                    OID = ApplicationServer.Converters.OID.FromString(
                        "00000004CD91A558301B4CA584CB2C976A4344C6");

                /// <summary>
                /// Attribute property tag.
                /// </summary>
                public static readonly DS.TPropertyTag Tag =
                    ApplicationServer.Converters.PropertyTag.FromUInt32(0x80591F00);
            }
        }
    }
}
