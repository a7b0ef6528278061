/*
 * Wraps a messaging manager so that each member hands the stats sink a fixed
 * "MessagingManager.<member>" label and then forwards the call, returning the wrapped result
 * unchanged. Overloads that share a name are told apart by a " v2" or " v3" suffix on the label,
 * so their reports never merge. Properties that expose sub-services return the wrapped manager's
 * objects directly. Work done through those objects later sends no labels from this class. The
 * only state is the two references set in the constructor.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;

namespace Dravodor.JalmeZo.Client.Performance
{
	public class MessagingManagerStub : Dravodor.JalmeZo.ApplicationServer.Messaging.IManager
	{
		private Dravodor.JalmeZo.ApplicationServer.Messaging.IManager _Manager;
		private IFunctionStats _Stats;

		public MessagingManagerStub(Dravodor.JalmeZo.ApplicationServer.Messaging.IManager manager, IFunctionStats stats)
		{
			// manager is stored without a null check. Only stats is guarded, on the next line.
			this._Manager = manager;
			if (stats == null) throw new System.ArgumentNullException("stats");
			_Stats = stats;
		}
		public DS.OID CreateOutboundMessage(DS.OID parentContainerOID, DS.TPropertyTag containerTag, params DS.ObjectProperty[] properties)
		{
			// The first overload keeps the plain label, and the params-only overload below is
			// reported as "CreateOutboundMessage v2". The suffix follows the overload, not which
			// form is more common.
			_Stats.DoStat("MessagingManager.CreateOutboundMessage");
			return _Manager.CreateOutboundMessage(parentContainerOID, containerTag, properties);
		}
		public DS.OID CreateOutboundMessage(params DS.ObjectProperty[] properties)
		{
			_Stats.DoStat("MessagingManager.CreateOutboundMessage v2");
			// The properties array is passed through as the same array object. A call with no
			// arguments forwards an empty array.
			return _Manager.CreateOutboundMessage(properties);
		}
		public void SetMessageSimpleBody(DS.OID messageOID, string text)
		{
			_Stats.DoStat("MessagingManager.SetMessageSimpleBody");
			_Manager.SetMessageSimpleBody(messageOID, text);
		}
		public void SubmitMessage(DS.OID messageOID)
		{
			_Stats.DoStat("MessagingManager.SubmitMessage");
			_Manager.SubmitMessage(messageOID);
		}
		public void SubmitMessage(DS.OID messageOID, bool inTransportContext)
		{
			// With the extra inTransportContext flag, this overload reports as "SubmitMessage v2".
			// The one-argument form above keeps the plain label.
			_Stats.DoStat("MessagingManager.SubmitMessage v2");
			_Manager.SubmitMessage(messageOID, inTransportContext);
		}
		public System.String[] GetSupportedAddressTypes()
		{
			_Stats.DoStat("MessagingManager.GetSupportedAddressTypes");
			return _Manager.GetSupportedAddressTypes();
		}
		public void AsyncProcessPendingMessages(Dravodor.JalmeZo.ApplicationServer.Messaging.ProcessPendingMessagesOptions options)
		{
			_Stats.DoStat("MessagingManager.AsyncProcessPendingMessages");
			_Manager.AsyncProcessPendingMessages(options);
		}
		public void ProcessPendingMessages(Dravodor.JalmeZo.ApplicationServer.Messaging.ProcessPendingMessagesOptions options, DS.IProgressCallback progressCallback)
		{
			// The progressCallback is forwarded untouched, so progress reports reach the caller
			// straight from the wrapped manager with no labels from this stub. The overload
			// without a callback below reports as "ProcessPendingMessages v2".
			_Stats.DoStat("MessagingManager.ProcessPendingMessages");
			_Manager.ProcessPendingMessages(options, progressCallback);
		}
		public void ProcessPendingMessages(Dravodor.JalmeZo.ApplicationServer.Messaging.ProcessPendingMessagesOptions options)
		{
			_Stats.DoStat("MessagingManager.ProcessPendingMessages v2");
			_Manager.ProcessPendingMessages(options);
		}
		public DS.OID[] GetUsersPublicFolders(params DS.OID[] userOIDs)
		{
			_Stats.DoStat("MessagingManager.GetUsersPublicFolders");
			// The four GetUsers*Folders methods each forward their userOIDs array as is. Every
			// result, including its order and length, is whatever the wrapped manager returns.
			return _Manager.GetUsersPublicFolders(userOIDs);
		}
		public DS.OID[] GetUsersPrivateFolders(params DS.OID[] userOIDs)
		{
			_Stats.DoStat("MessagingManager.GetUsersPrivateFolders");
			return _Manager.GetUsersPrivateFolders(userOIDs);
		}
		public DS.OID[] GetUsersSharedFolders(params DS.OID[] userOIDs)
		{
			_Stats.DoStat("MessagingManager.GetUsersSharedFolders");
			return _Manager.GetUsersSharedFolders(userOIDs);
		}
		public DS.OID[] GetUsersSystemFolders(params DS.OID[] userOIDs)
		{
			_Stats.DoStat("MessagingManager.GetUsersSystemFolders");
			return _Manager.GetUsersSystemFolders(userOIDs);
		}
		public DS.OID GetSpecialMessagingFolder(SpecialMessagingFolder folderToGet)
		{
			_Stats.DoStat("MessagingManager.GetSpecialMessagingFolder");
			return _Manager.GetSpecialMessagingFolder(folderToGet);
		}
		public DS.OID[] GetSpecialMessagingFolders(params SpecialMessagingFolder[] foldersToGet)
		{
			_Stats.DoStat("MessagingManager.GetSpecialMessagingFolders");
			return _Manager.GetSpecialMessagingFolders(foldersToGet);
		}
		public bool TryGetSpecialMessagingFolder(Dravodor.JalmeZo.ApplicationServer.Messaging.SpecialMessagingFolder folderToGet, out DS.OID folderOID)
		{
			_Stats.DoStat("MessagingManager.TryGetSpecialMessagingFolder");
			// The label is sent before the lookup, so it is reported whether the lookup returns
			// true or false. folderOID is assigned only by the wrapped call.
			return _Manager.TryGetSpecialMessagingFolder(folderToGet, out folderOID);
		}
		public DS.OID GetSpecialMessagingFolder(DS.OID userOID, SpecialMessagingFolder folderToGet)
		{
			_Stats.DoStat("MessagingManager.GetSpecialMessagingFolder v2");
			// The per-user overloads carry " v2" labels. The three-argument
			// GetSpecialMessagingFolders further down, taking an array of users, carries " v3".
			return _Manager.GetSpecialMessagingFolder(userOID, folderToGet);
		}
		public DS.OID[] GetSpecialMessagingFolders(DS.OID userOID, params SpecialMessagingFolder[] foldersToGet)
		{
			_Stats.DoStat("MessagingManager.GetSpecialMessagingFolders v2");
			return _Manager.GetSpecialMessagingFolders(userOID, foldersToGet);
		}

		public bool TryGetSpecialMessagingFolder(DS.OID userOID, Dravodor.JalmeZo.ApplicationServer.Messaging.SpecialMessagingFolder folderToGet, out DS.OID folderOID)
		{
			_Stats.DoStat("MessagingManager.TryGetSpecialMessagingFolder v2");
			return _Manager.TryGetSpecialMessagingFolder(userOID, folderToGet, out folderOID);
		}
		public DS.OID[] GetMessageRecipientOIDs(DS.OID messageOID)
		{
			_Stats.DoStat("MessagingManager.GetMessageRecipientOIDs");
			return _Manager.GetMessageRecipientOIDs(messageOID);
		}
		public string[] GetAddressTypesOfMessageRecipients(params DS.OID[] recipientOIDs)
		{
			_Stats.DoStat("MessagingManager.GetAddressTypesOfMessageRecipients");
			return _Manager.GetAddressTypesOfMessageRecipients(recipientOIDs);
		}
		public DS.OID AddJalmeZoMessageRecipient(DS.OID messageOID, DS.OID userOID, RecipientType recipientType)
		{
			_Stats.DoStat("MessagingManager.AddJalmeZoMessageRecipient");
			return _Manager.AddJalmeZoMessageRecipient(messageOID, userOID, recipientType);
		}
		public AddressDescription[] GetAddressDescriptions(params DS.OID[] addressOIDs)
		{
			_Stats.DoStat("MessagingManager.GetAddressDescriptions");
			return _Manager.GetAddressDescriptions(addressOIDs);
		}
		public AddressDescription[] GetMessageRecipientAddressDescriptions(DS.OID messageOID)
		{
			_Stats.DoStat("MessagingManager.GetMessageRecipientAddressDescriptions");
			return _Manager.GetMessageRecipientAddressDescriptions(messageOID);
		}
		public void SetReceiveFolder(DS.OID folderOID, DS.OID categoryOID)
		{
			_Stats.DoStat("MessagingManager.SetReceiveFolder");
			_Manager.SetReceiveFolder(folderOID, categoryOID);
		}
		public void GetReceiveFolder(DS.OID categoryOID, out DS.OID folderOID, out DS.OID superCategoryOID)
		{
			_Stats.DoStat("MessagingManager.GetReceiveFolder");
			// Both out values come straight from the wrapped call. This stub neither reads nor
			// changes them.
			_Manager.GetReceiveFolder(categoryOID, out folderOID, out superCategoryOID);
		}
		public DS.OID GetReceiveFolder(DS.OID categoryOID)
		{
			_Stats.DoStat("MessagingManager.GetReceiveFolder v2");
			// The single-result overload reports as "GetReceiveFolder v2", apart from the two-out
			// form above.
			return _Manager.GetReceiveFolder(categoryOID);
		}
		public DS.OID[] ReceiveFolders
		{
			get
			{
				_Stats.DoStat("MessagingManager.ReceiveFolders");
				return _Manager.ReceiveFolders;
			}
		}
		public Dravodor.JalmeZo.ApplicationServer.Messaging.IMAPIMessaging MAPIMessaging
		{
			get
			{
				_Stats.DoStat("MessagingManager.MAPIMessaging");
				// The returned sub-service is the wrapped manager's own object, not wrapped again.
				// Only this property read is reported, not the later calls made on it.
				return _Manager.MAPIMessaging;
			}
		}
		public Dravodor.JalmeZo.ApplicationServer.Messaging.IAddressBook AddressBook
		{
			get
			{
				_Stats.DoStat("MessagingManager.AddressBook");
				return _Manager.AddressBook;
			}
		}
		public Dravodor.JalmeZo.ApplicationServer.Messaging.TextFormatConversion.ITextFormatConversionService TextFormatConversionService
		{
			get
			{
				_Stats.DoStat("MessagingManager.TextFormatConversionService");
				return _Manager.TextFormatConversionService;
			}
		}
		public Dravodor.JalmeZo.ApplicationServer.Messaging.PublicContacts.IManager PublicContacts
		{
			get
			{
				_Stats.DoStat("MessagingManager.PublicContacts");
				return _Manager.PublicContacts;
			}
		}
		public AddressDescription[][] GetUsersAddressDescriptions(params DS.OID[] usersOIDs)
		{
			_Stats.DoStat("MessagingManager.GetUsersAddressDescriptions");
			// The jagged result, one inner array per user OID, is returned exactly as the wrapped
			// manager built it.
			return _Manager.GetUsersAddressDescriptions(usersOIDs);
		}
		public AddressDescription3[] GetUsersAddressDiscriptions3(params DS.OID[] userOIDs)
		{
			_Stats.DoStat("MessagingManager.GetUsersAddressDiscriptions3");
			return _Manager.GetUsersAddressDiscriptions3(userOIDs);
		}
		public AddressDescription3[] GetCurrentUserAddressDescriptions(UserAddresses userAddresses)
		{
			_Stats.DoStat("MessagingManager.GetCurrentUserAddressDescriptions");
			return _Manager.GetCurrentUserAddressDescriptions(userAddresses);
		}
		public DS.OID[] FindUsersByAddress(AddressDescription address)
		{
			_Stats.DoStat("MessagingManager.FindUsersByAddress");
			return _Manager.FindUsersByAddress(address);
		}
		public DS.OID[][] GetSpecialMessagingFolders(DS.OID[] userOIDs, params SpecialMessagingFolder[] foldersToGet)
		{
			_Stats.DoStat("MessagingManager.GetSpecialMessagingFolders v3");
			// This is the third GetSpecialMessagingFolders overload. It takes many users at once
			// and returns one row of folder OIDs per user, reported under the " v3" label.
			return _Manager.GetSpecialMessagingFolders(userOIDs, foldersToGet);
		}
		public void FlushAllInboundQueues()
		{
			_Stats.DoStat("MessagingManager.FlushAllInboundQueues");
			_Manager.FlushAllInboundQueues();
		}
		public void FlushInboundQueues(params DS.OID[] userOIDs)
		{
			_Stats.DoStat("MessagingManager.FlushInboundQueues");
			_Manager.FlushInboundQueues(userOIDs);
		}
		public void StartInboundMessageReception(IProvider transportProvider, object context)
		{
			_Stats.DoStat("MessagingManager.StartInboundMessageReception");
			// transportProvider and context are forwarded untouched. The stub never looks at
			// context, so any object the wrapped manager accepts can pass through.
			_Manager.StartInboundMessageReception(transportProvider, context);
		}
		public void SendReadReports(DS.OID[] originalMessageOIDs, bool read)
		{
			_Stats.DoStat("MessagingManager.SendReadReports");
			_Manager.SendReadReports(originalMessageOIDs, read);
		}
		public void SetReadFlag(DS.OID[] messageOIDs, bool isReaded)
		{
			_Stats.DoStat("MessagingManager.SetReadFlag");
			_Manager.SetReadFlag(messageOIDs, isReaded);
		}
		public Dravodor.JalmeZo.ApplicationServer.Messaging.ImportExport.IImportExport ImportExport
		{
			get
			{
				_Stats.DoStat("MessagingManager.ImportExport");
				// Like the other sub-service properties, this returns the wrapped object directly,
				// so import and export calls made through it are not reported here.
				return _Manager.ImportExport;
			}
		}
		public AddressDescription3 GetCurrentUserDefaultAddressDescription()
		{
			_Stats.DoStat("MessagingManager.GetCurrentUserDefaultAddressDescription");
			return _Manager.GetCurrentUserDefaultAddressDescription();
		}

		public AddressDescription3 GetUserDefaultAddressDescription(DS.OID userOID)
		{
			_Stats.DoStat("MessagingManager.GetUserDefaultAddressDescription");
			return _Manager.GetUserDefaultAddressDescription(userOID);
		}
		public bool SetCurrentUserDefaultAddressDescription(DS.OID defaultEmailAccountOID)
		{
			_Stats.DoStat("MessagingManager.SetCurrentUserDefaultAddressDescription");
			return _Manager.SetCurrentUserDefaultAddressDescription(defaultEmailAccountOID);
		}

		public bool SetCurrentUserDefaultAddressDescription(DS.OID defaultEmailAccountOID, DS.OID userOID)
		{
			// The overload that also names a user reports as " v2", so calls for the current user
			// and calls for a named user stay separate.
			_Stats.DoStat("MessagingManager.SetCurrentUserDefaultAddressDescription v2");
			return _Manager.SetCurrentUserDefaultAddressDescription(defaultEmailAccountOID, userOID);
		}

		public void RecalculateObjectSizes(params DS.OID[] usersOIDs)
		{
			_Stats.DoStat("MessagingManager.RecalculateObjectSizes");
			// An empty params call forwards an empty array, and its meaning is left entirely to
			// the wrapped manager.
			_Manager.RecalculateObjectSizes(usersOIDs);
		}
	}
}
