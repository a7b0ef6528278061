/*
 * Builds the server sink chain for a remoting channel. It first asks the next provider in the
 * chain for its sink, then wraps that sink in layers: interception, optional method invocation
 * logging, client network address tracking and marker. Each wrapper becomes the new outer sink, so
 * the marker sink is outermost and sees every request first.
 */
using System.Collections;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Remoting.Interception;

namespace Dravodor.JalmeZo.ApplicationServer.Remoting
{
	// This attribute prevents applying a renaming obfuscation to the type,
	// thereby allowing the provider creator to use the type's class name
	// as a configuration parameter.
	[System.Reflection.Obfuscation(Feature="renaming", Exclude=true)]
	sealed class ChannelSinkProvider : IServerChannelSinkProvider
	{
		/// <summary>
		/// Remoting configuration creates providers through a constructor with this signature; the
		/// properties and provider data are ignored.
		/// </summary>
		public ChannelSinkProvider(IDictionary Properties, ICollection ProviderData)
		{}


		#region IServerChannelSinkProvider Members

		public IServerChannelSink CreateSink(IChannelReceiver channel)
		{
			IServerChannelSink sink;

			// Next must be set before CreateSink is called, because channelSinkProvider is
			// dereferenced without a null check.
			sink = channelSinkProvider.CreateSink(channel);
			sink = new Interception.ChannelSink(sink);
      if (MethodInvokationLogging.ChannelSink.Required)
        sink = new MethodInvokationLogging.ChannelSink(sink);
      sink = new ClientNetworkAddressTracking.ChannelSink(sink);
      sink = new Marker.ChannelSink(sink);
			return sink;
		}


		IServerChannelSinkProvider channelSinkProvider;

		public IServerChannelSinkProvider Next
		{
			set
			{
				channelSinkProvider = value;
			}
			get
			{ 
				return channelSinkProvider; 
			}
		}

		public void GetChannelData(IChannelDataStore channelData)
		{
		}

		#endregion
	}
}
