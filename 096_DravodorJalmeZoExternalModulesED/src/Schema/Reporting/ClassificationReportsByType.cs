/*
 * Gives a reporting category's name and OID and two attribute tags. Unlike most schema classes
 * here, these tags come from PropertyTag.FromString, which parses a string literal at type
 * initialization. If that parse throws, the exception is wrapped in a TypeInitializationException
 * the first time Attributes.TagDictionaryField or Attributes.DocumentTypes is touched.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting
{
    public static class ClassificationReportsByType
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Reporting.Classification reports by type";
            public readonly static DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000042B9633B76BF241BEA474470D457E3501");
        }

        public static class Attributes
        {
            public static class TagDictionaryField
            {
                public readonly static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x80510003");
                public const string Name = "Tag dictionary field";
            }

            public static class DocumentTypes
            {
                public readonly static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x80521F00");
                public const string Name = "Document types";
            }
        }
    }
}
