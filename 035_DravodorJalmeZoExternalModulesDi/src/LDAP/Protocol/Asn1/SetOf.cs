/*
 * SET OF sharing universal tag 17 with Set, so decoded data arrives as Set; with no decoding
 * constructor, a SetOf is built from objects or converted from a decoded Set.
 */
using System;
using DR = Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1 {
	public class SetOf: Structured {
		public static readonly Identifier ID = new Identifier(Identifier.CLASS.UNIVERSAL, true, Tag);
		public const int Tag=17;
		public SetOf(): base(ID) {
			return;
		}
		public SetOf(int size): base(ID, size) {
			return;
		}
		public SetOf(params Object[] objects): base(ID, objects) {
			return;
		}
        /// <summary>
        /// Takes a snapshot of the set's children; later changes to the set are not reflected here.
        /// </summary>
        public SetOf(Set set): base(ID, set.ToArray())
        {
			return;
		}
        
		public override string ToString() {
			return base.ToString("SET OF: { ");
		}
        public static implicit operator SetOf(Object[] objects) {
			return new SetOf(objects);
        }
    }
}
