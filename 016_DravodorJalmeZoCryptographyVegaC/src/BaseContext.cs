/*
 * Collects the bytes passed to UpdateHash in a memory stream that is created on first use. Hash
 * hands them back, and the signing and verifying contexts use them as the content to sign or
 * check. Manager takes the digital signature manager from the server context when one was
 * supplied, and otherwise from the site's session.
 */
namespace Dravodor.JalmeZo.Cryptography.VegaCom
{
    using System;
    using System.Linq;
    using System.IO;
	using ODM = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;

    class BaseContext : IHashUpdatable, IDisposable
    {
        MemoryStream _DataStream;

        public BaseContext(ProviderContext providerContext, ODM.ICryptoProviderContext serverProviderContext)
        {
            this.ProviderContext = providerContext;
            this.ServerProviderContext = serverProviderContext;
        }

        protected ODM.ICryptoProviderContext ServerProviderContext { get; set; }

        #region IHashUpdateable スメンバ

        /// <summary>
        /// Appends every byte of data, so data must not be null because data.Length is read. Calls
        /// add up: one call with 3 bytes and one with 5 give an 8-byte buffer.
        /// </summary>
        public void UpdateHash( byte[] data )
        {
            if( _DataStream == null )
            {
                _DataStream = new MemoryStream();
            }
            _DataStream.Write( data, 0, data.Length );
        }

        protected byte[] Hash
        {
            get
            {
                byte[] hash = null;
                // Null until UpdateHash has run at least once, and again after Dispose. An
                // UpdateHash call with an empty array yields an empty, non-null array.
                if( _DataStream != null )
                {
                    hash = _DataStream.ToArray();
                }

                return hash;
            }
        }

        #endregion

        #region IManagerHolder Members

        public ProviderContext ProviderContext { get; protected set; }

        public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.IManager Manager
        {
            get
            {
                if( this.ServerProviderContext != null )
                {
                    return this.ServerProviderContext.Manager;
                }
                else
                {
                    return this.ProviderContext.Site.Session.ObjectDataManager.DigitalSignatureManager;
                }
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            _DataStream = null;
        }

        #endregion
    }
}
