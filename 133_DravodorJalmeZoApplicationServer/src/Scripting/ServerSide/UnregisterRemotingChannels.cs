/*
 * Unregisters remoting channels through ChannelValidator in its constructor, so creating it inside
 * an AppDomain does the work in that domain.
 */
using System;
using System.Runtime.Remoting;
using Dravodor.JalmeZo.ApplicationServer.Connection;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide
{
    public class UnregisterRemotingChannels : MarshalByRefObject
    {
        public UnregisterRemotingChannels()
        {
            ChannelValidator.Unregister();
        }
    }
}
