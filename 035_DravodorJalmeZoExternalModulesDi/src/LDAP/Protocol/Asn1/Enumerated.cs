/*
 * ASN.1 ENUMERATED value with universal class, primitive form and tag 10, stored as a long through
 * Numeric. A decoder builds it from the numeric the codec reads from len bytes of the stream.
 * Encoding uses the codec's Numeric overload, the same one Integer uses.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1
{
	public class Enumerated : Numeric
	{
		#region Member constants
		public static readonly Identifier ID = new Identifier(Identifier.CLASS.UNIVERSAL, false, Enumerated.Tag);

		public const int Tag = 10;
		#endregion
		#region Contructors
		public Enumerated(int content) : base(Enumerated.ID, content) { }

		public Enumerated(long content) : base(Enumerated.ID, content) { }

		public Enumerated(
			ICodec dec,
			System.IO.Stream inStream,
			int len) : base(Enumerated.ID, dec.DecodeNumeric(inStream, len)) { }
		#endregion

		#region Implementation
		public override void Encode(ICodec enc, System.IO.Stream outStream)
		{
			// The cast selects the codec's Numeric overload at compile time.
			enc.Encode((Numeric)this, outStream);
		}
		#endregion

		#region override object
		public override System.String ToString()
		{
			return base.ToString() + " ENUMERATED: " + LongValue.ToString();
		}
		#endregion

		#region Operator overloads
		public static implicit operator Enumerated(int x)
		{
			return new Enumerated(x); 
		}

		public static implicit operator int(Enumerated x)
		{
			// IntValue truncates, so a stored 4294967297 (2^32 + 1) converts to 1.
			return x.IntValue; 
		}
		#endregion
	}
}
