using System;
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol
{
	#region Result
	/// <summary>
	/// LDAPResult resultCode values (RFC 4511, 4.1.9).
	/// </summary>
	public static class ResultCodeEnumeration
	{
		public const int success = 0;
		public const int operationsError = 1;
		public const int protocolError = 2;
		public const int authMethodNotSupported = 7;
		public const int invalidCredentials = 49;
	}

	/// <summary>
	/// LDAPResult ::= SEQUENCE { resultCode ENUMERATED, matchedDN LDAPDN, diagnosticMessage
	/// LDAPString, referral [3] Referral OPTIONAL }. Each response names its own application tag.
	/// </summary>
	public abstract class LDAPResult : Sequence
	{
		protected LDAPResult(Enumerated resultCode, LDAPDN matchedDN, OctetString diagnosticMessage, SequenceOf referral)
			: base(resultCode, matchedDN ?? LDAPDN.EmptyString, diagnosticMessage ?? new OctetString(string.Empty))
		{
			if (referral != null)
				this.Add(new Tagged(new Identifier(Identifier.CLASS.CONTEXT, true, 3), referral, false));
		}

		public Enumerated resultCode
		{
			get { return (Enumerated)this[0]; }
		}

		protected static Identifier ApplicationIdentifier(int tag)
		{
			return new Identifier(Identifier.CLASS.APPLICATION, true, tag);
		}
	}
	#endregion

	#region Bind
	/// <summary>
	/// BindRequest ::= [APPLICATION 0] SEQUENCE { version INTEGER, name LDAPDN, authentication
	/// AuthenticationChoice }. A simple password ([0] OCTET STRING) is held as an OctetString that
	/// keeps its context tag.
	/// </summary>
	public class BindRequest : Sequence, IDNSupplier
	{
		public new const int Tag = 0;

		public BindRequest(ICodec codec, System.IO.Stream stream, int length) : base(codec, stream, length)
		{
			if (this.Size != 3)
				throw new ProtocolException("BindRequest must hold version, name and authentication.");
			this[1] = new LDAPDN((OctetString)this[1]);
			Tagged authentication = (Tagged)this[2];
			if (authentication.Identifier.Tag == 0)
			{
				OctetString simple = new OctetString((byte[])authentication);
				simple.Identifier = authentication.Identifier;
				this[2] = new Choice(simple);
			}
			else
				this[2] = new Choice(authentication);
		}

		public Integer Version
		{
			get { return (Integer)this[0]; }
		}

		public LDAPDN Name
		{
			get { return (LDAPDN)this[1]; }
		}

		public LDAPDN DN
		{
			get { return (LDAPDN)this[1]; }
		}

		public Choice Authentication
		{
			get { return (Choice)this[2]; }
		}

		public override Identifier Identifier
		{
			get { return new Identifier(Identifier.CLASS.APPLICATION, true, Tag); }
		}
	}

	/// <summary>
	/// BindResponse ::= [APPLICATION 1] SEQUENCE { COMPONENTS OF LDAPResult, serverSaslCreds [7]
	/// OCTET STRING OPTIONAL }
	/// </summary>
	public class BindResponse : LDAPResult
	{
		public new const int Tag = 1;

		public BindResponse(Enumerated resultCode) : this(resultCode, LDAPDN.EmptyString, string.Empty, null, null) {}

		public BindResponse(Enumerated resultCode, LDAPDN matchedDN, OctetString diagnosticMessage, SequenceOf referral, OctetString serverSaslCreds)
			: base(resultCode, matchedDN, diagnosticMessage, referral)
		{
			if (serverSaslCreds != null)
				this.Add(new Tagged(new Identifier(Identifier.CLASS.CONTEXT, false, 7), serverSaslCreds, false));
		}

		public override Identifier Identifier
		{
			get { return ApplicationIdentifier(Tag); }
		}
	}
	#endregion

	#region Search
	/// <summary>
	/// The scope values of SearchRequest.
	/// </summary>
	public static class Scope
	{
		public const int BaseObject = 0;
		public const int SingleLevel = 1;
		public const int WholeSubtree = 2;
	}

	/// <summary>
	/// SearchRequest ::= [APPLICATION 3] SEQUENCE { baseObject LDAPDN, scope ENUMERATED,
	/// derefAliases ENUMERATED, sizeLimit INTEGER, timeLimit INTEGER, typesOnly BOOLEAN, filter
	/// Filter, attributes AttributeSelection }. The filter is kept as decoded.
	/// </summary>
	public class SearchRequest : Sequence
	{
		public new const int Tag = 3;

		public const int BaseObject = Scope.BaseObject;
		public const int SingleLevel = Scope.SingleLevel;
		public const int WholeSubtree = Scope.WholeSubtree;

		public SearchRequest(ICodec codec, System.IO.Stream stream, int length) : base(codec, stream, length)
		{
			if (this.Size != 8)
				throw new ProtocolException("SearchRequest must hold eight elements.");
			this[0] = new LDAPDN((OctetString)this[0]);
		}

		public LDAPDN DN
		{
			get { return (LDAPDN)this[0]; }
		}

		public Enumerated ScopeValue
		{
			get { return (Enumerated)this[1]; }
		}

		public override Identifier Identifier
		{
			get { return new Identifier(Identifier.CLASS.APPLICATION, true, Tag); }
		}
	}

	/// <summary>
	/// SearchResultDone ::= [APPLICATION 5] LDAPResult
	/// </summary>
	public class SearchResultDone : LDAPResult
	{
		public new const int Tag = 5;

		public SearchResultDone(Enumerated resultCode, LDAPDN matchedDN, OctetString diagnosticMessage, SequenceOf referral)
			: base(resultCode, matchedDN, diagnosticMessage, referral) {}

		public override Identifier Identifier
		{
			get { return ApplicationIdentifier(Tag); }
		}
	}
	#endregion

	#region Update operations
	/// <summary>
	/// A request the server only routes to its handler: kept as decoded under its application tag.
	/// </summary>
	public abstract class UpdateRequest : Sequence
	{
		private readonly int _Tag;

		protected UpdateRequest(int tag, ICodec codec, System.IO.Stream stream, int length) : base(codec, stream, length)
		{
			_Tag = tag;
		}

		public override Identifier Identifier
		{
			get { return new Identifier(Identifier.CLASS.APPLICATION, true, _Tag); }
		}
	}

	/// <summary>
	/// The LDAPResult of an update operation under its application tag.
	/// </summary>
	public abstract class UpdateResponse : LDAPResult
	{
		private readonly int _Tag;

		protected UpdateResponse(int tag, Enumerated resultCode, LDAPDN matchedDN, OctetString diagnosticMessage, SequenceOf referral)
			: base(resultCode, matchedDN, diagnosticMessage, referral)
		{
			_Tag = tag;
		}

		public override Identifier Identifier
		{
			get { return ApplicationIdentifier(_Tag); }
		}
	}

	/// <summary>ModifyRequest ::= [APPLICATION 6] SEQUENCE { object LDAPDN, changes SEQUENCE OF change }</summary>
	public class ModifyRequest : UpdateRequest
	{
		public new const int Tag = 6;
		public ModifyRequest(ICodec codec, System.IO.Stream stream, int length) : base(Tag, codec, stream, length) {}
	}

	/// <summary>ModifyResponse ::= [APPLICATION 7] LDAPResult</summary>
	public class ModifyResponse : UpdateResponse
	{
		public new const int Tag = 7;
		public ModifyResponse(Enumerated resultCode, LDAPDN matchedDN, OctetString diagnosticMessage, SequenceOf referral)
			: base(Tag, resultCode, matchedDN, diagnosticMessage, referral) {}
	}

	/// <summary>AddRequest ::= [APPLICATION 8] SEQUENCE { entry LDAPDN, attributes AttributeList }</summary>
	public class AddRequest : UpdateRequest
	{
		public new const int Tag = 8;
		public AddRequest(ICodec codec, System.IO.Stream stream, int length) : base(Tag, codec, stream, length) {}
	}

	/// <summary>AddResponse ::= [APPLICATION 9] LDAPResult</summary>
	public class AddResponse : UpdateResponse
	{
		public new const int Tag = 9;
		public AddResponse(Enumerated resultCode, LDAPDN matchedDN, OctetString diagnosticMessage, SequenceOf referral)
			: base(Tag, resultCode, matchedDN, diagnosticMessage, referral) {}
	}

	/// <summary>DelRequest ::= [APPLICATION 10] LDAPDN</summary>
	public class DelRequest : LDAPDN
	{
		public new const int Tag = 10;
		public DelRequest(ICodec codec, System.IO.Stream stream, int length) : base(codec, stream, length) {}

		public override Identifier Identifier
		{
			get { return new Identifier(Identifier.CLASS.APPLICATION, false, Tag); }
		}
	}

	/// <summary>DelResponse ::= [APPLICATION 11] LDAPResult</summary>
	public class DelResponse : UpdateResponse
	{
		public new const int Tag = 11;
		public DelResponse(Enumerated resultCode, LDAPDN matchedDN, OctetString diagnosticMessage, SequenceOf referral)
			: base(Tag, resultCode, matchedDN, diagnosticMessage, referral) {}
	}

	/// <summary>ModifyDNRequest ::= [APPLICATION 12] SEQUENCE { entry, newrdn, deleteoldrdn, newSuperior [0] OPTIONAL }</summary>
	public class ModifyDNRequest : UpdateRequest
	{
		public new const int Tag = 12;
		public ModifyDNRequest(ICodec codec, System.IO.Stream stream, int length) : base(Tag, codec, stream, length) {}
	}

	/// <summary>ModifyDNResponse ::= [APPLICATION 13] LDAPResult</summary>
	public class ModifyDNResponse : UpdateResponse
	{
		public new const int Tag = 13;
		public ModifyDNResponse(Enumerated resultCode, LDAPDN matchedDN, OctetString diagnosticMessage, SequenceOf referral)
			: base(Tag, resultCode, matchedDN, diagnosticMessage, referral) {}
	}

	/// <summary>CompareRequest ::= [APPLICATION 14] SEQUENCE { entry LDAPDN, ava AttributeValueAssertion }</summary>
	public class CompareRequest : UpdateRequest
	{
		public new const int Tag = 14;
		public CompareRequest(ICodec codec, System.IO.Stream stream, int length) : base(Tag, codec, stream, length) {}
	}

	/// <summary>CompareResponse ::= [APPLICATION 15] LDAPResult</summary>
	public class CompareResponse : UpdateResponse
	{
		public new const int Tag = 15;
		public CompareResponse(Enumerated resultCode, LDAPDN matchedDN, OctetString diagnosticMessage, SequenceOf referral)
			: base(Tag, resultCode, matchedDN, diagnosticMessage, referral) {}
	}
	#endregion

	#region Extended
	/// <summary>ExtendedRequest ::= [APPLICATION 23] SEQUENCE { requestName [0] LDAPOID, requestValue [1] OCTET STRING OPTIONAL }</summary>
	public class ExtendedRequest : UpdateRequest
	{
		public new const int Tag = 23;
		public ExtendedRequest(ICodec codec, System.IO.Stream stream, int length) : base(Tag, codec, stream, length) {}
	}

	/// <summary>
	/// ExtendedResponse ::= [APPLICATION 24] SEQUENCE { COMPONENTS OF LDAPResult, responseName [10]
	/// LDAPOID OPTIONAL, responseValue [11] OCTET STRING OPTIONAL }
	/// </summary>
	public class ExtendedResponse : LDAPResult
	{
		public new const int Tag = 24;

		/// <summary>
		/// Response names RFC 4511 reserves.
		/// </summary>
		public static class ReservedResponseNames
		{
			/// <summary>
			/// Notice of Disconnection (RFC 4511, 4.4.1): the server is about to close the connection.
			/// </summary>
			public static readonly LDAPOID DisconnectionNotification = new LDAPOID("1.3.6.1.4.1.1466.20036");
		}

		public ExtendedResponse(Enumerated resultCode, LDAPDN matchedDN, OctetString diagnosticMessage, SequenceOf referral, LDAPOID responseName, OctetString response)
			: base(resultCode, matchedDN, diagnosticMessage, referral)
		{
			if (responseName != null)
				this.Add(new Tagged(new Identifier(Identifier.CLASS.CONTEXT, false, 10), new OctetString(responseName.BytesValue), false));
			if (response != null)
				this.Add(new Tagged(new Identifier(Identifier.CLASS.CONTEXT, false, 11), new OctetString(response.BytesValue), false));
		}

		public override Identifier Identifier
		{
			get { return ApplicationIdentifier(Tag); }
		}
	}
	#endregion
}
