using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;

namespace Dravodor.JalmeZo.Cryptography.OBTELIX
{
    /// <summary>
    /// Creates the signing contexts of the OBTELIX provider.
    /// </summary>
    internal class ProviderContext : IProviderContext
    {
        IProviderSite _Site;

        public IProviderSite Site
        {
            get { return _Site; }
        }

        internal Provider Provider { get; private set; }

        public ProviderContext(Provider provider, IProviderSite site)
        {
            this.Provider = provider;
            _Site = site;
        }

        public IDigitalSignatureProducerContext CreateDigitalSignatureProducerContext()
        {
            return new DigitalSignatureProducerContext(this, this.GetServerProviderContext());
        }

        /// <summary>
        /// Null when the signature manager is not an IManager2; BaseContext then uses the session's manager.
        /// </summary>
        private ICryptoProviderContext GetServerProviderContext()
        {
            IManager2 manager = this._Site.Session.ObjectDataManager.DigitalSignatureManager as IManager2;
            if (manager == null)
            {
                return null;
            }

            return manager.GetProviderContext(this._Site.ProviderOID);
        }

        /// <summary>
        /// The provider only signs: no verifying context of it stands (see the project).
        /// </summary>
        public IDigitalSignatureVerifierContext CreateDigitalSignatureVerifierContext(byte[] signature)
        {
            throw new CryptographyException(Resources.VerificationNotSupported);
        }

        public void Dispose()
        {
            _Site = null;
        }
    }
}
