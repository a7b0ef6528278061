/*
 * ASN.1 SET, a constructed universal element with tag 17. Codec.Decode builds one for each
 * universal tag-17 element, and its constructor reads children until the given content length is
 * consumed.
 */
using DR = Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1 {
	public class Set: Structured {
		public static readonly Identifier ID = new Identifier(Identifier.CLASS.UNIVERSAL, true, Tag);
		public const int Tag=17;
		public Set(): base(ID) {
			return;
		}
		public Set(int size): base(ID, size) {
			return;
		}
		public Set(DR.ICodec dec, Stream inStream, int len): base(ID) {
			DecodeStructured(dec, inStream, len);
			return;
		}
		public override string ToString() {
			return base.ToString("SET: { ");
		}
	}
}
