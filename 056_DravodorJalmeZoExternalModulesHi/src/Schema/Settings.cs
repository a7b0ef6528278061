using System;

namespace Dravodor.JalmeZo.ExternalModules.History.Schema
{
    /// <summary>
    /// Defines constants used for description of the structure
    /// representing the module's settings.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Settings category.
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// Category name.
            /// </summary>
            public const String
                Name = "JalmeZo.History.Settings";

            /// <summary>
            /// Category OID.
            /// </summary>
            public static readonly DS.OID
                OID = ApplicationServer.Converters.OID.FromString(
                    "0000000451D131AA9E974815B1F8A49E3397F6B2");
        }
        
        /// <summary>
        /// Defines constants used for description of the special object
        /// used to store the module's settings in the DS.
        /// </summary>
        public static class Object
        {
            /// <summary>
            /// Object identifier.
            /// </summary>
            public static readonly DS.OID
                OID = ApplicationServer.Converters.OID.FromString(
                    "0000000051D131AA9E974815B1F8A49E3397F6B3");
        }

        /// <summary>
        /// Object attributes.
        /// </summary>
        public static class Attributes
        {
            /// <summary>
            /// Is the module enabled?
            /// </summary>
            public static class Enabled
            {
                /// <summary>
                /// Attribute name.
                /// </summary>
                public const System.String Name = "Enabled";

                /// <summary>
                /// Attribute identifier.
                /// </summary>
                public static readonly DS.OID
                    OID = ApplicationServer.Converters.OID.FromString(
                        "00000004150771A10F8D460FAA844E5F83C6E07F");

                /// <summary>
                /// Attribute property tag.
                /// </summary>
                public static readonly DS.TPropertyTag Tag =
                    ApplicationServer.Converters.PropertyTag.FromInt32(0x370F000B);
            }

            /// <summary>
            /// The version of the module being uploaded.
            /// <remarks>This attribute is now obsolete.
            /// </remarks>
            /// </summary>
            [Obsolete]
            public static class Version
            {
                /// <summary>
                /// Attribute name.
                /// </summary>
                public const System.String Name = "Version";

                /// <summary>
                /// Attribute identifier.
                /// </summary>
                public static readonly DS.OID
                    OID = ApplicationServer.Converters.OID.FromString(
                        "000000049FC8FD6CCE804782AF6101F7407BF378");

                /// <summary>
                /// Attribute property tag.
                /// </summary>
                public static readonly DS.TPropertyTag Tag =
                    ApplicationServer.Converters.PropertyTag.FromInt32(0x37100003);
            }

            /// <summary>
            /// A list of object categories whose documents in the scope
            /// of which are to be applied to the history.
            /// </summary>
            public static class Objects
            {
                /// <summary>
                /// Attribute name.
                /// </summary>
                public const System.String Name = "Objects";

                /// <summary>
                /// Attribute identifier.
                /// </summary>
                public static readonly DS.OID
                    OID = ApplicationServer.Converters.OID.FromString(
                        "0000000440249787D202459483C532E784AA1323");

                /// <summary>
                /// Attribute property tag.
                /// </summary>
                public static readonly DS.TPropertyTag Tag =
                    ApplicationServer.Converters.PropertyTag.FromUInt32(0x80591F00);
            }
        }
    }
}
