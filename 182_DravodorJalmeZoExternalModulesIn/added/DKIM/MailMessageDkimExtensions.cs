// Gap: SMTPOutboundChannel signs each outgoing message with the DKIM signer it configures; no part
// holds the signing. The code took a signed message ("mailMessage.DkimSign(dkimSigner)") and saved
// it again, but the mail library (147) builds the MIME tree anew on every save (each multipart gets
// a new boundary), so a signature over one save never matches the next one. The signature is made
// here over the message exactly as it was saved for sending (MimeKit's DKIM signer, from the MimeKit
// package the mail library's MailKit brings), and the DKIM-Signature header is put before those
// very bytes.
using System;
using System.IO;
using System.Linq;
using System.Text;

using Dravodor.TemplateLibrary;
using MimeDkimSigner = MimeKit.Cryptography.DkimSigner;
using MimeKit.Cryptography;

namespace Dravodor.InternetMail.DKIM
{
    internal static class MailMessageDkimExtensions
    {
        /// <summary>
        /// Returns a new stream, at its start, with the DKIM-Signature header followed by the saved
        /// message (read from its start). The From header is always signed (RFC 6376, 5.4).
        /// </summary>
        public static TemporaryStorageService DkimSign(this Stream savedMessage, DkimSigner signer)
        {
            savedMessage.Position = 0;
            MimeKit.MimeMessage mime = MimeKit.MimeMessage.Load(savedMessage);

            string[] headers = signer.HeadersToSign.Where(h => !string.IsNullOrWhiteSpace(h)).Select(h => h.Trim()).ToArray();
            if (!headers.Any(h => string.Equals(h, "From", StringComparison.OrdinalIgnoreCase)))
                headers = new[] { "From" }.Concat(headers).ToArray();

            using (var key = new MemoryStream(Encoding.ASCII.GetBytes(signer.PrivateKeySigner.PrivateKey)))
            {
                var mimeSigner = new MimeDkimSigner(key, signer.Domain, signer.Selector,
                    signer.SigningAlgorithm == SigningAlgorithm.RSASha1 ? DkimSignatureAlgorithm.RsaSha1 : DkimSignatureAlgorithm.RsaSha256)
                {
                    HeaderCanonicalizationAlgorithm = _Canonicalization(signer.HeaderCanonicalization),
                    BodyCanonicalizationAlgorithm = _Canonicalization(signer.BodyCanonicalization)
                };
                mimeSigner.Sign(mime, headers);
            }

            MimeKit.Header signature = mime.Headers[mime.Headers.IndexOf(MimeKit.HeaderId.DkimSignature)];
            var signed = new TemporaryStorageService();
            byte[] field = Encoding.ASCII.GetBytes(signature.Field + ":");
            signed.Write(field, 0, field.Length);
            signed.Write(signature.RawValue, 0, signature.RawValue.Length);
            savedMessage.Position = 0;
            savedMessage.CopyTo(signed);
            signed.Position = 0;
            return signed;
        }

        private static MimeKit.Cryptography.DkimCanonicalizationAlgorithm _Canonicalization(DkimCanonicalizationAlgorithm algorithm)
        {
            return algorithm == DkimCanonicalizationAlgorithm.Relaxed
                ? MimeKit.Cryptography.DkimCanonicalizationAlgorithm.Relaxed
                : MimeKit.Cryptography.DkimCanonicalizationAlgorithm.Simple;
        }
    }
}
