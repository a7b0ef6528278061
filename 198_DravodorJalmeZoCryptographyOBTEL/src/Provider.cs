using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.Cryptography.OBTELIX
{
    /// <summary>
    /// The OBTELIX signature provider, as the providers dictionary names it. It signs through the OBTELIX wrapper
    /// (RenviLix.Wrapper), which hands the data to the vendor's native module; one wrapper serves every context of
    /// the provider.
    /// </summary>
    public class Provider : IProvider
    {
        IProviderSite _Site;
        RenviLix.Wrapper _Wrapper;

        /// <summary>
        /// Created on first use; DigitalSignatureProducerContext locks on it while signing.
        /// </summary>
        internal RenviLix.Wrapper Wrapper
        {
            get
            {
                if (_Wrapper == null)
                {
                    _Wrapper = new RenviLix.Wrapper();
                }
                return _Wrapper;
            }
        }

        public void Initialize()
        {
            this.CreateProviderContext().CreateDigitalSignatureProducerContext();
        }

        /// <summary>
        /// Runs the whole sign path on testData and throws on any failure.
        /// </summary>
        public void TestSign(byte[] testData)
        {
            using (var dspc = this.CreateProviderContext().CreateDigitalSignatureProducerContext())
            {
                dspc.UpdateHash(testData);
                dspc.ProduceSign();
            }
        }

        /// <summary>
        /// The provider keeps no settings of its own.
        /// </summary>
        public void ShowConfigurationUI()
        {
        }

        public IProviderContext CreateProviderContext()
        {
            return new ProviderContext(this, _Site);
        }

        public void SetProviderSite(IProviderSite site)
        {
            _Site = site;
        }

        public bool CanShowVerificationInformation
        {
            get { return false; }
        }

        public bool SignFileAsSinglePackage
        {
            get { return false; }
        }

        public bool StoreFileSignatureInSeparateFile
        {
            get { return false; }
        }

        public void Dispose()
        {
            Disposable.TryDisposeAndClear<RenviLix.Wrapper>(ref _Wrapper);
        }
    }
}
