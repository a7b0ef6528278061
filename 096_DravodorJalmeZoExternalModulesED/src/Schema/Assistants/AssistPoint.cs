/*
 * Lists the identifiers of an assisted-point category and two of its attributes, each attribute
 * pairing a const name with a property tag. The ID and Tag fields are plain static fields rather
 * than readonly. Their initializers set them at type initialization, but they stay assignable
 * afterwards, and readers see whatever value is current.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Assistants
{
    public static class AssistPoint
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Assistants.Assisted point";
            public static DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000040515578B90E44A6F92AABD3193B323EE");
        }

        public static class Attributes
        {
            public static class AssistantReviewDate
            {
                public const string Name = "Assistant's review date";
                public static DS.TPropertyTag Tag
                    = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x72A40040);
            }
            
            public static class DeliveredToAssistant
            {
                public const string Name = "Delivered to assistant";
                public static DS.TPropertyTag Tag
                    = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x73A50040);
            }
        }
    }
}
