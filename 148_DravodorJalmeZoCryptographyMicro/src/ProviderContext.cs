/*
 * Ties a Provider to its host site and creates signing and verifying contexts for it. Before a
 * signer is created, the provider must be configured with a certificate that is still present in
 * the store. Both kinds of context receive a server provider context when the site's signature
 * manager offers one.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;

namespace Dravodor.JalmeZo.Cryptography.Microsoft
{
    class ProviderContext : IProviderContext
    {
        IProviderSite _Site;

        public IProviderSite Site
        {
            get { return _Site; }
        }

        internal Provider Provider
        {
            get;
            private set;
        }

        public ProviderContext(Provider provider, IProviderSite site)
        {
            this.Provider = provider;
            _Site = site;
        }

        public IDigitalSignatureProducerContext CreateDigitalSignatureProducerContext()
        {
            // First prompt, for when no serial number is saved yet; if the user cancels, the next
            // check throws.
            if (!this.Provider.Options.IsConfigured)
            {
                this.Provider.ShowConfigurationUI();
            }
            if (!this.Provider.Options.IsConfigured)
            {
                throw new CryptographyException(Resources.ProviderIsNotConfigured);
            }
            // A serial number is saved, but no matching certificate is found, so the setting is
            // cleared and the user is asked again. A second failure throws.
            if (this.Provider.Options.Certificate == null)
            {
                this.Provider.Options.Reset();
                this.Provider.ShowConfigurationUI();
                if (!this.Provider.Options.IsConfigured || this.Provider.Options.Certificate == null)
                {
                    throw new CryptographyException(Resources.ProviderIsNotConfigured);
                }
            }

            return new DigitalSignatureProducerContext(this, this.GetServerProviderContext());
        }

        private ICryptoProviderContext GetServerProviderContext()
        {
            // A manager that does not implement IManager2 yields null, which puts the contexts in
            // local hashing mode.
            IManager2 _Manager = this._Site.Session.ObjectDataManager.DigitalSignatureManager as IManager2;
            if (_Manager == null)
            {
                return null;
            }

            return _Manager.GetProviderContext(this._Site.ProviderOID);
        }

        public IDigitalSignatureVerifierContext CreateDigitalSignatureVerifierContext(byte[] signature)
        {
            // Unlike signing, no configuration is required, since the certificate comes from the
            // signature itself.
            return new DigitalSignatureVerifierContext(this, signature, this.GetServerProviderContext());
        }

        public void Dispose()
        {
            // Only the site reference is dropped; the provider is left as it is.
            _Site = null;
        }
    }
}
