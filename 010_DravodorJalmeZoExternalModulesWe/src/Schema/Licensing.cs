/*
 * Holds the license key string associated with this module.
 */
namespace Dravodor.JalmeZo.ExternalModules.WebXsp.Schema
{
    public static class Licensing
    {
        public const string LicenseKey = "WebXsp";
    }
}
