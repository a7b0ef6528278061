/*
 * Wraps a bool as an ASN.1 BOOLEAN value with universal class, primitive form and tag 1. It is
 * built either from a bool or by having a codec read len bytes from a stream. Encoding goes back
 * to the codec's Boolean overload, and the implicit conversions let callers pass bool and Boolean
 * interchangeably.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1
{
	public class Boolean : Object 
	{
		#region Member fields
		private bool _Value;
		#endregion

		#region Member constants
		public static readonly Identifier ID = new Identifier(Identifier.CLASS.UNIVERSAL, false, Boolean.Tag);

		public const int Tag = 1;
		#endregion
		#region Constructors
		public Boolean(bool value) : base(Boolean.ID)
		{
			_Value = value;
		}

		public Boolean(
			ICodec dec,
			System.IO.Stream inStream,
			int len) : base(Boolean.ID)
		{
			_Value = dec.DecodeBoolean(inStream, len);
		}
		#endregion

		#region Implementation
		public override void Encode(ICodec enc, System.IO.Stream outStream)
		{
			enc.Encode(this, outStream);
		}
		#endregion

		#region Attributes
		public bool Value
		{
			get {return _Value;}
		}
		#endregion

		#region override object
		public override System.String ToString()
		{
			return base.ToString() + " BOOLEAN: " + _Value.ToString();
		}
		#endregion

		#region Operator overloads
		public static implicit operator Boolean(bool value)
		{
			return new Boolean(value); 
		}

		/// <summary>
		/// The field is read directly, so converting a null Boolean to bool throws
		/// NullReferenceException.
		/// </summary>
		public static implicit operator bool(Boolean value)
		{
			return value._Value;
		}
		#endregion
	}
}
