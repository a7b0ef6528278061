/*
 * Stands for whichever ASN.1 alternative was chosen, passing on encoding, identifier access and
 * text to the wrapped content object. The base is given no identifier of its own. Content must be
 * set before Encode, Identifier or ToString is used, because each of them dereferences it.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1
{
	public class Choice : Object
	{
		#region Member fields
		private Object content;
		#endregion

		#region Contructors (builder)
		public Choice(Object content) : base(null/*id*/)
		{
			this.content = content;
		}

		protected internal Choice() : base(null/*id*/)
		{
			content = null;
		}
		#endregion

		#region Implementation
		public override void Encode(ICodec enc, System.IO.Stream outStream)
		{
			content.Encode(enc, outStream);
		}
		#endregion

		#region Attributes
		public Object Value
		{
			get {return content;}
			set {content = value;}
		}

		public override Identifier Identifier
		{
			get {return content.Identifier;}
			// This writes to the wrapped object's identifier, so a shared ID instance held by that
			// object changes too.
			set {content.Identifier = value;}
		}
		#endregion

		#region override: object
		public override System.String ToString()
		{
			return content.ToString();
		}
		#endregion
	}
}
