/*
 * Holds the property tags read from employee objects when building FAB records: business phone,
 * organization, department, position and office. Each is parsed from its string form when its
 * nested class is first used.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;


namespace Dravodor.FAB.NorleDex.Schema
{
    internal class Employee
    {
        public static class Attributes
        {
            public static class BusinessPhone
            {
                /// <summary>
                /// These fields are not readonly, so any code could reassign them. TagsHelper
                /// copies their values into its user-tag array when that class initializes, so a
                /// later reassignment would not reach that array.
                /// </summary>
                public static TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x3311101E");
            }

            public static class Organization
            {
                public static TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x34080F00");
            }

            public static class Department
            {
                public static TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x34040F00");
            }

            public static class Position
            {
                public static TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x34010F00");
            }

            public static class Office
            {
                public static TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromString("0x3405001E");
            }
        }
    }
}
