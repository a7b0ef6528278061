/*
 * Holds the category and attribute identifiers for assistant records, with one attribute for the
 * assistant and one for the employee. Inside Attributes, the simple name Assistant binds to the
 * nested attribute class, not to the outer class. Code there therefore needs a qualified name to
 * reach the outer type.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Assistants
{
    public static class Assistant
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Assistants.Assistant";
            public static DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000043885F4688BD248ECA0D85B18D52D2E03");
        }

        public static class Attributes
        {
            public static class Assistant
            {
                public const string Name = "Assistant";
                public static DS.TPropertyTag Tag
                    = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x5C810F00);
            }

            public static class Employee
            {
                public const string Name = "Employee";
                public static DS.TPropertyTag Tag
                    = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x5B810F00);
            }

        }
    }
}
