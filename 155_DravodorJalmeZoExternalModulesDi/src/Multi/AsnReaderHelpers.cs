/*
 * Small static decoders that turn single BER values into strings, byte arrays and times, plus a
 * hex formatter.
 */
using System;
using System.Formats.Asn1;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi
{
    internal class AsnReaderHelpers
    {
        /// <summary>
        /// Returns null for constructed values and OIDs; any other primitive universal string is
        /// read using the string type given by its own tag.
        /// </summary>
        public static string GetString(AsnReader src)
        {
            Asn1Tag tag0 = src.PeekTag();
            if (tag0.IsConstructed)
            {
                return null;
            }
            else if (tag0 == Asn1Tag.ObjectIdentifier)
            {
                return null;
            }

            if (tag0.TagClass == TagClass.Universal)
            {
                return src.ReadCharacterString((UniversalTagNumber)tag0.TagValue);
            }
            return src.ReadCharacterString(UniversalTagNumber.UTF8String);
        }

        /// <summary>
        /// Parses the bytes as one BER value and decodes it as the overload above does.
        /// </summary>
        public static string GetString(ReadOnlyMemory<byte> val)
        {
            return GetString(new AsnReader(val, AsnEncodingRules.BER));
        }

        /// <summary>
        /// Gives uppercase hex with no separators; e.g. bytes 0x0A, 0xFF give "0AFF".
        /// </summary>
        public static string GetByteHex(byte[] data)
        {
            // remove -
            return BitConverter.ToString(data).Replace("-", "");
        }

        public static byte[] GetOctetString(ReadOnlyMemory<byte> val)
        {
            var src = new AsnReader(val, AsnEncodingRules.BER);
            // Under BER both primitive and constructed OCTET STRING forms are accepted; any other
            // tag throws.
            return src.ReadOctetString();
        }


        public static DateTime GetUTCTime(ReadOnlyMemory<byte> val)
        {
            var src = new AsnReader(val, AsnEncodingRules.BER);

            var dtoffset = src.ReadUtcTime();
            // The UTC instant is converted to the machine's local zone, so the result has Kind
            // Local and its clock value depends on where the code runs.
            return dtoffset.UtcDateTime.ToLocalTime();
        }

    }
}
