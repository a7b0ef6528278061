/*
 * Extracts matched signer and digest arrays from a multi-signature body and tries person-mode
 * parsing first. When person mode finds fewer signers than digests, the body is parsed again in
 * organization mode. When signers then outnumber digests, _Normalize trims the signer list. No
 * digests on the first parse, or any mismatch left at the end, throws ApplicationException.
 */
using System;
using System.IO;
using System.Linq;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components.Multi
{
    public class SplitMultiSignaturesWithNormalization
    {
        public SplitMultiSignaturesWithNormalization()
        {
        }

        public void Load(byte[] p7sBody, out UserSignerInfo[] signs, out DigestInfo[] digests)
        {
            signs = null;
            digests = null;

            SplitMultiSignatures splitMultiSignatures = new SplitMultiSignatures();
            splitMultiSignatures.Load(p7sBody, UserSignerReaderMode.Person);
            UserSignerInfo[] signsBlocks = splitMultiSignatures.GetSigners();
            DigestInfo[] digestBlocks = splitMultiSignatures.GetDigests();

            // Only the first parse is checked for zero digests; the organization-mode parse
            // replaces both arrays.
            if (digestBlocks.Length == 0)
                throw new ApplicationException("digestBlocks.Length == 0");

            if (signsBlocks.Length != digestBlocks.Length)
            {
                // E.g. person mode gives 1 signer and 2 digests: both arrays come from
                // organization mode, and if that gives 3 signers and 2 digests, the next step
                // trims to 2.
                if (signsBlocks.Length < digestBlocks.Length)
                {
                    SplitMultiSignatures splitMultiSignatures0 = new SplitMultiSignatures();
                    splitMultiSignatures0.Load(p7sBody, UserSignerReaderMode.Organization);
                    signsBlocks = splitMultiSignatures0.GetSigners();
                    digestBlocks = splitMultiSignatures0.GetDigests();
                }
                if (signsBlocks.Length > digestBlocks.Length)
                {
                    _Normalize(signsBlocks, digestBlocks, out UserSignerInfo[] subItems);
                    signsBlocks = subItems;
                }
            }

            if (signsBlocks.Length != digestBlocks.Length)
                throw new ApplicationException(string.Format("Fatal: signsBlocks.Length:{0} != digestBlocks.Length:{1}", signsBlocks.Length, digestBlocks.Length));

            signs = signsBlocks;
            digests = digestBlocks;
        }

        public void Load(string multiSignP7SFileName, out UserSignerInfo[] signs, out DigestInfo[] digests)
        {
            byte[] source = File.ReadAllBytes(multiSignP7SFileName);
            Load(source, out signs, out digests);
        }

        /// <summary>
        /// Runs only when signers outnumber digests, so either branch returns exactly
        /// digests.Length entries.
        /// </summary>
        private void _Normalize(UserSignerInfo[] userSigners, DigestInfo[] digests, out UserSignerInfo[] userSignersPurified)
        {
            userSignersPurified = null;

            // Signers with both a surname and a common name are preferred, but only when their
            // count equals the digest count.
            var firstLevelInfos = userSigners
                .Where(sign => !string.IsNullOrEmpty(sign.SurName) && !string.IsNullOrEmpty(sign.CommonName))
                .ToArray();

            if (firstLevelInfos != null && firstLevelInfos.Length > 0 && firstLevelInfos.Length == digests.Length)
            {
                // probably correct, but not quite accurate
                userSignersPurified = firstLevelInfos.Take(digests.Length).ToArray();
            }
            else
            {
                // Otherwise the first digests.Length signers are kept in parse order; e.g. 3
                // signers and 2 digests with only 1 fully named signer give the first 2.
                userSignersPurified = userSigners.Take(digests.Length).ToArray();
            }
        }

    }
}
