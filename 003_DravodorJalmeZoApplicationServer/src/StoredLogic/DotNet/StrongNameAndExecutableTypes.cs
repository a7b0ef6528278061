/*
 * Pairs a strong name, empty by default, with a list of executable type names.
 */
namespace Dravodor.JalmeZo.ApplicationServer.StoredLogic.DotNet
{
    public class StrongNameAndExecutableTypes
    {
        public string StrongName = "";

        public string[] ExecutableTypes;
    }
}
