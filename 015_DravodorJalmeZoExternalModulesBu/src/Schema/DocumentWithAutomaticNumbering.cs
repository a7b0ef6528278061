/*
 * Defines the category for documents with automatic numbering and its single registration number
 * attribute.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class DocumentWithAutomaticNumbering
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Document with automatic numbering";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("000000047D9F555B85A1495687EE951CE5550D92");
        }

        public static class Attributes
        {
            public static class RegNumber
            {
                /// <summary>
                /// Name is "PR_REGNUMBER" rather than a readable phrase. The tag equals that of
                /// Registration.Schema.Document.Attributes.RegNumber, 0xF00A001E, while the
                /// identifier differs.
                /// </summary>
                public const string Name = "PR_REGNUMBER";
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("0000000426FAACC7420B4F2297B5BDF7D304B534");
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32(0xF00A001E);
            }
        }
    }
}
