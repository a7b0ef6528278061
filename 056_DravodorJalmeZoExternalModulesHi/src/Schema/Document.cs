using System;

namespace Dravodor.JalmeZo.ExternalModules.History.Schema
{
    /// <summary>
    /// Defines constants used for description of the structures
    /// representing the history entries related to document objects.
    /// </summary>
    public static class Document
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
                Name = "JalmeZo.History.Document";

            /// <summary>
            /// Category OID.
            /// </summary>
            public static readonly DS.OID
                OID = ApplicationServer.Converters.OID.FromString(
                    "0000000420D2AD1029AD4173BCB9693C746D4726");
        }

        /// <summary>
        /// Object attributes.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// The history of the modifications
            /// </summary>
            public static class ModificationsHistory
            {
                /// <summary>
                /// Attribute name.
                /// </summary>
                public const System.String Name = "Modifications history";

                /// <summary>
                /// Attribute identifier.
                /// </summary>
                public static readonly DS.OID
                    OID = ApplicationServer.Converters.OID.FromString(
                        "000000048F717544EA454C9391D8329BC49F7B64");

                /// <summary>
                /// Attribute property tag.
                /// </summary>
                public static readonly DS.TPropertyTag Tag =
                    ApplicationServer.Converters.PropertyTag.FromUInt32(0x55550F00);
            }
        }
    }
}
