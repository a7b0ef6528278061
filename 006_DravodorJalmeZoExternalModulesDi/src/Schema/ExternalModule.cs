using Dravodor.JalmeZo.ApplicationServer.Converters;
using DC = Dravodor.JalmeZo.ApplicationServer.Interfaces.Schema;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.Schema {
    public static class ExternalModule {
        public const string Name = "Active Directory";
    }

    public static class Licensing {
        /// <summary>
        /// Licence check key for this module; changing it changes which licence the module needs.
        /// </summary>
        public const string LicenseKey = "DirectoryIntegration"; 
    }
}
