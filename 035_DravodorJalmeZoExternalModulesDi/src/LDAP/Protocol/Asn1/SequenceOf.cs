/*
 * SEQUENCE OF with the same universal tag 16 as Sequence, so both encode identically and
 * Codec.Decode returns decoded tag-16 data as Sequence, never as this type.
 */
using System;
using DR = Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1 {
	public class SequenceOf: Structured {
		public static readonly Identifier ID = new Identifier(Identifier.CLASS.UNIVERSAL, true, Tag);
		public const int Tag=16;
		public SequenceOf(): base(ID) {
			return;
		}
		public SequenceOf(int size): base(ID, size) {
			return;
		}
		/// <summary>
		/// The Sequence converts to Object[] through Structured's implicit operator, which copies
		/// its current children.
		/// </summary>
		public SequenceOf(Sequence sequence): base(ID, sequence) {
			return;
		}
		public SequenceOf(params Object[] objects): base(ID, objects) {
			return;
		}
		public SequenceOf(DR.ICodec dec, Stream inStream, int len): base(ID) {
			DecodeStructured(dec, inStream, len);
			return;
		}
		public override string ToString() {
			return base.ToString("SEQUENCE OF: { ");
		}
	}
}
