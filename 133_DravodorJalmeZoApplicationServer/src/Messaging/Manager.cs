using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging.ImportExport;
using Dravodor.JalmeZo.ApplicationServer.Messaging.ObjectSizeManipulation;
using Dravodor.JalmeZo.ApplicationServer.Messaging.PublicContacts;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Spooling;
using Dravodor.JalmeZo.ApplicationServer.Messaging.TextFormatConversion;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.TemplateLibrary;
using DravodorAddress = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging {
	/// <summary>
	/// Manager to work with internal and external messaging subsystem.
	/// </summary>
	internal sealed class Manager:DisposableMarshalByRefObject, IMessagingManagerInternal {

		private readonly ISession _Session;
		private readonly ITransactionManager _TransactionManager;
		private readonly IObjectDataManager _Obj;
		private readonly IMessagingController _Controller;
		private readonly IEffectiveSender _EffectiveEventSender;
		private AddressBook.AddressBook _AddressBook;
		private MAPIMessaging _MAPIMessaging;
		private PublicContacts.IManager _PublicContactsManager;
		private SpoolerSiteForUserSession _SpoolerSiteForUserSession;
		private ImportExportManager _ImportExportManager;
		private ISessionFactory _SessionFactory;
		private SetReadFlagManager _SetReadFlagManager;

		public Manager(
			ISession session, 
			ISessionFactory sessionFactory,
			IMessagingController messagingController,
			ISendReadReportSettingsFactory sendReadReportSettingsFactory, 
			IEffectiveSender effectiveEventSender) {

			_Session = session;
			_SessionFactory = sessionFactory;
			_TransactionManager = _Session.TransactionManager;
			_Obj = _Session.ObjectDataManager;
			_Controller = messagingController;
			_EffectiveEventSender = effectiveEventSender;
			// Without a controller there is no read-flag manager, so SetReadFlag throws
			// NotSupportedException, and SpoolerSiteForUserSession throws
			// InvalidOperationException.
			if (_Controller != null) {
				_SetReadFlagManager = 
					new SetReadFlagManager(_Obj, this, sendReadReportSettingsFactory, _Session.AccessControlManager.RoleManager.ActAsUserOID);
			}
		}




		/// <summary>
		/// Created on first use, and only when a controller exists.
		/// </summary>
		internal SpoolerSiteForUserSession SpoolerSiteForUserSession {
			get {
				if (_SpoolerSiteForUserSession == null) {
					if (_Controller != null) {
						_SpoolerSiteForUserSession =
							new SpoolerSiteForUserSession(
							_Controller.Spooler, _Session, _EffectiveEventSender, this, _SessionFactory);
					} else {
						throw new InvalidOperationException();
					}
				}
				return _SpoolerSiteForUserSession;
			}
		}




		#region IManager Members

		public OID CreateOutboundMessage(
			OID parentContainerOID, TPropertyTag containerTag,
			params ObjectProperty[] properties) {
			List<ObjectProperty> lst = new List<ObjectProperty>();
			if (properties != null) {
				lst.AddRange(properties);
			}
			// The outbound-message category is appended after the caller's properties.
			lst.Add(ObjectPropertyBuilder.Create(
				OutboundMessage.CategoryOID, PropertyTags.ObjectCategoryOID));
			return _Obj.CreateObject(parentContainerOID, containerTag, lst.ToArray());
		}

		public OID CreateOutboundMessage(params ObjectProperty[] properties) {
			// Commits only a transaction this call opened. Inside a caller's transaction, t is
			// null and the caller decides the commit.
			using (ITransaction t = _TransactionManager.BeginTransactionIfNotExist()) {
				OID outboxOID = GetSpecialMessagingFolder(SpecialMessagingFolder.Outbox);
				OID messageOID = CreateOutboundMessage(
					outboxOID, MessagesFolder.PR_CONTAINER_CONTENTS, properties);
				if (t != null) {
					t.Commit();
				}
				return messageOID;
			}
		}

		public void SetMessageSimpleBody(OID messageOID, string text) {
			using (ITransaction t = _TransactionManager.BeginTransactionIfNotExist()) {
				// The body is stored as UTF-8, and PR_INTERNET_CPID is set to the UTF-8 code page
				// (65001) so readers decode the bytes with the matching encoding.
				byte[] textBytes = System.Text.Encoding.UTF8.GetBytes(text);
				using (StreamEx stream = _Obj.UpdateBinaryStream(
						messageOID, Message.PR_BODY, BinaryStreamAccessMode.CreateAndReadWrite)) {
					stream.WriteData(textBytes);
					stream.WriteDataComplete();
				}
				_Obj.SetProperties(messageOID, new ObjectProperty[] { 
					ObjectPropertyBuilder.Create(
					System.Text.Encoding.UTF8.CodePage, Message.PR_INTERNET_CPID) });
				if (t != null) {
					t.Commit();
				}
			}
		}

		public OID[] GetMessageRecipientOIDs(OID messageOID) {
			return DAL.GetMessageRecipientOIDs(_Obj, messageOID);
		}

		public string[] GetAddressTypesOfMessageRecipients(params OID[] recipientOIDs) {
			int cnt = recipientOIDs.Length;
			Dictionary<string, object> set = new Dictionary<string, object>(cnt);
			ObjectProperty[][] propArr = _Obj.GetProperties(
				recipientOIDs, DravodorAddress.PR_ADDR_TYPE);
			for (int i = 0; i != cnt; i++) {
				// Non-string address types are skipped. The dictionary keys remove duplicates, so
				// each type appears once.
				if (propArr[i][0].Value.Discriminator == DS.ptString8.ConstVal) {
					set[propArr[i][0].Value.GetstrVal()] = null; //value of this set is ignored
				}
			}
			return set.GetKeyArray();
		}

		public void SubmitMessage(OID messageOID) {
			SubmitMessage(messageOID, false);
		}

		public void SubmitMessage(OID messageOID, bool inChainedTransportContext) {
			SpoolerSiteForUserSession.SubmitMessage(messageOID, inChainedTransportContext);
		}

		#region GetSupportedAddressTypes

		/// <summary>
		/// Return supported packed address types list containing
		/// contact type for external mail message transports.
		/// </summary>
		/// <returns>Possible address types array.</returns>
		public string[] GetSupportedAddressTypes() {
			return _Controller.GetSupportedAddressTypes();
		}

		#endregion

		#region FlushAllInboundQueues

		/// <summary>
		/// Flushes inbound queues of all users.
		/// </summary>
		public void FlushAllInboundQueues() {
			_Controller.FlushAllInboundQueues();
		}

		#endregion

		#region FlushInboundQueues

		/// <summary>
		/// Flushes inbound queues for the specified users.
		/// </summary>
		/// <param name="userOIDs">The array of users' OIDs, whose queues
		/// must be flushed.
		/// </param>
		public void FlushInboundQueues(params OID[] userOIDs) {
			_Controller.FlushInboundQueues(userOIDs);
		}

		#endregion

		#region StartInboundMessageReception

		/// <summary>
		/// Enables reception on MAPI transports.
		/// </summary>
		/// <param name="transportProvider">An external message transport.</param>
		/// <param name="context">A callback argument.</param>
		public void StartInboundMessageReception(IProvider transportProvider, object context) {
			_Controller.StartInboundMessageReception(_Session, transportProvider, context);
		}

		#endregion

		#region GetSpecialMessagingFolder

		/// <summary>
		/// Retrieves specified JalmeZo message folders.
		/// </summary>
		/// <param name="folderToGet">The folder type to be retrieved.</param>
		/// <returns>Object OID of the retrieved folder.</returns>
		public OID GetSpecialMessagingFolder(SpecialMessagingFolder folderToGet) {
			OID userOID = _GetUserOID();
			return GetSpecialMessagingFolder(userOID, folderToGet);
		}


		/// <summary>
		/// Safe version of the <see cref="GetSpecialMessagingFolder(SpecialMessagingFolder)"/> method.
		/// </summary>
		/// <param name="folderToGet">Folder kind to be retrieved.</param>
		/// <param name="folderOID">Retrieved folder OID or 
		/// <see cref="ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID"/> if operation 
		/// failed.</param>
		/// <returns>Operation successful flag.</returns>
		public bool TryGetSpecialMessagingFolder(SpecialMessagingFolder folderToGet, out OID folderOID) {
			OID userOID = _GetUserOID();
			return TryGetSpecialMessagingFolder(userOID, folderToGet, out folderOID);
		}

		/// <summary>
		/// Retrieves specified JalmeZo message folders.
		/// </summary>
		/// <param name="userOID">The user OID, whose folder
		/// must be retrieved</param>
		/// <param name="folderToGet">The folder type to
		/// be retrieved.</param>
		/// <returns>Object OID of the retrieved folder.</returns>
		public OID GetSpecialMessagingFolder(OID userOID, SpecialMessagingFolder folderToGet) {
			// A single requested folder is the first element of the one-user result.
			return GetSpecialMessagingFolders(userOID, new SpecialMessagingFolder[] { folderToGet })[0];
		}

		public bool TryGetSpecialMessagingFolder(OID userOID, SpecialMessagingFolder folderToGet, out OID folderOID) {
			// Any exception is swallowed here; the out value is then UnspecifiedObjectOID.
			try {
				folderOID = GetSpecialMessagingFolder(userOID, folderToGet);
				return true;
			} catch {
				folderOID = ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
				return false;
			}
		}
		#endregion

		#region ProcessPendingMessages

		public void ProcessPendingMessages(ProcessPendingMessagesOptions options, IProgressCallback progressCallback) {
			// None is rejected because it selects no work.
			if(options == ProcessPendingMessagesOptions.None) {
				throw new ArgumentException(string.Format(Resource.ShouldNotBeEqualTo, "ProcessPendingMessagesOptions.None"), "options");
			}
			
		}
		void IManager.ProcessPendingMessages(ProcessPendingMessagesOptions options) {
			ProcessPendingMessages(options,null);
		}

		public void AsyncProcessPendingMessages(ProcessPendingMessagesOptions options) {
			ProcessPendingMessages(options, null);
		}

		#endregion

		/// <summary>
		/// Retrieves specified JalmeZo message folders.
		/// </summary>
		/// <param name="foldersToGet">The array of folder types to
		/// be retrieved.</param>
		/// <returns>
		/// An array of OIDs of found folders.</returns>
		public OID[] GetSpecialMessagingFolders(params SpecialMessagingFolder[] foldersToGet) {
			OID userOID = _GetUserOID();
			return GetSpecialMessagingFolders(userOID, foldersToGet);
		}

		/// <summary>
		/// Retrieves users public folders.
		/// </summary>
		/// <param name="userOIDs">The OIDs of users whose folders should be found.</param>
		/// <returns>Found folder OIDs.</returns>
		public OID[] GetUsersPublicFolders(params OID[] userOIDs) {
			return _Controller.GetUsersPublicFolders(userOIDs);
		}
		/// <summary>
		/// Retrieves users private folders.
		/// </summary>
		/// <param name="userOIDs">The OIDs of users whose folders should be found.</param>
		/// <returns>Found folder OIDs.</returns>
		public OID[] GetUsersPrivateFolders(params OID[] userOIDs) {
			return _Controller.GetUsersPrivateFolders(userOIDs);
		}
		/// <summary>
		/// Retrieves users Shared folders.
		/// </summary>
		/// <param name="userOIDs">The OIDs of users whose folders should be found.</param>
		/// <returns>Found folder OIDs.</returns>
		public OID[] GetUsersSharedFolders(params OID[] userOIDs) {
			return _Controller.GetUsersSharedFolders(userOIDs);
		}
		/// <summary>
		/// Retrieves users system folders.
		/// </summary>
		/// <param name="userOIDs">The OIDs of users whose folders should be found.</param>
		/// <returns>Found folder OIDs.</returns>
		public OID[] GetUsersSystemFolders(params OID[] userOIDs) {
			return _Controller.GetUsersSystemFolders(userOIDs);
		}



		/// <summary>
		/// Retrieves specified JalmeZo message folders.
		/// </summary>
		public OID[] GetSpecialMessagingFolders(OID userOID, params SpecialMessagingFolder[] foldersToGet) {
			return _Controller.GetSpecialMessagingFolders(new OID[] { userOID }, foldersToGet)[0];
		}
		public OID[][] GetSpecialMessagingFolders(OID[] userOIDs, params SpecialMessagingFolder[] foldersToGet) {
			return _Controller.GetSpecialMessagingFolders(userOIDs, foldersToGet);
		}




		public OID AddJalmeZoMessageRecipient(OID messageOID, OID userOID, RecipientType recipientType) {
			UserInfo[] userInfo = _Session.AccessControlManager.UserManagment.GetUserInfos(userOID);
			// The first returned user info is used for the recipient's name and login.
			string fullName = userInfo[0].FullName;
			string login = userInfo[0].Login;
			return _Obj.CreateObject(messageOID, Message.PR_MESSAGE_RECIPIENTS,
				new ObjectProperty[] {
					ObjectPropertyBuilder.Create(
						Recipient.CategoryOID, PropertyTags.ObjectCategoryOID),
					ObjectPropertyBuilder.Create(fullName, PropertyTags.DisplayName),
					ObjectPropertyBuilder.Create(login, DravodorAddress.PR_EMAIL_ADDRESS),
					ObjectPropertyBuilder.Create("JALMEZO", DravodorAddress.PR_ADDR_TYPE),
					ObjectPropertyBuilder.Create((int)recipientType, Recipient.PR_RECIPIENT_TYPE)
				}
			);
		}

		public AddressDescription[] GetAddressDescriptions(params OID[] addressOIDs) {
			return DAL.GetAddressDescriptions(_Session, addressOIDs);
		}

		public AddressDescription[] GetMessageRecipientAddressDescriptions(OID messageOID) {
			AddressDescription[] res = DAL.GetRecipientsDescriptions(_Session.ObjectDataManager, messageOID);
			return res;
		}

		public void RecalculateObjectSizes(params OID[] usersOIDs) {
			OID userOID = _GetUserOID();
			// Only members of the administrators group, checked for the act-as user, may
			// recalculate sizes.
			if (!_Session.AccessControlManager.UserManagment.IsUserInGroup(
				userOID, AccessControl.Schema.Objects.AdministratorsGroupOID)) {
				throw new AccessControl.AccessDenied(Resource.OnlyAdministratorsMayUse);
			}
			ObjectSizeAndSizeQuotaUpdater updater = new ObjectSizeAndSizeQuotaUpdater(_Session, false);
			updater.RecalculateObjectSizes(usersOIDs, this);
		}


		public void SetReceiveFolder(OID folderOID, OID categoryOID) {
			_Obj.SetProperties(folderOID, new ObjectProperty[] {
				ObjectPropertyBuilder.Create(
					categoryOID, InboundMessagesFolder.Attributes.MessagesCategory.Tag)
			});
		}

		/// <summary>
		/// Retrieves messages folder for the specified category for current user.
		/// </summary>
		/// <param name="categoryOID">Message category to retrieve folder for.</param>
		/// <returns>Folder to receive messages of specified category.</returns>
		/// <remarks>
		/// This function searches for a default folder for the specified
		/// category. In the case if the default folder cannot be found
		/// for the message category, it will search for the default folder
		/// for the most specified category in this category hierarchy.
		/// <para>The function will throw exception in case if 
		/// default folder cannot be found for the specified category
		/// and for all of its superior categories.</para>
		/// </remarks>
		public OID GetReceiveFolder(OID categoryOID) {
			OID tmp1, tmp2;
			GetReceiveFolder(categoryOID, out tmp1, out tmp2);
			return tmp1;
		}

		/// <summary>
		/// Retrieves messages folder for the specified category for current user.
		/// </summary>
		/// <param name="categoryOID">Message category to retrieve folder for.</param>
		/// <param name="folderOID">Retrieved folder to receive message from category.</param>
		/// <param name="superCategoryOID">The most specific category which has
		/// user defined message folder.</param>
		/// <remarks>
		/// This function searches for a default folder for the specified
		/// category. In the case if the default folder cannot be found
		/// for the message category, the function will search for the default folder
		/// for the most specified category in this category hierarchy.
		/// <para>The function will throw exception in case if 
		/// default folder cannot be found for the specified category
		/// and for all of its superior categories.</para>
		/// </remarks>
		public void GetReceiveFolder(OID categoryOID, out OID folderOID, out OID superCategoryOID) {
			_Controller.GetReceiveFolder(_GetUserOID(), categoryOID, out folderOID, out superCategoryOID);
		}

		public OID[] ReceiveFolders {
			get { return _Controller.GetUserReceiveFolders(_GetUserOID()); }
		}





		/// <summary>
		/// All per-user lookups in this class that go through this helper use the act-as user, not
		/// the acting user.
		/// </summary>
		private OID _GetUserOID() {
			return _Session.AccessControlManager.RoleManager.ActAsUserOID;
		}


		#endregion


		#region IManager Members

		public IMAPIMessaging MAPIMessaging {
			get {
				if (_MAPIMessaging == null) {
					_MAPIMessaging = new MAPIMessaging(_Session);
				}
				return _MAPIMessaging;
			}
		}

		public ITextFormatConversionService TextFormatConversionService {
			get {
				return _Controller.TextFormatConversionService;
			}
		}

		public IAddressBook AddressBook {
			get {
				if (_AddressBook == null) {
					_AddressBook = new AddressBook.AddressBook(_Session, _Controller);
				}
				return _AddressBook;
			}
		}

		#endregion

		#region IManager Members


		public PublicContacts.IManager PublicContacts {
			get {
				if (_PublicContactsManager == null) {
					CultureInfo solCi = _Session.LocalizationManager.SolutionCultureInfo;
					_PublicContactsManager = new PublicContacts.Manager(
						_Obj, _Session.AccessControlManager.UserManagment, solCi,
						this._SessionFactory);
				}
				return _PublicContactsManager;
			}
		}

		#endregion

		#region IManager Members


		public AddressDescription3[] GetCurrentUserAddressDescriptions(UserAddresses userAddresses) {
			List<OID> usersList = new List<OID>();
			// Any other value leaves the list empty, which yields an empty result.
			if (userAddresses == UserAddresses.User) {
				usersList.Add(_Session.AccessControlManager.RoleManager.ActingUserOID);
			}else if (userAddresses == UserAddresses.CanActAs) {
				usersList.AddRange(_Session.AccessControlManager.RoleManager.GetUsersCurrentUserCanActAs());
			}else if (userAddresses == UserAddresses.All){
				// All lists the acting user first, followed by the users they can act as.
				usersList.Add(_Session.AccessControlManager.RoleManager.ActingUserOID);
				usersList.AddRange(_Session.AccessControlManager.RoleManager.GetUsersCurrentUserCanActAs());
			}
			return GetUsersAddressDiscriptions3(usersList.ToArray());
		}


		/// <summary>
		/// Gets the address descriptions of the specified users.
		/// </summary>
		public AddressDescription3[] GetUsersAddressDiscriptions3(params OID[] userOIDs) {
			// Empty or null input returns an empty array without querying.
			if (userOIDs == null || userOIDs.Length == 0) {
				return new AddressDescription3[] { };
			}
			AddressDescription[][] retarr = GetUsersAddressDescriptions(userOIDs);
			if (retarr.Length == 0) {
				return new AddressDescription3[] { };
			}
			List<AddressDescription3> lst = new List<AddressDescription3>(); 
			foreach (AddressDescription[] item in retarr) {
				// The per-user arrays are flattened in user order, and only AddressDescription3
				// items are kept.
				lst.AddRange(item.OfType<AddressDescription3>());
			}
			return lst.ToArray();
		}

		/// <summary>
		/// this method returns the addresses of the users given in the parameters
		/// </summary>
		///<returns>For each user, the user's addresses ordered by priority followed by the user's 'JALMEZO' address.</returns>
		public AddressDescription[][] GetUsersAddressDescriptions(params OID[] usersOIDs) {
			// The indexes 0, 1 and 2 below follow the order of the tags requested here: hierarchy,
			// login, display name.
			ObjectProperty[][] users = _Session.ObjectDataManager.GetProperties(usersOIDs,
				ObjectWithAddresses.AddressHierarchyTag,
				AccessControl.Schema.PropertyTags.UserLogin,
				PropertyTags.DisplayName);
			Dictionary<OID, int> usersmap = new Dictionary<OID, int>(Converters.OID.EqualityComparer.Instance);
			Dictionary<OID, OID> addresestousermap = new Dictionary<OID, OID>(Converters.OID.EqualityComparer.Instance);
			for (int i = 0; i < users.Length; i++) {
				// Only rows whose first property came back with the address-hierarchy type are
				// mapped. Users without that property contribute no stored addresses, but they can
				// still get the JALMEZO entry below.
				if (users[i] != null && users[i][0].PropertyTag.Type == ObjectWithAddresses.AddressHierarchyTag.Type) {
					usersmap[usersOIDs[i]] = i;
					foreach (OID addroid in users[i][0].Value.GetMVoidVal()) {
						addresestousermap[addroid] = usersOIDs[i];
					}
				}
			}
			Dictionary<OID, SortedDictionary<int, AddressDescription3>> retmap = _InternalGetAddressDescriptions(addresestousermap);
			Dictionary<OID, string> names = new Dictionary<OID, string>(Converters.OID.EqualityComparer.Instance);
			for (int i = 0; i < users.Length; i++) {
				// A JALMEZO entry is only added for users whose login was read as a string. Its
				// name falls back to the login when there is no display name.
				if (users[i][1].Value.Discriminator == DS.ptString8.ConstVal) {
					if (users[i][2].Value.Discriminator == DS.ptString8.ConstVal) {
						names[usersOIDs[i]] = users[i][2].Value.GetstrVal();
					}
					var tmp = new AddressDescription3() {
						Name = users[i][2].Value.Discriminator == DS.ptString8.ConstVal ? users[i][2].Value.GetstrVal() : users[i][1].Value.GetstrVal(),
						Address = users[i][1].Value.GetstrVal(),
						Type = "JALMEZO",
						ObjectOID = usersOIDs[i],
						UserOID = usersOIDs[i]
					};
					SortedDictionary<int, AddressDescription3> sorteddic;
					if (!retmap.TryGetValue(usersOIDs[i], out sorteddic)) {
						sorteddic = new SortedDictionary<int, AddressDescription3>();
						retmap[usersOIDs[i]] = sorteddic;
					}
					// The JALMEZO login address is placed at key 100 or the first free key above
					// it, so it sorts after every address whose priority is below 100. For
					// example, with stored priorities 0, 1 and 100 it lands at 101.
					int seq = 100;
					while (sorteddic.ContainsKey(seq)) {
						seq++;
					}

					sorteddic[seq] = tmp;
				}
			}
			AddressDescription[][] retarr = new AddressDescription[usersOIDs.Length][];
			for (int i = 0; i < usersOIDs.Length; i++) {
				SortedDictionary<int, AddressDescription3> tmp;
				// A user with neither stored addresses nor a login keeps a null slot, so the
				// result stays index-aligned with usersOIDs.
				if (retmap.TryGetValue(usersOIDs[i], out tmp)) {
					retarr[i] = tmp.GetValueArray();
					string name;
					// Only blank names are replaced, and only when the user has a string display
					// name.
					if (names.TryGetValue(usersOIDs[i], out name)) {
						foreach (AddressDescription addr in retarr[i]) {
							if (string.IsNullOrEmpty(addr.Name)) {
								addr.Name = name;
							}
						}
					}
				}
			}
			return retarr;
		}

		/// <summary>
		/// Groups the valid addresses by owning user, keyed by priority. Users with no valid
		/// address get no entry.
		/// </summary>
		private Dictionary<OID, SortedDictionary<int, AddressDescription3>> _InternalGetAddressDescriptions(Dictionary<OID, OID> addresesToUsers) {
			OID[] addresses = addresesToUsers.GetKeyArray();
			Dictionary<OID, SortedDictionary<int, AddressDescription3>> usersAddressess = new Dictionary<OID, SortedDictionary<int, AddressDescription3>>(Converters.OID.EqualityComparer.Instance);
			ObjectProperty[][] addrdic = _Session.ObjectDataManager.GetProperties(addresses,
				DravodorAddress.PR_DISPLAY_NAME,
				DravodorAddress.PR_EMAIL_ADDRESS,
				DravodorAddress.PR_ADDR_TYPE,
				DravodorAddress.Priority);

			for (int i = 0; i < addrdic.Length; i++) {
				if (addrdic[i] != null && addrdic[i][1].Value.Discriminator == DS.ptString8.ConstVal && addrdic[i][2].Value.Discriminator == DS.ptString8.ConstVal) {
					// An address without an integer priority is ranked as priority 0.
					int seq = 0;
					if (addrdic[i][3].Value.Discriminator == DS.ptLong.ConstVal) {
						seq = addrdic[i][3].Value.GetlVal();
					}
					AddressDescription3 tmp = new AddressDescription3() {
						Name = addrdic[i][0].Value.Discriminator == DS.ptString8.ConstVal ? addrdic[i][0].Value.GetstrVal() : addrdic[i][1].Value.GetstrVal(),
						Address = addrdic[i][1].Value.GetstrVal(),
						Type = addrdic[i][2].Value.GetstrVal(),
						ObjectOID = addresses[i]
					};
					// Any failure while trimming, or a blank address or type after trimming, drops
					// this address entry without an error.
					try {
						tmp.Name = tmp.Name.Trim();
						tmp.Address = tmp.Address.Trim();
						tmp.Type = tmp.Type.Trim();
						if (string.IsNullOrEmpty(tmp.Address) || string.IsNullOrEmpty(tmp.Type)) {
							continue;
						}
					} catch {
						continue;
					}

					OID useroid;
					// The address OIDs are the keys of this map, so the lookup always finds the
					// owning user.
					addresesToUsers.TryGetValue(addresses[i], out useroid);
					tmp.UserOID = useroid;
					SortedDictionary<int, AddressDescription3> dd;
					if (!usersAddressess.TryGetValue(useroid, out dd)) {
						dd = new SortedDictionary<int, AddressDescription3>();
						usersAddressess[useroid] = dd;
					}
					// Addresses with equal priority do not overwrite each other; each takes the
					// next free key. For example, two addresses of priority 0 get keys 0 and 1,
					// and a later address of priority 1 then moves to 2. The final order therefore
					// also depends on the order of the fetched properties.
					while (dd.ContainsKey(seq)) {
						seq++;
					}
					dd[seq] = tmp;
				}
			}
			return usersAddressess;
		}

		public AddressDescription3 GetCurrentUserDefaultAddressDescription() {
			return GetUserDefaultAddressDescription(_Session.AccessControlManager.RoleManager.ActAsUserOID);
		}



		/// <summary>
		/// Returns false for an empty or unspecified OID, or when the write fails; a failed write
		/// is logged as a warning rather than thrown.
		/// </summary>
		public bool SetCurrentUserDefaultAddressDescription(OID defaultAddressOID, OID userOID) {
			if (defaultAddressOID.IsEmptyOrUnspecified() || userOID.IsEmptyOrUnspecified()) {
				return false;
			}
			try {
				ObjectProperty defAddrProp = ObjectPropertyBuilder.Create(defaultAddressOID, ObjectWithAddresses.DefaultAddressTag);
				// Acting as the target user is only entered when it differs from the current
				// act-as user. The finally block always ends it again, even when the write fails.
				bool act = !OIDExtensions.IsEquals(_Session.AccessControlManager.RoleManager.ActAsUserOID, userOID);
				try {
					if (act) {
						_Session.AccessControlManager.RoleManager.BeginActAs(userOID);
					}
					_Session.ObjectDataManager.SetProperties(userOID, defAddrProp);
				}catch{
					throw;
				}finally {
					if (act) {
						_Session.AccessControlManager.RoleManager.EndActAs();
					}
				} 
			} catch (Exception exc) {
				TraceSource.Instance.TraceWarning(exc.Message);
				return false;
			}
			return true;
		}

		public bool SetCurrentUserDefaultAddressDescription(OID defaultAddressOID) {
			// This overload targets ActingUserOID. GetCurrentUserDefaultAddressDescription reads
			// from ActAsUserOID.
			return
			SetCurrentUserDefaultAddressDescription(defaultAddressOID, _Session.AccessControlManager.RoleManager.ActingUserOID);
		}

		public OID[] FindUsersByAddress(AddressDescription address) {
			OID[] resOids = new OID[0];
			// At least an address or a type is required; a name alone matches nothing.
			if (address == null || ((string.IsNullOrEmpty(address.Address) && string.IsNullOrEmpty(address.Type)))) {
				return resOids;
			}
			// Collects one content condition for each address field that is present.
			TableRestrictionHelper helper = new TableRestrictionHelper(0);
			if (!string.IsNullOrEmpty(address.Address)) {
				helper.Add(new ContentRestrictionHelper(DravodorAddress.PR_EMAIL_ADDRESS, address.Address,
					65536));
			}
			if (!string.IsNullOrEmpty(address.Type)) {
				helper.Add(new ContentRestrictionHelper(DravodorAddress.PR_ADDR_TYPE, address.Type,
					65536));
			}
			if (!string.IsNullOrEmpty(address.Name)) {
				helper.Add(new ContentRestrictionHelper(DravodorAddress.PR_DISPLAY_NAME, address.Name,
					65536));
			}
			if (helper.Count == 0) {
				return resOids;
			}
			// The outer restriction combines a login match on the given address with a
			// sub-restriction over the user's address hierarchy. It is applied to the children of
			// the actors dictionary's user container.
			TableRestriction addrhier = (new TableRestrictionHelper(1,
				new ContentRestrictionHelper(AccessControl.Schema.PropertyTags.UserLogin, address.Address, 
					65536),
			new SubRestrictionHelper(ObjectWithAddresses.AddressHierarchyTag,
			helper))).GetTableRestriction();

			resOids = _Session.ObjectDataManager.GetChildren(new OID[] { AccessControl.Schema.Objects.ActorsDictionaryOID },
				new TPropertyTag[] { AccessControl.Schema.PropertyTags.UserContainer }, addrhier);
			return resOids;
		}

		public void SendReadReports(OID[] originalMessageOIDs, bool read) {

			OID[] ret = null;
			MailMessageAdapting.ReportMessageSaver saver = new MailMessageAdapting.ReportMessageSaver(_Session,(TraceSource)TraceSource.Instance);
			if (read) {
				ret = saver.CreateReadReportMessages(originalMessageOIDs);
			}else {
				ret = saver.CreateNonReadReportMessages(originalMessageOIDs);
			}
			// A null result means no report messages were created.
			if (ret == null) {
				return;
			}
			// Each report is submitted on its own. A failure is logged and does not stop the rest;
			// unspecified OIDs are skipped.
			foreach (OID oid in ret) {
				if (!oid.IsEmptyOrUnspecified()) {
					try {
						SubmitMessage(oid);
					} catch (Exception exc) {
						TraceSource.Instance.TraceError(exc.ToString());
					}
				}
			}

		}


		#endregion

		#region IManager Members


		public void SetReadFlag(OID[] OIDs, bool isReaded) {
			if (_SetReadFlagManager == null) {
				throw new NotSupportedException("_SetReadFlagManager is null, this manager was constructed in ServerInstance for internal purpose, and cannot use SetReadFlag");
			}
			_SetReadFlagManager.SetReadFlag(OIDs, isReaded);
		}

		#endregion

		public IImportExport ImportExport {
			get {
				if (_ImportExportManager == null) {
					_ImportExportManager = new ImportExportManager(_Session);
				}
				return _ImportExportManager;
			}
		}

		#region IManager Members

				/// <summary>
		/// Gets user default address
		/// </summary>
		/// <param name="userOID">Users OID</param>
		/// <returns>Users default address</returns>
		public AddressDescription3 GetUserDefaultAddressDescription(OID userOID) {
			ObjectProperty[] addrs = _Session.ObjectDataManager.GetProperties(userOID,
				ObjectWithAddresses.DefaultAddressTag); 
			// Returns null when the user has no default address set.
			if (addrs == null || addrs.Length != 1 || addrs[0].Value.Discriminator == DS.ptError.ConstVal) {
				return null;
			}
			OID addrOID = addrs[0].Value.GetoidVal();
			AddressDescription addr= GetAddressDescriptions(new OID[] { addrOID })[0];
			return new AddressDescription3() {
				Address = addr.Address,
				Name = addr.Name,
				ObjectOID = addrOID,
				Type = addr.Type,
				UserOID = userOID
			};
		}
		#endregion
	}
}
