/*
 * Server channel sink that lets a per-call interceptor wrap the dispatch of remoting messages.
 * ProcessMessage pushes itself onto the sink stack and wraps the next sink in a MessageSinkProxy,
 * an IMessageSink adapter. _ProcessMessage then reads an interceptor key from the request's
 * logical call context. If an interceptor is registered under that key, it gets the message and
 * the proxy; otherwise the proxy is called directly. The proxy captures the next sink's response
 * headers, stream and processing result, which ProcessMessage returns afterwards.
 */
using System;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;



namespace Dravodor.JalmeZo.ApplicationServer.Remoting.Interception
{
	sealed class ChannelSink: 
    BaseChannelObjectWithProperties,
		IServerChannelSink
	{
		IServerChannelSink nextSink;
		
		public ChannelSink(IServerChannelSink nextSink) 
		{
			this.nextSink = nextSink;
		}
		
		public Stream GetResponseStream(IServerResponseChannelSinkStack sinkStack, Object state, IMessage msg, ITransportHeaders headers)
		{
			// Returning null means this sink supplies no response stream of its own.
			return null;
		}
			
		public ServerProcessing ProcessMessage(
      IServerChannelSinkStack sinkStack, 
      IMessage requestMsg, 
      ITransportHeaders requestHeaders, 
      Stream requestStream, 
      out IMessage responseMsg, 
      out ITransportHeaders responseHeaders, 
      out Stream responseStream)
		{
			// Pushed with null state so that AsyncProcessResponse is called on this sink for
			// asynchronous replies.
			sinkStack.Push(this, null);
      MessageSinkProxy messageSinkProxy = new MessageSinkProxy(this.nextSink, sinkStack, requestHeaders, requestStream);
      responseMsg = this._ProcessMessage(requestMsg, messageSinkProxy);
			// Must run after _ProcessMessage, because the proxy's fields are filled only when
			// SyncProcessMessage runs. If an interceptor never calls the proxy, this returns null
			// headers, a null stream and the default ServerProcessing value.
			return messageSinkProxy.PostProcessMessage(out responseHeaders, out responseStream);
		}

    private class MessageSinkProxy : IMessageSink
    {
      private IServerChannelSink _NextSink;
      private IServerChannelSinkStack _SinkStack;
      private ITransportHeaders _RequestHeaders;
      private Stream _RequestStream;
      private ITransportHeaders _ResponseHeaders;
      private Stream _ResponseStream;
      private ServerProcessing _ResponseServerProcessing;

      public MessageSinkProxy(IServerChannelSink nextSink, IServerChannelSinkStack sinkStack, ITransportHeaders requestHeaders, Stream requestStream)
      {
        _NextSink = nextSink;
        _SinkStack = sinkStack;
        _RequestHeaders = requestHeaders;
        _RequestStream = requestStream;
      }
     
      public ServerProcessing PostProcessMessage(out ITransportHeaders responseHeaders, out Stream responseStream)
      {
        responseHeaders = this._ResponseHeaders;
        responseStream = this._ResponseStream;
        return this._ResponseServerProcessing;
      }

      public IMessageSink NextSink
      {
        // The proxy is the end of its own message sink chain; forwarding goes to the channel sink
        // instead.
        get { return null;}
      }

      public IMessage SyncProcessMessage(IMessage msg)
      {
        IMessage resultMessage;
        // The response headers and stream are written straight into the fields that
        // PostProcessMessage later reads.
        this._ResponseServerProcessing = this._NextSink.ProcessMessage(this._SinkStack, msg, this._RequestHeaders, this._RequestStream, out resultMessage, out this._ResponseHeaders, out this._ResponseStream);
        return resultMessage;
      }

      public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
      {
        throw new JalmeZoException("The method or operation is not implemented.");
      }
    }

    private IMessage _ProcessMessage(IMessage msg, IMessageSink nextSink)
    {
      // The request is assumed to be a method call message; any other message type fails this
      // cast.
      LogicalCallContext callContext = ((IMethodCallMessage)msg).LogicalCallContext;
      // A call context without data or principal cannot carry an interceptor key, so the message
      // is forwarded directly.
      if (!callContext.HasInfo)
        return nextSink.SyncProcessMessage(msg);
      string interceptorKey = callContext.GetData(Controller.InterceptorKey) as string;
      IMessage resultMessage;
      if (interceptorKey != null)
      {
        IInterceptor interceptor = Controller.GetInterceptor(interceptorKey);
        if (interceptor == null)
        {
          // The key names an interceptor that is no longer registered, so the stale slot is
          // removed from the call context before forwarding.
          callContext.FreeNamedDataSlot(Controller.InterceptorKey);
          resultMessage = nextSink.SyncProcessMessage(msg);
        }
        else
        {
          resultMessage = interceptor.SyncProcessMessage(msg, nextSink);
          // The key is read again after the interceptor has run. If the interceptor cleared it,
          // for example by calling RemoveInterceptor, which sets the slot to null, the slot is
          // freed entirely.
          interceptorKey = callContext.GetData(Controller.InterceptorKey) as string;
          if (interceptorKey == null)
            callContext.FreeNamedDataSlot(Controller.InterceptorKey);
        }
      }
      else
      {
        resultMessage = nextSink.SyncProcessMessage(msg);
      }
      return resultMessage;
    }

		public void AsyncProcessResponse(IServerResponseChannelSinkStack sinkStack, Object state, IMessage msg, ITransportHeaders headers, Stream stream)
		{
			sinkStack.AsyncProcessResponse(msg, headers, stream);
		}

		public IServerChannelSink NextChannelSink
		{
			get { return nextSink; }
		}
	}
}
