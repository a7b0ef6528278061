/*
 * Holds the constants that locate the module's settings: the OID of the library object that stores
 * them, the library category, and one attribute class per setting. Unlike the other schema
 * classes, each setting carries an OID as well as a Name and Tag, and its tag is parsed from a hex
 * string by PropertyTag.FromString.
 */
namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    /// <summary>
    /// Library category
    /// </summary>
    public class Library
    {
        /// <summary>
        /// Known objects
        /// </summary>
        public static class Objects
        {
            /// <summary>
            /// Applicaiton settings holder
            /// </summary>
            public static DS.OID LibraryOID = OID.FromString("00000000AACEA7AD45674CA58CD1F47D0641EE26");
        }

        /// <summary>
        /// Uses UniqueName rather than Name for its dotted string, and its OID field is readonly,
        /// unlike the ID fields of the other categories.
        /// </summary>
        public static class Category
        {
            public const string UniqueName = @"JalmeZo.Oblero.Library";

            /// <summary>
            /// Because this field is itself named OID, the simple name OID here would mean the
            /// field, so the converter class is reached by its full namespace path.
            /// </summary>
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004B261C49ED14C4AE6BD22F0E28F4F3CD4");
        }

        public static class Attributes
        {
            /// <summary>
            /// Server url
            /// </summary>
            public static class ServerUrl
            {
                public const string Name = @"Server url";

                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004765039D483CE45C88BC60EB0E377257E");

                /// <summary>
                /// The settings' tags run from D010 to D014 in their leading digits, a range apart
                /// from the 6xxx tags of the document categories.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0xD010001E");

            }

            /// <summary>
            /// Database name
            /// </summary>
            public static class DatabaseName
            {
                public const string Name = @"Database name";

                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D136C2682B784E7792A36BD2D736BB3C");
                
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0xD011001E");

            }

            /// <summary>
            /// User login
            /// </summary>
            public static class UserName
            {
                public const string Name = @"User name";

                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("0000000411D1D231549E46B4A2F6831112B5CBCA");

                public static DS.TPropertyTag Tag = PropertyTag.FromString("0xD012001E");

            }

            /// <summary>
            /// User password
            /// </summary>
            public static class UserPassword
            {
                public const string Name = @"User password";

                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004318E778F7E7F449392C001244D3AF680");

                /// <summary>
                /// The password tag is the only one here not ending in 001E or 000B.
                /// </summary>
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0xD0130102");

            }

            public static class AutoApprovedDocument
            {
                public const string Name = @"Auto approved document";

                public static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000043A2C5F2E85514AC5BD359C3974662636");

                public static DS.TPropertyTag Tag = PropertyTag.FromString("0xD014000B");

            }
        }
    }

}
