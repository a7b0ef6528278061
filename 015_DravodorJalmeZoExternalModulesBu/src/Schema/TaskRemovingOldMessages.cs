
/*
 * Names a task category that sits under a "System.Task" path rather than "Business logic" like the
 * other schema classes. It also defines the category's one attribute, MessagesLifetime, with an
 * identifier and a tag parsed from a hex string.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class TaskRemovingOldMessages
    {
        public static class Category
        {
            public const string Name = "JalmeZo.System.Task.Removing Old Messages";
            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000044DEC7AF804234B728D99D5A1A409951F");
        }

        public static class Attributes
        {
            public static class MessagesLifetime
            {
                public const string Name = "Messages lifetime";

                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004540526673FEA49AAB0E63D85B5CA5CA9");
                /// <summary>
                /// As with Human's tags, FromString parses this value, so the compiler does not
                /// check it and any problem shows up only at type initialization.
                /// </summary>
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0xEEE00003");
            }
        }
    }
}
