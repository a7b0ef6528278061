/*
 * Server channel sink that marks each request before passing it on. It applies localization to the
 * current thread and sets the Marker.Context flag, then forwards to the next sink. It does the
 * same before forwarding asynchronous responses. ChannelSinkProvider installs it as the outermost
 * sink, so the flag is already set while every later sink runs.
 */
using System;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Localization;


namespace Dravodor.JalmeZo.ApplicationServer.Remoting.Marker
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
		
    static private void _Mark()
    {
      Localization.Controller.ApplyLocalizationToCurrentThread();
      Context.Marked = true;
    }
    
    public Stream GetResponseStream(IServerResponseChannelSinkStack sinkStack, Object state, IMessage msg, ITransportHeaders headers)
		{
			return null;
		}
			
		public ServerProcessing ProcessMessage(IServerChannelSinkStack sinkStack, 
			IMessage requestMsg, 
			ITransportHeaders requestHeaders, 
			Stream requestStream, 
			out IMessage responseMsg, 
			out ITransportHeaders responseHeaders, 
			out Stream responseStream)
		{
      // Marking comes before the push and the forwarding, so the culture and the flag hold for all
      // downstream processing on this thread.
      _Mark();
			sinkStack.Push(this, null);
			return nextSink.ProcessMessage(sinkStack, requestMsg, requestHeaders, requestStream, out responseMsg, out responseHeaders, out responseStream);
		}

		public void AsyncProcessResponse(IServerResponseChannelSinkStack sinkStack, Object state, IMessage msg, ITransportHeaders headers, Stream stream)
		{
      // Asynchronous responses can be handled on another thread, so marking is repeated there.
      _Mark();
			sinkStack.AsyncProcessResponse(msg, headers, stream);
		}

		public IServerChannelSink NextChannelSink
		{
			get { return nextSink; }
		}
	}
}
