/*
 * Reads and writes ASN.1 values in the basic encoding used by LDAP, one identifier-length-content
 * triple at a time. Decode reads the identifier and the length, then hands the stream to the
 * constructor of the matching value class. Structured and tagged constructors call back into this
 * codec, so decoding recurses through nested elements, bounded by a per-thread depth counter.
 * Encoding runs the other way: each value's Encode calls the matching overload here. Structured
 * and explicitly tagged values encode their children into a buffer first, because the length must
 * be written before the content.
 */
using System;
using System.Text;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1.LBER {
    public class Codec: ICodec {
		/// <summary>
		/// Shared instance; the codec keeps no per-instance fields, only the per-thread nesting
		/// counter.
		/// </summary>
		public static readonly Codec Instance=new Codec();
		private const int _MaxNestingDepth=32;
		/// <summary>
		/// Counts how deeply Decode calls are nested on the current thread; each thread has its own
		/// count, so decoders running on different threads do not affect each other.
		/// </summary>
		[ThreadStatic]
		private static int _NestingDepth;
		public virtual Object Decode(System.IO.Stream stream) {
			int l;
			return Decode(stream, out l);
		}
		/// <summary>
		/// totalLength returns the full encoded size of the element: identifier octets plus length
		/// octets plus content. For example 04 03 41 42 43 gives 1+1+3=5, and
		/// Structured.DecodeStructured subtracts this from the remaining content length.
		/// </summary>
		public virtual Object Decode(System.IO.Stream stream, out int totalLength) {
			Identifier id=this.DecodeIndentifier(stream, out totalLength);
			int len2;
			int len=this._DecodeLength(stream, out len2);
			// Indefinite length (-1) is rejected here, so constructors only receive lengths from 0
			// up to 10 MiB.
			_ValidateLength(len);
			totalLength+=len2+len;
			// The counter is checked before descending; children are decoded inside the
			// constructors below, so each nesting level adds one, and the finally block restores
			// the count even when decoding throws.
			if(_NestingDepth>=_MaxNestingDepth) throw new System.IO.IOException("Element nesting is too deep.");
			_NestingDepth++;
			try {
				if(id.Universal) { 
					switch(id.Tag) {
						case Sequence.Tag:	return new Sequence(this, stream, len);
						case Set.Tag:		return new Set(this, stream, len);
						case Boolean.Tag:	return new Boolean(this.DecodeBoolean(stream, len));
						case Integer.Tag:	return new Integer(this, stream, len);
						case OctetString.Tag: return new OctetString(this, stream, len);
						case Enumerated.Tag:return new Enumerated(this, stream, len);
						case Null.Tag:		return new Null();
						default:			throw new ApplicationException(String.Format("Unknown tag {0}.", id.Tag));
					}
				} else { // application or context specific:
					// Application and context-specific elements are not interpreted; the Tagged
					// constructor keeps their content as raw octets.
					return new Tagged(this, stream, len, (Identifier)id.Clone());
				}
			} finally {
				_NestingDepth--;
			}
		}
		public bool DecodeBoolean(System.IO.Stream stream, int length) {
			return _StrictReadBytes(stream, length)[0]!=0;
		}
		/// <summary>
		/// Big-endian two's complement: a set top bit in the first octet seeds val with -1 so the
		/// result is sign-extended, e.g. FF 7F yields -129 while 00 80 yields 128.
		/// </summary>
		public long DecodeNumeric(System.IO.Stream stream, int length) {
			Codec._ValidateLength(length);
			long val=0;
			byte octet=_StrictReadByte(stream);
			if((octet & 0x80)!=0) val=-1;
			val=(val<<8)|octet;
			for(int i=1; i<length; i++) {
				octet=_StrictReadByte(stream);
				val=(val<<8)|octet;
				}
			return val;
		}
		public byte[] DecodeOctetString(System.IO.Stream stream, int length) {
			return _StrictReadBytes(stream, length);
		}
        public string DecodeCharacterString(System.IO.Stream stream, int length)
        {
            return Encoding.UTF8.GetString(_StrictReadBytes(stream, length));
        }
		/// <summary>
		/// In the first octet, bits 8-7 give the class, bit 6 the constructed flag and bits 5-1 the
		/// tag number; the out length counts every identifier octet read.
		/// </summary>
		public Identifier DecodeIndentifier(System.IO.Stream stream, out int length) {
			Identifier id=new Identifier();
			length=0;
			byte tag=_StrictReadByte(stream); length=1;
			id.Asn1Class=(Identifier.CLASS)(tag>>6);
			id.Constructed=(tag&0x20)!=0;
			int tagNumber=(int)(tag & 0x1F);
			// Tag number 31 signals the multi-octet form: each following octet carries 7 bits,
			// most significant first, until one has its top bit clear. For example 1F 81 00 gives
			// tag 128 with length 3.
			if(tagNumber==0x1F) { // long form of contextSpecificTag>30:
				tagNumber=0;
				do {
					tag=_StrictReadByte(stream); length++;
					tagNumber=tagNumber<<7 | (tag & 0x7F);
				} while((tag & 0x80)!=0);
			}
			id.Tag=tagNumber;
			return id;
		}
		private int _DecodeLength(System.IO.Stream stream, out int encodedLength) {
			// returns -1 for un-defined length
			int len;
			byte octet=_StrictReadByte(stream); encodedLength=1;
			if(octet==0x80) {
				// undefined length (must be compensated with zero-tags at end)
				len=-1;
			} else if(octet<0x80)	{
				// definite length
				len=octet;
			} else {
				// multi-byte length:
				len=0;
				// octet&0x7F number of octets in the length part
				octet&=0x7F;
				// The low 7 bits of the first octet count the big-endian length octets that
				// follow, e.g. 82 01 2C gives 300 with encodedLength 3.
				for(; octet>0; octet--) {
					byte d=_StrictReadByte(stream); encodedLength++;
					len=(len<<8)+d;
				}
			}
			return len;
		}
		private static void _ValidateLength(int length) {
			if(length<0) throw new System.IO.IOException("Element length is not definite.");
			// The 10 MiB cap bounds the buffer allocated for a single element before any of its
			// content is read.
			if(length>10*1024*1024) throw new System.IO.IOException("Element length is too big.");
			return;
		}
		/// <summary>
		/// Stream.Read may return fewer bytes than requested, so this loops until the array is
		/// full; a return of zero or less means the stream ended early.
		/// </summary>
		private static void _StrictReadBytes(System.IO.Stream stream, byte[] bytes) {
			int offset=0;
			while(offset<bytes.Length) {
				int n=stream.Read(bytes, offset, bytes.Length-offset);
				if(n<=0) throw new System.IO.EndOfStreamException("LBER: decode error: EOF");
				offset+=n;
			}
			return;
		}
		private static byte[] _StrictReadBytes(System.IO.Stream stream, int length) {
			Codec._ValidateLength(length);
			byte[] bytes=new byte[length];
			Codec._StrictReadBytes(stream, bytes);
			return bytes;
		}
		private static byte _StrictReadByte(System.IO.Stream stream) {
			int b=stream.ReadByte();
			if(b<0) throw new System.IO.EndOfStreamException("LBER: decode error: EOF");
			return (byte)b;
		}


		public virtual void Encode(Boolean value, System.IO.Stream stream) {
			Encode(value.Identifier, stream);
			stream.WriteByte(1); // length
			stream.WriteByte(value ? (byte)0xFF : (byte)0);
		}

		public void Encode(Numeric value, System.IO.Stream stream) {
			byte[] buf=new byte[8];
			byte n;
			long v=value.LongValue;
			long filler=(v<0) ? -1 : 0;
			long msb=filler & 0x80;
			// Fills buf least significant byte first. It stops once the remaining value is pure
			// sign fill and the last byte's top bit already matches the sign, which gives the
			// shortest two's-complement form: 5 -> 05, 128 -> 00 80, -1 -> FF.
			for(n=0; n==0 || (v!=filler || (buf[n-1] & 0x80)!=msb); n++, v>>=8) {
				buf[n]=(byte)(v & 0xFF);
				}
			Encode(value.Identifier, stream);
			// The content is at most 8 bytes, so the single-octet short length form always fits.
			stream.WriteByte(n); // length
			for(int i=n-1; i>=0; i--) stream.WriteByte(buf[i]);
			return;
		}
		public void Encode(Null value, System.IO.Stream stream) {
			Encode(value.Identifier, stream);
			stream.WriteByte(0); // length
			return;
		}
		public void Encode(OctetString value, System.IO.Stream stream) {
			Encode(value.Identifier, stream);
			byte[] valBytes=value.BytesValue;
			this._EncodeLength(valBytes.Length, stream);
			stream.Write(valBytes, 0, valBytes.Length);
			return;
		}
		public void Encode(Structured value, System.IO.Stream stream) {
			Encode(value.Identifier, stream);
			Object[] objects=value.ToArray();
			// Children go into a temporary buffer because the definite length must be written
			// before them and is known only afterwards.
			using(System.IO.MemoryStream tmpStream=new System.IO.MemoryStream()) {
				for(int i=0; i<objects.Length; i++) objects[i].Encode(this, tmpStream);
				this._EncodeLength((int)tmpStream.Length, stream);
				byte[] bytes=tmpStream.ToArray();
				stream.Write(bytes, 0, bytes.Length);
				}
			return;
		}
		public void Encode(Tagged value, System.IO.Stream stream) {
			// Explicit tagging wraps the child's complete encoding, identifier included, inside
			// the tag. Implicit tagging writes only the child, whose identifier the Tagged object
			// has already replaced with its own.
			if(value.Explicit) {
				this.Encode(value.Identifier, stream);
				using(System.IO.MemoryStream tmpStream=new System.IO.MemoryStream()) {
					value.Value.Encode(this, tmpStream);
					this._EncodeLength((int)tmpStream.Length, stream);
					byte[] bytes=tmpStream.ToArray();
					stream.Write(bytes, 0, bytes.Length);
					}
			} else
				value.Value.Encode(this, stream);
			return;
		}
		public void Encode(Identifier value, System.IO.Stream stream) {
			Identifier.CLASS cls=value.Asn1Class;
			int tag=value.Tag;
			byte id=(byte)((int)cls << 6 | ((value.Constructed) ? 0x20 : 0));
			// Tags up to 29 fit in the low five bits; larger tags write 0x1F followed by base-128
			// digits.
			if(tag<0x1E) {
				stream.WriteByte((byte)(id | tag));
				return;
			}
			stream.WriteByte((byte)(id | 0x1F));
			this._EncodeTagInteger(tag, stream);
			return;
		}
		private void _EncodeLength(int length, System.IO.Stream stream) { // length>=0
			if(length<128) {
				stream.WriteByte((byte)length);
				return;
				}
			// Long form: the length bytes are collected least significant first, then written in
			// reverse after 0x80|count, e.g. 1000 becomes 82 03 E8.
			byte[] lenBytes=new byte[4];
			byte n=0;
			for(; length!=0; n++, length>>=8) lenBytes[n]=(byte)(length & 0xFF);
			stream.WriteByte((byte)(0x80 | n)); // # of length bytes
			// now encode the octets in reverse order:
			for(int j=n-1; j>=0; j--) stream.WriteByte(lenBytes[j]);
			return;
		}
		/// <summary>
		/// Splits the tag into 7-bit groups, least significant first. It then writes them most
		/// significant first, with the continuation bit set on all but the last, e.g. 128 -&gt; 81
		/// 00.
		/// </summary>
		private void _EncodeTagInteger(int val, System.IO.Stream stream) {
			byte[] b=new byte[5];
			int n=0;
			while(val!=0) {
				b[n]=(byte)(val & 0x7F);
				val>>=7;
				n++;
			}
			// first byte shouldn't have the high order bit set:
			for(int i=n-1; i>0; i--) { // b[0] written last
				stream.WriteByte((byte)(b[i] | 0x80));
				}
			stream.WriteByte(b[0]);
			return;
		}
    }
}
