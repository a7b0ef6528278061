// Written for the GalviNor RPC bridge (Dravodor.GalviNor.RPCInvoke) from its one caller, part 216's QueueManager.ReportSendEx,
// which hands the native report call one string of the package file names joined by a separator ({"a","b"} gives "a,b").
namespace Dravodor.GalviNor.RPCInvoke
{
    internal static class EmailSupport
    {
        public static void FillString(string[] values, ref string result, char separator)
        {
            result = string.Join(separator.ToString(), values);
        }
    }
}
