/*
 * A server channel sink that stores the client IP address from the request transport headers in
 * the call context, under a fixed key, before passing the request on. Context.Address reads it
 * back, so later code on the same call, such as the method logging sink, can see the address.
 */
using ClientContext = System.Runtime.Remoting.Messaging.CallContext;

using TraceSource = Dravodor.JalmeZo.ApplicationServer.Remoting.TraceSource;
using TransportHeaders = System.Runtime.Remoting.Channels.ITransportHeaders;
using Channels = System.Runtime.Remoting.Channels;

namespace Dravodor.JalmeZo.ApplicationServer.Remoting.ClientNetworkAddressTracking
{
using Messaging = System.Runtime.Remoting.Messaging;

internal sealed class ChannelSink : Channels.BaseChannelObjectWithProperties, Channels.IServerChannelSink
{


public ChannelSink(Channels.IServerChannelSink nextSink)
{

    this.nextSink = nextSink;
}


private static void _GetAddress(TransportHeaders transportHeaders)
{

    // When the header is absent this is null, and null is what gets stored.
    object ipAddress = transportHeaders[Channels.CommonTransportKeys.IPAddress];

    const string key = Context.Key;
    try { ClientContext.SetData(key, ipAddress); }
    catch {

        // If storing fails, the slot is freed, so no address left from an earlier call remains
        // readable.
        ClientContext.FreeNamedDataSlot(key);
    }
}


public System.IO.Stream GetResponseStream(Channels.IServerResponseChannelSinkStack sinkStack, object state
    , Messaging.IMessage msg, TransportHeaders headers)
{

    // This sink supplies no response stream of its own.
    return null;
}


public Channels.ServerProcessing ProcessMessage(Channels.IServerChannelSinkStack sinkStack, Messaging.IMessage requestMsg
    , TransportHeaders requestHeaders, System.IO.Stream requestStream, out Messaging.IMessage responseMsg
    , out TransportHeaders responseHeaders, out System.IO.Stream responseStream)
{

    _GetAddress(requestHeaders);

    // The request headers are pushed as the sink state, and AsyncProcessResponse uses them to
    // store the address again on the response path.
    sinkStack.Push(this, requestHeaders);

    return nextSink.ProcessMessage(sinkStack, requestMsg, requestHeaders, requestStream, out responseMsg
        , out responseHeaders, out responseStream);
}


public void AsyncProcessResponse(Channels.IServerResponseChannelSinkStack sinkStack, object state
    , Messaging.IMessage msg, TransportHeaders headers, System.IO.Stream stream)
{

    _GetAddress((TransportHeaders)state);

    sinkStack.AsyncProcessResponse(msg, headers, stream);
}


public Channels.IServerChannelSink NextChannelSink { get { return nextSink; } }


private Channels.IServerChannelSink nextSink;
}


internal static class Context
{

/// <summary>
/// The single slot name shared by SetData, FreeNamedDataSlot and GetData.
/// </summary>
public const string Key = "B4D4E522-FD6C-4460-BB3F-5C4F7ED79FCE";


public static object Address { get { return ClientContext.GetData(Key); } }
}
}
