/*
 * Declares transport contracts: a context that reports embedded-message support, an outbound site
 * that exposes and updates a message's recipients, and a provider source.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using FD;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Transport
{
	public interface IContextEx : Reporting.IContext, IPingable
	{
		bool SupportEmbeddedMessageTransfer { get;}
	}

	public interface IOutboundSite : ISite
	{
		ExtendedMailMessageInTransportContext MailMessage { get;}
		void UpdateMessageRecipients(RecipientAddressDescription[] recipients);
	}

	public interface IProvidersSupplier
	{
		IProvider[] Providers { get;}
	}

	public static class ProvidersSupplier
	{
		/// <summary>
		/// Fixed interface name string tied to providers suppliers.
		/// </summary>
		public const string ExternalModuleInterfaceName = "Messaging Transports Supplier";
	}
}
