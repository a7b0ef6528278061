// Stand-in for the native half of the GalviNor RPC bridge (part 216's QueueManager): the queue manager's RPC calls that
// part 232 (the FPK processor) makes. None can reach GalviNor here; each fails as the absent native library does.
namespace Dravodor.GalviNor.RPCInvoke
{
    public partial class QueueManager
    {
        public static int GetMessageForSendEx(string apfName, ref string address, ref string[] fpkFileNames)
        {
            throw NativeRpc.Unavailable("GetMessageForSendEx");
        }

        public static int ReportSend(string apfName, string boxName, string fpkFileName, ReportSendReportCode reportCode)
        {
            throw NativeRpc.Unavailable("ReportSend");
        }

        public static int DirAdd(string boxName, int priority, bool isEnabled, bool isCallEvenEmpty, bool isOnlyIncommimg, int callInterval)
        {
            throw NativeRpc.Unavailable("DirAdd");
        }

        public static int DirDelete(string boxName)
        {
            throw NativeRpc.Unavailable("DirDelete");
        }

        public static int DirModify(string boxName, string boxNameNew, int priority, bool locked, bool isCallEvenEmpty, bool isOnlyIncommimg, int callInterval)
        {
            throw NativeRpc.Unavailable("DirModify");
        }

        public static int DirGetByName(string boxName, out int priority, out bool isEnabled, out bool isCallEvenEmpty, out bool isOnlyIncommimg, out int callInterval)
        {
            throw NativeRpc.Unavailable("DirGetByName");
        }

        public static bool CheckDirectionIsLocked(string boxName)
        {
            throw NativeRpc.Unavailable("CheckDirectionIsLocked");
        }
    }
}
