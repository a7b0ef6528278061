/*
 * Defines LDAP protocol operations as ASN.1 types: a search result entry, a search result
 * reference, a substring filter and the unbind request. Each keeps its base type's content
 * handling but overrides Identifier to return a new APPLICATION-class identifier with its own tag
 * number. The server dispatches on that number.
 */
using System;
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol
{
	#region Search
	#region SearchResult
	#region SearchResultEntry
	public class SearchResultEntry : Sequence
	{
		/// <summary>
		/// new hides the inherited Tag constant, so Tag inside this class means 4.
		/// </summary>
		public new const int Tag = 4;

		public virtual LDAPDN objectName
		{
			get {return (LDAPDN)this[0];}
		}

		public virtual AttributeList attributes
		{
			get {return (AttributeList)this[1];}
		}

		public SearchResultEntry(
			Asn1.ICodec dec,
			System.IO.Stream in_Renamed,
			int len) : base(dec, in_Renamed, len)
		{
			// The decoded first element arrives as a plain OctetString and is replaced by an
			// LDAPDN; without this the objectName cast would fail.
			this[0] = new LDAPDN((OctetString)this[0]);
		}

		public SearchResultEntry(LDAPDN objectName, SequenceOf attributes) : base(new Asn1.Object[] {objectName, attributes}) {}

		public override Asn1.Identifier Identifier
		{
			// A new identifier is built on every read, so a value stored through the inherited
			// setter is never returned.
			get {return new Asn1.Identifier(Asn1.Identifier.CLASS.APPLICATION, true, Tag);}
		}
	}
	#endregion
	#region SearchResultReference
	public class SearchResultReference : SequenceOf
	{
		public new const int Tag = 19;

		public SearchResultReference(
			Asn1.ICodec dec,
			System.IO.Stream in_Renamed,
			int len) : base(dec, in_Renamed, len)
		{}

		public override Asn1.Identifier Identifier
		{
			get {return new Asn1.Identifier(Asn1.Identifier.CLASS.APPLICATION, true, Tag);}
		}
	}
	#endregion
	#endregion
	#region SearchRequest
	public class SubstringFilter : Sequence
	{
		public SubstringFilter(AttributeDescription type, SequenceOf substrings) : base(2)
		{
			this.AddRange(new Asn1.Object[] {type, substrings});
		}
	}
	#endregion
	#endregion

	#region Unbind
	public class UnbindRequest : Asn1.Null
	{
		public new const int Tag = 2;

		public UnbindRequest() {}

		/// <summary>
		/// Nothing is read from the stream and the length is ignored, since NULL content is empty.
		/// </summary>
		public UnbindRequest(
			Asn1.ICodec codec,
			System.IO.Stream stream,
			int lenght) {}

		/// <summary>
		/// Primitive APPLICATION tag 2, unlike the constructed identifiers of the search result
		/// types.
		/// </summary>
		public override Asn1.Identifier Identifier{get {return new Asn1.Identifier(Asn1.Identifier.CLASS.APPLICATION, false, UnbindRequest.Tag);}}
	}
	#endregion
}
