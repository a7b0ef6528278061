/*
 * Holds fixed identifiers for the authentication settings category of the directory integration
 * module: the category's OID and name, and the name, property tag and OID of the setting for
 * creating accounts of authenticated users automatically. Each value is parsed from its string
 * form once, when its static class is first used.
 */
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Interfaces.Schema.Authentication {
    public class Settings{
        /// <summary>
        /// All members are static, so an instance carries no data.
        /// </summary>
        public Settings() {
        }

        public static class Category {
            public static readonly OID OID = ApplicationServer.Converters.OID.FromString( "00000004BDA98C649D5B470F878E234C7D02D4A6"  );
            public static readonly string Name = "JalmeZo.Directory Integration.Authentication.Settings";
        }

        public static class Attributes {
            
            public static class CreateAuthenticatedUsersAccountAutomatically {
                public static readonly string Name = "Create Authenticated Users Account Automatically";
                public static readonly TPropertyTag Tag = PropertyTag.FromString( "0x81C6000B"  );
                public static readonly OID OID = ApplicationServer.Converters.OID.FromString("00000004181C327A779C467785EA8D5E03AEBA03");
            }
        }

    }
}
