/*
 * SMTP transport provider that creates a new TransportContext for each site logon, all sharing one
 * server session. It declares no provider requirements, the lowest transport priority and no
 * extended message transfer features. InitializeLifetimeService returns null, so the remoted
 * provider gets no lease and does not expire. The address book providers supplier is created on
 * first access and reused afterwards. PrepareInboundReception does nothing.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
	using DS = ApplicationServer;
	using FD = ApplicationServer;
	using Dravodor.JalmeZo.ApplicationServer;

	class TransportProvider : MarshalByRefObject, IProvider
	{
        private readonly ServerSession _ServerSession;
        

		public TransportProvider(ServerSession serverSession)
		{
            _ServerSession = serverSession;
        }

		public override object InitializeLifetimeService()
		{
			return null;
		}

		public ProviderRequirements Requirements
		{
			get
			{
				return ProviderRequirements.None;
			}
		}

        /// <summary>
        /// The only address type handled is "SMTP". The property returns this same array instance
        /// every time.
        /// </summary>
        private readonly string[] _AddressTypes = new string[] { "SMTP" };
        public string[] AddressTypes
		{
			get
			{
				return _AddressTypes;
			}
		}

		public TransportPriority TransportPriority
		{
            get
            {
                return TransportPriority.Lowest;                
            }
		}

		public IContext Logon(ISite transportSite)
		{
			return new TransportContext(transportSite, _ServerSession);
		}

	private AddressBookProvidersSupplier _AddressBookProvidersSupplier;

        public DS.Messaging.AddressBook.IProvidersSupplier AddressBookProvidersSupplier
        {
            get
            {
                // The supplier is created on the first read and cached in the field for later
                // reads.
                return _AddressBookProvidersSupplier ?? (_AddressBookProvidersSupplier = new AddressBookProvidersSupplier(_ServerSession));
            }
        }


        public ExtendedMailMessageFutures SupportedMessageTransferFutures
        {
            get { return ExtendedMailMessageFutures.None; }
        }

        public void PrepareInboundReception(ISession session, global::DS.OID[] users)
        {
                         
        }        
    }
}
