/*
 * Holds one public, writable static string that names the module.
 */
namespace Dravodor.JalmeZo.VelveLin.FMSchema
{
    public static class ExternalModule
    {
        public static string Name = "GalviNor transport";
    }
}
