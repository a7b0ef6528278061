using System;

using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.JalmeZo.ApplicationServer.Messaging.PublicContacts;
using Dravodor.JalmeZo.ApplicationServer.Messaging.ImportExport;
using Dravodor.JalmeZo.ApplicationServer.Messaging.TextFormatConversion;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
	/// <summary>
	/// Describes options to process pending messages
	/// </summary>
	[Flags]
	public enum ProcessPendingMessagesOptions : int
	{
		/// <summary>
		/// No options specified
		/// </summary>
		None = 0,

		/// <summary>
		/// Process inbound queues
		/// </summary>
		Inbound = 1,

		/// <summary>
		/// Process outbound queues
		/// </summary>
		Outbound = 2
	}

	/// <summary>
	/// Describes what to do when message or whatever read was reeived
	/// </summary>	
	public enum SendReadNonReadReports : int
	{
		/// <summary>
		/// Zero is the default of any enum field, so a value that was never set means
		/// UseServerSettings.
		/// </summary>
		UseServerSettings = 0,
		AlwaysSendResponse = 1,
		NeverSendResponse = 2,
		/// <summary>
		/// Remote clients see these exact numbers, so keep existing values and add new members
		/// after the last one.
		/// </summary>
		RequestBeforeSendingResponse = 3
	}

	/// <summary>
	/// Kind of the name value itself (number or string)
	/// for the MAPI NAMEID structure
	/// </summary>
	public enum MAPINameIDKind : int
	{
		/// <summary>
		/// Use name value as ID
		/// </summary>
		MNID_ID = 0,

		/// <summary>
		/// Use name string as string
		/// </summary>
		MNID_STRING = 1
	}

	/// <summary>
	/// Members are numbered from 0 in order, and Count is not a folder: it equals the number of
	/// folders (7) and can serve as an array size or loop bound. New folders must go before Count
	/// so that it stays equal to the folder count.
	/// </summary>
	public enum SpecialMessagingFolder
	{
		Inbox,
		Outbox,
		SentMessages,
		WasteBasket,
		Drafts,
		Contacts,
		SuggestedContacts,
		Count
	}

	/// <summary>
	/// Object types constants
	/// </summary>
	/// <remarks>
	/// They match http://msdn.microsoft.com/en-us/library/972b063d(v=office.14).aspx
	/// constants
	/// </remarks>
	public enum ObjectType
	{
		/// <summary>
		/// The members are not in numeric order; only the numbers carry meaning, so reordering is
		/// harmless but renumbering breaks the match.
		/// </summary>
		Attachment = 7,
		Folder = 3,
		Message = 5,
		MailUser = 6
	}

	/// <summary>
	/// This enum is not [Flags]: User is 0, CanActAs 1 and All 2, so User | CanActAs gives
	/// CanActAs, not All.
	/// </summary>
	public enum UserAddresses : int
	{
		User,
		CanActAs,
		All
	}

	/// <summary>
	/// The interface to work with the messaging in JalmeZo
	/// </summary>
	public interface IManager
	{
		/// <summary>
		/// Creates the new message object to send it later.
		/// </summary>
		/// <param name="parentContainerOID">OID of the parent object</param>
		/// <param name="containerTag">Container property tag</param>
		/// <param name="properties">Message object properties</param>
		/// <returns>OID of the newly created message object</returns>
		DS.OID CreateOutboundMessage(DS.OID parentContainerOID, DS.TPropertyTag containerTag, params DS.ObjectProperty[] properties);

		/// <summary>
		/// Creates the new message object to send it later. THe message is created
		/// in the special sent messsages folder of the current user
		/// </summary>
		/// <param name="properties">Message object properties</param>
		/// <returns>OID of the newly created message object</returns>
		DS.OID CreateOutboundMessage(params DS.ObjectProperty[] properties);

		/// <summary>
		/// Sets message body as plain text
		/// </summary>
		void SetMessageSimpleBody(DS.OID messageOID, string text);

		/// <summary>
		/// Submit the message to process it.
		/// </summary>
		/// <param name="messageOID">The message OID to submit</param>
		/// <remarks>
		/// Depending on a transport system works message can be send not immedietly,
		/// but when process is appeared
		/// </remarks>
		[Ch.Elca.Iiop.Idl.FirstOverloadSignature]
		void SubmitMessage(DS.OID messageOID);

		/// <summary>
		/// Submit the message to process it.
		/// </summary>
		/// <param name="messageOID">The message OID to submit</param>
		/// <param name="inTransportContext">
		/// Whenther the call contex was created by a messaging provider.
		/// Normally it should be false
		/// </param>
		/// <remarks>
		/// Depending on a transport system works message can be send not immedietly,
		/// but when process is appeared
		/// </remarks>
		void SubmitMessage(DS.OID messageOID, bool inTransportContext);

		/// <summary>
		/// Gets list of the installed address types
		/// </summary>
		/// <returns></returns>
		string[] GetSupportedAddressTypes();

		/// <summary>
		/// Process pending (sending or receiving) messages
		/// </summary>				
		[System.Runtime.Remoting.Messaging.OneWay]
		void AsyncProcessPendingMessages(ProcessPendingMessagesOptions options);

		/// <summary>
		/// Sometimes clients want to wait until transports complete some work.
		/// E.g. for INTERNET transport it is receiving of email messages.
		/// </summary>	
		void ProcessPendingMessages(ProcessPendingMessagesOptions options, DS.IProgressCallback progressCallback);

		/// <summary>
		/// This overload has no progress reporting, and unlike the one-way
		/// AsyncProcessPendingMessages the caller waits for the work to finish. Pass Inbound |
		/// Outbound (3) to cover both directions.
		/// </summary>
		void ProcessPendingMessages(ProcessPendingMessagesOptions options);

		/// <summary>
		/// Get Private Folders (Contacts, Notes, Journal) for the specified users
		/// </summary>
		/// <param name="userOIDs">The array of the users OIDs</param>
		/// <returns>OIDS if the inbox tables for the parameter users</returns>
		DS.OID[] GetUsersPublicFolders(params DS.OID[] userOIDs);

		/// <summary>
		/// Get Private Folders (Inbox, Outbox, Sent, Calendar) for the specified users
		/// </summary>
		/// <param name="userOIDs">The array of the users OIDs</param>
		/// <returns>OIDS if the inbox tables for the parameter users</returns>
		DS.OID[] GetUsersPrivateFolders(params DS.OID[] userOIDs);

		/// <summary>
		/// Get Shared Folders for the specified users
		/// </summary>
		/// <param name="userOIDs">The array of the users OIDs</param>
		/// <returns>OIDS if the inbox tables for the parameter users</returns>
		DS.OID[] GetUsersSharedFolders(params DS.OID[] userOIDs);

		/// <summary>
		/// Get Public Root Folders for the specified users
		/// </summary>
		/// <param name="userOIDs">The array of the users OIDs</param>
		/// <returns>OIDS if the inbox tables for the parameter users</returns>
		DS.OID[] GetUsersSystemFolders(params DS.OID[] userOIDs);

		/// <summary>
		/// Returns special messaging folder for the current user
		/// </summary>
		/// <param name="folderToGet">Type of the folder to return</param>
		/// <returns>Object OID</returns>
		DS.OID GetSpecialMessagingFolder(SpecialMessagingFolder folderToGet);

		/// <summary>
		/// Returns special messaging folders for the current user
		/// </summary>
		/// <param name="foldersToGet">Types of the folders to return</param>
		/// <returns>Object OIDs</returns>
		DS.OID[] GetSpecialMessagingFolders(params SpecialMessagingFolder[] foldersToGet);

		/// <summary>
		/// Returns special messaging folder for the current user
		/// </summary>
		/// <param name="folderToGet">Type of the folder to return</param>
		/// <param name="folderOID">Special folder object OID</param>
		/// <returns>Whether the special folder was found</returns>
		bool TryGetSpecialMessagingFolder(SpecialMessagingFolder folderToGet, out DS.OID folderOID);

		/// <summary>
		/// Returns special messaging folder for the specified user
		/// </summary>
		/// <param name="userOID">User OID</param>
		/// <param name="folderToGet">Type of the folder to return</param>
		/// <returns>Object OID</returns>
		DS.OID GetSpecialMessagingFolder(DS.OID userOID, SpecialMessagingFolder folderToGet);

		/// <summary>
		/// Returns special messaging folders for the specified user
		/// </summary>
		/// <param name="userOID">User OID</param>
		/// <param name="foldersToGet">Types of the folders to return</param>
		/// <returns>Object OIDs</returns>
		DS.OID[] GetSpecialMessagingFolders(DS.OID userOID, params SpecialMessagingFolder[] foldersToGet);

		/// <summary>
		/// Returns special messaging folder for the specified user
		/// </summary>
		/// <param name="userOID">User OID</param>
		/// <param name="folderToGet">Type of the folder to return</param>
		/// <param name="folderOID">Special folder object OID</param>
		/// <returns>Whether the special folder was found</returns>
		bool TryGetSpecialMessagingFolder(DS.OID userOID, SpecialMessagingFolder folderToGet, out DS.OID folderOID);

		/// <summary>
		/// The OIDs returned here are recipient objects of the message, not user OIDs, and are the
		/// input expected by GetAddressTypesOfMessageRecipients.
		/// </summary>
		DS.OID[] GetMessageRecipientOIDs(DS.OID messageOID);

		/// <summary>
		/// Takes recipient object OIDs such as those from GetMessageRecipientOIDs. Called with no
		/// arguments, params passes an empty array rather than null.
		/// </summary>
		string[] GetAddressTypesOfMessageRecipients(params DS.OID[] recipientOIDs);

		/// <summary>
		/// Adds userOID to the message as a recipient of the given kind and returns the OID of the
		/// recipient entry.
		/// </summary>
		DS.OID AddJalmeZoMessageRecipient(DS.OID messageOID, DS.OID userOID, RecipientType recipientType);

		/// <summary>
		/// Returns an array of addresses descriptions by their OIDs
		/// </summary>
		/// <param name="addressOIDs">Addresses OIDs</param>
		/// <returns></returns>
		AddressDescription[] GetAddressDescriptions(params DS.OID[] addressOIDs);

		/// <summary>
		/// Returns an array of addresses descriptions for all the message recipients
		/// </summary>
		/// <param name="messageOID">Message OID</param>
		/// <returns></returns>
		AddressDescription[] GetMessageRecipientAddressDescriptions(DS.OID messageOID);

		/// <summary>
		/// Sets a folder which will be a default container for all inbound messages of the specified addresss type
		/// </summary>
		/// <param name="folderOID">OID of the folder to be set as a recieving folder</param>
		/// <param name="categoryOID">OID of the category of the messages that should be stored in the specified folder</param>
		void SetReceiveFolder(DS.OID folderOID, DS.OID categoryOID);

		/// <summary>
		/// Returns an folder which will be a default container for all inbound messages of the specified message category
		/// </summary>
		/// <param name="categoryOID">OID of the category</param>
		/// <param name="folderOID">OID of a folder or NullOID if no folder is set for specified category</param>
		/// <param name="superCategoryOID">An OID of the nearest super category for this category.</param>
		[Ch.Elca.Iiop.Idl.FirstOverloadSignature]
		void GetReceiveFolder(DS.OID categoryOID, out DS.OID folderOID, out DS.OID superCategoryOID);

		/// <summary>
		/// Returns an folder which will be a default container for all inbound messages of the specified message category
		/// </summary>
		/// <param name="categoryOID">OID of the category</param>
		/// <returns>OID of a folder any returns NullOID if now folder is set for specified category</returns>		
		DS.OID GetReceiveFolder(DS.OID categoryOID);

		/// <summary>
		/// Enumerates all recieving folders messaging is processing so we therefore can request queue flushing for all recipients
		/// </summary>
		DS.OID[] ReceiveFolders
		{
			get;
		}

		/// <summary>
		/// Entry point for MAPI-style message operations.
		/// </summary>
		IMAPIMessaging MAPIMessaging
		{
			get;
		}

		/// <summary>
		/// Address book service used to resolve display names to address descriptions.
		/// </summary>
		IAddressBook AddressBook
		{
			get;
		}

		/// <summary>
		/// Factory for converters between text formats named by strings such as the
		/// WellknownTextFormats constants, for example RTF to HTML.
		/// </summary>
		ITextFormatConversionService TextFormatConversionService
		{
			get;
		}

		/// <summary>
		/// This is a different IManager from this one, the publisher of contacts folders, so it is
		/// qualified by namespace to avoid the name clash.
		/// </summary>
		PublicContacts.IManager PublicContacts
		{
			get;
		}

		/// <summary>
		/// Gets user address description in form name,address,addresstype
		/// The name is the user FROS email address
		/// </summary>
		/// <param name="usersOIDs">
		/// The list of the user OIDs to get the name for
		/// </param>
		/// <returns>
		/// The list of the user FROS email addresses
		/// </returns>
		AddressDescription[][] GetUsersAddressDescriptions(params DS.OID[] usersOIDs);

		/// <summary>
		/// Gets user address description in form name,address,addresstype,OID
		/// The name is the user FROS email address
		/// </summary>
		/// <param name="userOIDs">
		/// The list of the user OIDs to get the name for
		/// </param>
		/// <returns>
		/// The list of the user FROS email addresses
		/// </returns>
		AddressDescription3[] GetUsersAddressDiscriptions3(params DS.OID[] userOIDs);

		/// <summary>
		/// Gets current user FROS email addresses.
		/// </summary>		
		/// <returns>
		/// The list of the user FROS email addresses
		/// </returns>
		AddressDescription3[] GetCurrentUserAddressDescriptions(UserAddresses userAddresses);

		/// <summary>
		/// Find users with specified addresses
		/// </summary>
		/// <param name="address">An address</param>
		/// <returns>Users OIDs</returns>
		/// <remarks>
		/// Address type is the compared if it is specified for the address otherwise
		/// it is ingored in compariseion process
		/// </remarks>
		DS.OID[] FindUsersByAddress(AddressDescription address);		

		/// <summary>
		/// Get messaging system folders for the specified users
		/// </summary>
		DS.OID[][] GetSpecialMessagingFolders(DS.OID[] userOIDs, params SpecialMessagingFolder[] foldersToGet);

		/// <summary>
		/// Read data from all inboound transports regardless
		/// of user association
		/// </summary>
		void FlushAllInboundQueues();

		/// <summary>
		/// Read data from inboound transports for specified users
		/// </summary>
		void FlushInboundQueues(params DS.OID[] userOIDs);

		/// <summary>
		/// Start continues checking of new inbound mesages
		/// by request new messages routine
		/// </summary>
		/// <param name="transportProvider">Transport provider to receive messages with</param>
		/// <param name="context">Context passed to the transport</param>
		void StartInboundMessageReception(Transport.IProvider transportProvider, object context);

		/// <summary>
		/// Sends read reports for the specified messages if it is needed
		/// </summary>
		void SendReadReports(DS.OID[] originalMessageOIDs, bool read);

		/// <summary>
		/// Sets reading flag for the specified messages
		/// </summary>
		void SetReadFlag(DS.OID[] messageOIDs, bool isReaded);

		/// <summary>
		/// Imports messages from EML streams and exports them to EML streams.
		/// </summary>
		IImportExport	ImportExport
		{
			get;
		}

		/// <summary>
		/// The default address description of the current user, as changed by
		/// SetCurrentUserDefaultAddressDescription.
		/// </summary>
		AddressDescription3 GetCurrentUserDefaultAddressDescription();

		/// <summary>
		/// Same as the method above, for any user given by OID.
		/// </summary>
		AddressDescription3 GetUserDefaultAddressDescription(DS.OID userOID);

		/// <summary>
		/// The argument is the OID of an email account object, not an address string.
		/// </summary>
		bool SetCurrentUserDefaultAddressDescription(DS.OID defaultEmailAccountOID);

		/// <summary>
		/// The extra userOID names the user whose default is set.
		/// </summary>
		bool SetCurrentUserDefaultAddressDescription(DS.OID defaultEmailAccountOID, DS.OID userOID);

		/// <summary>
		/// Called with no arguments, params passes an empty array, not null; an explicit null still
		/// passes null.
		/// </summary>
		void RecalculateObjectSizes(params DS.OID[] usersOIDs);
	}
}
