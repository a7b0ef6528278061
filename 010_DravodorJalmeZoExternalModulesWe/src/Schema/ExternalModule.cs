/*
 * Holds the module name constant that identifies this external module.
 */
namespace Dravodor.JalmeZo.ExternalModules.WebXsp.Schema
{
    public static class ExternalModule
    {
        public const string Name = "WebXsp";
    }
}
