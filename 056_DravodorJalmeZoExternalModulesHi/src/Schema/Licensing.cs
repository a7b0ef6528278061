using System;
namespace Dravodor.JalmeZo.ExternalModules.History.Schema
{
    /// <summary>
    /// Integrates module's license information
    /// </summary>
    public static class Licensing
    {
        /// <summary>
        /// The module's license key.
        /// </summary>
        public const String LicenseKey =
            "History";
    }
}
