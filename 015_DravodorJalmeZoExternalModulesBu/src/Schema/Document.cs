
/*
 * Defines the "Document" category constants and one AttachedFiles attribute with its name, object
 * identifier and property tag.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class Document
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Document";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004D1E030D9CE6A4771B2B0546D78686020");
        }

        public static class Attributes
        {
            public static class AttachedFiles
            {
                public const string Name = "Attached files";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004E86EF22BD6714E8BA2F841FD360F3A68");
                /// <summary>
                /// FromInt32 is used here while many sibling schema classes use FromUInt32; both
                /// would accept this literal, since it is below 0x80000000.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromInt32(0x0E131F00);
            }
        }
    }
}
