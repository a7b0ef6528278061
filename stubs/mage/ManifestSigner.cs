// Replacement for mage.exe's signing of a ClickOnce manifest (SDK tool, see Program.cs), in the manifest signature
// format of the .NET Framework's manifest signing: the assemblyIdentity gets the public key token of the signing key, a
// publisherIdentity (certificate subject, SHA-1 of the issuer's public key) is set, an Authenticode licence
// (msrel:RelData / r:license) names the manifest's identity and hash and is signed with the certificate, and the
// manifest gets an enveloped XML signature ("StrongNameSignature", exclusive c14n) that carries the key and the licence.
// SHA-256 when the certificate itself is signed with sha256RSA, else SHA-1. No timestamp (the caller asks for none).
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace Mage
{
    public static class ManifestSigner
    {
        private const string AsmV1 = "urn:schemas-microsoft-com:asm.v1";
        private const string AsmV2 = "urn:schemas-microsoft-com:asm.v2";
        private const string RelDataNamespace = "http://schemas.microsoft.com/windows/rel/2005/reldata";
        private const string LicenseNamespace = "urn:mpeg:mpeg21:2003:01-REL-R-NS";
        private const string AuthenticodeNamespace = "http://schemas.microsoft.com/windows/pki/2005/Authenticode";

        // The names ClickOnce manifests give RSA-SHA256 and SHA-256 (in the xmldsig namespace, not xmldsig-more).
        public const string RsaSha256Url = "http://www.w3.org/2000/09/xmldsig#rsa-sha256";
        public const string Sha256Url = "http://www.w3.org/2000/09/xmldsig#sha256";
        private const string RsaSha1Url = "http://www.w3.org/2000/09/xmldsig#rsa-sha1";
        private const string Sha1Url = "http://www.w3.org/2000/09/xmldsig#sha1";

        static ManifestSigner()
        {
            CryptoConfig.AddAlgorithm(typeof(RsaSha256SignatureDescription), RsaSha256Url);
            CryptoConfig.AddAlgorithm(typeof(SHA256Managed), Sha256Url);
        }

        /// <summary>The manifest's namespace prefixes: asm (v1), asmv2, ds, msrel, r, as.</summary>
        public static XmlNamespaceManager Namespaces(XmlNameTable names)
        {
            var ns = new XmlNamespaceManager(names);
            ns.AddNamespace("asm", AsmV1);
            ns.AddNamespace("asmv2", AsmV2);
            ns.AddNamespace("ds", SignedXml.XmlDsigNamespaceUrl);
            ns.AddNamespace("msrel", RelDataNamespace);
            ns.AddNamespace("r", LicenseNamespace);
            ns.AddNamespace("as", AuthenticodeNamespace);
            return ns;
        }

        public static void Sign(XmlDocument manifest, X509Certificate2 certificate)
        {
            bool sha256 = certificate.SignatureAlgorithm.Value == "1.2.840.113549.1.1.11";
            RSA key = certificate.GetRSAPrivateKey();
            if (key == null)
                throw new NotSupportedException("Only RSA certificates can sign a manifest.");

            XmlNamespaceManager ns = Namespaces(manifest.NameTable);
            var assembly = manifest.SelectSingleNode("asm:assembly", ns) as XmlElement;
            var identity = manifest.SelectSingleNode("asm:assembly/asm:assemblyIdentity", ns) as XmlElement;
            if (assembly == null || identity == null || !identity.HasAttribute("publicKeyToken"))
                throw new InvalidDataException("The file is not a manifest with an assemblyIdentity and a publicKeyToken.");

            // A signature made before goes: the manifest is signed anew as it now stands.
            foreach (XmlNode signature in manifest.SelectNodes("asm:assembly/ds:Signature", ns).Cast<XmlNode>().ToList())
                assembly.RemoveChild(signature);

            identity.SetAttribute("publicKeyToken", PublicKeyToken(key));

            var publisher = manifest.SelectSingleNode("asm:assembly/asmv2:publisherIdentity", ns) as XmlElement
                ?? manifest.CreateElement("publisherIdentity", AsmV2);
            publisher.SetAttribute("name", certificate.SubjectName.Name);
            publisher.SetAttribute("issuerKeyHash", IssuerKeyHash(certificate));
            assembly.AppendChild(publisher);

            XmlDocument license = License(identity, ManifestHash(manifest, sha256), certificate);
            XmlElement licenseSignature = EnvelopedSignature(license, key, sha256, "AuthenticodeSignature", keyInfo =>
            {
                keyInfo.AddClause(new RSAKeyValue(key));
                keyInfo.AddClause(new KeyInfoX509Data(certificate, X509IncludeOption.ExcludeRoot));
            });
            license.SelectSingleNode("r:license/r:issuer", Namespaces(license.NameTable)).AppendChild(license.ImportNode(licenseSignature, true));
            XmlElement relData = manifest.CreateElement("msrel", "RelData", RelDataNamespace);
            relData.AppendChild(manifest.ImportNode(license.DocumentElement, true));

            XmlElement strongNameSignature = EnvelopedSignature(manifest, key, sha256, "StrongNameSignature", keyInfo =>
            {
                keyInfo.AddClause(new RSAKeyValue(key));
                keyInfo.AddClause(new KeyInfoNode(relData));
                keyInfo.Id = "StrongNameKeyInfo";
            });
            assembly.AppendChild(manifest.ImportNode(strongNameSignature, true));
        }

        /// <summary>
        /// The strong-name public key token of the key: the last 8 bytes, reversed, of the SHA-1 of its public key blob
        /// (signature algorithm CALG_RSA_SIGN, hash algorithm CALG_SHA1, size, then the CryptoAPI public key blob).
        /// </summary>
        public static string PublicKeyToken(RSA key)
        {
            byte[] cspBlob;
            using (var csp = new RSACryptoServiceProvider())
            {
                csp.ImportParameters(key.ExportParameters(false));
                cspBlob = csp.ExportCspBlob(false);
            }
            var blob = new MemoryStream();
            var writer = new BinaryWriter(blob);
            writer.Write(0x00002400);
            writer.Write(0x00008004);
            writer.Write(cspBlob.Length);
            writer.Write(cspBlob);
            writer.Flush();
            byte[] hash;
            using (var sha1 = SHA1.Create())
                hash = sha1.ComputeHash(blob.ToArray());
            var token = new StringBuilder();
            for (int i = hash.Length - 1; i >= hash.Length - 8; i--)
                token.Append(hash[i].ToString("x2"));
            return token.ToString();
        }

        /// <summary>SHA-1 of the public key of the certificate's issuer (the certificate itself when it is self-signed or its issuer is not at hand).</summary>
        public static string IssuerKeyHash(X509Certificate2 certificate)
        {
            X509Certificate2 issuer = certificate;
            using (var chain = new X509Chain())
            {
                chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                chain.Build(certificate);
                if (chain.ChainElements.Count > 1)
                    issuer = chain.ChainElements[1].Certificate;
            }
            using (var sha1 = SHA1.Create())
                return Hex(sha1.ComputeHash(issuer.PublicKey.EncodedKeyValue.RawData), false);
        }

        /// <summary>
        /// The hash the licence names: of the manifest as it stands unsigned, read again with its white space and
        /// canonicalized (exclusive c14n); written as hexadecimal from the last byte to the first, as manifests hold it.
        /// </summary>
        public static string ManifestHash(XmlDocument manifest, bool sha256)
        {
            var normalized = new XmlDocument { PreserveWhitespace = true };
            using (var text = new StringReader(manifest.OuterXml))
            using (XmlReader reader = XmlReader.Create(text, new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse }, manifest.BaseURI))
                normalized.Load(reader);
            var c14n = new XmlDsigExcC14NTransform();
            c14n.LoadInput(normalized);
            using (HashAlgorithm hash = sha256 ? (HashAlgorithm)SHA256.Create() : SHA1.Create())
                return Hex(hash.ComputeHash((Stream)c14n.GetOutput(typeof(Stream))), true);
        }

        private static XmlDocument License(XmlElement identity, string manifestHash, X509Certificate2 certificate)
        {
            var license = new XmlDocument { PreserveWhitespace = true };
            license.LoadXml("<r:license xmlns:r=\"" + LicenseNamespace + "\" xmlns:as=\"" + AuthenticodeNamespace + "\"><r:grant>"
                + "<as:ManifestInformation><as:assemblyIdentity /></as:ManifestInformation><as:SignedBy />"
                + "<as:AuthenticodePublisher><as:X509SubjectName /></as:AuthenticodePublisher></r:grant><r:issuer /></r:license>");
            XmlNamespaceManager ns = Namespaces(license.NameTable);
            var principal = (XmlElement)license.SelectSingleNode("r:license/r:grant/as:ManifestInformation/as:assemblyIdentity", ns);
            foreach (XmlAttribute attribute in identity.Attributes)
                principal.SetAttribute(attribute.Name, attribute.Value);
            var information = (XmlElement)license.SelectSingleNode("r:license/r:grant/as:ManifestInformation", ns);
            information.SetAttribute("Hash", manifestHash);
            information.SetAttribute("Description", string.Empty);
            information.SetAttribute("Url", string.Empty);
            license.SelectSingleNode("r:license/r:grant/as:AuthenticodePublisher/as:X509SubjectName", ns).InnerText = certificate.SubjectName.Name;
            return license;
        }

        private static XmlElement EnvelopedSignature(XmlDocument document, RSA key, bool sha256, string id, Action<KeyInfo> keyInfo)
        {
            var signedXml = new SignedXml(document) { SigningKey = key };
            signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
            signedXml.SignedInfo.SignatureMethod = sha256 ? RsaSha256Url : RsaSha1Url;
            var reference = new Reference(string.Empty) { DigestMethod = sha256 ? Sha256Url : Sha1Url };
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.AddTransform(new XmlDsigExcC14NTransform());
            signedXml.AddReference(reference);
            signedXml.KeyInfo = new KeyInfo();
            keyInfo(signedXml.KeyInfo);
            signedXml.ComputeSignature();
            XmlElement signature = signedXml.GetXml();
            signature.SetAttribute("Id", id);
            return signature;
        }

        private static string Hex(byte[] bytes, bool lastByteFirst)
        {
            var hex = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
                hex.Append(bytes[lastByteFirst ? bytes.Length - 1 - i : i].ToString("x2"));
            return hex.ToString();
        }
    }

    /// <summary>RSA PKCS#1 v1.5 signatures over SHA-256, under the name ClickOnce manifests use for them.</summary>
    public class RsaSha256SignatureDescription : SignatureDescription
    {
        public RsaSha256SignatureDescription()
        {
            KeyAlgorithm = typeof(RSA).FullName;
            DigestAlgorithm = typeof(SHA256Managed).FullName;
            FormatterAlgorithm = typeof(RSAPKCS1SignatureFormatter).FullName;
            DeformatterAlgorithm = typeof(RSAPKCS1SignatureDeformatter).FullName;
        }

        public override AsymmetricSignatureFormatter CreateFormatter(AsymmetricAlgorithm key)
        {
            var formatter = new RSAPKCS1SignatureFormatter(key);
            formatter.SetHashAlgorithm("SHA256");
            return formatter;
        }

        public override AsymmetricSignatureDeformatter CreateDeformatter(AsymmetricAlgorithm key)
        {
            var deformatter = new RSAPKCS1SignatureDeformatter(key);
            deformatter.SetHashAlgorithm("SHA256");
            return deformatter;
        }
    }
}
