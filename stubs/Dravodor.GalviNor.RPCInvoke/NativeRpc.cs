// Stand-in for the native half of the GalviNor RPC bridge (Dravodor.GalviNor.RPCInvoke), whose managed pieces are part 216.
// The native half binds to GalviNor's RPC servers through the Windows RPC runtime; it is not present here, so every call
// fails as a missing native library does.
using System;

namespace Dravodor.GalviNor.RPCInvoke
{
    internal static class NativeRpc
    {
        public static DllNotFoundException Unavailable(string function)
        {
            return new DllNotFoundException(string.Format(
                "Unable to load DLL 'rpcrt4.dll': the native GalviNor RPC client ({0}) is not present on this machine.", function));
        }
    }
}
