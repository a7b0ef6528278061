using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
using Dravodor.JalmeZo.Cryptography.Microsoft.Configuration;
using Dravodor.JalmeZo.Cryptography.Microsoft.UI.Configuration;

namespace Dravodor.JalmeZo.Cryptography.Microsoft
{
    public class Provider : IProvider2
	{
		Options _Options;
		IProviderSite _Site;

		internal Options Options
		{
			get
			{
				if (this._Options == null)
				{
					this._Options = new Options();
				}
				return this._Options;
			}
		}

        public void Initialize()
		{
			byte[] _TestData = new byte[10];
			this.CreateProviderContext().CreateDigitalSignatureProducerContext();
		}

        public void TestSign(byte[] testData)
        {
        }

		public void ShowConfigurationUI()
		{
            using (ConfigurationForm configurationForm = new ConfigurationForm())
			{
				configurationForm.Options = this.Options;
				configurationForm.ShowDialog();
			}
		}

        /// <summary>
        /// Create new provider context for this provider
        /// </summary>
        /// <returns>new provider context</returns>
        public IProviderContext CreateProviderContext()
		{
			return new ProviderContext(this, this._Site);
		}

        /// <summary>
        /// Set provider site
        /// </summary>
        /// <param name="site">provider site object</param>
		public void SetProviderSite(IProviderSite site)
		{
			this._Site = site;
		}

        /// <summary>
        /// Indicate that we can show additional verification information 
        /// </summary>
		public bool CanShowVerificationInformation
		{
			get { return true; }
		}

        /// <summary>
        /// Indicate that we have to sign fily as a single package + signature in one
        /// </summary>
        public bool SignFileAsSinglePackage
        {
            get { return false; }
        }

        /// <summary>
        /// Indicate that we have to store signature in a separate file
        /// </summary>
        public bool StoreFileSignatureInSeparateFile
        {
            get { return false; }
        }

        public void Dispose()
		{
		}

        public bool CanDisplayCertificateInformation
        {
            get 
            {
                return true;
            }
        }

        public bool CanDisplaySignTimeStamp
        {
            get
            {
                return false;
            }
        }

    }
}
