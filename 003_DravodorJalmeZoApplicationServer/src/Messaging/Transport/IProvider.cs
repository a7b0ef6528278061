using System.ComponentModel;
using System;
using Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;


namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Transport
{	
	/// <summary>
	/// Describes possible priorities of the transport on the transport spooler work.
	/// Priorities are available for user defined values.
	/// </summary>	
	public enum TransportPriority
	{
		/// <summary>
		/// High priority
		/// </summary>
		Highest = -2000,
		/// <summary>
		/// A lower number means a higher priority; a custom value such as -1500 sits between
		/// Highest and High.
		/// </summary>
		High = -1000,

		/// <summary>
		/// Normal priority
		/// </summary>
		Normal = 0,

		/// <summary>
		/// Low priority
		/// </summary>
		Low = 1000,
		Lowest = 2000
	}

	/// <summary>
	/// Describes transport provider requirements
	/// </summary>
	[Flags]
	public enum ProviderRequirements : int
	{
		/// <summary>
		/// No requirements
		/// </summary>
		None,

		/// <summary>
		/// Event-driven inbound processing is not supported
		/// </summary>
		PollInbound
	}

	public interface IProvider
	{		
		/// <summary>
		/// ProviderRequirements uses implicit values, None 0 and PollInbound 1. A new flag needs an
		/// explicit power of two, because the next implicit value would be 2 and the one after it
		/// 3.
		/// </summary>
		ProviderRequirements Requirements
		{
			get;
		}

		string[] AddressTypes
		{
			get;
		}

		TransportPriority TransportPriority
		{
			get;
		}

		/// <summary>
		/// Logs on through the site and returns the transport context used for submitting and
		/// receiving.
		/// </summary>
		IContext Logon(ISite transportSite);

		AddressBook.IProvidersSupplier AddressBookProvidersSupplier
		{
			get;
		}

		ExtendedMailMessageFutures SupportedMessageTransferFutures
		{
			get;
		}

		void PrepareInboundReception(ISession session, DS.OID[] users);
	}
}
