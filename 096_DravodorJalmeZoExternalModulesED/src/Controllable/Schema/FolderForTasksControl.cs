/*
 * Declares the category name and OID for a task-control folder, plus the property tags and names
 * of its two attributes. Names are const, so their text is copied at compile time into every
 * assembly that reads them. The OID and tags are static readonly and are set once, at type
 * initialization.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.Controllable.Schema
{
    public static class FolderForTasksControl
    {
        public static class Category
        {
            public const string Name = "JalmeZo.EDMS.Folder for task control";
            public readonly static DS.OID ID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004ABDD3E170A0B4BA695108B66FEAA9E66");
        }

        public static class Attributes
        {
            public static class Executors
            {
                public const string Name = "Executors";
                public static readonly DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x65071F00);
            }

            public static class DisplayClosedTaskPeriodDays
            {
                public const string Name = "Display closed task period (days)";
                public static readonly DS.TPropertyTag Tag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.FromUInt32(0x65090003);
            }
        }
    }
}
