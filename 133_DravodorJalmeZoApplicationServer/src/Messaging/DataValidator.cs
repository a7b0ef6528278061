using System;
using DS;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
	using FD = Dravodor.JalmeZo.ApplicationServer;
	/// <summary>
	///	Класс, проверяющий целостность данных объектного хранилища. Осуществляет корректировку хранилища в случае необходимости.
	/// </summary>
	internal class DataValidator
	{
		private ISession _Session;
		private IObjectDataManager _ObjectDataManager;

		private DataValidator(ISession session)
		{
			_Session = session;
			_ObjectDataManager = _Session.ObjectDataManager;
		}

		/// <summary>
		///	Проверить целостность данных.
		/// </summary>
		private void _Validate()
		{
			// Runs once per call of the public Validate; every step below either checks an object
			// or creates one that is missing, so repeated runs are meant to leave existing data in
			// place.
			TraceSource.Instance.TraceInformation(Resource.ObjectValidateStarted);

			// The validator is disposed at the end of the using block, so all required objects
			// must be registered on it before Validate is called inside that block.
			using (IValidator validator = _ObjectDataManager.CreateDataValidator())
			{
				validator.AddValidatableObjects(
					//
					//	ОБЯЗАТЕЛЬНЫЕ ОБЪЕКТЫ ИЕРАРХИИ ИЕЕСТР
					//
					// Штатный объект "Корень"
					new ObjectData(Objects.RootObjectOID,
						PropertyTags.ObjectHierarchy,
						Objects.CommonObjectsOID,
						Categories.CategoryCommonObjectsOID,
						ObjectPropertyBuilder.Create(Resource.CommonObjectsDisplayName, PropertyTags.DisplayName)),
					// Объект /Доступные объекты
					new ObjectData(Objects.CommonObjectsOID,
						PropertyTags.ObjectHierarchy,
						Objects.UsersPrivateFoldersStorageOID,
						Categories.CategoryUsersPrivateStorageOID,
						ObjectPropertyBuilder.Create(Resource.UserPrivateFolders, PropertyTags.DisplayName)),
					new ObjectData(Objects.CommonObjectsOID,
						PropertyTags.ObjectHierarchy,
						Objects.UsersPublicFoldersStorageOID,
						Categories.CategoryUsersPublicStorageOID,
						ObjectPropertyBuilder.Create(Resource.UserPublicFolders, PropertyTags.DisplayName)),
					// Объект /Доступные объекты/Вспомогательные папки
					new ObjectData(Objects.CommonObjectsOID,
						PropertyTags.ObjectHierarchy,
						Objects.UsersAuxilaryFoldersStorageOID,
						Categories.CategoryUsersAuxilaryFoldersStorageOID,
						ObjectPropertyBuilder.Create(Resource.UserSystemFolders, PropertyTags.DisplayName)),


					//
					// ОБЪЕКТЫ, НЕОБХОДИМЫЕ ДЛЯ РАБОТЫ ПОЧТ. ПОДСИСТЕМЫ
					//
					// Категории сообщений
					new ObjectData(FD.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID,
						FD.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer,
						Message.CategoryOID,
						FD.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID,
						ObjectPropertyBuilder.Create("IPM", MAPICategory.Attributes.MessageClass.Tag)),
					new ObjectData(FD.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID,
						FD.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer,
						InboundMessage.CategoryOID,
						FD.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID,
						ObjectPropertyBuilder.Create("IPM.Note", MAPICategory.Attributes.MessageClass.Tag)),
					new ObjectData(FD.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID,
						FD.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer,
						Report.Category.OID,
						FD.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID,
						ObjectPropertyBuilder.Create("REPORT", MAPICategory.Attributes.MessageClass.Tag)),
					new ObjectData(FD.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID,
						FD.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer,
						UnreadReport.Category.OID,
						FD.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID,
						ObjectPropertyBuilder.Create("REPORT.IPM.Note.IPNNRN", MAPICategory.Attributes.MessageClass.Tag)),
					new ObjectData(FD.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID,
						FD.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer,
						ReadReport.Category.OID,
						FD.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID,
						ObjectPropertyBuilder.Create("REPORT.IPM.Note.IPNRN", MAPICategory.Attributes.MessageClass.Tag)),
					new ObjectData(FD.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID,
						FD.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer,
						UnreadReportEncrypted.Category.OID,
						FD.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID,
						ObjectPropertyBuilder.Create("REPORT.IPM.Note.Secure.IPNNRN", MAPICategory.Attributes.MessageClass.Tag)),
					new ObjectData(FD.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID,
						FD.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer,
						ReadReportDigitallySigned.Category.OID,
						FD.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID,
						ObjectPropertyBuilder.Create("REPORT.IPM.Note.Secure.Sign.IPNRN", MAPICategory.Attributes.MessageClass.Tag)),
					new ObjectData(FD.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID,
						FD.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer,
						UnreadReportDigitallySigned.Category.OID,
						FD.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID,
						ObjectPropertyBuilder.Create("REPORT.IPM.Note.Secure.Sign.IPNNRN", MAPICategory.Attributes.MessageClass.Tag)),
					new ObjectData(FD.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID,
						FD.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer,
						ReadReportEncrypted.Category.OID,
						FD.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID,
						ObjectPropertyBuilder.Create("REPORT.IPM.Note.Secure.IPNRN", MAPICategory.Attributes.MessageClass.Tag)),
					new ObjectData(FD.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID,
						FD.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer,
						DeliveryReport.Category.OID,
						FD.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID,
						ObjectPropertyBuilder.Create("REPORT.IPM.Note.DR", MAPICategory.Attributes.MessageClass.Tag)),
					new ObjectData(FD.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID,
						FD.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer,
						NondeliveryReport.Category.OID,
						FD.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID,
						ObjectPropertyBuilder.Create("REPORT.IPM.Note.NDR", MAPICategory.Attributes.MessageClass.Tag)),
					new ObjectData(FD.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID,
						FD.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer,
						MailUser.Category.OID,
						FD.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID,
						ObjectPropertyBuilder.Create(MailUser.MessageClass, MAPICategory.Attributes.MessageClass.Tag)),
					// /Общие объекты/Адреса/
					new ObjectData(Objects.CommonObjectsOID,
						PropertyTags.ObjectHierarchy,
						AddressBookContainer.OID,
						AddressBookContainer.Category.OID,
						ObjectPropertyBuilder.Create(Resource.PublicAddressBookContainerName, PropertyTags.DisplayName)),
					// /Общие объекты/Контакты/
					new ObjectData(Objects.CommonObjectsOID,
						PropertyTags.ObjectHierarchy,
						PublicContactsStorage.OID,
						PublicContactsStorage.Category.OID,
						ObjectPropertyBuilder.Create(Resource.PublicContactsStorageName, PropertyTags.DisplayName)),
					// /Общие объекты/Контакты/Общие контакты/
					new ObjectData(PublicContactsStorage.OID,
						PublicContactsStorage.Attributes.Folders.Tag,
						PublicContactsFolder.OID,
						PublicContactsFolder.Category.OID,
						ObjectPropertyBuilder.Create(Resource.PublicContactsFolderName, PropertyTags.DisplayName),
						ObjectPropertyBuilder.Create("IPF.Contact", Schema.MessagesFolder.PR_CONTAINER_CLASS)),
					// /Объекты, необходимые серверу/Шаблоны сообщений/
					new ObjectData(Objects.ServiceDictionariesOID,
						PropertyTags.ObjectHierarchy,
						MessageTemplatesFolder.OID,
						MessageTemplatesFolder.Category.OID,
						ObjectPropertyBuilder.Create(Resource.MessageTemplatesFolder, PropertyTags.DisplayName)),
					// Уведомление о создании Общего контакта
					new ObjectData(MessageTemplatesFolder.OID,
						Schema.MessagesFolder.PR_CONTAINER_CONTENTS,
						Notifications.PublicContactsFolderAddedOID,
						OutboundMessage.CategoryOID,
						ObjectPropertyBuilder.Create(1251, Message.PR_INTERNET_CPID), // 1251 - Windows-1251
						ObjectPropertyBuilder.Create(false, Message.PR_ORIGINATOR_DELIVERY_REPORT_REQUESTED),
						ObjectPropertyBuilder.Create(true, OutboundMessage.PR_DELETE_AFTER_SUBMIT),
						ObjectPropertyBuilder.Create(false, Message.PR_READ_RECEIPT_REQUESTED),
						ObjectPropertyBuilder.Create(Resource.PublicContactsFolderNotificationSubject, Message.PR_SUBJECT),
						ObjectPropertyBuilder.Create(Resource.PublicContactsFolderNotificationSubject, Message.PR_CONVERSATION_TOPIC),
						ObjectPropertyBuilder.Create(5, Schema.Object.Attributes.PR_OBJECT_TYPE.Tag),
						ObjectPropertyBuilder.Create(8, Message.PR_MESSAGE_FLAGS),
						ObjectPropertyBuilder.Create(Resource.PublicContactsFolderNotificationSubject, Message.PR_NORMALIZED_SUBJECT),
						ObjectPropertyBuilder.Create(new byte[] { 0, 0, 0, 0, 115, 255, 176, 115, 243, 93, 211, 65, 163, 25, 9, 83, 232, 85, 104, 225 }, Report.Attributes.PR_REPORT_TAG.Tag),
						ObjectPropertyBuilder.Create(System.Text.Encoding.GetEncoding(1251).GetBytes(Resource.PublicContactsFolderNotificationBody), Message.PR_HTML)),
					// Объекты, сформированные из .eml файлов
					new ObjectData(FD.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID,
						FD.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer,
						DistributionList.Category.OID,
						FD.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID,
						ObjectPropertyBuilder.Create(DistributionList.MessageClass, MAPICategory.Attributes.MessageClass.Tag)),
					new ObjectData(FD.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID,
						FD.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer,
						InboundMessageEncrypted.Category.OID,
						FD.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID,
						ObjectPropertyBuilder.Create("IPM.Note.Secure", MAPICategory.Attributes.MessageClass.Tag)),
					new ObjectData(FD.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID,
						FD.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer,
						InboundMessageDigitallySigned.Category.OID,
						FD.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID,
						ObjectPropertyBuilder.Create("IPM.Note.Secure.Sign", MAPICategory.Attributes.MessageClass.Tag)),
					new ObjectData(FD.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID,
						FD.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer,
						OutboundMessageEncrypted.Category.OID,
						FD.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID,
						ObjectPropertyBuilder.Create("IPM.Note.Secure", MAPICategory.Attributes.MessageClass.Tag)),
					new ObjectData(FD.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID,
						FD.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer,
						OutboundMessageDigitallySigned.Category.OID,
						FD.ObjectDataManagment.Categories.Schema.Categories.CategoryCategoryOID,
						ObjectPropertyBuilder.Create("IPM.Note.Secure.Sign", MAPICategory.Attributes.MessageClass.Tag))
				);

				// Checks every object registered above and corrects the storage where they are
				// missing, as the class summary describes. It must finish before the steps below,
				// which add children to the address container and create folders under the
				// storages registered here.
				validator.Validate();
			}

			// Добавляем книги в контейнер (но только, если его еще нет)
			_ObjectDataManager.AddChild(AddressBookContainer.OID, AddressBookContainer.Attributes.AddressBooks.Tag, AccessControl.Schema.Objects.ActorsDictionaryOID);

			//
			// Обновляем папки до актуальной версии интерфейса
			//
			FD.Messaging.Versioning.PrivateFoldersVersionUpdater.Update(_Session);
			// The folder updaters run before the per-user checks, so the checks below see folders
			// already brought to the current layout.
			FD.Messaging.Versioning.PublicFoldersVersionUpdater.Update(_Session);

			// Проверяем доступность папок пользователей, создаем в случае необходимости
			DS.OID[] userOIDs = _Session.AccessControlManager.UserManagment.Users;
			// The result is parallel to userOIDs: usersProperties[i][0] holds the private entry
			// point of userOIDs[i], because exactly one tag is requested.
			DS.ObjectProperty[][] usersProperties = _ObjectDataManager.GetProperties(userOIDs, new DS.TPropertyTag[] { AccessControl.Schema.PropertyTags.UserPrivateEntryPoint });
			int usersCount = userOIDs.Length;

			// системные пользователи
			Dictionary<DS.OID, object> exceptedUsers = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
			// пользователи, у которых нет корневой папки (подлежат исправлению)
			Dictionary<DS.OID, DS.OID> usersFolders = new Dictionary<DS.OID, DS.OID>(Converters.OID.EqualityComparer.Instance);

			// Users without a private entry point go to exceptedUsers. The others are keyed by
			// their folder OID, so two users sharing one folder give a single entry and that
			// folder is checked once.
			for (int i = 0; i < usersCount; i++)
			{
				// A user whose entry point has no value has no mailbox root to repair; the only
				// such user handled later is the administrator.
				if (usersProperties[i][0].Value.Discriminator == DS.ptError.ConstVal)
				{
					exceptedUsers[userOIDs[i]] = null;
				}
				else
				{
					usersFolders[usersProperties[i][0].Value.GetoidVal()] = userOIDs[i];
				}
			}

			// The folder check runs only if at least one user has an entry point. With 10 users of
			// which 10 lack one, it is skipped; with 10 users of which 3 lack one, the 7 folders
			// are checked.
			if (exceptedUsers.Count != usersCount && usersFolders.Count > 0)
			{ // не все пользователи - системные
				DS.OID[] folderOIDs = usersFolders.GetKeyArray();

				// fixing is true here, so each folder that needs repair is logged as a warning.
				_ValidatePrivateFolders(_Session, true, folderOIDs);
			}


			// Проверяем наличие папок системного администратора
			if (exceptedUsers.Count != 0 && exceptedUsers.ContainsKey(AccessControl.Schema.Objects.AdministratorUserOID))
			{
				// Builds the full private and auxiliary storage for the administrator, but only
				// when the administrator has no private entry point yet; otherwise the
				// administrator's folders were already handled above.
				CreatePrivateStorageForUser(AccessControl.Schema.Objects.AdministratorUserOID, _Session);
			}

			// Удаляем огрызок от ящика "APC Power"
			DS.OID apcPowerUPSMessageServiceOID = Converters.OID.FromString("0000000019A5BC171EFD4861BAA2D860E5635085");
			// The object with this fixed OID is deleted only if it exists, so the step does
			// nothing on storages where it was never created.
			if (_Session.ObjectDataManager.GetExistance(apcPowerUPSMessageServiceOID))
			{
				_Session.ObjectDataManager.DeleteObjects(apcPowerUPSMessageServiceOID);
			}

			TraceSource.Instance.TraceInformation(Resource.ObjectValidateFinished);
		}

		/// <summary>
		///	Проверка и создание папок почтового ящика.
		/// </summary>
		/// <param name="session"> Клиентская сессия. </param>
		/// <param name="fixing"> Признак, указывающий на то, что проверка
		/// ведется в режиме исправления ошибок. В этом случае информация о них
		/// записывается в лог сервера. </param>
		/// <param name="privateFoldersOIDs"> Идентификаторы папок пользователей.</param>
		private static void _ValidatePrivateFolders(ISession session, bool fixing, params DS.OID[] privateFoldersOIDs)
		{
			// Folder OIDs are read in batches of at most 50 per GetProperties call. For 120 OIDs
			// the calls cover 50, 50 and 20 folders. An empty array makes no calls.
			int count = 0;

			List<DS.OID> oidCache = new List<DS.OID>(50);

			for (int i = 0; i < privateFoldersOIDs.Length; i++)
			{
				oidCache.Add(privateFoldersOIDs[i]);
				count++;

				// The second condition flushes the last, possibly partial, batch. Without it, the
				// final OIDs of a list whose length is not a multiple of 50 would never be
				// checked.
				if (count >= 50 || i == privateFoldersOIDs.Length - 1)
				{
					DS.OID[] oidArray = oidCache.ToArray();
					// The tag order fixes the index of each property in
					// _ValidatePrivateFoldersInternal: 0 is Inbox, 1 Outbox, 2 Sent, 3
					// Wastebasket, 4 Drafts, 5 Contacts, 6 Suggested contacts and 7 the display
					// name. Adding or reordering a tag here requires the same change there.
					DS.ObjectProperty[][] foldersProperties = session.ObjectDataManager.GetProperties(
							oidArray,
							new DS.TPropertyTag[]
								{
									Schema.RootMessagesFolder.PR_IPM_INBOX_OID, 
									Schema.RootMessagesFolder.PR_IPM_OUTBOX_OID, 
									Schema.RootMessagesFolder.PR_IPM_SENTMAIL_OID, 
									Schema.RootMessagesFolder.PR_IPM_WASTEBASKET_OID, 
									Schema.RootMessagesFolder.PR_IPM_DRAFTS_OID,
									Schema.RootMessagesFolder.PR_IPM_CONTACTS_OID,
									Schema.RootMessagesFolder.PR_IPM_SUGGESTED_CONTACTS_OID,
									FD.ObjectDataManagment.Schema.PropertyTags.DisplayName
								}
						);

					_ValidatePrivateFoldersInternal(session, fixing, oidArray, foldersProperties);

					// The counter and the cache are reset together, so each batch starts empty and
					// holds no OIDs from the previous one.
					count = 0;
					oidCache.Clear();
				}
			}
		}

		/// <summary>
		///	Проверка и создание папок.
		/// </summary>
		/// <param name="session"> Клиентская сессия. </param>
		/// <param name="fixing"> Признак, указывающий на то, что проверка
		/// ведется в режиме исправления ошибок. В этом случае информация о них
		/// записывается в лог сервера. </param>
		/// <param name="privateFoldersOIDs"> Идентификаторы папок пользователей.</param>
		/// <param name="foldersProperties"> Массив со свойствами папок: требуемые отсутствующие папки, отображаемое имя папки.</param>
		private static void _ValidatePrivateFoldersInternal(ISession session, bool fixing, DS.OID[] privateFoldersOIDs, DS.ObjectProperty[][] foldersProperties)
		{
			// foldersProperties must be parallel to privateFoldersOIDs and use the tag order set
			// in _ValidatePrivateFolders. A null entry is skipped without any change.
			for (int i = 0; i < privateFoldersOIDs.Length; i++)
			{
				DS.ObjectProperty[] props = foldersProperties[i];
				if (props == null)
				{
					continue;
				}

				// A property comes back with a type different from the requested tag's type when
				// it has no value. Only folders missing at least one of the seven standard
				// subfolders are opened for repair; complete folders are left untouched.
				if (props[0].PropertyTag.Type != Schema.RootMessagesFolder.PR_IPM_INBOX_OID.Type ||
					props[1].PropertyTag.Type != Schema.RootMessagesFolder.PR_IPM_OUTBOX_OID.Type ||
					props[2].PropertyTag.Type != Schema.RootMessagesFolder.PR_IPM_SENTMAIL_OID.Type ||
					props[3].PropertyTag.Type != Schema.RootMessagesFolder.PR_IPM_WASTEBASKET_OID.Type ||
					props[4].PropertyTag.Type != Schema.RootMessagesFolder.PR_IPM_DRAFTS_OID.Type ||
					props[5].PropertyTag.Type != Schema.RootMessagesFolder.PR_IPM_CONTACTS_OID.Type ||
					props[6].PropertyTag.Type != Schema.RootMessagesFolder.PR_IPM_SUGGESTED_CONTACTS_OID.Type)
				{
					// Joins a running transaction if there is one. A new one is committed below
					// only when this call created it, so a caller's transaction is never committed
					// here.
					using (ITransaction transaction = session.TransactionManager.BeginTransactionIfNotExist())
					{
						// The log line uses the display name only if the folder has one; otherwise
						// it logs an empty name.
						string userDisplayName = String.Empty;
						if (props[7].PropertyTag.Type == ObjectDataManagment.Schema.PropertyTags.DisplayName.Type)
						{
							userDisplayName = props[7].Value.GetstrVal();
						}
						else
						{
							// A folder without a display name gets its OID string as its name, and
							// this value is written back by SetProperties together with the new
							// subfolder links.
							props[7] = ObjectPropertyBuilder.Create(privateFoldersOIDs[i].ToStringRepresentation(), ObjectDataManagment.Schema.PropertyTags.DisplayName);
						}

						if (fixing)
						{
							TraceSource.Instance.TraceWarning(String.Format(Resource.FixingFolder, userDisplayName));
						}

						// Each missing subfolder is created independently, so a folder missing
						// only Drafts gets only a new Drafts folder and keeps its existing
						// subfolders.
						if (props[0].PropertyTag.Type == DS.ptError.ConstVal)
						{// создать Входящие
							// The return value is the new folder's OID and is stored in props[0]
							// below; without that step the root would never point to the new
							// Inbox.
							DS.OID inboxOID = session.ObjectDataManager.CreateObject( // корневая папка пользователя
									privateFoldersOIDs[i], // в качестве родителя задаем корневую верней папки
									Schema.ObjectWithMessageFolders.PR_CONTAINER_HIERARCHY, // в папке-родителе хранит иерархию в этом атрибуте
									new DS.ObjectProperty[]{
										// категория папки (имя класса данных)
										ObjectPropertyBuilder.Create(Schema.InboundMessagesFolder.CategoryOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
										// имя папки для отображения
										ObjectPropertyBuilder.Create(Resource.InboundFolderName, ObjectDataManagment.Schema.PropertyTags.DisplayName),
										// признак представления папки
										ObjectPropertyBuilder.Create(Schema.Message.CategoryOID, Schema.InboundMessagesFolder.Attributes.MessagesCategory.Tag)
									});
							// папка необходима для получения входящих сообщений
							session.ObjectDataManager.AddChild(inboxOID, Schema.InboundMessagesFolder.Attributes.ReceiveFolders.Tag, inboxOID);

							// The slot is rewritten with the real tag and the new OID, so
							// SetProperties below stores the link instead of the empty value that
							// was read.
							props[0].PropertyTag = Schema.RootMessagesFolder.PR_IPM_INBOX_OID;
							props[0].Value.SetoidVal(inboxOID);
						}

						if (props[1].PropertyTag.Type == DS.ptError.ConstVal)
						{// создать Исходящие
							DS.OID outboxOID = session.ObjectDataManager.CreateObject( // корневая папка пользователя
									privateFoldersOIDs[i], // в качестве родителя задаем корневую вернею папку
									Schema.ObjectWithMessageFolders.PR_CONTAINER_HIERARCHY, // в папке-родителе хранит иерархию в этом атрибуте
									new DS.ObjectProperty[]{
										// категория папки (имя класса данных)
										ObjectPropertyBuilder.Create(Schema.OutboundMessagesFolder.CategoryOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
										// имя папки для отображения
										ObjectPropertyBuilder.Create(Resource.OutboundFolderName, ObjectDataManagment.Schema.PropertyTags.DisplayName),
										// признак запрета модификации
										ObjectPropertyBuilder.Create(new byte[] { 0x01, 0x04, 0x02, 0x00, 0x10, 0x00 }, Schema.MessagesFolder.PR_EXTENDED_FOLDER_FLAGS) // не SearchFolder, но запрещаем удалять и переименовывать 
									});

							props[1].PropertyTag = Schema.RootMessagesFolder.PR_IPM_OUTBOX_OID;
							props[1].Value.SetoidVal(outboxOID);
						}

						if (props[2].PropertyTag.Type == DS.ptError.ConstVal)
						{// Отправленные...
							DS.OID sentOID = session.ObjectDataManager.CreateObject( // корневая папка пользователя
									privateFoldersOIDs[i], // в качестве родителя задаем корневую вернею папку
									Schema.ObjectWithMessageFolders.PR_CONTAINER_HIERARCHY, // в папке-родителе хранит иерархию в этом атрибуте
									new DS.ObjectProperty[]{
										// категория папки (имя класса данных)
										ObjectPropertyBuilder.Create(Schema.SentMessagesFolder.CategoryOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
										// имя папки для отображения
										ObjectPropertyBuilder.Create(Resource.SentFolderName, ObjectDataManagment.Schema.PropertyTags.DisplayName),
									});

							props[2].PropertyTag = Schema.RootMessagesFolder.PR_IPM_SENTMAIL_OID;
							props[2].Value.SetoidVal(sentOID);
						}

						if (props[3].PropertyTag.Type == DS.ptError.ConstVal)
						{ // Удаленные...
							DS.OID delOID = session.ObjectDataManager.CreateObject( // корневая папка пользователя
									privateFoldersOIDs[i], // в качестве родителя задаем корневую вернею папку
									Schema.ObjectWithMessageFolders.PR_CONTAINER_HIERARCHY, // в папке-родителе хранит иерархию в этом атрибуте
									new DS.ObjectProperty[]{
										// категория папки (имя класса данных)
										ObjectPropertyBuilder.Create(Schema.MessagesWastebasketFolder.CategoryOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
										// имя папки для отображения
										ObjectPropertyBuilder.Create(Resource.WastebasketFolderName, ObjectDataManagment.Schema.PropertyTags.DisplayName),
									});

							props[3].PropertyTag = Schema.RootMessagesFolder.PR_IPM_WASTEBASKET_OID;
							props[3].Value.SetoidVal(delOID);
						}

						if (props[4].PropertyTag.Type == DS.ptError.ConstVal)
						{ // Черновики...
							DS.OID draftsOID = session.ObjectDataManager.CreateObject( // корневая папка пользователя
									privateFoldersOIDs[i], // в качестве родителя задаем корневую вернею папку
									Schema.ObjectWithMessageFolders.PR_CONTAINER_HIERARCHY, // в папке-родителе хранит иерархию в этом атрибуте
									new DS.ObjectProperty[]{
										// категория папки (имя класса данных)
										ObjectPropertyBuilder.Create(Schema.DraftMessagesFolder.CategoryOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
										// имя папки для отображения
										ObjectPropertyBuilder.Create(Resource.DraftsFolderName, ObjectDataManagment.Schema.PropertyTags.DisplayName),
									});

							props[4].PropertyTag = Schema.RootMessagesFolder.PR_IPM_DRAFTS_OID;
							props[4].Value.SetoidVal(draftsOID);
						}
						if (props[5].PropertyTag.Type == DS.ptError.ConstVal)
						{ // Контакты
							DS.OID contactsOID = session.ObjectDataManager.CreateObject( // корневая папка пользователя
									privateFoldersOIDs[i], // в качестве родителя задаем корневую вернею папку
									Schema.ObjectWithMessageFolders.PR_CONTAINER_HIERARCHY, // в папке-родителе хранит иерархию в этом атрибуте
									new DS.ObjectProperty[]{
										// категория папки (имя класса данных)
										ObjectPropertyBuilder.Create(ContactsFolder.Category.OID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
										// имя папки для отображения
										ObjectPropertyBuilder.Create(Resource.ContactsFolderName, ObjectDataManagment.Schema.PropertyTags.DisplayName), 
                                        // признак представления папки
										ObjectPropertyBuilder.Create("IPF.Contact", Schema.MessagesFolder.PR_CONTAINER_CLASS)
									});

							props[5].PropertyTag = Schema.RootMessagesFolder.PR_IPM_CONTACTS_OID;
							props[5].Value.SetoidVal(contactsOID);
						}
						if (props[6].PropertyTag.Type == DS.ptError.ConstVal)
						{ // Предлагаемые контакты
							DS.OID suggested_contactsOID = session.ObjectDataManager.CreateObject( // корневая папка пользователя
									privateFoldersOIDs[i], // в качестве родителя задаем корневую вернею папку
									Schema.ObjectWithMessageFolders.PR_CONTAINER_HIERARCHY, // в папке-родителе хранит иерархию в этом атрибуте
									new DS.ObjectProperty[]{
										// категория папки (имя класса данных)
										ObjectPropertyBuilder.Create(Schema.SuggestedContactsFolder.Category.OID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
										// имя папки для отображения
										ObjectPropertyBuilder.Create(Resource.SuggestedContactsFolderName, ObjectDataManagment.Schema.PropertyTags.DisplayName), 
                                        // признак представления папки
										ObjectPropertyBuilder.Create("IPF.Contact", Schema.MessagesFolder.PR_CONTAINER_CLASS)
									});

							props[6].PropertyTag = Schema.RootMessagesFolder.PR_IPM_SUGGESTED_CONTACTS_OID;
							props[6].Value.SetoidVal(suggested_contactsOID);
						}

						// Writes all eight slots back in one call. Slots that already held valid
						// links are rewritten with the same values.
						session.ObjectDataManager.SetProperties(privateFoldersOIDs[i], props);
						// transaction is null when an outer transaction already existed; that
						// outer owner commits it.
						if (transaction != null)
						{
							transaction.Commit();
						}
					}
				}
			}
		}

		/// <summary>
		///	Создать почтовый ящик для пользователя.
		/// </summary>
		/// <remarks>
		/// Создается структура папок для пользователя. Создавать папки рекурсивно
		/// в данном случае не обязательно, так как они известны заранее и отсутствуют
		/// в них циклические зависимости. Данный метод используется при добавлении пользователя
		/// из программы Control, основной программы администрирования.
		/// </remarks>
		/// <param name="userOID"> Идентификатор доступа пользователя </param>
		/// <param name="session"> Клиентская сессия </param>
		/// <returns> Идентификаторы созданных папок. </returns>
		public static DS.OID[] CreatePrivateStorageForUser(DS.OID userOID, ISession session)
		{
			// Collects the OIDs of the storages created by this call, in creation order, private
			// storage first; returns an empty array when both entry points already exist.
			List<DS.OID> userFolders = new List<DS.OID>();

			using (ITransaction transaction = session.TransactionManager.BeginTransactionIfNotExist())
			{
				// Создаем для пользователя папки ...
				IObjectDataManager dataManager = session.ObjectDataManager;
				// Indexes 0 and 1 are the only ones tested for entry points below; indexes 2 to 4
				// are read as well, and index 2 supplies the display name.
				DS.ObjectProperty[] props = dataManager.GetProperties(
					userOID,
					new DS.TPropertyTag[] { 
						AccessControl.Schema.PropertyTags.UserPrivateEntryPoint, 
						AccessControl.Schema.PropertyTags.UserAuxilaryPoint,
						ObjectDataManagment.Schema.PropertyTags.DisplayName,
						AccessControl.Schema.PropertyTags.SharedFolder,
						AccessControl.Schema.PropertyTags.PublicFoldersEntryPoints
					}
				);

				//
				// Проверка флагов папок личного ьхранилища
				//
				bool isPrivateFolderExist = false; // пользовательские папки
				// Despite the names, each flag is true when the matching entry point is NOT
				// present on the user and the storage has to be created.
				bool isAuxilaryFolderExist = false; // вспомогательные папки

				// Пользовательские корневые
				if (!Converters.PropertyTag.Equals(props[0].PropertyTag, AccessControl.Schema.PropertyTags.UserPrivateEntryPoint))
				{ // Свойство является служебным, его нельзя напрямую считывать. Игнорируем запись, просто создаем папки.
					isPrivateFolderExist = true;
				}

				// Вспомогательные
				if (!Converters.PropertyTag.Equals(props[1].PropertyTag, AccessControl.Schema.PropertyTags.UserAuxilaryPoint))
				{ // Свойство является служебным, его нельзя напрямую считывать. Игнорируем запись, просто создаем папки.
					isAuxilaryFolderExist = true;
				}

				//
				// Проверка формата папок
				//
				string displayName = userOID.ToStringRepresentation();
				// Without a display name, the user's OID string is used in the storage names.
				if (Converters.PropertyTag.Equals(props[2].PropertyTag, ObjectDataManagment.Schema.PropertyTags.DisplayName))
				{
					displayName = props[2].Value.GetstrVal();
				}

				// Counts how many entry points were created; they are packed into the start of
				// props, so slot 0 and slot 1 are reused as output.
				int outputIdx = 0;

				//
				// Создание отсутствующих пользовательских папок
				//

				// Корневые пользовательские папки
				//
				if (isPrivateFolderExist)
				{
					// The private storage is placed under the common users' private storage
					// registered in _Validate, so that object must exist before this method is
					// called.
					DS.OID privateFoldersStorageOID = dataManager.CreateObject( // контейнер папок пользователя
							ObjectDataManagment.Schema.Objects.UsersPrivateFoldersStorageOID, // родительский объект
							ObjectDataManagment.Schema.PropertyTags.FoldersContainer, // осуществляется поиск в папке по этому свойству
							new DS.ObjectProperty[]{ // создаемые свойства
							// категория объекта
							ObjectPropertyBuilder.Create(ObjectDataManagment.Schema.Categories.CategoryUserPrivateStorageOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
							// отображаемое имя
							ObjectPropertyBuilder.Create(String.Format(Resource.UserPrivateFoldersNameFormat, displayName), ObjectDataManagment.Schema.PropertyTags.DisplayName)
						}
						);
					userFolders.Add(privateFoldersStorageOID);

					props[outputIdx].PropertyTag = AccessControl.Schema.PropertyTags.UserPrivateEntryPoint;
					props[outputIdx++].Value.SetoidVal(privateFoldersStorageOID);

					// Fills the new storage with the seven standard subfolders. fixing is false,
					// so this planned creation is not logged as a repair.
					_ValidatePrivateFolders(session, false, privateFoldersStorageOID); // Закончиваем создание папок почтового ларя
				}

				// Вспомогательные папки
				if (isAuxilaryFolderExist)
				{
					// The auxiliary storage uses the same private storage category as the private
					// one and differs only in its parent and its name format.
					DS.OID auxilaryFoldersStorageOID = dataManager.CreateObject( // контейнер системных папок папок пользователя
							ObjectDataManagment.Schema.Objects.UsersAuxilaryFoldersStorageOID, // родительский объект
							ObjectDataManagment.Schema.PropertyTags.FoldersContainer, // осуществляется поиск в папке по этому свойству
							new DS.ObjectProperty[]{ // создаемые свойства
							// категория объекта
							ObjectPropertyBuilder.Create(ObjectDataManagment.Schema.Categories.CategoryUserPrivateStorageOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
							// отображаемое имя
							ObjectPropertyBuilder.Create(String.Format(Resource.UserSystemFoldersNameFormat, displayName), ObjectDataManagment.Schema.PropertyTags.DisplayName)
						}
						);
					userFolders.Add(auxilaryFoldersStorageOID);

					props[outputIdx].PropertyTag = AccessControl.Schema.PropertyTags.UserAuxilaryPoint;
					props[outputIdx++].Value.SetoidVal(auxilaryFoldersStorageOID);
				}

				//
				// Запись объектов в хранилище
				//
				if (props.Length != outputIdx)
				{
					// Trims props to the created entry points only. For example, with 5 tags read
					// and only the auxiliary storage created, outputIdx is 1 and only one property
					// is written. If both exist, outputIdx is 0 and an empty array is written.
					Array.Resize(ref props, outputIdx);
				}
				dataManager.SetProperties(userOID, props);

				//
				// Закрывем и фиксируем транзакцию, если создавали ее
				//
				if (transaction != null)
				{
					transaction.Commit();
				}
			}

			return userFolders.ToArray();
		}

		/// <summary>
		/// Creates a shared folder under the public folders storage, with its own rights instead of
		/// inherited ones; transaction handling is left to the caller.
		/// </summary>
		public static DS.OID CreateSharedFolderForUser(ISession session, DS.OID userOID, string userDisplayName)
		{
			// create shared folder
			DS.OID sharedFolderOID = session.ObjectDataManager.CreateObject(
					ObjectDataManagment.Schema.Objects.UsersPublicFoldersStorageOID,
					ObjectDataManagment.Schema.PropertyTags.FoldersContainer,
					new DS.ObjectProperty[] {
						ObjectPropertyBuilder.Create(ObjectDataManagment.Schema.Categories.CategoryUsersSharedFolderOID, ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
						ObjectPropertyBuilder.Create(userDisplayName, ObjectDataManagment.Schema.PropertyTags.DisplayName)
					}
			);

			// disable inheritance
			session.ObjectDataManager.AccessControlManager.ChangeInheritance(sharedFolderOID, InheritanceModificationFlags.Reset);

			// set rights
			List<DS.OID> actorOIDList = new List<DS.OID>();
			// The three lists are parallel: entry i of each describes the rights of
			// actorOIDList[i].
			List<ACL> aclList = new List<ACL>();
			List<ACL.Fields> aclFieldsList = new List<ACL.Fields>();

			// The user receives all rights plus the right to delegate them; the editor group below
			// receives all rights without that change.
			ACL acl = ACL.AllAllowed;
			acl.Delegate = PermissionState.Allowed;
			actorOIDList.Add(userOID);
			aclList.Add(acl);
			aclFieldsList.Add(ACL.Fields.All);

			actorOIDList.Add(AccessControl.Schema.Objects.SharedFolderEditorGroupOID);
			aclList.Add(ACL.AllAllowed);
			aclFieldsList.Add(ACL.Fields.All);

			// Inheritance is switched off before the rights are set, so the folder's rights are
			// the two entries written here.
			session.ObjectDataManager.AccessControlManager.SetACLs(
				sharedFolderOID,
				actorOIDList.ToArray(),
				aclList.ToArray(),
				aclFieldsList.ToArray()
			);

			return sharedFolderOID;
		}

		/// <summary>
		/// Renames the user's storages and folders after a change of the user's display name; entry
		/// points that are not set are skipped.
		/// </summary>
		public static void RenameFoldersForUser(ISession session, DS.OID userOID)
		{
			// Переименовываем папки в соответствии с новыми свойствами
			using (ITransaction transaction = session.TransactionManager.BeginTransactionIfNotExist())
			{
				// The indexes used below follow this tag order: 0 private entry, 1 auxiliary
				// entry, 2 display name, 3 shared folder, 4 public entry point.
				DS.ObjectProperty[] props = session.ObjectDataManager.GetProperties(
					userOID, 
					new DS.TPropertyTag[] {
						AccessControl.Schema.PropertyTags.UserPrivateEntryPoint, 
						AccessControl.Schema.PropertyTags.UserAuxilaryPoint,
						ObjectDataManagment.Schema.PropertyTags.DisplayName,
						AccessControl.Schema.PropertyTags.SharedFolder,
						AccessControl.Schema.PropertyTags.UserEntryPoint
					}
				);

				// Parallel lists: entry i of folderPropertiesList holds the new name of
				// folderOIDList[i].
				List<DS.OID> folderOIDList = new List<DS.OID>();
				List<DS.ObjectProperty[]> folderPropertiesList = new List<DS.ObjectProperty[]>();

				// получаем отображаемое имя пользователя
				string userDisplayName = "?";
				if (Converters.PropertyTag.Equals(props[2].PropertyTag, ObjectDataManagment.Schema.PropertyTags.DisplayName))
				{
					userDisplayName = props[2].Value.GetstrVal();
				}

				// обновляем имя пользовательской корневой папки
				if (Converters.PropertyTag.Equals(props[0].PropertyTag, AccessControl.Schema.PropertyTags.UserPrivateEntryPoint))
				{
					folderOIDList.Add(props[0].Value.GetoidVal());
					folderPropertiesList.Add(new DS.ObjectProperty[]{
						ObjectPropertyBuilder.Create(String.Format(Resource.UserPrivateFoldersNameFormat, userDisplayName), ObjectDataManagment.Schema.PropertyTags.DisplayName),
					});
				}

				// обновляем имя вспомогательной корневой папки
				if (Converters.PropertyTag.Equals(props[1].PropertyTag, AccessControl.Schema.PropertyTags.UserAuxilaryPoint))
				{
					folderOIDList.Add(props[1].Value.GetoidVal());
					folderPropertiesList.Add(new DS.ObjectProperty[]{
						ObjectPropertyBuilder.Create(String.Format(Resource.UserSystemFoldersNameFormat, userDisplayName), ObjectDataManagment.Schema.PropertyTags.DisplayName),
					});
				}

				// обновляем имя общей папки пользователя
				if (Converters.PropertyTag.Equals(props[3].PropertyTag, AccessControl.Schema.PropertyTags.SharedFolder))
				{
					folderOIDList.Add(props[3].Value.GetoidVal());
					folderPropertiesList.Add(new DS.ObjectProperty[]{
						ObjectPropertyBuilder.Create(userDisplayName, ObjectDataManagment.Schema.PropertyTags.DisplayName),
					});
				}

				// обновляем имя публичной папки пользователя
				if (props[4].PropertyTag.IsEquals(AccessControl.Schema.PropertyTags.UserEntryPoint))
				{
					folderOIDList.Add(props[4].Value.GetoidVal());
					folderPropertiesList.Add(new DS.ObjectProperty[]{
						ObjectPropertyBuilder.Create(userDisplayName, ObjectDataManagment.Schema.PropertyTags.DisplayName),
					});
				}

				// SetProperties is called only if at least one folder was found, so a user without
				// any folders causes no write.
				if (folderOIDList.Count > 0)
				{
					session.ObjectDataManager.SetProperties(folderOIDList.ToArray(), folderPropertiesList.ToArray());
				}

				// Закрывем и фиксируем транзакцию, если создавали ее
				if (transaction != null)
				{
					transaction.Commit();
				}
			}
		}

		/// <summary>
		///	Проверить целостность данных.
		/// </summary>
		/// <param name="session"> Серверная сессия. </param>
		public static void Validate(ISession session)
		{
			// Each call uses a new instance bound to the given session; the instance holds no
			// state beyond the session and its data manager.
			DataValidator validator = new DataValidator(session);
			validator._Validate();
		}
	}
}
