/*
 * Holds an ASN.1 OCTET STRING as a byte array and converts it to and from text as UTF-8. Implicit
 * conversions let callers pass strings or byte arrays wherever an OctetString is expected.
 */
using System;
using System.Text;
using DR = Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1 {
	public class OctetString: Object {
		protected internal static readonly Identifier ID=new Identifier(Identifier.CLASS.UNIVERSAL, false, Tag);
		private byte[] content;
		public const int Tag=4;
		/// <summary>
		/// Stores the given array reference itself, so later changes to that array show up in this
		/// value.
		/// </summary>
		public OctetString(byte[] content): base(ID) {
			this.content=content;
			return;
		}
		public OctetString(string content): base(ID) {
			this.content=Encoding.UTF8.GetBytes(content);
			return;
		}
		public OctetString(OctetString octetString): this(octetString.BytesValue) {
			return;
		}
		public OctetString(DR.ICodec dec, System.IO.Stream inStream, int len): base(ID) {
			// A zero length yields an empty array without reading from the stream.
			content=(len>0) ? dec.DecodeOctetString(inStream, len) : new byte[0];
			return;
		}
		public override void Encode(DR.ICodec enc, System.IO.Stream outStream) {
			enc.Encode(this, outStream);
			return;
		}
        public byte[] BytesValue {
            get {
				return content;
            }
        }
        /// <summary>
        /// Decoded from the bytes again on every access; nothing is cached.
        /// </summary>
        public string StringValue {
            get {
				return Encoding.UTF8.GetString(content);
            }
        }
        public static implicit operator string (OctetString s) {
            return s.StringValue;
        }
        public static implicit operator OctetString(string s) {
            return new OctetString(s);
        }
        public static implicit operator byte[] (OctetString s) {
            return s.BytesValue;
        }
        public static implicit operator OctetString(byte[] s) {
            return new OctetString(s);
        }
        public override string ToString() {
			return String.Format("{0} OCTET STRING: \"{1}\"", base.ToString(), StringValue);
		}
	}
}
