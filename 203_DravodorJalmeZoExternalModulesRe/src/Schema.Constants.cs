/*
 * Module name, kept as a const, so calling assemblies embed the value when they are compiled.
 */
namespace Dravodor.JalmeZo.ExternalModules.Request.Schema
{
    public static class ExternalModule
    {
        public const string Name = "Requests";
    }
}
