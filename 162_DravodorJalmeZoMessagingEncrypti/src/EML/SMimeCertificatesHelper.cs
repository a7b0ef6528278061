using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML.CryptoProviders;
using DS;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML
{
    /// <summary>
    /// Manages the user's S/MIME certificates: one PKCS#12 file (certificate with its private key) per e-mail
    /// address, kept in the hidden attachment storage named "address.pfx_certificate", where CryptoProviderFactory
    /// reads it when a message is signed, encrypted or decrypted. Every change is written to the storage at once.
    /// </summary>
    internal class SMimeCertificatesHelper : IEncryptionSignatureCryptoProviderSettings
    {
        private readonly ApplicationServer.ISession _Session;

        public SMimeCertificatesHelper(ApplicationServer.ISession session)
        {
            _Session = session;
        }

        /// <summary>
        /// Creates a self-signed certificate for e-mail protection (RSA 2048, five years) protected by the password
        /// the site asks for.
        /// </summary>
        public void CreateCertificate(string email, ICertificateSite certificateSite)
        {
            if (string.IsNullOrEmpty(email) || !_MayReplace(email, certificateSite))
                return;
            try
            {
                _Write(email, _CreatePkcs12(email, certificateSite.GetPasswordForCertificate ?? string.Empty));
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(ex, "JalmeZo");
            }
        }

        public void DeleteCertificate(string email, ICertificateSite certificateSite)
        {
            OID storage = _Storage(email);
            if (storage.IsEmptyOrUnspecified())
                return;
            _Session.ObjectDataManager.RemoveChildren(
                new[] { _Session.AccessControlManager.RoleManager.ActAsUserOID },
                new[] { new[] { Message.PR_MESSAGE_ATTACHMENTS } },
                new[] { new[] { new[] { storage } } });
        }

        /// <summary>
        /// Imports a PKCS#12 file; the address is the e-mail name of its certificate. A file the password does not
        /// open is reported and not stored.
        /// </summary>
        public void ImportCertificate(ICertificateSite certificateSite)
        {
            string filePath = certificateSite.ImportKeyPath;
            if (string.IsNullOrEmpty(filePath))
                return;
            try
            {
                byte[] data = File.ReadAllBytes(filePath);
                string email;
                using (X509Certificate2 certificate = new X509Certificate2(data, certificateSite.GetPasswordForCertificate))
                    email = certificate.GetNameInfo(X509NameType.EmailName, false);
                if (string.IsNullOrEmpty(email))
                    throw new InvalidDataException(Resource.ImportError);
                if (_MayReplace(email, certificateSite))
                    _Write(email, data);
            }
            catch (Exception ex)
            {
                ExceptionForm.ShowException(Resource.ImportError, ex.ToString(), "JalmeZo");
            }
        }

        public void ExportCertificate(string email, ICertificateSite certificateSite)
        {
            string filePath = certificateSite.ExportKeyPath;
            OID storage = _Storage(email);
            if (string.IsNullOrEmpty(filePath) || storage.IsEmptyOrUnspecified())
                return;
            using (Stream source = EMLCryptoProvidersHelper.OpenStorageStream(_Session, storage))
            using (Stream target = File.Create(filePath))
            {
                source.Position = 0;
                source.CopyTo(target);
            }
        }

        /// <summary>
        /// Nothing is pending: each change was stored when it was made.
        /// </summary>
        public void SaveSettings()
        {
        }

        /// <summary>
        /// The addresses that have a certificate.
        /// </summary>
        public IEnumerable<string> Certificates
        {
            get
            {
                string extension = Path.GetExtension(EMLCryptoProvidersHelper.CertificateExtensionForSmime(string.Empty));
                OID[] storages = EMLCryptoProvidersHelper.GetCertificatesForSmime(_Session, extension);
                List<string> result = new List<string>();
                if (storages == null || storages.Length == 0)
                    return result;
                ObjectProperty[][] names = _Session.ObjectDataManager.GetProperties(storages, new[] { Attachment.PR_ATTACH_FILENAME });
                foreach (ObjectProperty[] name in names)
                    result.Add(EMLCryptoProvidersHelper.GetClearEmailForSmime(name[0].Value.GetstrVal()));
                return result;
            }
        }

        public string SaveFilterFilesExtension
        {
            get { return ".pfx|*.pfx|.p12|*.p12|.*|*.*"; }
        }

        public string ImportFilterFilesExtension
        {
            get { return "*.pfx|*.pfx|*.p12|*.p12|*.*|*.*"; }
        }

        private OID _Storage(string email)
        {
            return EMLCryptoProvidersHelper.GetCertificateStorage(_Session, EMLCryptoProvidersHelper.CertificateExtensionForSmime(email));
        }

        private bool _MayReplace(string email, ICertificateSite certificateSite)
        {
            return _Storage(email).IsEmptyOrUnspecified()
                || certificateSite.DeleteExistingKey(string.Format(Resource.KeyExistanceWarningEmail, Resource.Private, email));
        }

        private void _Write(string email, byte[] data)
        {
            OID storage = _Storage(email);
            if (storage.IsEmptyOrUnspecified())
                storage = EMLCryptoProvidersHelper.CreateCertificateStorage(_Session, EMLCryptoProvidersHelper.CertificateExtensionForSmime(email));
            using (Stream stream = EMLCryptoProvidersHelper.OpenStorageStream(_Session, storage))
            {
                stream.SetLength(0);
                stream.Write(data, 0, data.Length);
                stream.Flush();
            }
        }

        private static byte[] _CreatePkcs12(string email, string password)
        {
            SecureRandom random = new SecureRandom();
            RsaKeyPairGenerator keyGenerator = new RsaKeyPairGenerator();
            keyGenerator.Init(new KeyGenerationParameters(random, 2048));
            AsymmetricCipherKeyPair keys = keyGenerator.GenerateKeyPair();

            X509Name name = new X509Name("CN=" + email + ",E=" + email);
            X509V3CertificateGenerator generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(BigInteger.ProbablePrime(120, random));
            generator.SetIssuerDN(name);
            generator.SetSubjectDN(name);
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(5));
            generator.SetPublicKey(keys.Public);
            generator.AddExtension(X509Extensions.KeyUsage, true,
                new KeyUsage(KeyUsage.DigitalSignature | KeyUsage.NonRepudiation | KeyUsage.KeyEncipherment));
            generator.AddExtension(X509Extensions.ExtendedKeyUsage, false, new ExtendedKeyUsage(KeyPurposeID.id_kp_emailProtection));
            generator.AddExtension(X509Extensions.SubjectAlternativeName, false, new GeneralNames(new GeneralName(GeneralName.Rfc822Name, email)));
            Org.BouncyCastle.X509.X509Certificate certificate = generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keys.Private, random));

            Pkcs12Store store = new Pkcs12StoreBuilder().Build();
            store.SetKeyEntry(email, new AsymmetricKeyEntry(keys.Private), new[] { new X509CertificateEntry(certificate) });
            using (MemoryStream stream = new MemoryStream())
            {
                store.Save(stream, password.ToCharArray(), random);
                return stream.ToArray();
            }
        }
    }
}
