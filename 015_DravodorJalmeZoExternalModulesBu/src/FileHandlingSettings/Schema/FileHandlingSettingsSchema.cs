/*
 * Declares the fixed identifiers this module uses for allowed file type settings.
 * AllowedExtForDocTypes has a category name, a category identifier and one Records attribute tag.
 * AllowedExtForDocTypesRecord has its own category name and identifier and three attribute tags:
 * document types, an enabled flag and a limit. Nothing here computes or keeps state. The
 * identifiers and tags are built by converter calls in static initializers, so if one of those
 * calls threw, the first access to that nested class would fail with a
 * TypeInitializationException.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.MailLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Schema
{
    public static class AllowedExtForDocTypes
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Allowed file types settings";
            /// <summary>
            /// The field is named ID, so the unqualified OID resolves to the converter type brought
            /// in by the using directive.
            /// </summary>
            public static readonly DS.OID ID = OID.FromString("00000004C0F5B079823A4C719038E4E4D83D5871");
        }

        public static class Attributes
        {
            public static class Records
            {
                public const string Name = "Document type allowed file type settings records";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x514D1F00);
            }

        }
    }

    public static class AllowedExtForDocTypesRecord
    {
        public static class Category
        {
            /// <summary>
            /// This name is the settings category's name with ".Record" appended.
            /// </summary>
            public const string Name = "JalmeZo.Business logic.Allowed file types settings.Record";
            public static readonly DS.OID ID = OID.FromString("0000000497D81A5C9A204624BBC63D2488EEC3DB");
        }

        public static class Attributes
        {
            public static class DocumentTypes
            {
                public const string Name = "Document types";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x6F161F00);
            }

            public static class EnabledLimitOnTheTypesOfFiles
            {
                public const string Name = "Enabled limit on the types of files";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x910A000B);
            }

            public static class LimitOnTheTypesOfFiles
            {
                public const string Name = "Limit on the types of files";
                public static DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x910B101E);
            }

        }
    }
}
