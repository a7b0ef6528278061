/*
 * Declares the document type extender category and its single attribute, which lists extender
 * attributes. The attribute has a name, an identifier and a tag parsed from text.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    public static class DocumentTypeExtenderCategory
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Document type extender category";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("00000004000DE586C4BA4A82A369CE63189DDD84");
        }


        public static class Attributes
        {

            public static class ExtenderAttrebutes
            {
                /// <summary>
                /// Name is static readonly here rather than const, so code that matches this
                /// attribute by name compares against the string exactly as written.
                /// </summary>
                public static readonly string Name = "Extender attrebutes";
                /// <summary>
                /// FromString parses this tag text during static initialization.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0x67021F00");
                public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("0000000435F88CF106F64E5C86E725E22F20CEDB");
            }

        }
    }
}
