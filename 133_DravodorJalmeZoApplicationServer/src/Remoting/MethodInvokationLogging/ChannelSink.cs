/*
 * A server channel sink that traces every synchronous call twice: once on entry, with type, method
 * and client address, and again with the elapsed time when the next sink returns or throws. The
 * address comes from the call context filled by ClientNetworkAddressTracking, so it is only
 * present when that sink runs earlier in the chain. Required is true when the trace source has any
 * listener other than a DefaultTraceListener, which callers can use to decide whether to install
 * the sink.
 */
using System.Diagnostics;

using Channels = System.Runtime.Remoting.Channels;
using ClientNetworkAddressTracking = Dravodor.JalmeZo.ApplicationServer.Remoting.ClientNetworkAddressTracking;
using TraceSource = Dravodor.JalmeZo.ApplicationServer.Remoting.TraceSource;

namespace Dravodor.JalmeZo.ApplicationServer.Remoting.MethodInvokationLogging
{
using Messaging = System.Runtime.Remoting.Messaging;

internal sealed class ChannelSink : Channels.BaseChannelObjectWithProperties, Channels.IServerChannelSink
{

/// <summary>
/// Evaluated once per AppDomain, so listeners added later do not change Required.
/// </summary>
static ChannelSink()
{

    foreach (System.Diagnostics.TraceListener h in TraceSource.Instance.Listeners)
    {
        if (h is System.Diagnostics.DefaultTraceListener) continue;

        _Required = true;
        break;
    }
}

public static bool Required { get { return _Required; } }


public ChannelSink(Channels.IServerChannelSink nextSink)
{

    this.nextSink = nextSink;
}


public System.IO.Stream GetResponseStream(Channels.IServerResponseChannelSinkStack sinkStack
    , object state, Messaging.IMessage msg, Channels.ITransportHeaders headers)
{

    return null;
}


public Channels.ServerProcessing ProcessMessage(Channels.IServerChannelSinkStack sinkStack
    , Messaging.IMessage requestMsg, Channels.ITransportHeaders requestHeaders, System.IO.Stream requestStream
    , out Messaging.IMessage responseMsg, out Channels.ITransportHeaders responseHeaders
    , out System.IO.Stream responseStream)
{

    // The cast throws InvalidCastException for a message that is not a method call.
    var methodInfo = (Messaging.IMethodCallMessage)requestMsg;

    string method = methodInfo.MethodName;
    string type = methodInfo.TypeName;
    object address = ClientNetworkAddressTracking.Context.Address;
    TraceSource.Instance.TraceInformation("'{0}.{1}'('{2}')", type, method, address);

    var stopWatch = Stopwatch.StartNew();
    try
    {
        // A null state is pushed because the asynchronous path only forwards the response.
        sinkStack.Push(this, null);

        return nextSink.ProcessMessage(sinkStack, requestMsg, requestHeaders, requestStream
            , out responseMsg, out responseHeaders, out responseStream);
    }
    finally
    {
        // Runs in finally, so the timing line is written even when a later sink throws.
        TraceSource.Instance.TraceInformation("'{0}.{1}'('{2}'). Time:'{3}'.", type, method, address
            , stopWatch.Elapsed);
    }
}


public void AsyncProcessResponse(Channels.IServerResponseChannelSinkStack sinkStack, object state
    , Messaging.IMessage msg, Channels.ITransportHeaders headers, System.IO.Stream stream)
{

    sinkStack.AsyncProcessResponse(msg, headers, stream);
}


public Channels.IServerChannelSink NextChannelSink { get { return nextSink; } }


private static bool _Required;

private Channels.IServerChannelSink nextSink;
}
}
