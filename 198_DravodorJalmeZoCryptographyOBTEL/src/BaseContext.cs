/*
 * Buffers the data to be signed in memory and gives derived contexts the provider and signature
 * manager. Callers pass bytes to UpdateHash any number of times, and derived classes read the
 * concatenation back through Hash. Manager comes from the server provider context when one was
 * supplied, else from the provider context's session. Dispose releases the buffer and disposes the
 * server provider context.
 */
using System;
using System.IO;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;

namespace Dravodor.JalmeZo.Cryptography.OBTELIX
{
    internal abstract class BaseContext : IHashUpdatable, IDisposable
    {


        /// <summary>
        /// Created by the first UpdateHash call, so it stays null until data arrives.
        /// </summary>
        private MemoryStream _DataStream;


        protected ICryptoProviderContext ServerProviderContext { get; set; }

        public ProviderContext ProviderContext { get; protected set; }

        public BaseContext(ProviderContext providerContext, ICryptoProviderContext serverProviderContext)
        {
            ProviderContext = providerContext;
            ServerProviderContext = serverProviderContext;

        }

        protected byte[] Hash
        {
            get
            {
                byte[] result = null;
                if (_DataStream != null)
                {
                    // ToArray copies the buffer, so each read returns a new array with every byte
                    // written so far, e.g. writes of 3 and 5 bytes give 8 bytes.
                    result = _DataStream.ToArray();
                }
                return result;
            }
        }

        public void UpdateHash(byte[] data)
        {
            if (_DataStream == null)
            {
                _DataStream = new MemoryStream();
            }
            // A null argument throws on Length; an empty array still creates the stream, so Hash
            // becomes an empty array rather than null.
            _DataStream.Write(data, 0, data.Length);
        }

        protected void EndHash()
        {
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private bool disposed;
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    ProviderContext = null;
                    Disposable.TryDisposeAndClear<MemoryStream>(ref _DataStream);
                    if (ServerProviderContext != null)
                    {
                        ServerProviderContext.Dispose();
                        ServerProviderContext = null;
                    }
                }
                disposed = true;
            }
        }

        public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.IManager Manager
        {
            get
            {
                if (this.ServerProviderContext != null)
                {
                    return ServerProviderContext.Manager;
                }
                else
                {
                    return ProviderContext.Site.Session.ObjectDataManager.DigitalSignatureManager;
                }
            }
        }




    }
}
