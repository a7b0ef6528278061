/*
 * Base for constructed ASN.1 values: it keeps children in order in a list and encodes them through
 * the codec's Structured overload.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DR = Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1 {
	public abstract class Structured: Object {
		private List<Object> content;
		protected internal Structured(Identifier id): this(id, 10) {
			return;
		}
		protected internal Structured(Identifier id, int size) : base(id) {
			content=new List<Object>(size);
			return;
		}
		protected internal Structured(Identifier id, Object[] newContent) : base(id) {
			content=new List<Object>(newContent);
			return;
		}
		public override void Encode(DR.ICodec enc, System.IO.Stream outStream) {
			enc.Encode(this, outStream);
			return;
		}
		/// <summary>
		/// len is the content length from the parent header, and each child's total encoded size is
		/// subtracted from it. A size of zero, or one larger than what remains, throws, so children
		/// cannot run past their parent. For example, len 6 holding 04 01 41 04 01 42 decodes two
		/// strings of size 3.
		/// </summary>
		protected internal void DecodeStructured(DR.ICodec dec, System.IO.Stream inStream, int len) {
			int l;
			while(len>0) {
				Add(dec.Decode(inStream, out l));
				if(l<=0 || l>len) throw new System.IO.IOException("Element length exceeds enclosing element.");
				len-=l;
				}
			return;
		}
		public Object[] ToArray() {
			return content.ToArray();
		}
		public void Add(Object val) {
			content.Add(val);
			return;
		}
		public void AddRange(params Object[] vals) {
			content.AddRange(vals);
			return;
		}
		public Object this[int index] {
			get {return content[index];}
			set {content[index]=value;}
		}
		public int Size {
			get {return content.Count;}
		}
		/// <summary>
		/// Produces text such as "&lt;base text&gt; SEQUENCE: { a, b }", appending each child's
		/// ToString separated by commas.
		/// </summary>
		public virtual string ToString(string type) {
			StringBuilder sb=new StringBuilder();
			sb.Append(type);
			for(int i=0; i<Size; i++) {
				sb.Append(this.content[i]);
				if(i!=Size-1) sb.Append(", ");
				}
			sb.Append(" }");
			return base.ToString()+" "+sb.ToString();
		}
		/// <summary>
		/// Returns a fresh array, so modifying it leaves the structure unchanged.
		/// </summary>
		public static implicit operator Object[] (Structured x) {
			return x.ToArray();
		}
	}
}
