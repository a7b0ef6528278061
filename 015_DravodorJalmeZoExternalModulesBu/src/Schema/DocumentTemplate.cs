
/*
 * Collects constants for the "Document template" category and three attributes: DocumentType,
 * ProviderIdentifier and Body. Each attribute class holds a const display name plus an identifier
 * and a property tag, which are created when the class is initialized.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class DocumentTemplate
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Document template";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000044F7E993CED8E489988C765B64BCFABD3");
        }

        public static class Attributes
        {
            /// <summary>
            /// Inside Attributes, this nested class hides the top-level Schema.DocumentType class,
            /// so code placed there must qualify the name to reach the latter.
            /// </summary>
            public static class DocumentType
            {
                public const string Name = "Document type";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000040F945C9569014D7AA871492F34372109");
                /// <summary>
                /// This literal has fewer hex digits than its siblings and is passed as written, so
                /// its upper bits are zero: the value is 0x001A0F00.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0x1A0F00);
            }

            public static class ProviderIdentifier
            {
                public const string Name = "Provider identifier";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004EACFF20D2AC146328E14144B4BB98CD2");
                /// <summary>
                /// Values at or above 0x80000000, like this one and Body's 0xF0500102, are uint
                /// literals in C#, so they need FromUInt32; FromInt32 would require an unchecked
                /// cast.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0xF04E0102);
            }

            public static class Body
            {
                public const string Name = "Body";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004793D2D6A104E4198AAEC1EDAF8B03F64");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0xF0500102);
            }
        }
    }
}
