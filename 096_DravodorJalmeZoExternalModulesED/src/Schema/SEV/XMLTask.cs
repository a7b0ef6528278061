/*
 * Declares an XML export task category and three attributes, task_id, task_number and task_date.
 * Their lowercase class names match the parts of their Name strings after the XML_ prefix. Each
 * tag is a plain static field built by PropertyTag.FromUInt32 from the literals 0xA14D001E,
 * 0xA15D001E and 0xA16D0040. The date attribute's literal ends differently from the other two.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.SEV
{
    public static class XMLTask
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.XML document export.Task";
            public static DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004311DF08CFAEF4D42B76EEF766C0AC76D");
        }

        public static class Attributes
        {

            public static class task_id
            {
                public const string Name = "XML_task_id";
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0xA14D001E);
            }

            public static class task_number
            {
                public const string Name = "XML_task_number";
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0xA15D001E);
            }

            public static class task_date
            {
                public const string Name = "XML_task_date";
                public static DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0xA16D0040);
            }
        }
    }
}
