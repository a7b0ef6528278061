/*
 * Writes a PKCS#7 signed-data container (outer OID 1.2.840.113549.1.7.2) that gathers split signer
 * and digest blocks into one structure. Create checks that both arrays are non-null and of equal
 * length, then writes a fixed envelope: version 1, a one-item algorithm set, a content-type
 * sequence with no content, a [0] block with each signer and a set with each digest.
 * _LoadSubObject wraps each block's SourceData in a SEQUENCE, and _Process copies the block's
 * elements into it.
 */
using System;
using System.Formats.Asn1;
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi
{
    public class AsnCreator
    {
        private const string _ROOT_SEQ_OID = "1.2.840.113549.1.7.2";
        private const string _SEQ2_OID = "1.2.804.2.1.1.1.1.2.1";
        private const string _SEQ3_OID = "1.2.840.113549.1.7.1";


        public AsnCreator()
        {
        }

        public void Create(UserSignerInfo[] signers, DigestInfo[] digests, string destinationP7sFileName)
        {
            var destP7sAsn = new AsnWriter(AsnEncodingRules.BER);

            Create(signers, digests, destP7sAsn);

            // Encode runs only after the other overload has popped every scope; an open scope
            // would make the writer throw.
            File.WriteAllBytes(destinationP7sFileName, destP7sAsn.Encode());
        }

        public void Create(UserSignerInfo[] signers, DigestInfo[] digests, AsnWriter dst)
        {
            if (signers == null)
                throw new ArgumentNullException("signers");
            if (digests == null)
                throw new ArgumentNullException("digests");
            // Equal lengths are required because the two arrays are written as parallel lists, one
            // entry per signer.
            if (signers.Length != digests.Length)
                throw new ArgumentException(string.Format("signers.Length {0} != digests.Length {1}", signers.Length, digests.Length));

            var seq0 = new Asn1Tag(TagClass.Universal, 16, true);
            dst.PushSequence(seq0);
            dst.WriteObjectIdentifier(_ROOT_SEQ_OID);
            var seq1Class0 = new Asn1Tag(TagClass.ContextSpecific, 0, true);
            dst.PushSequence(seq1Class0);

            var seq2tag = new Asn1Tag(TagClass.Universal, 16, true);
            dst.PushSequence(seq2tag);
            dst.WriteInteger(1);
            dst.PushSetOf();
            var algorithmTag = new Asn1Tag(TagClass.Universal, 16, true);
            dst.PushSequence(algorithmTag);
            dst.WriteObjectIdentifier(_SEQ2_OID);
            dst.PopSequence();
            dst.PopSetOf();

            var seq3tag = new Asn1Tag(TagClass.Universal, 16, true);
            // No content follows this OID, so the output carries no embedded data;
            // P7SUtils.Combine can insert it later.
            dst.PushSequence(seq3tag);
            dst.WriteObjectIdentifier(_SEQ3_OID);
            dst.PopSequence();

            var seq4Class0 = new Asn1Tag(TagClass.ContextSpecific, 0, true);
            dst.PushSequence(seq4Class0);
            foreach (var info in signers)
            {
                _LoadSubObject(dst, info.SourceData);
            }
            dst.PopSequence(seq4Class0);

            // Under BER the writer keeps this SET OF in the order written, so digests stay in
            // array order.
            dst.PushSetOf();
            foreach (var digest in digests)
            {
                _LoadSubObject(dst, digest.SourceData);
            }
            dst.PopSetOf();

            // Pops run in reverse order of the pushes; each tag must match its push or the writer
            // throws.
            dst.PopSequence(seq2tag);

            dst.PopSequence(seq1Class0);
            dst.PopSequence(seq0);
        }

        /// <summary>
        /// SourceData is taken as the contents of a SEQUENCE, without its own tag and length, which
        /// this method supplies.
        /// </summary>
        private void _LoadSubObject(AsnWriter dst, ReadOnlyMemory<byte> sourceData)
        {
            var tag = new Asn1Tag(TagClass.Universal, 16, true);
            dst.PushSequence(tag);

            AsnReader src = new AsnReader(sourceData, AsnEncodingRules.BER);
            _Process(src, dst);

            dst.PopSequence();
        }

        /// <summary>
        /// Copies every element as it is: constructed values are reopened with the same tag and
        /// filled by recursion, OIDs are rewritten, and other primitives are copied as raw
        /// encodings.
        /// </summary>
        private void _Process(AsnReader src, AsnWriter dst)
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
                    _Process(new AsnReader(contentBytes, AsnEncodingRules.BER), dst);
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
