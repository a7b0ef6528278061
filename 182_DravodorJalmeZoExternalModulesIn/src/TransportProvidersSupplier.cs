/*
 * Supplies this module's transport providers and answers address-existence queries. On first read,
 * Providers builds a one-element array holding a TransportProvider for the server session, and
 * later reads return the same array. AddressExist defers to the session's user address list.
 * InitializeLifetimeService returns null, so the remoted supplier has no lease.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
	class TransportProvidersSupplier : MarshalByRefObject, IProvidersSupplier, IInternetMailSupplier
    {
        private readonly ServerSession _ServerSession;
        
		public TransportProvidersSupplier(ServerSession serverSession)
		{
            _ServerSession = serverSession;
		}
		
		public override object InitializeLifetimeService()
		{
			return null;
		}

        private IProvider[] _Providers;
		public IProvider[] Providers
		{
			get
			{
                if (_Providers == null)
                {
                    TransportProvider provider = new TransportProvider(_ServerSession);
                    _Providers = new IProvider[] { provider };
                }
                return _Providers;
			}
		}

        public bool AddressExist(string address)
        {
            return _ServerSession.UsersAddresses.IsAddressExist(address);
        }
    }
}
