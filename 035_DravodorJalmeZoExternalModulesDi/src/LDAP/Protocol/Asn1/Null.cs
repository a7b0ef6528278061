/*
 * ASN.1 NULL value with universal class, primitive form and tag 5; it carries no content, and
 * encoding goes to the codec's Null overload.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1
{
	public class Null : Object
	{
		#region Member constants
		public static readonly Identifier ID = new Identifier(Identifier.CLASS.UNIVERSAL, false, Null.Tag);

		public const int Tag = 5;
		#endregion

		#region Constructors
		public Null() : base(Null.ID) {}
		#endregion

		#region Implementation
		public override void Encode(ICodec enc, System.IO.Stream outStream)
		{
			enc.Encode(this, outStream);
		}
		#endregion

		#region override object
		public override System.String ToString()
		{
			// There is no space before the label, so the output reads e.g. [UNIVERSAL 5]NULL: "".
			return base.ToString() + "NULL: \"\"";
		}
		#endregion
	}
}
