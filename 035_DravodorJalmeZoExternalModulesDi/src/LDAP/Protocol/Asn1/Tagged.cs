/*
 * Wraps a value under an application or context-specific identifier. In explicit form the codec
 * writes the tag around the child's full encoding; in implicit form the child's own identifier is
 * overwritten with the tag.
 */
using System;
using DR = Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1 {
	public class Tagged: Object {
		private bool explicit_;
		private Object content;
		public virtual bool Explicit {
			get {return explicit_;}
		}
		public Tagged(Identifier identifier, Object @object) : this(identifier, @object, true) {
			return;
		}
		public Tagged(Identifier identifier, Object @object, bool @explicit): base(identifier) {
			content=@object;
			this.explicit_=@explicit;
			// Implicit tagging changes the Identifier of the passed object itself, so that object
			// carries this tag wherever else it is used.
			if(!@explicit && content!=null) content.Identifier=identifier;
			return;
		}
		public Tagged(DR.ICodec dec, System.IO.Stream inStream, int len, Identifier identifier) : base(identifier) {
			// The content of every decoded non-universal element is kept as raw bytes, even when
			// the constructed flag is set.
			content=new OctetString(dec, inStream, len);
			return;
		}
		public override void Encode(DR.ICodec enc, System.IO.Stream outStream) {
			enc.Encode(this, outStream);
			return;
		}
		public Object Value {
			get {
				return content;
				}
			set {
				content=value;
				if(!explicit_ && value!=null) value.Identifier=this.Identifier;
				}
			}
		public static implicit operator byte[] (Tagged tagged) {
			// Throws InvalidCastException unless Value is an OctetString.
			return (byte[])(OctetString)tagged.Value;
		}
		/// <summary>
		/// Returns a <see cref="string"/> that represents the current <see cref="Object"/>.
		/// </summary>
		/// <returns>A <see cref="string"/> that represents the current <see cref="Object"/>.</returns>
		public override string ToString() {
			// The explicit form shows the tag before the content; the implicit form shows only the
			// content, which already carries the tag.
			if(explicit_) return base.ToString()+this.content.ToString();
			return content.ToString();
		}
	}
}
