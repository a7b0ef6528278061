/*
 * Contract for BER encoding and decoding of ASN.1 elements over streams. The generic Decode reads
 * a whole element and returns it as an object, and one overload also reports a length. The typed
 * decoders are given their length by the caller rather than reading it themselves.
 * DecodeIndentifier returns the tag together with a length. Each Encode overload writes one kind
 * of value to the stream.
 */
using System;
using System.Text;

namespace Dravodor.JalmeZo.ExternalModules.DirectoryIntegration.LDAP.Protocol.Asn1
{
	/// <summary>
	/// Coder/decoder of elements that are supplied BER.
	/// </summary>
	public interface ICodec
	{
		#region Decoding

		Object Decode(System.IO.Stream stream);

		Object Decode(System.IO.Stream stream, out int length);

		bool DecodeBoolean(System.IO.Stream stream, int length);

		long DecodeNumeric(System.IO.Stream stream, int length);

		byte[] DecodeOctetString(System.IO.Stream stream, int length);

		string DecodeCharacterString(System.IO.Stream stream, int length);

		Identifier DecodeIndentifier(System.IO.Stream stream, out int length);

		#endregion

		#region Encoding

		void Encode(Boolean value, System.IO.Stream stream);

		void Encode(Numeric value, System.IO.Stream stream);

		void Encode(Null value, System.IO.Stream stream);

		void Encode(OctetString value, System.IO.Stream stream);

		void Encode(Structured value, System.IO.Stream stream);

		void Encode(Tagged value, System.IO.Stream stream);

		void Encode(Identifier value, System.IO.Stream stream);

		#endregion
	}
}
