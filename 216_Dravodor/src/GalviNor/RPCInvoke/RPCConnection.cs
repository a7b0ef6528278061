/*
 * Connect records the URI before calling ValidateConnection, and Handle exposes the stored RPC
 * handle boxed as a ValueType.
 */
using System;
using System.Runtime.CompilerServices;

namespace Dravodor.GalviNor.RPCInvoke
{
    internal partial class RPCConnection
    {
        string _URI;
        ValueType _RPCHandle;

        public void Connect(string uri)
        {
            _URI = uri;
            ValidateConnection();
        }

        public ValueType Handle
        {
            get { return _RPCHandle; }
        }
    }
}
