using System;
using System.Collections.Specialized;
using System.Text;
using Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol
{
	#region MessageID
	/// <summary>
	/// MessageID ::= INTEGER (0 .. maxInt). A response carries the ID of its request.
	/// </summary>
	public class MessageID : Integer
	{
		public MessageID(int content) : base(content) {}

		public MessageID(ICodec codec, System.IO.Stream stream, int length) : base(codec, stream, length) {}

		public static implicit operator MessageID(int value)
		{
			return new MessageID(value);
		}
	}
	#endregion

	#region LDAPDN
	/// <summary>
	/// LDAPDN ::= LDAPString, a distinguished name such as "cn=Name,oid=...,ServerUID=...": the
	/// most specific name comes first. Parse and Compile turn it into attribute/value pairs and back
	/// ("\," escapes a comma inside a value).
	/// </summary>
	public class LDAPDN : OctetString
	{
		public static readonly LDAPDN EmptyString = new LDAPDN(string.Empty);

		public LDAPDN(string content) : base(content) {}

		public LDAPDN(OctetString content) : base(content) {}

		public LDAPDN(ICodec codec, System.IO.Stream stream, int length) : base(codec, stream, length) {}

		public static implicit operator LDAPDN(string value)
		{
			return new LDAPDN(value);
		}

		/// <summary>
		/// The attribute/value pairs in order; attribute names are compared ignoring case.
		/// </summary>
		public static NameValueCollection Parse(string dn)
		{
			var result = new NameValueCollection();
			if (string.IsNullOrEmpty(dn))
				return result;
			var part = new StringBuilder();
			for (int i = 0; i <= dn.Length; i++)
			{
				if (i == dn.Length || dn[i] == ',')
				{
					string pair = part.ToString();
					part.Length = 0;
					int equals = pair.IndexOf('=');
					if (equals < 0)
						throw new ProtocolException(string.Format("Invalid distinguished name \"{0}\".", dn));
					result.Add(pair.Substring(0, equals).Trim(), pair.Substring(equals + 1).Trim());
				}
				else if (dn[i] == '\\' && i + 1 < dn.Length)
					part.Append(dn[++i]);
				else
					part.Append(dn[i]);
			}
			return result;
		}

		public static string Compile(NameValueCollection values)
		{
			var result = new StringBuilder();
			foreach (string name in values.AllKeys)
			{
				foreach (string value in values.GetValues(name))
				{
					if (result.Length > 0)
						result.Append(',');
					result.Append(name).Append('=').Append(value.Replace("\\", "\\\\").Replace(",", "\\,"));
				}
			}
			return result.ToString();
		}

		/// <summary>
		/// The name of relativeDN under parentDN.
		/// </summary>
		public static string Combine(string parentDN, string relativeDN)
		{
			if (string.IsNullOrEmpty(parentDN))
				return relativeDN;
			if (string.IsNullOrEmpty(relativeDN))
				return parentDN;
			return relativeDN + "," + parentDN;
		}
	}
	#endregion

	#region LDAPOID
	/// <summary>
	/// LDAPOID ::= OCTET STRING, a dotted object identifier.
	/// </summary>
	public class LDAPOID : OctetString
	{
		public static readonly LDAPOID EmptyString = new LDAPOID(string.Empty);

		public LDAPOID(string content) : base(content) {}

		public static implicit operator LDAPOID(string value)
		{
			return new LDAPOID(value);
		}
	}
	#endregion

	#region Attributes
	/// <summary>
	/// AttributeDescription ::= LDAPString
	/// </summary>
	public class AttributeDescription : OctetString
	{
		public AttributeDescription(string content) : base(content) {}
	}

	/// <summary>
	/// AttributeValue ::= OCTET STRING
	/// </summary>
	public class AttributeValue : OctetString
	{
		public AttributeValue(string content) : base(content) {}
	}

	/// <summary>
	/// PartialAttribute ::= SEQUENCE { type AttributeDescription, vals SET OF value AttributeValue }
	/// </summary>
	public class AttributeDescriptionAndValues : Sequence
	{
		public AttributeDescriptionAndValues(AttributeDescription type, SetOf vals) : base(type, vals) {}
	}

	/// <summary>
	/// AttributeList ::= SEQUENCE OF attribute Attribute
	/// </summary>
	public class AttributeList : SequenceOf
	{
		public AttributeList(int size) : base(size) {}

		public AttributeList(params AttributeDescriptionAndValues[] attributes) : base((Asn1.Object[])attributes) {}
	}
	#endregion

	#region Controls
	/// <summary>
	/// Controls ::= SEQUENCE OF control Control; each control stays as decoded (a SEQUENCE of
	/// controlType, criticality and controlValue).
	/// </summary>
	public class Controls : SequenceOf
	{
		public Controls(ICodec codec, System.IO.Stream stream, int length) : base(codec, stream, length) {}
	}
	#endregion

	#region ProtocolException
	/// <summary>
	/// A request that breaks the LDAP message syntax; the server answers it with a notice of
	/// disconnection.
	/// </summary>
	public class ProtocolException : Exception
	{
		public ProtocolException(string message) : base(message) {}

		public ProtocolException(string message, Exception innerException) : base(message, innerException) {}
	}
	#endregion
}
