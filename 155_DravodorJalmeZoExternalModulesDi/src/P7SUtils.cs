/*
 * Separates a PKCS#7 file with embedded content into a detached signature and a data file, and
 * puts the two back together. Split copies the BER tree into a writer but drops the constructed
 * value that follows an id-data OID (1.2.840.113549.1.7.1) and writes its OCTET STRING bytes to
 * the data file instead. Combine copies a signature tree and, after each id-data OID not directly
 * inside a SET OF, inserts an explicit [0] that wraps the data file's bytes as an OCTET STRING.
 */
using System;
using System.Formats.Asn1;
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components
{
    public class P7SUtils
    {
        private const string _ID_DATA = "1.2.840.113549.1.7.1";

        public static bool Split(string singAndDataName, string signName, string dataName)
        {
            var reader = new AsnReader(new ReadOnlyMemory<byte>(File.ReadAllBytes(singAndDataName)), AsnEncodingRules.BER);
            var writer = new AsnWriter(AsnEncodingRules.BER);

            // File.Delete does nothing when the file is absent, but throws when its directory does
            // not exist.
            File.Delete(dataName);
            _Split(reader, writer, dataName);

            // The signature file is written even when no content was found; it then holds a copy
            // of the input.
            File.WriteAllBytes(signName, writer.Encode());
            // A file with the data name from an earlier run was removed above, so this reflects this run only.
            return File.Exists(dataName);
        }

        private static void _Split(AsnReader src, AsnWriter dst, string dataname)
        {
            // The flag is per level, so only a constructed sibling after id-data counts as
            // content; an id-data OID with nothing after it at its level changes nothing.
            bool useData = false;

            while (src.HasData)
            {
                Asn1Tag tag = src.PeekTag();
                if (tag.IsConstructed)
                {
                    var contentBytes = src.PeekContentBytes();
                    src.ReadEncodedValue();

                    // The dropped value is read as the explicit [0] wrapper, and its first element
                    // is taken as the content.
                    if (useData)
                    {
                        AsnReader a = new AsnReader(contentBytes, AsnEncodingRules.BER);
                        ReadOnlyMemory<byte> data;
                        // A constructed OCTET STRING makes this return false: no data file is
                        // written, Split returns false, and the wrapper is still left out.
                        if (a.TryReadPrimitiveOctetString(out data))
                        {
                            File.WriteAllBytes(dataname, data.ToArray());
                        }
                        useData = false;
                    }
                    else
                    {
                        if (tag == Asn1Tag.SetOf)
                        {
                            dst.PushSetOf();
                        }
                        else
                        {
                            dst.PushSequence(tag);
                        }
                        _Split(new AsnReader(contentBytes, AsnEncodingRules.BER), dst, dataname);
                        if (tag == Asn1Tag.SetOf)
                        {
                            dst.PopSetOf();
                        }
                        else
                        {
                            dst.PopSequence(tag);
                        }
                    }
                }
                else
                {
                    if (tag == Asn1Tag.ObjectIdentifier)
                    {
                        var oid = src.ReadObjectIdentifier();
                        useData = (oid == _ID_DATA);
                        dst.WriteObjectIdentifier(oid);
                    }
                    else
                    {
                        var contentBytes = src.ReadEncodedValue();
                        dst.WriteEncodedValue(contentBytes.Span);
                    }
                }
            }
        }

        public static void Combine(string signName, string dataName, string singAndDataName)
        {
            var reader = new AsnReader(new ReadOnlyMemory<byte>(File.ReadAllBytes(signName)), AsnEncodingRules.BER);
            var writer = new AsnWriter(AsnEncodingRules.BER);

            // isSet starts false because the top level has no enclosing SET.
            _Combine(reader, writer, dataName, false);

            File.WriteAllBytes(singAndDataName, writer.Encode());
        }

        private static void _Combine(AsnReader src, AsnWriter dst, string dataName, bool isSet)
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
                    // The child level learns whether its parent is a SET OF, which decides whether
                    // content is inserted there.
                    _Combine(new AsnReader(contentBytes, AsnEncodingRules.BER), dst, dataName, tag == Asn1Tag.SetOf);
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
                        // Skipping set members keeps an id-data OID used as an attribute value, as
                        // in a content-type attribute, from receiving content.
                        if (!isSet && oid == _ID_DATA)
                        {
                            Asn1Tag tag0 = new Asn1Tag(TagClass.ContextSpecific, 0, true);
                            // PushSequence with a context tag gives explicit [0] tagging around
                            // the OCTET STRING.
                            dst.PushSequence(tag0);
                            // The data file is read again at each insertion point.
                            ReadOnlySpan<byte> data = File.ReadAllBytes(dataName);
                            dst.WriteOctetString(data);
                            dst.PopSequence(tag0);
                        }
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
