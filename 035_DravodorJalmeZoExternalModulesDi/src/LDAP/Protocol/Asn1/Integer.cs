/*
 * ASN.1 INTEGER value with universal class, primitive form and tag 2, holding a long through
 * Numeric. It can be made from an int, from a long, by copying another Integer's value, or by
 * decoding len bytes from a stream. Encoding goes through the codec's Numeric overload.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1
{
	public class Integer : Numeric
	{
		#region Member constants
		public static readonly Identifier ID = new Identifier(Identifier.CLASS.UNIVERSAL, false, Integer.Tag);

		public const int Tag = 2;
		#endregion

		#region Constructors
		public Integer(int content) : base(Integer.ID, content) {}

		public Integer(long content) : base(Integer.ID, content) {}

		/// <summary>
		/// A null argument throws when its LongValue is read.
		/// </summary>
		public Integer(Integer content) : base(Integer.ID, content.LongValue) {}

		public Integer(
			ICodec dec,
			System.IO.Stream inStream,
			int len) : base(Integer.ID, dec.DecodeNumeric(inStream, len)) {}
		#endregion

		#region Implementation
		public override void Encode(ICodec enc, System.IO.Stream outStream)
		{
			enc.Encode((Numeric)this, outStream);
		}
		#endregion

		#region override object
		public override System.String ToString()
		{
			return base.ToString() + " INTEGER: " + LongValue.ToString();
		}
		#endregion
	}
}
