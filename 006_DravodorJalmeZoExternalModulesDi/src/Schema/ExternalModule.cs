/*
 * Defines compile-time constants for the module's display name and its licensing key.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Schema {
    public static class ExternalModule {
        public const string Name = "Active Directory";
    }

    public static class Licensing {
        public const string LicenseKey = "DirectoryIntegration"; 
    }
}
