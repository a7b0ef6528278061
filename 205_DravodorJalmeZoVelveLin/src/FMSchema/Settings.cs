/*
 * Declares identifiers for the transport settings: the category's name and OID, the AllowSMTP
 * attribute with its name, property tag and OID, and the OID of the settings object itself.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.VelveLin.FMSchema
{
    public abstract class Settings
    {
        protected Settings()
        {
        }

        public static class Category
        {
            /// <summary>
            /// Because this string is const, it is copied into compiled callers, so changing it
            /// requires rebuilding every assembly that reads it.
            /// </summary>
            public const string Name = "JalmeZo.Messaging.Transports.GalviNor.Settings";

            public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("00000004088414E4B19D430AA096C068703D4610");
        }

        public static class Attributes
        {
            public static class AllowSMTP
            {
                public const string Name = "Allow SMTP";
                public static DS.TPropertyTag Tag = PropertyTag.FromString("0x802D000B");
                public static readonly DS.OID OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString("000000044EBCF9A859AF4444AD79A03274FF5800");
            }
        }

        public static class Objects
        {
            public static readonly DS.OID SettingsOID = OID.FromString("00000000B32F15BD19314FADB02066D87BB04EFA");
        }
    }
}
