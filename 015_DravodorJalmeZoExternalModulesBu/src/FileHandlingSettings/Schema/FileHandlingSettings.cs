/*
 * Schema constants for file handling settings: a group identifier, the category, three attributes
 * each given as display name, identifier and tag, and one object identifier under Objects. The
 * nested types are ordinary classes holding static members, and most attribute fields are plain
 * statics rather than readonly.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Schema
{
    public class FileHandlingSettings
    {
        public static readonly DS.OID UnlimitedAttachmentsGroupOID = OID.FromString("00000000233F055381AE4EFEA28DFB81BF544509");

        public class Category
        {
            public const string Name = "JalmeZo.Business logic.File handling settings";
            public static readonly DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000462C25971525B4AB99A25F9123B1DE332");
        }

        public class Attributes
        {
            public class LimitedSizeAttachedFile
            {
                /// <summary>
                /// Negative, so it cannot clash with any real size of zero or more; as a const, its
                /// value is copied into callers at build time.
                /// </summary>
                public const int UNLIMITED_FILE_SIZE = -1;
                public const string Name = @"Maximum size of the attached file";
                /// <summary>
                /// Not readonly, so any code can reassign this identifier and the tag below;
                /// readers see the last value assigned.
                /// </summary>
                public static DS.OID OID = ApplicationServer.Converters.OID.FromString("0000000470530D564B3540D397F56CB959A2156E");
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x91000014);
            }

            public class EnabledLimitOnTheTypesOfFiles
            {
                public const string Name = @"Enabled limit on the types of files";
                public static DS.OID OID = ApplicationServer.Converters.OID.FromString("000000048E408C067D1B4F94ABECD1375F1D36FB");
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x910A000B);
            }

            public class LimitOnTheTypesOfFiles
            {
                public const string Name = @"Limit on the types of files";
                public static DS.OID OID = ApplicationServer.Converters.OID.FromString("000000042FB1EFAB5AB44213BE7E61DB0DD64F31");
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x910B101E);
            }
        }

        public class Objects
        {
            /// <summary>
            /// Plain OID.FromString works here because neither Objects nor its outer class declares
            /// a member named OID.
            /// </summary>
            public static DS.OID LimitedSizeAttachedFileOID = OID.FromString("00000004870ECADC2E28497E9E37FC9FEE9B7091");
        }
    }
}
