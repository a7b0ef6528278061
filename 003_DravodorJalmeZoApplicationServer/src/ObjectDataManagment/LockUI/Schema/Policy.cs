/*
 * Identifiers of the lock UI policy: its object OID, its category name and OID, and a name and
 * property tag for its enabled flag and its timeout in minutes.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.LockUI.Schema
{
    public static class Policy
    {
        public static readonly DS.OID  ObjectID    = OID.FromString("0000000059841C75501F4166BD168D35B66304B4");

        public static class Category
        {
            /// <summary>
            /// The names are const, so their values are compiled into calling code, which must be
            /// rebuilt if they change; OIDs and tags are readonly fields read at run time.
            /// </summary>
            public const string Name    = "JalmeZo.System.Settings.Lock UI policy";
            public static readonly DS.OID  ID      = OID.FromString("00000004CB5C2E66C5AC4771AE69407F452EC2CB");
        }



        public static class Attributes
        {
            public static class Enabled
            {
                public const string  Name    =    "Lock UI policy enabled";
                public static readonly   DS.TPropertyTag  Tag      =   PropertyTag.FromUInt32(0x75C1000Bu);
            }

            public static class TimeoutInMinutes
            {
                public const string Name    = "Lock UI timeout in minutes";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromUInt32 (0x75C20003u);
            }
        }
    }
}
