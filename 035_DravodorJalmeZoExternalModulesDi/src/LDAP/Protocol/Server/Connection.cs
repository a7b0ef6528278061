/*
 * Serves one LDAP client over a TCP stream. Handle sets socket timeouts and calls Process, which
 * reads messages in a loop and dispatches each by its protocolOp tag to a virtual handler.
 * Subclasses override the handlers they support; the defaults throw NotSupportedException, except
 * Unbind and Abandon, which do nothing. Each request gets a ResponseTransmitter that wraps replies
 * in an LDAPMessage carrying the request's message ID. A successful bind sets a flag that makes
 * Dispose call Unbind, and an unbind request ends the loop.
 */
using System;
using System.IO;
using System.Net.Sockets;
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol;
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1.LBER;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Server
{
	#region Connection
	public abstract class Connection : IConnection, ILogic, IDisposable
	{
		#region Timeout
		/// <summary>
		/// Kept in milliseconds; it is read from configuration once, when the type is first used,
		/// so later setting changes are not picked up.
		/// </summary>
		private readonly static int _Timeout;

		static Connection()
		{
			// The setting is in seconds, e.g. the default 120 becomes 120000.
			_Timeout = Settings.ConnectionTimeout * 1000/*to miliseconds*/;
		}
		#endregion

		public Connection()
		{
			_Asn1Codec = Asn1.LBER.Codec.Instance;
		}

		/// <summary>
		/// Passes false, so Unbind is never called from the finalizer.
		/// </summary>
		~Connection()
		{
			this.Dispose(false/*disposing*/);
		}

		#region Process
		/// <summary>
		/// Runs until an unbind request arrives or an exception escapes, and the client stream is
		/// disposed on either exit. Only ProtocolException gets a reply before being rethrown;
		/// other exceptions, such as a read timeout, leave without any response.
		/// </summary>
		public void Process(TcpClient tcpClient)
		{
			using ( Stream clientStream = tcpClient.GetStream() )
			{
				bool stopProcessing = false;
				while ( !stopProcessing )
				{
					LDAPMessage requestMessage = null;
					try
					{
						requestMessage = new LDAPMessage(_Asn1Codec, clientStream);
						// The level check skips building the message text when verbose tracing is
						// off.
						if ( TraceSource.Instance.Switch.Level >= System.Diagnostics.SourceLevels.Verbose )
						{
							TraceSource.Instance.TraceVerbose(requestMessage.ToString());
						}

						Asn1.Object request = requestMessage.protocolOp;
						Controls controls = requestMessage.controls;

						ResponseTransmitter responseTransmitter = new ResponseTransmitter(requestMessage, clientStream, _Asn1Codec);

						// Only the tag number is compared, not the class, e.g. 2 selects unbind.
						switch ( requestMessage.protocolOp.Identifier.Tag )
						{
							case BindRequest.Tag:
								try
								{
									BindResponse bindResponse = this.Bind((BindRequest)request, controls);
									responseTransmitter.TransmitResponse(bindResponse);
									// The response is sent before the flag is set, so a failed
									// send leaves the connection unbound; only a success result
									// marks it bound.
									if ( bindResponse.resultCode == ResultCodeEnumeration.success )
									{
										_Bound = true;
									}
								}
								catch ( System.Exception error )
								{
									TraceSource.Instance.TraceVerbose(error.ToString());
									// The exception text, stack trace included, goes back to the
									// client as the diagnostic message.
									responseTransmitter.TransmitResponse(new BindResponse(ResultCodeEnumeration.operationsError, LDAPDN.EmptyString, error.ToString(), null, null));
								}
								break;

							case UnbindRequest.Tag:
								this.Unbind((UnbindRequest)request, controls);
								// Cleared so a later Dispose does not call Unbind again; unbind
								// has no response.
								_Bound = false;
								stopProcessing = true;
								break;

							case SearchRequest.Tag:
								try
								{
									// The handler receives the transmitter instead of returning a
									// value, so it sends each of its results itself.
									this.Search(
										(SearchRequest)request,
										responseTransmitter,
										controls);
								}
								catch ( System.Exception error )
								{
									TraceSource.Instance.TraceVerbose(error.ToString());
									responseTransmitter.TransmitResponse(
										new SearchResultDone(
											ResultCodeEnumeration.operationsError,
											LDAPDN.EmptyString,
											error.ToString(),
											null));
								}
								break;

							// Modify, Add, Del, ModifyDN and Compare have no catch here: a handler
							// exception, including the default NotSupportedException, leaves
							// Process and ends the connection with no reply.
							case ModifyRequest.Tag:
								responseTransmitter.TransmitResponse(
									this.Modify(
										(ModifyRequest)request,
										controls));
								break;

							case AddRequest.Tag:
								responseTransmitter.TransmitResponse(
									this.Add(
										(AddRequest)request,
										controls));
								break;

							case DelRequest.Tag:
								responseTransmitter.TransmitResponse(
									this.Del(
										(DelRequest)request,
										controls));
								break;

							case ModifyDNRequest.Tag:
								responseTransmitter.TransmitResponse(
									this.ModifyDN(
										(ModifyDNRequest)request,
										controls));
								break;

							case CompareRequest.Tag:
								responseTransmitter.TransmitResponse(
									this.Compare(
										(CompareRequest)request,
										controls));
								break;

							case ExtendedRequest.Tag:
								try
								{
									responseTransmitter.TransmitResponse(
										this.Extended(
											(ExtendedRequest)request,
											controls));
								}
								catch ( System.Exception error )
								{
									TraceSource.Instance.TraceVerbose(error.ToString());
									responseTransmitter.TransmitResponse(
										new ExtendedResponse(
											ResultCodeEnumeration.operationsError,
											LDAPDN.EmptyString,
											error.ToString(),
											null,
											LDAPOID.EmptyString,
											null));
								}
								break;

							case AbandonRequest.Tag:
								// Abandon sends no response.
								this.Abandon(
									(AbandonRequest)request,
									controls);
								break;

							default:
								// Caught just below, which sends a protocolError disconnection
								// notice and rethrows.
								throw new ProtocolException("Unknown LDAPMessage.protocolOp tag.");
						}
					}
					catch ( ProtocolException error )
					{
						// requestMessage is null if decoding failed, and the transmitter then uses
						// message ID 0. A failure to send the disconnection notice is swallowed so
						// the original exception still propagates.
						try
						{
							ResponseTransmitter responseTransmitter = new ResponseTransmitter(requestMessage, clientStream, _Asn1Codec);
							responseTransmitter.TransmitResponse(
								new ExtendedResponse(
									ResultCodeEnumeration.protocolError,
									LDAPDN.EmptyString,
									error.ToString(),
									null,
									ExtendedResponse.ReservedResponseNames.DisconnectionNotification,
									null));
						}
						catch
						{}

						// Rethrowing ends the loop and disposes the stream through the using
						// block.
						throw;
					}
				}
			}
		}
		#endregion

		#region ILogic
		public void Handle(TcpClient tcpClient)
		{
			// Both timeouts apply to each blocking socket read or write, so a client idle longer
			// than the setting makes the pending read fail.
			tcpClient.SendTimeout = tcpClient.ReceiveTimeout = _Timeout;

			this.Process(tcpClient);
		}
		#endregion

		#region IDisposable
		public void Dispose()
		{
			// Suppressing first means a throwing Unbind still leaves the finalizer unregistered.
			GC.SuppressFinalize(this);

			this.Dispose(true/*disposing*/);
		}
		#endregion
		#region Dispose
		protected virtual void Dispose(bool disposing)
		{
			if ( disposing )
			{
				// Only explicit disposal unbinds a still-bound session; the finalizer path passes
				// false and skips this.
				if ( _Bound )
				{
					// Controls is null here, so Unbind overrides must accept a null Controls.
					Unbind(new UnbindRequest(), null);
				}
			}
		}
		#endregion

		#region Handlers
		#region Bind
		public virtual BindResponse Bind(BindRequest bindRequest, Controls controls)
		{
			throw new NotSupportedException();
		}
		#endregion
		#region Unbind
		public virtual void Unbind(UnbindRequest bindRequest, Controls controls)
		{}
		#endregion
		#region Search
		public virtual void Search(SearchRequest searchRequest, IResponseTransmitter responseTransmitter, Controls controls)
		{
			throw new NotSupportedException();
		}
		#endregion
		#region Modify
		public virtual ModifyResponse Modify(ModifyRequest modifyRequest, Controls controls)
		{
			throw new NotSupportedException();
		}
		#endregion
		#region Add
		public virtual AddResponse Add(AddRequest addRequest, Controls controls)
		{
			throw new NotSupportedException();
		}
		#endregion
		#region Del
		public virtual DelResponse Del(DelRequest delRequest, Controls controls)
		{
			throw new NotSupportedException();
		}
		#endregion
		#region ModifyDN
		public virtual ModifyDNResponse ModifyDN(ModifyDNRequest modifyDNRequest, Controls controls)
		{
			throw new NotSupportedException();
		}
		#endregion
		#region Compare
		public virtual CompareResponse Compare(CompareRequest compareRequest, Controls controls)
		{
			throw new NotSupportedException();
		}
		#endregion
		#region Extended
		public virtual ExtendedResponse Extended(ExtendedRequest extendedRequest, Controls controls)
		{
			throw new NotSupportedException();
		}
		#endregion
		#region Abandon
		public virtual void Abandon(AbandonRequest abandonRequest, Controls controls)
		{}
		#endregion
		#endregion

		#region Private
		private Asn1.ICodec _Asn1Codec;
		/// <summary>
		/// Set only by a successful bind and cleared by unbind; Dispose reads it.
		/// </summary>
		private bool _Bound;
		#endregion
	}
	#endregion

	#region ResponseTransmitter
	/// <summary>
	/// Sends the replies to one request, so every response it sends carries that request's message
	/// ID.
	/// </summary>
	internal class ResponseTransmitter : IResponseTransmitter
	{
		#region IResponseTransmitter
		public void TransmitResponse(Asn1.Object response)
		{
			LDAPMessage message = new LDAPMessage(_MessageID, response);
			message.Encode(_Codec, _Stream);
			// Flushing after each message sends it at once, which lets a search deliver entries
			// one by one.
			_Stream.Flush();
		}
		#endregion

		public ResponseTransmitter(
			LDAPMessage requestMessage,
			Stream stream,
			Asn1.ICodec codec)
		{
			// When no request was decoded, ID 0 is used, as for the disconnection notice in
			// Process.
			_MessageID = requestMessage == null ? (MessageID)0 : requestMessage.messageID;
			_Stream = stream;
			_Codec = codec;
		}

		#region Private
		private Stream _Stream;
		private Asn1.ICodec _Codec;
		private MessageID _MessageID;
		#endregion
	}
	#endregion
}
