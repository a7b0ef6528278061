/*
 * Produces a signature with the configured certificate. On construction it takes the certificate
 * from the provider's options into its holder and, when a server context exists, passes the
 * certificate's raw bytes to it. After the data has gone through UpdateHash, ProduceSign finishes
 * the hash and signs it with the certificate's private key. It then returns the holder, with
 * signature and certificate, serialized to bytes.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;

namespace Dravodor.JalmeZo.Cryptography.Microsoft
{
    class DigitalSignatureProducerContext : BaseContext, IDigitalSignatureProducerContext
	{
	    private DigitalSignatureHolder _DigitalSignatureHolder;

        public DigitalSignatureProducerContext(ProviderContext providerContext, ICryptoProviderContext serverProviderContext)
            : base(providerContext, serverProviderContext)
		{
			this._DigitalSignatureHolder = new DigitalSignatureHolder();

			System.Security.Cryptography.X509Certificates.X509Certificate2 _Certificate = this.ProviderContext.Provider.Options.Certificate;

            // A null certificate is still stored in the holder; ProduceSign rejects it later.
            if (ServerProviderContext != null && _Certificate != null)
            {
                ServerProviderContext.SetCertificate(_Certificate.RawData);
            }
			this._DigitalSignatureHolder.Certificate = _Certificate;


		}

		public override DigitalSignatureHolder DigitalSignatureHolder
		{
			get { return this._DigitalSignatureHolder; }
		}

        public byte[] ProduceSign()
		{
			// Must run before Hash is read so that the local digest is finalized.
			this.EndHash();

			if (this.Hash == null)
			{
				throw new InvalidOperationException(Resources.SignatureErrorDueToHash);
			}
			if (this.DigitalSignatureHolder.Certificate == null || this.DigitalSignatureHolder.Certificate.PrivateKey == null)
			{
				throw new InvalidOperationException(Resources.SignatureErrorDueToCert);
			}
			byte[] _Signature = this.SignatureFormatter.CreateSignature(this.Hash);
			this._DigitalSignatureHolder.DigitalSignature = _Signature;
			return this._DigitalSignatureHolder.ToByteArray();
		}
	}
}
