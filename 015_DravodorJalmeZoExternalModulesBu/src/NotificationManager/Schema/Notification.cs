/*
 * Holds the identifiers for the category of folders with notification: its name and identifier, a
 * tag for the monitored folders' unique names, and one more tag with no display name.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.NotificationManager.Schema
{
    public static class Notification
    {
        public static class Category
        {
            public const string Name = "JalmeZo.Business logic.Folders with notification";
            public static readonly DS.OID OID = JalmeZo.ApplicationServer.Converters.OID.FromString("000000042B33E9EB6BBD4BF0857C627D0D96E38A");
        }

        public static class Attributes
        {
            /// <summary>
            /// The class is called Settings, but its Name reads "Monitored folders unique names".
            /// Code refers to it by the class name.
            /// </summary>
            public static class Settings
            {
                public const string Name = "Monitored folders unique names";
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0xC700101E");
            }

            /// <summary>
            /// Unlike the other attribute here, this one declares only a Tag and no Name.
            /// </summary>
            public static class AllReadyLoadedFromAdministrativeSettings
            {
                public static readonly DS.TPropertyTag Tag = PropertyTag.FromString("0xC711000B");
            }
        }
    }
}
