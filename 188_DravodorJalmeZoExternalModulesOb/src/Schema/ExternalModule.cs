/*
 * The module name is a const, copied into compiled callers.
 */
namespace Dravodor.JalmeZo.ExternalModules.Oblero.Schema
{
    using Dravodor.JalmeZo.ApplicationServer.Converters;

    public static class ExternalModule
    {
        public const string Name = @"Oblero";
    }
}
