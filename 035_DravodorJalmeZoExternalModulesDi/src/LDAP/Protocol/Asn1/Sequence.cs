/*
 * ASN.1 SEQUENCE, a constructed universal element with tag 16 whose ordered children are held by
 * Structured; Codec.Decode builds one for every universal tag-16 element.
 */
using System;
using DR = Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1 {
	public class Sequence: Structured {
		private static readonly Identifier ID = new Identifier(Identifier.CLASS.UNIVERSAL, true, Tag);
		public const int Tag=16;
		public Sequence(): base(ID, 10) {
			return;
		}
		public Sequence(int size): base(ID, size) {
			return;
		}
		public Sequence(params Object[] newContent): base(ID, newContent) {
			return;
		}
		/// <summary>
		/// Copies the element references into a new list, so adding to one sequence leaves the
		/// other unchanged.
		/// </summary>
		public Sequence(Sequence sequence): this(sequence.ToArray()) {
			return;
		}
		/// <summary>
		/// Reads children until len content bytes are consumed.
		/// </summary>
		public Sequence(DR.ICodec dec, System.IO.Stream inStream, int len): base(ID) {
			DecodeStructured(dec, inStream, len);
			return;
		}
		public override string ToString() {
		return base.ToString("SEQUENCE: { ");
		}
		public static implicit operator Sequence(Object[] x) {
			return new Sequence(x);
		}
	}
}
