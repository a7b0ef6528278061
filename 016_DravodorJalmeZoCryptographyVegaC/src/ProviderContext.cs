/*
 * Creates signing and verifying contexts for one provider and site. Before signing, it requires
 * the provider to be configured. It attaches a server-side crypto context when the session's
 * manager supports IManager2.
 */
namespace Dravodor.JalmeZo.Cryptography.VegaCom
{
    using System;
    using Dravodor.TemplateLibrary;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
    using VegaCOM;
    using ODM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;

    class ProviderContext : IProviderContext
    {
        IProviderSite _Site;

        public IProviderSite Site { get { return _Site; } }

        public ProviderContext(Provider provider, IProviderSite site)
        {
            this.Provider = provider;
            _Site = site;
        }

        internal Provider Provider { get; private set; }

        #region IProviderContext Members

        public IDigitalSignatureProducerContext CreateDigitalSignatureProducerContext()
        {
            // The dialog is shown at most once for a missing configuration. If the provider is
            // still not configured afterwards, ProviderIsNotConfigured is thrown.
            if (!this.Provider.Options.IsConfigured)
                this.Provider.ShowConfigurationUI();

            if (!this.Provider.Options.IsConfigured)
                throw new CryptographyException(Resources.ProviderIsNotConfigured);

            // Это нужно в случае, если сертификат был ототзван, поэтому его нельзя выбрать из ХД.
            if (this.Provider.Options.Certificate == null)
            {
                // After the reset the dialog is shown again, but its outcome is not checked here.
                // A certificate that is still missing makes ProduceSign throw
                // SignatureErrorDueToCert.
                this.Provider.Options.Reset();
                this.Provider.ShowConfigurationUI();
            }

            return new DigitalSignatureProducerContext(this, this.GetServerProviderContext());
        }

        ICryptoProviderContext GetServerProviderContext()
        {
            var manager = _Site.Session.ObjectDataManager.DigitalSignatureManager as ODM.IManager2;

            if (manager == null)
            {
                // A null result makes BaseContext.Manager fall back to the session's
                // DigitalSignatureManager.
                return null;
            }

            return manager.GetProviderContext(_Site.ProviderOID);
        }

        public IDigitalSignatureVerifierContext CreateDigitalSignatureVerifierContext(byte[] signature)
        {
            return new DigitalSignatureVerifierContext(this, signature, this.GetServerProviderContext());
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Only the site reference is dropped, and Site returns null afterwards.
            _Site = null;
        }

        #endregion
    }
}
