/*
 * Checks a signature in the holder's format. The serialized bytes are parsed on construction or
 * through SetSignature, and the signed data is fed through UpdateHash. VerifySignature then
 * finishes the hash and checks it with the public key of the certificate carried inside the
 * signature. The class also exposes that embedded certificate for display and returns the signer's
 * name, serial number and validity dates from it. When a server context exists, each parsed
 * certificate's raw bytes are handed to it.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;

namespace Dravodor.JalmeZo.Cryptography.Microsoft
{
    class DigitalSignatureVerifierContext : BaseContext, IDigitalSignatureVerifierContext2, ISignerCertificateInfo
    {
	    private DigitalSignatureHolder _DigitalSignatureHolder;
		
        public DigitalSignatureVerifierContext(ProviderContext providerContext, byte[] signature, ICryptoProviderContext serverProviderContext)
            : base(providerContext, serverProviderContext)
		{
			// The holder must exist before SetSignature fills it; a null signature leaves it
			// empty.
			this._DigitalSignatureHolder = new DigitalSignatureHolder();
			this.SetSignature(signature);
		}

		public override DigitalSignatureHolder DigitalSignatureHolder
		{
			get { return this._DigitalSignatureHolder; }
		}

		private VerificationInfo _VerifySignature()
		{
			// Closes the local digest first. The check uses the certificate embedded in the
			// signature, not the configured one.
			this.EndHash();

			SignatureDescription _Description = CryptoConfig.CreateFromName(this.PublicKey.SignatureAlgorithm) as SignatureDescription;
			bool _Verified = this.SignatureDeformatter.VerifySignature(this.Hash, this.DigitalSignatureHolder.DigitalSignature);
			VerificationInfo _VerificationInfo = new VerificationInfo();
			// Result reflects only whether the signature matches the hash under this public key.
			_VerificationInfo.Result = _Verified;
			return _VerificationInfo;
		}

		public VerificationInfo VerifySignature()
		{
			return this._VerifySignature();
		}

        /// <summary>
        /// Gives the same result as the parameterless overload; nothing is written to textWriter.
        /// </summary>
        public VerificationInfo VerifySignature(TextWriter textWriter)
		{
			return this._VerifySignature();
		}

		/// <summary>
		/// parentWindow must implement IWin32Window when a certificate is present. The returned
		/// Result is true whether or not the signature verifies.
		/// </summary>
		public VerificationInfo ShowVerificationInformation(object parentWindow)
		{
			var certificate = this.DigitalSignatureHolder.Certificate;
			if (certificate != null)
			{
				var parent = (IWin32Window)parentWindow;
				System.Security.Cryptography.X509Certificates.X509Certificate2UI.DisplayCertificate(certificate, parent.Handle);
			}

			VerificationInfo _VerificationInfo = new VerificationInfo();
			_VerificationInfo.Result = true;
			return _VerificationInfo;
		}

		public void SetSignature(byte[] signature)
		{
			// A null signature is ignored and keeps whatever was parsed before. Otherwise, the
			// holder's signature and certificate are replaced.
			if (signature != null)
			{
				this._DigitalSignatureHolder.FromByteArray(signature);

                if (ServerProviderContext != null)
                {
                    ServerProviderContext.SetCertificate(this._DigitalSignatureHolder.Certificate.RawData);
                }
			}
		}

		public string GetCertificateInformation()
		{
			var cert = this.DigitalSignatureHolder.Certificate;
			if (cert != null)
				return cert.ToString();

			return string.Empty;
		}

        /// <summary>
        /// The out values start as empty strings and DateTime.MinValue, and they stay so when there
        /// is no certificate. A null signature reuses the certificate already held.
        /// </summary>
        public void GetSignerCertificateInfoFromSignature(byte[] signature, out string signerName, out string signerSerialNumber, out DateTime certificateValidFrom, out DateTime certificateValidTo)
        {
            signerName = string.Empty;
            signerSerialNumber = string.Empty;
            certificateValidFrom = DateTime.MinValue;
            certificateValidTo = DateTime.MinValue;
            this.SetSignature(signature);
            var cert = this.DigitalSignatureHolder.Certificate;
            if (cert != null)
            {
                signerName = cert.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false);
                signerSerialNumber = cert.SerialNumber;
                certificateValidFrom = cert.NotBefore;
                certificateValidTo = cert.NotAfter;
            }
        }

        public void GetSignerCertificateInfo(out string signerName, out string signerSerialNumber, out string certificateValidDate)
        {
            signerName = string.Empty;
            signerSerialNumber = string.Empty;
            certificateValidDate = string.Empty;
            var cert = this.DigitalSignatureHolder.Certificate;
            if (cert != null)
            {
                signerName = cert.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false);
                signerSerialNumber = cert.SerialNumber;
                // NotAfter is formatted with the current culture's default date format.
                certificateValidDate = cert.NotAfter.ToString();
            }
        }

        /// <summary>
        /// Reparses the signature, then fills the outputs exactly as GetSignerCertificateInfo does.
        /// </summary>
        public void GetSignerCertificateInfoFromSignature(byte[] signature, out string signerName, out string signerSerialNumber, out string certificateValidDate)
        {
            signerName = string.Empty;
            signerSerialNumber = string.Empty;
            certificateValidDate = string.Empty;
            this.SetSignature(signature);
            this.GetSignerCertificateInfo(out signerName, out signerSerialNumber, out certificateValidDate);
        }

    }
}
