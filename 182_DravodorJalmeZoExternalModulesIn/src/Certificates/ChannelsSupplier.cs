/*
 * Collects descriptions of the certificates in the personal store, first of the current user and
 * then of the local machine, so a server certificate can be chosen. Each read of
 * ExistsSertificates opens both stores anew, so the list shows their contents at that moment, with
 * current-user entries first.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Security.Authentication;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Certificates
{
	internal class ChannelsSupplier : TemplateLibrary.DisposableMarshalByRefObject, IChannelsSupplier
	{
        public ServerSertificateDescription[] ExistsSertificates
        {
            get
            {
                List<ServerSertificateDescription> existsSerts = new List<ServerSertificateDescription>();
                AddStoreSertificates(existsSerts, StoreLocation.CurrentUser);
                AddStoreSertificates(existsSerts, StoreLocation.LocalMachine);

                return existsSerts.ToArray();
            }
        }

        private void AddStoreSertificates(List<ServerSertificateDescription> result, StoreLocation storeLocation)
        {
            X509Store store = null;
            try
            {
                store = new X509Store(StoreName.My, storeLocation);
                // OpenExistingOnly makes Open throw when the store does not exist. The catch then
                // logs a warning and that location adds nothing, while the other location is still
                // read.
                store.Open(OpenFlags.OpenExistingOnly);

                X509Certificate2Collection certificates = store.Certificates;
                result.AddRange(certificates.Cast<X509Certificate2>().Select(item =>
                    new ServerSertificateDescription() {Name = item.SubjectName.Name, Description = item.ToString()}));
            }
            catch(Exception ex)
            {
                TransportLoggerFactory.Logger.WriteWarning(null, "Can`t get store sertificates - {0}", ex.ToString());
            }
            finally
            {
                if (store != null)
                    store.Close();
            }
        }

        /// <summary>
        /// Returning null gives this remoted object an unlimited lease, so it is not collected
        /// while clients hold a proxy.
        /// </summary>
        public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
