// Stand-in for the native half of the GalviNor RPC bridge (part 216's RPCConnection): binding to the RPC server at the
// connection's URI is native work, absent here.
namespace Dravodor.GalviNor.RPCInvoke
{
    internal partial class RPCConnection
    {
        private void ValidateConnection()
        {
            throw NativeRpc.Unavailable("RpcBindingFromStringBinding " + _URI);
        }
    }
}
