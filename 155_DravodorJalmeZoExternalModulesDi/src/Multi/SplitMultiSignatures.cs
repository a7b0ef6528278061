/*
 * Splits a multi-signature PKCS#7 body into signer blocks and digest blocks. Load resets both
 * lists and walks the BER tree depth-first. Every constructed value is offered to UserSignerReader
 * in the given mode; when that yields nothing and the value sits at depth 4, it goes to
 * DigestReader. Matches are collected in document order, and GetSigners and GetDigests return them
 * once Load has run.
 */
using System;
using System.Collections.Generic;
using System.Formats.Asn1;
using System.IO;
using System.Linq;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi
{
    public class SplitMultiSignatures
    {
        private const string _ID_DATA = "1.2.840.113549.1.7.1";
        private const string _SIGNER_DATA = "1.2.804.2.1.1.1.1.3.1.1";

        private List<UserSignerInfo> _SignerInfos = null;
        private List<DigestInfo> _DigestInfos = null;


        public SplitMultiSignatures()
        {
        }

        /// <summary>
        /// Throws until Load has run; each call returns a new array copied from the list.
        /// </summary>
        public UserSignerInfo[] GetSigners()
        {
            if (_SignerInfos == null)
                throw new InvalidOperationException("call Load first");

            return _SignerInfos.ToArray();
        }

        public DigestInfo[] GetDigests()
        {
            if (_DigestInfos == null)
                throw new InvalidOperationException("call Load first");

            return _DigestInfos.ToArray();
        }


        public void Load(byte[] p7sBody, UserSignerReaderMode mode)
        {
            var reader = new AsnReader(new ReadOnlyMemory<byte>(p7sBody), AsnEncodingRules.BER);
            var writer = new AsnWriter(AsnEncodingRules.BER);

            // New lists on each Load, so a second Load drops the earlier results.
            _SignerInfos = new List<UserSignerInfo>();
            _DigestInfos = new List<DigestInfo>();

            _Split(reader, writer, 0, mode);
        }

        public void Load(string multiSignP7SFileName, UserSignerReaderMode mode)
        {
            byte[] id0 = File.ReadAllBytes(multiSignP7SFileName);
            Load(id0, mode);
        }

        private void _Split(AsnReader src, AsnWriter dst, int level, UserSignerReaderMode mode)
        {
            while (src.HasData)
            {
                Asn1Tag tag = src.PeekTag();
                if (tag.IsConstructed)
                {
                    var contentBytes = src.PeekContentBytes();
                    src.ReadEncodedValue();

                    var newReader = new UserSignerReader();
                    // A fresh writer for each attempt keeps each reader's copying apart from this
                    // walk's writer.
                    UserSignerInfo userSignerInfo = newReader.Load(contentBytes, new AsnWriter(AsnEncodingRules.BER), mode);
                    // A value taken as a signer is not also tried as a digest.
                    if (userSignerInfo != null)
                    {
                        _SignerInfos.Add(userSignerInfo);
                    }
                    else if (level == 4)
                    {
                        DigestReader digReader = new DigestReader();
                        DigestInfo dig = digReader.Load(contentBytes, new AsnWriter(AsnEncodingRules.BER));
                        if (dig != null)
                        {
                            _DigestInfos.Add(dig);
                        }
                    }

                    if (tag == Asn1Tag.SetOf)
                    {
                        dst.PushSetOf();
                    }
                    else
                    {
                        dst.PushSequence(tag);
                    }

                    // The walk goes on after a match, so values nested inside a found block are
                    // offered to both readers as well.
                    _Split(new AsnReader(contentBytes, AsnEncodingRules.BER), dst, level + 1, mode);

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
