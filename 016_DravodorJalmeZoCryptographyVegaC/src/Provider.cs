/*
 * Serves as the VegaCOM provider. Construction checks that a VegaCOM store can be created, and the
 * options are created on first use and edited through the configuration dialog. Provider contexts
 * are built with the site passed to SetProviderSite, so that call must come before
 * CreateProviderContext or TestSign.
 */
namespace Dravodor.JalmeZo.Cryptography.VegaCom
{
    using System;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

    /// <summary>
    /// Определяет базовую функциональность поставщика.
    /// </summary>
    public class Provider : Dravodor.TemplateLibrary.Disposable, IProvider
    {
        Configuration.Options _Options;

        public Provider()
        {
            string message = string.Empty;
            VegaCOM.IStore store = null;
            // Creating a store serves as the check for an installed VegaCOM. On failure, the
            // exception text is added after a newline to VEGACOMNotInstalled.
            try
            {
                store = new VegaCOM.StoreClass();
            }
            catch(Exception ex)
            {
                message = ex.Message;
            }

            if(store == null)
                throw new CryptographyException( string.Format("{0}{1}{2}", Resources.VEGACOMNotInstalled, System.Environment.NewLine, message));
        }

        internal Configuration.Options Options
        {
            get
            {
                if( _Options == null )
                {
                    _Options = new Configuration.Options();
                }
                return _Options;
            }
        }

        #region IProvider Members

        /// <summary>
        /// Creating a producer context runs the configuration checks in ProviderContext, so an
        /// unconfigured provider shows the dialog or throws here.
        /// </summary>
        public void Initialize()
        {
            var testData = new byte[10];
            var pc = this.CreateProviderContext();
            var dspc = pc.CreateDigitalSignatureProducerContext();
        }

        public void TestSign( byte[] testData )
        {
            var pc = new ProviderContext( this, this._Site );
            var dspc = pc.CreateDigitalSignatureProducerContext();
            ( (IHashUpdatable)dspc ).UpdateHash( testData );
            // The signature is discarded, and only an exception from ProduceSign signals a failed
            // test.
            dspc.ProduceSign();
        }

        public void ShowConfigurationUI()
        {
            using( var dlg = new UI.Configuration.ConfigurationForm() )
            {
                // The dialog edits this same Options instance and writes the certificate back when
                // closed with OK.
                dlg.Options = this.Options;
                dlg.ShowDialog();
            }
        }

        public IProviderContext CreateProviderContext()
        {
            var providerContext = new ProviderContext( this, _Site );
            return providerContext;
        }

        #endregion
        #region IProvider Members

        IProviderSite _Site;

        public void SetProviderSite( IProviderSite site )
        {
            _Site = site;
        }

        #endregion

        #region IProvider Members

        public bool CanShowVerificationInformation
        {
            get { return true; }
        }

        #endregion
        #region ISignatureProviderFileSign members

        public bool SignFileAsSinglePackage
        {
            get { return false; }
        }

        /// <summary>
        /// Consistent with SignFileSeparate, which returns a .p7s name for a separate signature
        /// file.
        /// </summary>
        public bool StoreFileSignatureInSeparateFile
        {
            get { return true; }
        }

        #endregion
    }
}
