/*
 * Scans one block of signed data for a timestamp and a signing-certificate serial and returns them
 * as a DigestInfo. _Split walks the block depth-first. When a TSTInfo OID appears at depth 7, or a
 * signing-certificate-v2 OID at depth 2, the next constructed sibling goes to TsInfoReader or to
 * DigestCertReader. The result lands in one lazily created DigestInfo, and Load rejects a result
 * without a signing time.
 */
using System;
using System.Formats.Asn1;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi
{
    internal class DigestReader
    {
        private const string _SIGNING_CERT_V2 = "1.2.840.113549.1.9.16.2.47";
        private const string _TS_INFO = "1.2.840.113549.1.9.16.1.4";

        /// <summary>
        /// It is never reset, so a second Load on the same instance starts from the earlier result.
        /// </summary>
        private DigestInfo _ResultDigestInfo = null;

        /// <summary>
        /// Depth 0 is the top-level elements of srcData, and each constructed value entered adds
        /// one.
        /// </summary>
        private const int _REQUIRED_RECURSION_LEVEL = 2;
        private const int _TS_INFO_LEVEL = 7;


        public DigestReader()
        {
        }

        public DigestInfo Load(ReadOnlyMemory<byte> srcData, AsnWriter dst)
        {
            var reader = new AsnReader(srcData, AsnEncodingRules.BER);

            _Split(reader, dst, 0);

            if (_ResultDigestInfo != null)
            {
                // A serial found without a timestamp still counts as no result, so the TSTInfo
                // must be present.
                if (_ResultDigestInfo.SigningTime == DateTime.MinValue)
                {
                    return null;
                }
                // SourceData is the block's content bytes without an outer tag, which AsnCreator
                // later wraps in a SEQUENCE again.
                _ResultDigestInfo.SourceData = srcData;
            }
            return _ResultDigestInfo;
        }

        private DigestInfo _DigestInfo
        {
            get
            {
                if (_ResultDigestInfo == null)
                {
                    _ResultDigestInfo = new DigestInfo();
                }
                return _ResultDigestInfo;
            }
        }

        private void _Split(AsnReader src, AsnWriter dst, int level)
        {
            // The flags are local to one level, so the OID and the value it announces must be
            // siblings; any later OID resets both.
            bool tspExpect = false;
            bool signatingV2 = false;

            while (src.HasData)
            {

                Asn1Tag tag = src.PeekTag();
                if (tag.IsConstructed)
                {
                    var tsInfo = src.PeekContentBytes();
                    src.ReadEncodedValue();

                    if (tspExpect)
                    {
                        var tsReader = new TsInfoReader(tsInfo);
                        _DigestInfo.SigningTime = tsReader.TimeStamp;

                        tspExpect = false;
                    }
                    if (signatingV2)
                    {
                        var dgCertReader = new DigestCertReader(tsInfo);
                        _DigestInfo.CertificateSerialNumber = dgCertReader.CertificateSerialNumber;

                        signatingV2 = false;
                    }
                    if (tag == Asn1Tag.SetOf)
                    {
                        dst.PushSetOf();
                    }
                    else
                    {
                        dst.PushSequence(tag);
                    }
                    // The value is still entered after it is parsed, so OIDs nested inside it are
                    // checked too.
                    _Split(new AsnReader(tsInfo, AsnEncodingRules.BER), dst, level + 1);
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
                        var cryptoAlg = src.ReadObjectIdentifier();
                        tspExpect = (cryptoAlg == _TS_INFO && level == _TS_INFO_LEVEL);
                        signatingV2 = (cryptoAlg == _SIGNING_CERT_V2 && level == _REQUIRED_RECURSION_LEVEL);
                        dst.WriteObjectIdentifier(cryptoAlg);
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
