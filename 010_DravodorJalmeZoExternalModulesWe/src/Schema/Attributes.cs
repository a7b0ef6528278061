/*
 * Holds fixed identifiers for the settings schema: the category name and object identifier, the
 * display names and property tags of four module-level attributes, and the identifier of the
 * settings object. Each identifier is parsed from a constant during static initialization of its
 * nested class. Callers therefore share one static value instead of parsing literals themselves.
 */
using DS;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp.Schema
{
    public static class Settings
    {
        #region Description
        #region object categories
        public static class Category
        {
            public const string Name = "JalmeZo.WebXsp.Settings";
            public static readonly OID OID = ApplicationServer.Converters.OID.FromString("00000004936DED2CD9F7403D8FD74500034304E4");
        }
        #endregion

        #region object classes

        #endregion

        #region attributes
        /// <summary>
        /// Each nested class pairs a display name with a property tag built from a 32-bit value.
        /// </summary>
        public static class Attributes
        {
            public static class HTTPSCertPassword
            {
                public const string Name = "HTTPS certificate password";
                public static readonly TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromUInt32(0x802E0102); //Module-level property ID
            }

            public static class UseHTTPS
            {
                public const string Name = "Use HTTPS";
                public static readonly TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromUInt32(0x802D000B); //Module-level property ID
            }

            public static class URLCACertificates_p7b
            {
                public const string Name = "URL CACertificates_p7b";
                public static readonly TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromUInt32(0x8054001E); //Module-level property ID
            }

            public static class URLCAs_json
            {
                public const string Name = "URL CAs_json";
                public static readonly TPropertyTag Tag = ApplicationServer.Converters.PropertyTag.FromUInt32(0x8055001E); //Module-level property ID
            }
        }
        #endregion

        #region transaction classes

        #endregion

        #region objects

        /// <summary>
        /// Identifies the settings object itself, as distinct from the category OID above.
        /// </summary>
        public static class Objects
        {
            public static readonly OID SettingsOID = ApplicationServer.Converters.OID.FromString("00000000C4DC4C69CEF6445BA8F7CAF482C82542");
        }

        #endregion

        #endregion
    }
}
