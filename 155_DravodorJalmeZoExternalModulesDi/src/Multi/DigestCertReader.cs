/*
 * Extracts a certificate serial number from a BER block by walking it depth-first in the
 * constructor and keeping the value of an INTEGER as uppercase hex. DigestReader passes it the
 * value that follows a signing-certificate-v2 OID at depth 2. Elements other than integers are
 * copied into a writer as the walk goes.
 */
using System;
using System.Formats.Asn1;
using System.Numerics;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi
{
    internal class DigestCertReader
    {
        public DigestCertReader(ReadOnlyMemory<byte> sourceBlock)
        {
            _Split(new AsnReader(sourceBlock, AsnEncodingRules.BER), new AsnWriter(AsnEncodingRules.BER), 0);
        }

        /// <summary>
        /// Stays null when the block holds no INTEGER.
        /// </summary>
        public string CertificateSerialNumber { get; private set; }

        private void _Split(AsnReader src, AsnWriter dst, int level)
        {
            while (src.HasData)
            {
                Asn1Tag tag = src.PeekTag();
                if (tag.IsConstructed)
                {
                    var contentBytes = src.PeekContentBytes();
                    src.ReadEncodedValue();

                    if (tag == Asn1Tag.SetOf)
                    {
                        dst.PushSetOf();
                    }
                    else
                    {
                        dst.PushSequence(tag);
                    }
                    _Split(new AsnReader(contentBytes, AsnEncodingRules.BER), dst, level+1);
                    if (tag == Asn1Tag.SetOf)
                    {
                        dst.PopSetOf();
                    }
                    else
                    {
                        dst.PopSequence(tag);
                    }

                }
                else
                {
                    if (tag == Asn1Tag.ObjectIdentifier)
                    {
                        var oid = src.ReadObjectIdentifier();
                        dst.WriteObjectIdentifier(oid);
                    }
                    else if (tag == Asn1Tag.Integer)
                    {
                        BigInteger x = src.ReadInteger();
                        // BigInteger hex keeps a sign digit: 0x1A2B gives "1A2B", but 255 gives
                        // "0FF" because its top bit is set.
                        CertificateSerialNumber = x.ToString("X");
                        // Return ends only this level's loop; enclosing levels keep walking, and a
                        // later INTEGER there overwrites the stored value.
                        return;
                    }
                    else
                    {
                        var contentBytes = src.ReadEncodedValue();
                        dst.WriteEncodedValue(contentBytes.Span);
                    }
                }
            }
        }

    }
}
