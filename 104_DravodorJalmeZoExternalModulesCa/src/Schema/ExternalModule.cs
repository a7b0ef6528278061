/*
 * Defines string constants for the module name and the license key, which hold the same value.
 */
namespace Dravodor.JalmeZo.ExternalModules.CalculatedFields.Schema
{
    public static class ExternalModule
    {
        public const string Name = "CalculatedFields";
    }

    public static class Licensing
    {
        public const string LicenseKey = "CalculatedFields";
    }
}
