/*
 * Identifiers for the request-types dictionary, in the same layout as the request-states
 * dictionary: a category name and OID, one attribute with name, tag and OID, and the OID of the
 * dictionary object. The readonly values are converted from strings and numbers the first time
 * each nested class is touched.
 */
using fdaci = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.Request.Schema
{
    public static class DictionaryRequestTypes
    {
        public static class Category
        {
            public const string Name = "Dravodor.JalmeZo.Request.Dictionary request types";
            public readonly static DS.OID OID = fdaci::OID.FromString("0000000457957BCBEA3B4A56B31D345DE7FC7266");
        }

        public static class Attributes
        {
            public static class RequestTypes
            {
                public const string Name = "Request types";
                /// <summary>
                /// Same tag value as the other dictionary attributes. The attribute is told apart
                /// by its name and OID, not by this tag.
                /// </summary>
                public readonly static DS.TPropertyTag Tag = fdaci::PropertyTag.FromUInt32(0x360F1F00);
                public readonly static DS.OID OID = fdaci::OID.FromString("000000042E7E6299DA9543658CA5206C3E909493");
            }
        }

        public static class Objects
        {
            public readonly static DS.OID OID = fdaci::OID.FromString("0000000111D7CA75DE204E9B948B861F13F5F6EB"); // Dictionary request types
        }
    }
}
