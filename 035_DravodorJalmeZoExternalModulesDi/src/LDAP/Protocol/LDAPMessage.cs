using System;
using System.IO;
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol
{
	/// <summary>
	/// LDAPMessage ::= SEQUENCE { messageID MessageID, protocolOp CHOICE { ... }, controls [0]
	/// Controls OPTIONAL }. Read from a stream, the operation becomes the request class its
	/// application tag names; a message that does not fit is a ProtocolException.
	/// </summary>
	public class LDAPMessage : Sequence
	{
		public LDAPMessage(MessageID messageID, Asn1.Object protocolOp) : base(messageID, protocolOp) {}

		public LDAPMessage(ICodec codec, Stream stream) : base(2)
		{
			Sequence message = codec.Decode(stream) as Sequence;
			if (message == null || message.Size < 2)
				throw new ProtocolException("LDAPMessage must be a SEQUENCE of messageID and protocolOp.");
			try
			{
				this.Add(new MessageID(((Integer)message[0]).IntValue));
				this.Add(_DecodeOperation(codec, (Tagged)message[1]));
				if (message.Size > 2)
				{
					Tagged controls = (Tagged)message[2];
					if (!controls.Identifier.Context || controls.Identifier.Tag != 0)
						throw new ProtocolException("Unknown LDAPMessage element " + controls.Identifier + ".");
					byte[] bytes = controls;
					this.Add(new Controls(codec, new MemoryStream(bytes), bytes.Length));
				}
			}
			catch (InvalidCastException error)
			{
				throw new ProtocolException("LDAPMessage element of a wrong type.", error);
			}
			catch (IOException error)
			{
				throw new ProtocolException("LDAPMessage element cannot be decoded.", error);
			}
		}

		public MessageID messageID
		{
			get { return (MessageID)this[0]; }
		}

		public Asn1.Object protocolOp
		{
			get { return this[1]; }
		}

		/// <summary>
		/// Null when the message has none.
		/// </summary>
		public Controls controls
		{
			get { return this.Size > 2 ? (Controls)this[2] : null; }
		}

		private static Asn1.Object _DecodeOperation(ICodec codec, Tagged operation)
		{
			if (!operation.Identifier.Application)
				throw new ProtocolException("LDAPMessage.protocolOp must have an application tag.");
			byte[] bytes = operation;
			var stream = new MemoryStream(bytes);
			switch (operation.Identifier.Tag)
			{
				case BindRequest.Tag: return new BindRequest(codec, stream, bytes.Length);
				case UnbindRequest.Tag: return new UnbindRequest(codec, stream, bytes.Length);
				case SearchRequest.Tag: return new SearchRequest(codec, stream, bytes.Length);
				case ModifyRequest.Tag: return new ModifyRequest(codec, stream, bytes.Length);
				case AddRequest.Tag: return new AddRequest(codec, stream, bytes.Length);
				case DelRequest.Tag: return new DelRequest(codec, stream, bytes.Length);
				case ModifyDNRequest.Tag: return new ModifyDNRequest(codec, stream, bytes.Length);
				case CompareRequest.Tag: return new CompareRequest(codec, stream, bytes.Length);
				case AbandonRequest.Tag: return new AbandonRequest(codec, stream, bytes.Length);
				case ExtendedRequest.Tag: return new ExtendedRequest(codec, stream, bytes.Length);
				default: throw new ProtocolException("Unknown LDAPMessage.protocolOp tag.");
			}
		}
	}
}
