/*
 * Coordinates the messaging subsystem over one internal administrative session opened in the
 * constructor. Initialize builds the special-folder manager, the transport host with its address
 * book host and the global address book synchronization manager, subscribes to the events manager,
 * registers the built-in transport and runs a one-time hidden-attachment pass. NotifyServerStarted
 * must come afterwards: it creates and starts the Spooler and the size/quota updater, then
 * registers this object as an access-control extension. Event batches flow from OnNewEvent through
 * OnEvent into size deltas and quota cache resets, while the row callbacks invalidate folder
 * caches, recompute has-attachment flags and reload settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Dravodor.JalmeZo.ApplicationServer;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.Messaging.AddressBook.Hosting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.BuiltinTransports.JalmeZo;
using Dravodor.JalmeZo.ApplicationServer.Messaging.ObjectSizeManipulation;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Reporting;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas;
using static Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Quotas.QuotaStorage;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Views.Addressbook;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Spooling;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.JalmeZo.ApplicationServer.Messaging.TransportHosting;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Extensions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.TemplateLibrary;
using DS;
using DS.Events;
using Timer = System.Threading.Timer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Messaging.TextFormatConversion;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
	/// <summary>
	/// One instance serves as messaging controller, event sink, row-change notifier, access-control
	/// extension, read-report settings factory and server clock. Several fields stay null until
	/// Initialize or NotifyServerStarted has run, so members that use them assume that order.
	/// </summary>
	sealed class Controller : IMessagingController, IDisposable, IObjectContainerNotifierEx, INotificatable, IAccessControlExtension, ISendReadReportSettingsFactory, IServerTime
	{
		/// <summary>
		/// Created on first access through the synchronized getter below and never replaced
		/// afterwards.
		/// </summary>
		private ITextFormatConversionService _TextFormatConversionService;
		
		// http://stackoverflow.com/questions/3620731/how-to-resolve-cs0051-on-build-warning
		public ITextFormatConversionService TextFormatConversionService
		{
			// Synchronized on an instance accessor locks on this, so the null check and the
			// creation run as one step; the lock is the same one taken by the DefferedInvoker
			// getter and by Dispose.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			get
			{
				// The service is only created on the first call; later calls return the same
				// object.
				if (_TextFormatConversionService == null)
				{
					_TextFormatConversionService = new TextFormatConversion.TextFormatConversionService();
				}
				return _TextFormatConversionService;
			}
		}

		/// <summary>
		/// Validate uses it to queue the quota-exceeded notification so the rejected operation is
		/// not held up; Dispose disposes it under lock(this).
		/// </summary>
		DefferedInvoker _DefferedInvoker = new DefferedInvoker(typeof (Controller).FullName);
		/// <summary>
		/// OnNewEvent hands each drain pass to this worker, so events are read and processed off
		/// the notifying thread.
		/// </summary>
		ThreadPoolQueueWorker _NotificationsProcessor = new ThreadPoolQueueWorker(1);
		/// <summary>
		/// Assigned in Initialize; every folder lookup and cache invalidation in this class goes
		/// through it.
		/// </summary>
		SpecialFolderManager _SpecialFolderManager;
		/// <summary>
		/// Opened in the constructor and disposed in Dispose; all object data, event and settings
		/// access in this class uses this session.
		/// </summary>
		ISession _Session;

		/// <summary>
		/// The lock pairs with the one in Dispose, so a caller reads the field either before or
		/// after Dispose has handled it, never during.
		/// </summary>
		internal DefferedInvoker DefferedInvoker
		{
			get
			{
				lock (this)
				{
					return _DefferedInvoker;
				}
			}
		}

		/// <summary>
		/// Created in Initialize; OnEvent passes it every event batch before doing anything else.
		/// </summary>
		TransportHost _TransportHost;

		internal TransportHost TransportHost
		{
			get { return _TransportHost; }
		}


		/// <summary>
		/// Built on top of the transport host in Initialize, so it is null until then.
		/// </summary>
		Host _AddressBookHost;

		public Host AddressBookHost
		{
			get { return _AddressBookHost; }
		}

		/// <summary>
		/// The same name has to be used for subscribing, notification, transactions, receiving and
		/// unsubscribing; changing it in one place alone would break the pairing.
		/// </summary>
		const string _EventSubscriptionName = "Dravodor.JalmeZo.ApplicationServer.Messaging.Controller";

		ApplicationServer.Events.IManager _EventManager;

		/// <summary>
		/// Created only in NotifyServerStarted, which is why OnEvent and Validate test it for null
		/// and skip quota work until then.
		/// </summary>
		ObjectSizeAndSizeQuotaUpdater _ObjectSizeAndSizeQuotaUpdater;
		/// <summary>
		/// Created in Initialize but initialized later on a pool thread after server start; every
		/// row callback is forwarded to it as its last step.
		/// </summary>
		FAB.NorleDex.IGlobalAddressBookSynchronizationManager _GlobalAddressBookSynchronizationManager;
		/// <summary>
		/// The culture of the thread that ran Initialize, applied to the pool thread that
		/// initializes the address book.
		/// </summary>
		System.Globalization.CultureInfo _CurrentCultureInfo;
		/// <summary>
		/// Container tags from SpecialMessagingFolderTags; a row added or removed under one of
		/// these makes OnRowsAdded and OnRowsDeleted drop cached messaging folders.
		/// </summary>
		TagSet _MessagingFoldersMonitoredTags;
		/// <summary>
		/// Kept to pass on to the Spooler and the built-in transport supplier.
		/// </summary>
		readonly ISessionFactory _SessionFactory;
		readonly IServerStarted _ServerStarted;
		/// <summary>
		/// Validate is only called after NotifyServerStarted adds this object here; Dispose removes
		/// it first.
		/// </summary>
		readonly IAccessControlExtensionManager _AccessControlExtensionManager;

		/// <summary>
		///     Настройки транспорта JalmeZo
		/// </summary>
		readonly TransportOptions _JalmeZoTransportOptions;

		/// <summary>
		///     Культура сервера
		/// </summary>
		System.Globalization.CultureInfo _ServerCulture;

		/// <summary>
		/// Null until NotifyServerStarted; the polling-interval methods check this before touching
		/// it.
		/// </summary>
		Spooler _Spooler;

		/// <summary>
		/// Created on first read of ReportingContextFactory.
		/// </summary>
		Reporting.ContextFactory _ReportingContextFactory;

		/// <summary>
		/// спулер
		/// </summary>
		public Spooler Spooler
		{
			get { return _Spooler; }
		}

		/// <summary>
		///     'Отправлять уведомление о прочтении' параметры
		/// </summary>
		internal ISendReadReportSettings SendReadReportSettings
		{
			// Set in Initialize, so it is null before that and GetSettings returns null.
			get;
			private set;
		}

		/// <summary>
		/// Returns the same settings object that OnRowsModified reloads or trims, so callers see
		/// those changes.
		/// </summary>
		public ISendReadReportSettings GetSettings()
		{
			return SendReadReportSettings;
		}
		
		/// <summary>
		/// Throws ArgumentNullException for any null dependency before anything is created. The
		/// administrative session must exist before the transport options, because they are built
		/// over its object data manager.
		/// </summary>
		public Controller(ISessionFactory sessionFactory, IServerStarted serverStarted, IAccessControlExtensionManager accessControlExtensionManager)
		{
			_SessionFactory = sessionFactory ?? throw new System.ArgumentNullException(nameof(sessionFactory));
			_ServerStarted = serverStarted ?? throw new System.ArgumentNullException(nameof(serverStarted));
			_AccessControlExtensionManager = accessControlExtensionManager ?? throw new System.ArgumentNullException(nameof(accessControlExtensionManager));

			// This session becomes _Session and is the only one this class disposes.
			_Session = sessionFactory.CreateInternalAdministrativeSession();
			_JalmeZoTransportOptions = new TransportOptions(_Session.ObjectDataManager);

		}

		/// <summary>
		/// Server time as reported by the administrative session.
		/// </summary>
		public DateTime UTCTime
		{
			get
			{
				return _Session.UTCTime;
			}
		}

		/// <summary>
		/// Order matters here: the transport host must exist before the address book host and
		/// before transports are registered, and the event subscription must exist before
		/// NotifyOnNewEvents attaches this object to it. The hidden-attachment pass runs on the
		/// calling thread, so Initialize returns only after it has finished.
		/// </summary>
		public void Initialize()
		{
			// The same object data manager is shared by the folder manager and the read-report
			// settings.
			IObjectDataManager objectDataManager = _Session.ObjectDataManager;
			_SpecialFolderManager = new SpecialFolderManager(objectDataManager);

			// Validation runs before any folder cache is touched.
			DataValidator.Validate(_Session);

			// Drops whatever folders the folder manager holds for the administrator user at
			// start-up.
			_SpecialFolderManager.RemoveUserFoldersFromCache(Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID);

			// Saved so _SetupThreadCulture can apply it on event-processing threads.
			_ServerCulture = _Session.LocalizationManager.SolutionCultureInfo;
			_TransportHost = new TransportHost(_Session);
			_AddressBookHost = new Host(_TransportHost);

			// The domain name and instance folder path are only used to build the global address
			// book synchronization manager.
			string systemDomainName = _Session.RemotingManager.DomainName;
			string instanceFolderPath = _Session.ServerSettings.InstanceFolderPath;

			AccessControl.IManager accessControlManager = _Session.AccessControlManager;
			AccessControl.IUserManagment userManagment = accessControlManager.UserManagment;

			_GlobalAddressBookSynchronizationManager = new FAB.NorleDex.GlobalAddressBookSynchronizationManager(_Session, userManagment, accessControlManager, systemDomainName, instanceFolderPath, TraceSource.Instance);

			// Captured on the thread running Initialize and reused by the server-started handler.
			_CurrentCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
			// The handler does not run the address book work inline; it queues it on a pool
			// thread.
			_ServerStarted.OnSeverStarted += _ServerInstance_OnSeverStarted;

			// The tag set is copied from SpecialMessagingFolderTags once and used by both row add
			// and row delete callbacks.
			_MessagingFoldersMonitoredTags = new TagSet(SpecialMessagingFolderTags.Tags);
			SendReadReportSettings = new SendReadReportSettings(objectDataManager);
			// Loads the current values now; OnRowsModified reloads them when the mail library's
			// read-report flag changes.
			SendReadReportSettings.Reload();

			//Обработчик событий
			_EventManager = _Session.EventsManager;
			// An empty event-type list is passed with unlimited timeouts and transient lifetime
			// policy. The filter semantics belong to the events manager.
			_EventManager.SubscribeOnEvents(_EventSubscriptionName, false, TimeSpan.MaxValue, TimeSpan.MaxValue, SubscriptionLifetimePolicy.Transient, new EventTypeEnum[] { });
			// From here on the events manager calls OnNewEvent on this object.
			_EventManager.NotifyOnNewEvents(_EventSubscriptionName, this);

			// Registration needs _TransportHost, which was created earlier in this method.
			_RegisterBuiltinTransports();
			// Runs last so the session, managers and caches above are ready.
			_FixHiddenAttachments();
		}

		/// <summary>
		/// Called at the start of OnEvent so the processing thread works under the solution culture
		/// read in Initialize.
		/// </summary>
		void _SetupThreadCulture()
		{
			System.Threading.Thread.CurrentThread.CurrentCulture = _ServerCulture;
			System.Threading.Thread.CurrentThread.CurrentUICulture = _ServerCulture;
		}

		/// <summary>
		/// One-time migration guarded by a version marker stored on the users' private folders
		/// storage object. It finds attachments whose PR_ATTACH_HIDDEN exists and equals true,
		/// collects their parent messages and recomputes PR_HAS_ATTACH for them in batches. The
		/// marker is written once the loop ends even if individual batches failed, but not when the
		/// search or the marker write itself throws, so the pass runs again on the next Initialize.
		/// </summary>
		void _FixHiddenAttachments()
		{
			// The value stored in the marker; raising it makes existing instances run the pass
			// once more.
			const int version = 1;

			TPropertyTag tagForHiddenAttachments = ApplicationServer.Converters.PropertyTag.FromString("0xC7770003");
			ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(ObjectDataManagment.Schema.Objects.UsersPrivateFoldersStorageOID, new[] { tagForHiddenAttachments });
			// All three conditions are needed to skip: a null result, a different tag in the first
			// entry or any other stored value lets the pass run.
			if (props != null && props[0].PropertyTag.IsEquals(tagForHiddenAttachments) && props[0].Value.GetlVal() == version)
				//Обновленин hidden атачментов ужн еаело для данной инсстанции
				return;

			try
			{
				// AND of an existence test and an equality test on PR_ATTACH_HIDDEN, so
				// attachments without the property and those with false are both excluded.
				DS.TableRestriction restriction = new TableRestrictionHelper((int)DS.resAND.ConstVal,
				                                                                         new TableRestrictionHelper((int)DS.resExist.ConstVal, new ExistRestrictionHelper(Messaging.Schema.Attachment.PR_ATTACH_HIDDEN)),
				                                                                         new PropertyRestrictionHelper(Messaging.Schema.Attachment.PR_ATTACH_HIDDEN, true, DS.relopEQ.ConstVal)).GetTableRestriction();

				// Searches only inside PR_MESSAGE_ATTACHMENTS containers, that is, objects stored
				// as message attachments.
				OID[] attachmentsOids = _Session.ObjectDataManager.GetObjectsInContainers(new TPropertyTag[] { Schema.Message.PR_MESSAGE_ATTACHMENTS }, restriction, new SortOrderSet());

				// With no matching attachments the loop is skipped and only the marker is written.
				if (attachmentsOids != null && attachmentsOids.Length > 0)
				{
					TraceSource.Instance.TraceInformation("Attachments update is started");

					// A message with several hidden attachments appears here several times;
					// _UpdateHasAttachmentsProperty removes duplicates within each batch.
					OID[] attachmentsParentOIDs = _Session.ObjectDataManager.AccessControlManager.GetParents(attachmentsOids);

					List<OID> oids = new List<OID>();
					int batch = 0;

					//Batch update every 500 rows
					for (int i = 0; i < attachmentsParentOIDs.Length; i++)
					{
						oids.Add(attachmentsParentOIDs[i]);
						batch++;

						// Flushes when 500 parents are collected or at the last index. Example:
						// 1200 parents flush at i = 499 (500 items), i = 999 (500) and i = 1199
						// (the remaining 200).
						if (batch >= 500 || (attachmentsParentOIDs.Length - 1) == i)
						{
							//Ignore any arrors
							try
							{
								// A failing batch is logged and skipped so the remaining batches
								// still run.
								_UpdateHasAttachmentsProperty(oids.ToArray());
							}
							catch (System.Exception exp)
							{
								TraceSource.Instance.TraceWarning("_UpdateHasAttachmentsProperty fail:" + exp.ToString());
							}
							// The counter and the list are reset together so the next batch starts
							// empty.
							batch = 0;
							oids.Clear();
						}
					}
				}
				// Reached after the loop whether or not a batch failed, so failed batches are not
				// retried automatically.
				_Session.ObjectDataManager.SetProperties(ObjectDataManagment.Schema.Objects.UsersPrivateFoldersStorageOID, new ObjectProperty[] { Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(version, tagForHiddenAttachments) });
			}
			catch (System.Exception exp)
			{
				// Only failures outside the per-batch handler land here; the marker stays
				// unwritten.
				TraceSource.Instance.TraceError("Can't update attachments property in existing messages");
				TraceSource.Instance.TraceError(exp.ToString());

				//I hope next time, attachments will be fixed
				return;
			}
			TraceSource.Instance.TraceInformation(string.Format("Attachments update is completed. Current version is {0}", version));
		}

		/// <summary>
		/// Queues address book initialization on the monitored pool under the given work-item name,
		/// so the server-start notification returns at once. The pool thread takes the culture
		/// captured in Initialize, waits 10 seconds and then initializes; any exception is logged
		/// and not rethrown.
		/// </summary>
		void _ServerInstance_OnSeverStarted(object sender, EventArgs e)
		{
			MonitoredThreadPool.QueueUserWorkItem((a =>
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = _CurrentCultureInfo;
				System.Threading.Thread.CurrentThread.CurrentUICulture = _CurrentCultureInfo;

				System.Threading.Thread.Sleep(10000);

				try
				{
					TraceSource.Instance.TraceInformation(Resource.InitializingAddressBook);
					_GlobalAddressBookSynchronizationManager.Initialize();
					TraceSource.Instance.TraceInformation(Resource.InitializingAddressBookCompleted);
				}
				catch (Exception exception)
				{
					TraceSource.Instance.TraceError(exception.ToString());
				}
			}), "ServerInstance_OnSeverStarted");
		}

		/// <summary>
		/// Delegates to the manager built in Initialize, so it needs Initialize to have run first.
		/// </summary>
		public void SynchronizeAllAddressBook()
		{
			_GlobalAddressBookSynchronizationManager.SynchronizeAll();
		}

		/// <summary>
		/// Only the built-in transport supplier is registered here; it shares this controller's
		/// session, the session factory and the transport options.
		/// </summary>
		void _RegisterBuiltinTransports()
		{
			_TransportHost.RegisterBuiltinTransport(new BuiltinTransports.JalmeZo.ProvidersSupplier(_SessionFactory, _Session, _JalmeZoTransportOptions));
		}

		/// <summary>
		/// The Spooler gets its polling intervals from the settings object before Start, so its
		/// first cycle already uses the stored values. The quota updater is created afterwards, and
		/// this object is added as an access-control extension last, once the updater exists for
		/// Validate.
		/// </summary>
		public void NotifyServerStarted()
		{
			_Spooler = new Spooler(this, _Session, _SessionFactory);
			_UpdatePollingIntervals();
			_Spooler.Start();

			_ObjectSizeAndSizeQuotaUpdater = new ObjectSizeAndSizeQuotaUpdater(_Session, true);
			_AccessControlExtensionManager.Add(this);
		}

		/// <summary>
		/// Reads the inbound check interval from the server settings object and passes it to the
		/// Spooler. Nothing happens when there is no Spooler yet, when the read returns null or
		/// when the first entry carries another tag.
		/// </summary>
		void _UpdateInboundPollingIntervals()
		{
			if (Spooler == null)
				return;

			ObjectProperty[] tmp = _Session.ObjectDataManager.GetProperties(ApplicationServer.ServerSettings.Schema.Settings.ObjectID, new TPropertyTag[] { ApplicationServer.Messaging.Schema.Settings.Attributes.InboundMessagesCheckInterval.Tag });

			if (tmp == null)
				return;

			if (tmp[0].PropertyTag.IsEquals(ApplicationServer.Messaging.Schema.Settings.Attributes.InboundMessagesCheckInterval.Tag))
			{
				// The stored integer is passed on unchanged as seconds.
				int inboundMessageReciveIntervalSeconds = tmp[0].Value.GetlVal();
				//Устанавливаем интервалы ожидания обработки
				Spooler.InboundMessageReciveIntervalSeconds = inboundMessageReciveIntervalSeconds;
				TraceSource.Instance.TraceInformation(Resource.InboundCheckIntervalSet, inboundMessageReciveIntervalSeconds);
			}
		}

		/// <summary>
		/// Same as the inbound version, for the outbound check interval.
		/// </summary>
		void _UpdateOutboundPollingIntervals()
		{
			if (Spooler == null)
				return;

			ObjectProperty[] tmp = _Session.ObjectDataManager.GetProperties(ApplicationServer.ServerSettings.Schema.Settings.ObjectID, new TPropertyTag[] { ApplicationServer.Messaging.Schema.Settings.Attributes.OutboundMessagesCheckInterval.Tag });

			if (tmp == null)
				return;

			if (tmp[0].PropertyTag.IsEquals(ApplicationServer.Messaging.Schema.Settings.Attributes.OutboundMessagesCheckInterval.Tag))
			{
				// Passed unchanged to the Spooler as seconds.
				int outboundMessageReciveIntervalSeconds = tmp[0].Value.GetlVal();
				//Устанавливаем интервалы ожидания обработки
				Spooler.OutboundMessageReciveIntervalSeconds = outboundMessageReciveIntervalSeconds;
				TraceSource.Instance.TraceInformation(Resource.OutboundCheckIntervalSet, outboundMessageReciveIntervalSeconds);
			}
		}

		/// <summary>
		/// Refreshes both intervals; NotifyServerStarted calls it before the Spooler starts, and
		/// OnRowsModified calls the single-direction versions on change.
		/// </summary>
		void _UpdatePollingIntervals()
		{
			if (Spooler == null)
				return;

			_UpdateInboundPollingIntervals();
			_UpdateOutboundPollingIntervals();

		}

		/// <summary>
		/// Wraps the host's enumeration with an address-type filter: a provider none of whose
		/// address types is in the filter is passed over by returning true, which lets the
		/// enumeration go on; otherwise the caller's predicate decides. The host's return value is
		/// passed back unchanged.
		/// </summary>
		public bool ForEachTransportProvider(Predicate<IProvider> action, params string[] addressTypesFilter)
		{
			Dictionary<string, object> addressTypesFilterMap = Sets.CreateDictionary(addressTypesFilter);

			return _TransportHost.ForEachTransportProvider(
				transportProvider =>
				{
					// Any with the ContainsKey method group matches when at least one of the
					// provider's address types is in the filter.
					if (!transportProvider.AddressTypes.Any(addressTypesFilterMap.ContainsKey))
						return true;

					return action(transportProvider);
				});
		}

		/// <summary>
		/// Picks one provider per requested address type; the result is parallel to addressTypes
		/// and holds null where no provider handles that type. Each type gets a SortedDictionary
		/// keyed by TransportPriority, and the first key in that order wins. Example: types ["A",
		/// "B"] with providers only for "A" give [provider for "A", null].
		/// </summary>
		internal IProvider[] GetTransportProvidersForAddressTypes(params string[] addressTypes)
		{
			// Built only from providers that pass the address-type filter, so types that were not
			// requested may also appear as keys.
			Dictionary<string, SortedDictionary<TransportPriority, IProvider>> addressTypeOnTransportProviderByPriority = new Dictionary<string, SortedDictionary<TransportPriority, IProvider>>();
			// Собираем словарь транспортов по приоритетам и по типам адресов, что бы на него можнобыло опираться в выборе транспорта для отправления
			ForEachTransportProvider(delegate(IProvider transportProvider)
				{
					foreach (var t in transportProvider.AddressTypes)
					{
						SortedDictionary<TransportPriority, IProvider> transportProvidersForAddressType;
						if (!addressTypeOnTransportProviderByPriority.TryGetValue(t, out transportProvidersForAddressType))
						{ // Для типа адреса нет ни одного транспорта
							transportProvidersForAddressType = new SortedDictionary<TransportPriority, IProvider>();
							addressTypeOnTransportProviderByPriority[t] = transportProvidersForAddressType;
						}
						// TransportPriority автоматически сортирует словарь и т. к. мы хотим иметь первым транспорт с наивысшим приоритетом достаточно перезаписать значение
						transportProvidersForAddressType[transportProvider.TransportPriority] = transportProvider;
					}
					return true;
				}, addressTypes);
			// Entries stay null for types without any provider; callers need to check each one.
			IProvider[] transportProviders = new IProvider[addressTypes.Length];
			// Выбираем транспорты с наивысшей приоритетностью. Так же отслеживаем недоступность транспортов для отправки сообщений
			for (int i = 0; i < transportProviders.Length; i++)
			{
				SortedDictionary<TransportPriority, IProvider> priorityOnTransportProvider;
				if (addressTypeOnTransportProviderByPriority.TryGetValue(addressTypes[i], out priorityOnTransportProvider))
				{  // Для типа адреса есть как минимум 1 транспорт
					// The foreach stops at its first pass, taking the entry that sorts first by
					// TransportPriority.
					foreach (KeyValuePair<TransportPriority, IProvider> keyValuePair in priorityOnTransportProvider)
					{ // Берём самый высокоприоритетный транспорт - первый. 
						transportProviders[i] = keyValuePair.Value;
						break;
					}
				}
			}
			return transportProviders;
		}

		/// <summary>
		/// Collects the union of address types of all providers accepted by filterPredicate; a null
		/// predicate accepts every provider. An accepted provider with null or empty address types
		/// makes the delegate return false, and when the host then reports false the method returns
		/// null instead of a partial list.
		/// </summary>
		internal string[] GetSupportedAddressTypes(Predicate<IProvider> filterPredicate)
		{
			Dictionary<string, object> _dic = new Dictionary<string, object>();

			if (!_TransportHost.ForEachTransportProvider(delegate(IProvider transportProvider)
				{
					// Rejected providers return true so the enumeration carries on past them.
					if (filterPredicate != null && !filterPredicate(transportProvider))
						return true;

					string[] addressTypes = transportProvider.AddressTypes;

					if (addressTypes == null || addressTypes.Length == 0)
						return false;

					//Проверяем что такого типа адреса нет в массиве и что он не пустой
					foreach (string addressType in addressTypes)
					{
						// The dictionary serves as a set, so a type offered by several providers
						// is listed once.
						_dic[addressType] = null;
					}
					return true;
				}))
				return null;

			// Types come out in dictionary key order, not in provider order.
			return new List<string>(_dic.Keys).ToArray();
		}

		/// <summary>
		/// Unfiltered form: all providers count.
		/// </summary>
		public string[] GetSupportedAddressTypes()
		{
			return GetSupportedAddressTypes(null);
		}

		/// <summary>
		/// Tear-down runs roughly in reverse of setup: the extension is removed first so no new
		/// Validate call reaches the quota updater, the deferred invoker is disposed under the same
		/// lock as its getter, event notification is detached before the subscription is dropped,
		/// and the session is disposed after the Spooler and transport host that were built on it.
		/// </summary>
		public void Dispose()
		{
			_AccessControlExtensionManager.Remove(this);
			Disposable.TryDisposeAndClear(ref _ObjectSizeAndSizeQuotaUpdater);

			lock (this)
			{
				Disposable.TryDisposeAndClear(ref _DefferedInvoker);
			}

			// Detaching notification first stops OnNewEvent from being called for a subscription
			// that is about to go away.
			_EventManager.RemoveNotificationOnNewEvents(_EventSubscriptionName, this);
			_EventManager.UnsubscribeFromEvents(_EventSubscriptionName);

			Disposable.TryDispose(_Spooler);

			_TransportHost.Dispose();
			_Session.Dispose();
			SendReadReportSettings.Dispose();
		}

		/// <summary>
		/// Created on first read from the administrative session; the synchronized accessor makes
		/// the creation happen only once.
		/// </summary>
		public Reporting.ContextFactory ReportingContextFactory
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			get
			{
				if (_ReportingContextFactory == null)
				{
					_ReportingContextFactory = new ContextFactory(_Session);
				}
				return _ReportingContextFactory;
			}
		}
		
		/// <summary>
		/// Processes one event batch. The transport host sees the events first, then each event
		/// goes through two switches, each in its own try block, so a failure in size tracking does
		/// not skip cache resets or later events. Four OID-keyed maps collect data for the whole
		/// batch: objects needing a size recalculation with a case marker, net size deltas per
		/// parent, the author agent per OID, and quota objects mapped to a user OID or Unspecified.
		/// The maps go to the quota updater once, after translation.
		/// </summary>
		void OnEvent(_Event[] events)
		{
			_TransportHost.ReceiveEvents(events);
			_SetupThreadCulture();

			// Values -2, -1 and 0 are set by the copy, create and content-modify cases
			// respectively.
			var insertedObjects = new Dictionary<OID, long>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
			// Holds signed size deltas per parent, for parents gaining size as well as losing it;
			// several events on one parent add up.
			var deletedObjects = new Dictionary<OID, long>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
			// Last writer wins: if several events touch one OID, the author of the last one is
			// recorded.
			var objectsOwners = new Dictionary<OID, OID>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
			// Value is the user OID taken from a removed quota object, or Unspecified when a quota
			// object was created, copied or modified.
			var quotaObjectsBeingCopied = new Dictionary<OID, OID>(ApplicationServer.Converters.OID.EqualityComparer.Instance);


			foreach (var @event in events)
			{
				EventInfo info;

				//Новый объект вставляется в другой объект, обрабатываем размер объекта
				try
				{
					switch (@event.Info.Discriminator)
					{
						// Handled only when the moved object is an ObjectWithAttachedFile or an
						// Attachment. Its ObjectSize is then added to the new parent's delta when
						// that parent is file-like and subtracted from the old parent's delta when
						// that parent is file-like. Example: a 300-byte attachment moved from
						// message M1 to message M2 leaves M2 at +300 and M1 at -300.
						case EventTypeEnum.eObjectParentChanged:
							{
								info = @event.Info;
								ObjectParentChanged objectParentChanged = info.GetaObjectParentChanged();

								bool isFile = false;
								bool isNewFileParent = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(objectParentChanged.AffectedObjectCategory.GetValueCategory(), ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Category.OID);

								if (!isNewFileParent)
									isFile = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(objectParentChanged.AffectedObjectCategory.GetValueCategory(), ApplicationServer.Messaging.Schema.Attachment.CategoryOID);

								if (isFile || isNewFileParent)
								{
									bool isOldFileParent = false;

									// Each category is first checked against
									// ObjectWithAttachedFile and only tested against Attachment if
									// that fails; either match counts as file-like.
									bool isOldFileParentFile = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(objectParentChanged.OldParentCategory.GetValueCategory(), ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Category.OID);

									if (!isOldFileParentFile)
										isOldFileParent = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(objectParentChanged.OldParentCategory.GetValueCategory(), ApplicationServer.Messaging.Schema.Attachment.CategoryOID);

									bool isNewFileParentFile = false;
									bool isNewFileParentFileAsWell = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(objectParentChanged.NewParentCategory.GetValueCategory(), ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Category.OID);

									if (!isNewFileParentFileAsWell)
										isNewFileParentFile = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(objectParentChanged.NewParentCategory.GetValueCategory(), ApplicationServer.Messaging.Schema.Attachment.CategoryOID);

									long objectsSize = 0;

									if (isNewFileParentFile || isNewFileParentFileAsWell)
									{
										//New parent is file
										ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(objectParentChanged.AffectedObjectId, new TPropertyTag[] { ObjectDataManagment.Schema.PropertyTags.ObjectSize });

										//Sanity check
										if (properties == null || properties.Length == 0 || properties[0].Value.Discriminator != (int)DS.ptI8.ConstVal)
											break;

										//Append list
										objectsSize = properties[0].Value.GetliVal();
										long oldSize;

										deletedObjects.TryGetValue(objectParentChanged.NewParentId, out oldSize);

										//Update size
										oldSize += objectsSize;
										deletedObjects[objectParentChanged.NewParentId] = oldSize;
										objectsOwners[objectParentChanged.NewParentId] = @event.AuthorInfo.AgentId;
									}

									if (isOldFileParent || isOldFileParentFile)
									{
										long oldSize;

										// Zero means the size was not read for the new parent, so
										// it is read here; an object whose stored size really is 0
										// is just read twice.
										if (objectsSize == 0)
										{
											ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(objectParentChanged.AffectedObjectId, new TPropertyTag[] { ObjectDataManagment.Schema.PropertyTags.ObjectSize });

											//Sanity check
											if (properties == null || properties.Length == 0 || properties[0].Value.Discriminator != (int)DS.ptI8.ConstVal)
												break;

											objectsSize = properties[0].Value.GetliVal();
										}

										// A missing entry yields 0, so the first delta for a
										// parent starts from zero.
										deletedObjects.TryGetValue(objectParentChanged.OldParentId, out oldSize);

										//Update size
										oldSize -= objectsSize;
										deletedObjects[objectParentChanged.OldParentId] = oldSize;
										objectsOwners[objectParentChanged.OldParentId] = @event.AuthorInfo.AgentId;
									}
								}

								break;
							}

						// A copy into the quota storage schedules a quota cache reset; a copied
						// file-like object is marked -2 so the updater handles its size.
						case EventTypeEnum.eChildCopied:
							{
								info = @event.Info;
								ChildCopied childCopied = info.GetaChildCopied();
								bool isCopiedFileParent = false;
								bool isCopiedFile = false;

								//Category of destination folder, when copy to Quota folder
								if (ApplicationServer.Converters.OID.Equals(childCopied.DestinationParentObjectId, QuotaStorage.Objects.QuotaStorageOID))
									quotaObjectsBeingCopied[childCopied.NewObjectId] = ApplicationServer.Converters.OID.Unspecified;

								// With an uninitialized source category both flags stay false and
								// the copy is not size-tracked.
								if (childCopied.SourceObjectCategory.IsInitalized)
								{
									isCopiedFileParent = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(childCopied.SourceObjectCategory.GetValueCategory(), ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Category.OID);

									if (!isCopiedFileParent)
										isCopiedFile = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(childCopied.SourceObjectCategory.GetValueCategory(), ApplicationServer.Messaging.Schema.Attachment.CategoryOID);
								}

								//Нужно получить размер вставленного объекта 
								if (isCopiedFile || isCopiedFileParent)
								{
									insertedObjects[childCopied.NewObjectId] = -2;
									objectsOwners[childCopied.NewObjectId] = @event.AuthorInfo.AgentId;
								}

								break;
							}

						// Same as the copy case but for newly created objects, marked -1.
						case EventTypeEnum.eChildCreated:
							{
								info = @event.Info;
								ChildCreated childCreated = info.GetaChildCreated();

								//Category of destination folder, when create in Quota folder
								if (ApplicationServer.Converters.OID.Equals(childCreated.ParentObjectId, QuotaStorage.Objects.QuotaStorageOID))
									quotaObjectsBeingCopied[childCreated.ObjectId] = ApplicationServer.Converters.OID.Unspecified;

								bool isFileParent = false;
								bool isFile = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(childCreated.ObjectCategory.GetValueCategory(), ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Category.OID);

								if (!isFile)
									isFileParent = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(childCreated.ObjectCategory.GetValueCategory(), ApplicationServer.Messaging.Schema.Attachment.CategoryOID);

								//Нужно получить размер вставленного объекта 
								if (isFileParent || isFile)
								{
									insertedObjects[childCreated.ObjectId] = -1;
									objectsOwners[childCreated.ObjectId] = @event.AuthorInfo.AgentId;
								}

								break;
							}

						// For removals from the quota storage, the removed quota object is mapped
						// to the user OID found among its properties. Separately, the removed
						// object's ObjectSize is subtracted from its parent's delta when the
						// parent/child category pair qualifies.
						case EventTypeEnum.eChildRemoved:
							{
								bool isFileParent = false;
								info = @event.Info;
								ChildRemoved childRemoved = info.GetaChildRemoved();
								if (ApplicationServer.Converters.OID.Equals(childRemoved.ParentObjectId, QuotaStorage.Objects.QuotaStorageOID) && childRemoved.ObjectProperties != null)
								{
									for (int i = 0; i < childRemoved.ObjectProperties.Length; i++)
									{
										if (ApplicationServer.Converters.PropertyTag.Equals(childRemoved.ObjectProperties[i].PropertyTag, UserQuota.Attributes.User.Tag))
										{
											// If the properties carry the user tag more than once,
											// the last occurrence is kept.
											quotaObjectsBeingCopied[childRemoved.ObjectId] = childRemoved.ObjectProperties[i].Value.GetoidVal();
										}
									}
								}

								bool isParentFile = false;
								bool isParentFileSecond = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(childRemoved.ParentObjectCategory.GetValueCategory(), ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Category.OID);

								if (!isParentFileSecond)
									isParentFile = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(childRemoved.ParentObjectCategory.GetValueCategory(), ApplicationServer.Messaging.Schema.Attachment.CategoryOID);

								bool isObjectFile = false;
								bool isObjectFileSecond = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(childRemoved.ObjectCategory.GetValueCategory(), ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Category.OID);

								if (!isObjectFileSecond)
									isObjectFile = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(childRemoved.ObjectCategory.GetValueCategory(), ApplicationServer.Messaging.Schema.Attachment.CategoryOID);

								// Qualifies when an Attachment that is not itself an
								// ObjectWithAttachedFile is removed from an ObjectWithAttachedFile
								// parent.
								if (isParentFileSecond && isObjectFile)
									isFileParent = true;
								//Что бы не пересчитывать размер при DeleteObjectCascade
								if ((isParentFileSecond == false && isParentFile == false) && (isObjectFileSecond))
									isFileParent = true;

								// Without properties on the event there is no size to subtract, so
								// nothing is recorded.
								if (isFileParent && childRemoved.ObjectProperties != null)
								{
									//Нужно посчитать и добавить размер объекта для родительского объекта к списку children

									for (int i = 0; i < childRemoved.ObjectProperties.Length; i++)
									{
										if (ApplicationServer.Converters.PropertyTag.Equals(childRemoved.ObjectProperties[i].PropertyTag, ObjectDataManagment.Schema.PropertyTags.ObjectSize))
										{
											long objectsSize = childRemoved.ObjectProperties[i].Value.GetliVal();
											long oldSize;

											deletedObjects.TryGetValue(childRemoved.ParentObjectId, out oldSize);

											//Update size
											oldSize -= objectsSize;
											deletedObjects[childRemoved.ParentObjectId] = oldSize;
											objectsOwners[childRemoved.ParentObjectId] = @event.AuthorInfo.AgentId;
										}
									}
								}
							}
							break;

						// A modified UserQuota object schedules a quota reset. If string or binary
						// properties changed while neither ObjectSize nor ObjectSizeOwn did, a
						// file-like object is marked 0 for recalculation. Example: tags [Subject
						// (string), ObjectSize] set the content flag first and then the size flag,
						// so no recalculation is requested.
						case EventTypeEnum.eObjectModified:
							{
								info = @event.Info;
								ObjectModified objectModified = info.GetaObjectModified();

								//Category of destination folder, when copy to Quota folder
								if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(objectModified.ObjectCategory.GetValueCategory(), Schema.Quotas.UserQuota.Category.OID))
									quotaObjectsBeingCopied[objectModified.ObjectId] = ApplicationServer.Converters.OID.Unspecified;


								//Есть изменившиеся атрибуты
								if (objectModified.ObjectPropertyTags != null)
								{
									bool isSizeModified = false;
									bool isContentModified = false;

									//Проверяем есть ли ObjectSize
									for (int i = 0; i < objectModified.ObjectPropertyTags.Length; i++)
									{
										// Finding a size tag ends the scan at once; the content
										// flag may already be set, but the size flag then keeps
										// the object from being marked.
										if (ApplicationServer.Converters.PropertyTag.Equals(objectModified.ObjectPropertyTags[i], ObjectDataManagment.Schema.PropertyTags.ObjectSize))
										{
											isSizeModified = true;
											break;
										}
										if (ApplicationServer.Converters.PropertyTag.Equals(objectModified.ObjectPropertyTags[i], ObjectDataManagment.Schema.PropertyTags.ObjectSizeOwn))
										{
											isSizeModified = true;
											break;
										}

										//Изменились строковые или двоичные атрибуты
										switch (ApplicationServer.Converters.PropertyTag.TypeRemoveMUFlag(objectModified.ObjectPropertyTags[i].Type))
										{
											case (int)DS.ptString8.ConstVal:
											case (int)DS.ptUnicodeString.ConstVal:
											case (int)DS.ptBinary.ConstVal:
											case (int)DS.ptmvString8.ConstVal:
											case (int)DS.ptmvUnicodeString.ConstVal:
											case (int)DS.ptmvBinary.ConstVal:
												isContentModified = true;
												// This break only leaves the inner switch; the scan
												// carries on with the next tag.
												break;
										}
									}

									//Содержимое изменилось, а ObjectSize не обновлялся - размер нужно пересчитать
									if (isContentModified && !isSizeModified)
									{
										bool isFile = false;
										bool isFileSecond = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(objectModified.ObjectCategory.GetValueCategory(), ApplicationServer.Messaging.Schema.ObjectWithAttachedFile.Category.OID);

										if (!isFileSecond)
											isFile = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(objectModified.ObjectCategory.GetValueCategory(), ApplicationServer.Messaging.Schema.Attachment.CategoryOID);

										if (isFile || isFileSecond)
										{
											insertedObjects[objectModified.ObjectId] = 0;
											objectsOwners[objectModified.ObjectId] = @event.AuthorInfo.AgentId;
										}
									}
								}

							}
							break;
					}
				}
				catch (Exception ex)
				{
					// Logged as a warning only; processing continues with the cache-reset switch
					// for the same event.
					TraceSource.Instance.TraceWarning(ex.ToString());
				}

				//Сброс кэшированных состояний
				try
				{
					// Cache-reset pass: object and user changes reset quota caches, a user's
					// display-name change renames that user's special folders, removing a user
					// from the actors dictionary deletes the user's shared folder, and removing a
					// user also drops the user's cached folders.
					switch (@event.Info.Discriminator)
					{
						case EventTypeEnum.eObjectModified:
							if (_ObjectSizeAndSizeQuotaUpdater != null)
							{
								_ObjectSizeAndSizeQuotaUpdater.ResetQuotaSizeInformationCache(new[] { @event.Info.GetaObjectModified().ObjectId });
							}
							break;

						case EventTypeEnum.eUserModified:
							if (_ObjectSizeAndSizeQuotaUpdater != null)
								_ObjectSizeAndSizeQuotaUpdater.ResetQuotaSizeInformationCache(new[] { @event.Info.GetaUserModified().UserInfo.AgentId });

							//Rename specialfolders
							UserModified userModified = @event.Info.GetaUserModified();
							OID userOID = userModified.UserInfo.AgentId;

							// Only a change of DisplayName triggers the rename; other user
							// property changes only reset the quota cache.
							if (userModified.AffectedProperties.Any(t => t.IsEquals(ObjectDataManagment.Schema.PropertyTags.DisplayName)))
								//display name was updated, so we need to update specialfolders display names
								DataValidator.RenameFoldersForUser(_Session, userOID);
							break;

						case EventTypeEnum.eChildRemoved:
							{
								info = @event.Info;
								ChildRemoved childRemoved = info.GetaChildRemoved();
								//Actors dictionary and shared folder
								if (childRemoved.ParentObjectId.IsEquals(AccessControl.Schema.Objects.ActorsDictionaryOID) && childRemoved.ContainerPropertyTag.IsEquals(AccessControl.Schema.PropertyTags.UserContainer))
								{
									OID sharedFolderOID = ApplicationServer.Converters.OID.Unspecified;
									if (childRemoved.ObjectProperties != null)
									{
										for (int i = 0; i < childRemoved.ObjectProperties.Length; i++)
										{
											// Only OID-typed values are taken; if the tag appears
											// more than once the last one is used.
											if (childRemoved.ObjectProperties[i].PropertyTag.IsEquals(AccessControl.Schema.PropertyTags.SharedFolder) && childRemoved.ObjectProperties[i].Value.Discriminator == DS.ptOID.ConstVal)
												sharedFolderOID = childRemoved.ObjectProperties[i].Value.GetoidVal();
										}
									}

									//Удаляем shared folder удаляемого пользователя
									if (!sharedFolderOID.IsEmptyOrUnspecified())
										_Session.ObjectDataManager.DeleteObjects(new[] { sharedFolderOID });
								}
							}
							break;

						case EventTypeEnum.eUserRemoved:
							info = @event.Info;
							OID removedUserOID = info.GetaUserRemoved().UserInfo.AgentId;
							if (_ObjectSizeAndSizeQuotaUpdater != null)
								_ObjectSizeAndSizeQuotaUpdater.ResetQuotaSizeInformationCache(new[] { removedUserOID });

							_SpecialFolderManager.RemoveUserFoldersFromCache(removedUserOID);
							break;
					}
				}
				catch (Exception ex)
				{
					TraceSource.Instance.TraceWarning(ex.ToString());
				}
			}

			try
			{
				// Translation runs after every event in the batch has passed both switches, in its
				// own try block.
				EventTranslator.Translate(events, this);
			}
			catch (Exception ex)
			{
				TraceSource.Instance.TraceWarning(ex.ToString());
			}
			try
			{
				//Изменились атачменты и вложения
				if (_ObjectSizeAndSizeQuotaUpdater != null)
				{
					//Добавили атачмент или папку
					if (insertedObjects.Count != 0 || deletedObjects.Count != 0)
						_ObjectSizeAndSizeQuotaUpdater.AddObjects(insertedObjects, deletedObjects, objectsOwners);

					//Добавили объект quota
					if (quotaObjectsBeingCopied.Count != 0)
						_ObjectSizeAndSizeQuotaUpdater.ResetUserQuotaSizeInformationCache(quotaObjectsBeingCopied);
				}
			}
			catch (Exception ex)
			{
				TraceSource.Instance.TraceWarning(ex.ToString());
			}


		}
		/// <summary>
		/// Gets root folders for all users and given categories
		/// </summary>
		/// <param name="userOIDs">user oids for whom root folders must be gotten</param>
		///<param name="foldersToGet">variant of special folders</param>
		public OID[][] GetSpecialMessagingFolders(OID[] userOIDs, params SpecialMessagingFolder[] foldersToGet)
		{
			if (foldersToGet == null || foldersToGet.Length == 0)
				foldersToGet = new[] { SpecialMessagingFolder.Inbox, SpecialMessagingFolder.Outbox, SpecialMessagingFolder.SentMessages, SpecialMessagingFolder.WasteBasket, SpecialMessagingFolder.Drafts, SpecialMessagingFolder.Contacts, SpecialMessagingFolder.SuggestedContacts };

			var foldersArray = new List<OID[]>();
			for (int i = 0; i < userOIDs.Length; i++)
			{
				OID[] folders = _SpecialFolderManager.GetSpecialMessagingFolder(foldersToGet, userOIDs[i]);
				foldersArray.Add(folders);
			}
			return foldersArray.ToArray();
		}

		/// <summary>
		/// Recomputes PR_HAS_ATTACH for the given messages. Duplicates are dropped in first-seen
		/// order, objects that no longer exist are skipped, and for the rest the attachments
		/// without any PR_ATTACH_HIDDEN property are counted. Example: [M1, M2, M1] with M2 deleted
		/// and two visible attachments on M1 leads to one count of 2, so M1 gets PR_HAS_ATTACH =
		/// true.
		/// </summary>
		void _UpdateHasAttachmentsProperty(OID[] parentOIDs)
		{
			var parentOIDsMap = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
			var parentOIDList = new List<OID>();
			foreach (var parentOID in parentOIDs)
			{
				if (!parentOIDsMap.ContainsKey(parentOID))
				{
					parentOIDsMap[parentOID] = null;
					parentOIDList.Add(parentOID);
				}

			}

			if (parentOIDList.Count == 0)
				//Nothing to update
				return;

			// Index i here matches index i in existsArray.
			OID[] resultOIDArray = parentOIDList.ToArray();

			//Filter out not existing objects
			bool[] existsArray = _Session.ObjectDataManager.GetExistance(resultOIDArray);

			List<OID[]> oids = new List<OID[]>();
			List<TPropertyTag> tags = new List<TPropertyTag>();

			//We will call GetChildrenCount only for existing objects
			for (int i = 0; i < existsArray.Length; i++)
			{
				if (existsArray[i])
				{
					oids.Add(new OID[] { resultOIDArray[i] });
					tags.Add(Schema.Message.PR_MESSAGE_ATTACHMENTS);
				}
			}

			if (oids.Count == 0)
				//Nothing to update
				return;

			// The restriction wraps an existence test in NOT, so any attachment that has
			// PR_ATTACH_HIDDEN, whatever its value, is left out of the count.
			int[] counts = _Session.ObjectDataManager.GetChildrenCount(oids.ToArray(), tags.ToArray(), new TableRestrictionHelper((int)DS.resNOT.ConstVal, new ExistRestrictionHelper(Schema.Attachment.PR_ATTACH_HIDDEN)).GetTableRestriction(), true);
			// The writes run inside the BeginIgnoreObjectLocks scope, which ends when the using
			// block disposes it.
			using (_Session.ObjectDataManager.BeginIgnoreObjectLocks())
			{
				Dictionary<OID, ObjectProperty[]> updateObjects = new Dictionary<OID, ObjectProperty[]>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

				for (int i = 0; i < counts.Length; i++)
				{
					// Zero visible attachments writes false, so the flag is cleared as well as
					// set.
					bool hasAttachments = counts[i] > 0;

					OID[] parentOIDs1 = oids[i];
					if (parentOIDs1 != null)
					{
						foreach (OID t in parentOIDs1)
						{
							updateObjects[t] = new ObjectProperty[] { Converters.Properties.ObjectPropertyBuilder.Create(hasAttachments, Messaging.Schema.Message.PR_HAS_ATTACH) };
						}
					}

				}

				OID[] objs = Sets.GetKeyArray(updateObjects);
				ObjectProperty[][] vals = Sets.GetValueArray(updateObjects);

				// All flags are written in one SetProperties call with parallel key and value
				// arrays.
				_Session.ObjectDataManager.SetProperties(objs, vals);
			}
		}

		/// <summary>
		/// Drops the cached special folders of the user owning this folder, but only when the
		/// folder's category is exactly CategoryUserPrivateStorageOID; the user is taken to be that
		/// folder's parent.
		/// </summary>
		void _RemoveCachedMessagingFolder(OID emailHomeFolderID)
		{
			IObjectDataManager objectDataManager = _Session.ObjectDataManager;

			//Если категория папки не Categories.CategoryUserPrivateStorageOID, то это не наша папка, а обновленный объект
			//если не проверять, то будут постоянные обновление и записи не нужных объектов в кэш

			if (!objectDataManager.CategoriesManager.GetObjectCategory(emailHomeFolderID).IsEquals(ObjectDataManagment.Schema.Categories.CategoryUserPrivateStorageOID))
				return;

			OID userOID = objectDataManager.AccessControlManager.GetParent(emailHomeFolderID);

			_SpecialFolderManager.RemoveUserFoldersFromCache(userOID);
		}

		/// <summary>
		/// The arrays are parallel and indexed by event position. Each row may invalidate
		/// messaging-folder and entry-point caches; rows under the receive-folders container evict
		/// the cached receive-folder holder, and rows under the attachments container have
		/// PR_HAS_ATTACH recomputed. The global address book manager always gets the full
		/// notification last.
		/// </summary>
		public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
		{
			List<OID> receiveFolderParentOIDs = null, hasAttachmentsParentOIDs = null;
			for (int i = 0; i < events.Length; i++)
			{
				TPropertyTag containerTag = containerTags[i];
				// Both this check and the entry-point check below can fire for the same row.
				if (_MessagingFoldersMonitoredTags.Contains(containerTag))
				{
					_RemoveCachedMessagingFolder(parentOIDs[i]);
				}

				if (SpecialFolderManager.USER_ENTRY_POINTS_TAG_SET.ContainsKey(containerTag))
				{
					_SpecialFolderManager.RemoveUserFoldersFromCache(parentOIDs[i]);
				}

				// Receive-folder and attachment rows are exclusive through else-if; the lists are
				// only allocated when first needed.
				if (containerTag.IsEquals(InboundMessagesFolder.Attributes.ReceiveFolders.Tag))
				{
					if (receiveFolderParentOIDs == null)
					{
						receiveFolderParentOIDs = new List<OID>();
					}

					receiveFolderParentOIDs.Add(parentOIDs[i]);
				}
				else if (containerTag.IsEquals(Message.PR_MESSAGE_ATTACHMENTS))
				{
					if (hasAttachmentsParentOIDs == null)
					{
						hasAttachmentsParentOIDs = new List<OID>();
					}

					hasAttachmentsParentOIDs.Add(parentOIDs[i]);
				}
			}

			if (receiveFolderParentOIDs != null)
			{
				_UpdateReceiveFolderOIDS(receiveFolderParentOIDs.ToArray());
			}

			if (hasAttachmentsParentOIDs != null)
			{
				_UpdateHasAttachmentsProperty(hasAttachmentsParentOIDs.ToArray());
			}

			_GlobalAddressBookSynchronizationManager.OnRowsAdded(parentOIDs, parentCategoryOIDs, containerTags, newObjectOIDs, newObjectCategoryOIDs, events);
		}

		/// <summary>
		/// The holder cache is keyed by inbound folder OID, and the parents of receive-folder rows
		/// are those folders, so removing them makes the next lookup rebuild from storage.
		/// </summary>
		void _UpdateReceiveFolderOIDS(OID[] parentOIDs)
		{
			lock (_ReceiveFolderOIDs)
			{
				foreach (OID parentOID in parentOIDs)
				{
					_ReceiveFolderOIDs.Remove(parentOID);
				}
			}
		}

		/// <summary>
		/// Same per-row handling as OnRowsAdded, plus one case: objects removed through a
		/// child-removed event from the PR_FOLDER_CONTENTS container of PublicContactsStorage are
		/// collected and passed to DeleteObjects.
		/// </summary>
		public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
		{
			List<OID> receiveFolderParentOIDs = null, hasAttachmentsParentOIDs = null, publicContactsStorageFolders = null;

			for (int i = 0; i < events.Length; i++)
			{
				TPropertyTag containerTag = containerTags[i];
				// The event is needed here only to tell child removals apart from other row
				// deletions.
				_Event @event = events[i];

				if (_MessagingFoldersMonitoredTags.Contains(containerTag))
				{
					_RemoveCachedMessagingFolder(parentOIDs[i]);
				}

				if (SpecialFolderManager.USER_ENTRY_POINTS_TAG_SET.ContainsKey(containerTag))
				{
					_SpecialFolderManager.RemoveUserFoldersFromCache(parentOIDs[i]);
				}


				if (containerTag.IsEquals(InboundMessagesFolder.Attributes.ReceiveFolders.Tag))
				{
					if (receiveFolderParentOIDs == null)
					{
						receiveFolderParentOIDs = new List<OID>();
					}

					receiveFolderParentOIDs.Add(parentOIDs[i]);
				}
				else if (containerTag.IsEquals(Message.PR_MESSAGE_ATTACHMENTS))
				{
					if (hasAttachmentsParentOIDs == null)
					{
						hasAttachmentsParentOIDs = new List<OID>();
					}

					hasAttachmentsParentOIDs.Add(parentOIDs[i]);
				}
				else if (containerTag.IsEquals(MessagesFolder.PR_FOLDER_CONTENTS) && @event.Info.Discriminator == EventTypeEnum.eChildRemoved && parentOIDs[i].IsEquals(PublicContactsStorage.OID))
				{
					if (publicContactsStorageFolders == null)
					{
						publicContactsStorageFolders = new List<OID>();
					}

					publicContactsStorageFolders.Add(objectOIDs[i]);
				}
			}

			if (receiveFolderParentOIDs != null)
			{
				_UpdateReceiveFolderOIDS(receiveFolderParentOIDs.ToArray());
			}
			if (hasAttachmentsParentOIDs != null)
			{
				_UpdateHasAttachmentsProperty(hasAttachmentsParentOIDs.ToArray());
			}
			if (publicContactsStorageFolders != null)
			{
				_DeleteObjectIfDeletePublicContactsFolder(publicContactsStorageFolders.ToArray());
			}
			// Forwarded after local handling, with the original arrays.
			_GlobalAddressBookSynchronizationManager.OnRowsDeleted(parentOIDs, parentCategoryOIDs, containerTags, objectOIDs, objectCategoryOIDs, events);
		}

		/// <summary>
		/// Exceptions from the deletion are logged as errors and not rethrown, so OnRowsDeleted
		/// still forwards to the address book manager.
		/// </summary>
		void _DeleteObjectIfDeletePublicContactsFolder(OID[] objectOIDs)
		{
			try
			{
				_Session.ObjectDataManager.DeleteObjects(objectOIDs);
			}
			catch (System.Exception ex)
			{
				TraceSource.Instance.TraceError(ex.ToString());
			}
		}

		/// <summary>
		/// Handles changes that affect configuration: interval changes on the server settings
		/// object update the Spooler, the mail library's read-report flag reloads the settings, any
		/// object's UserSettings change evicts that object from the read-report cache, and the
		/// transport deny flag on the mail library reloads transport options. A user modification
		/// evicts that user's cached folders.
		/// </summary>
		public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
		{
			for (int i = 0; i < objectOIDs.Length; i++)
			{
				_Event @event = events[i];

				switch (@event.Info.Discriminator)
				{
					case EventTypeEnum.eObjectModified:
						var modifiedTagSet = new TagSet(modifiedTags[i]);
						var objectOID = objectOIDs[i];
						
						// Each interval is refreshed only when its own tag changed.
						if (objectOID.IsEquals(ApplicationServer.ServerSettings.Schema.Settings.ObjectID))
						{
							if (modifiedTagSet.Contains(ApplicationServer.Messaging.Schema.Settings.Attributes.InboundMessagesCheckInterval.Tag))
							{
								_UpdateInboundPollingIntervals();
							}
							if (modifiedTagSet.Contains(ApplicationServer.Messaging.Schema.Settings.Attributes.OutboundMessagesCheckInterval.Tag))
							{
								_UpdateOutboundPollingIntervals();
							}
						}

						//'Отправлять уведомление о прочтении' изменено
						if (modifiedTagSet.Contains(MailLibrary.Attributes.DoNotSendReadReport.Tag) && objectOID.IsEquals(ApplicationServer.Messaging.Schema.MailLibrary.LibraryMailID))
							SendReadReportSettings.Reload();

						//'Отправлять уведомление о прочтении' параметры пользователя изменен
						if (modifiedTagSet.Contains(AccessControl.Schema.PropertyTags.UserSettings))
							SendReadReportSettings.RemoveUserFromCache(objectOID);

						//Запрет использования транспорта JalmeZo изменен
						if (modifiedTagSet.Contains(TransportOptions.DenyUsingOfJalmeZoTransportTag) && objectOID.IsEquals(TransportOptions.MailLibraryID))
							this._JalmeZoTransportOptions.ReloadSettings();
					
					break;

					case EventTypeEnum.eUserModified:
						_SpecialFolderManager.RemoveUserFoldersFromCache(objectOIDs[i]);
					break;
				}
			}
			

			// All rows are forwarded after the loop, whatever their event type.
			_GlobalAddressBookSynchronizationManager.OnRowsModified(objectOIDs, objectCategoryOIDs, modifiedTags, events);
		}

		#region INotificatable (так же можно унаследоваться класса Notificatable)
		/// <summary>
		/// Queues a drain pass: within one transaction it receives repeatedly, passing 500, until a
		/// null or empty batch comes back, handing each batch to OnEvent, then commits. An
		/// exception escaping the loop skips Commit and is logged as an error.
		/// </summary>
		public void OnNewEvent()
		{
			_NotificationsProcessor.EnqueueAction(() =>
				{
					try
					{
						using (ITransaction transaction = _EventManager.BeginTransaction(_EventSubscriptionName))
						{
							while (true)
							{
								_Event[] events = _EventManager.ReceiveEvents(_EventSubscriptionName, 500);

								if (events == null || events.Length == 0)
								{
									break;
								}
								else
								{
									OnEvent(events);
								}
							}

							transaction.Commit();
						}
					}
					catch (InvalidOperationException)
					{ // Транзакция должна быть завершена, но за миллисекунду до коммита про него узнали... так бывает.
					}
					catch (Exception exception)
					{ // Сообщение об ошибке не должно производить впечатление, что сервер упал
						TraceSource.Instance.TraceError(exception.ToString());
					}
				}, "Messaging.Controller.OnNewEvent");
		}
		#endregion

		/// <summary>
		/// Deploys the address book views through the administrative session.
		/// </summary>
		internal void LoadViews()
		{
			Schema.Views.Addressbook.Deployer messagingViewsDeployer = new Schema.Views.Addressbook.Deployer(_Session);

			messagingViewsDeployer.Deploy();
		}

		#region IMessagingController

		/// <summary>
		/// Delegates to SpecialFolderManager for the public folder kind, for every user in the
		/// array.
		/// </summary>
		public OID[] GetUsersPublicFolders(OID[] userOIDs)
		{
			return _SpecialFolderManager.GetSpecialMessagingFolder(FolderTypeEnum.PublicFolder, userOIDs);
		}

		/// <summary>
		/// Same as GetUsersPublicFolders for the private folder kind.
		/// </summary>
		public OID[] GetUsersPrivateFolders(OID[] userOIDs)
		{
			return _SpecialFolderManager.GetSpecialMessagingFolder(FolderTypeEnum.PrivateFolder, userOIDs);
		}

		/// <summary>
		/// Возвращает Receive Folders для заданного пользователя
		/// </summary>
		/// <param name="userOID">Идентификатор пользоватля, для которого запрашиваются Receive Folders</param>
		/// <returns>Массив идентификаторов Receive Folders</returns>
		public OID[] GetUserReceiveFolders(OID userOID)
		{
			// Built on first request per inbound folder and reused until a row change under the
			// receive-folders container evicts it.
			ReceiveFolderHolder receiveFolderHolder = _LoadReceiveFolderHolder(userOID);
			return receiveFolderHolder.ReceiveFolderOIDs;
		}

		/// <summary>
		/// Looks the category up directly in the user's cached map under the lock; on a hit
		/// superCategoryOID is the category itself. On a miss the map is copied under the lock, the
		/// category ancestry is searched without holding it, and the result is stored under the
		/// requested category.
		/// </summary>
		public void GetReceiveFolder(OID userOID, OID categoryOID, out OID folderOID, out OID superCategoryOID)
		{
			ReceiveFolderHolder receiveFolderHolder = _LoadReceiveFolderHolder(userOID);

			// Узнаем для заданной категории категорию в которой размещён  объект-указатель на нужную Receive Folder (folderEntryCategoryOID)
			bool found;
			lock (_ReceiveFolderOIDs)
			{
				found = receiveFolderHolder.ContainedMessageCategoriesToFolderOIDs.TryGetValue(categoryOID, out folderOID);
			}
			if (found)
			{
				superCategoryOID = categoryOID;
			}
			else
			{
				Dictionary<OID, OID> containedMessageCategoriesToFolderOIDsClone;
				lock (_ReceiveFolderOIDs)
				{
					// The search runs on the copy, so other threads can use the cache while the
					// category tree is being walked.
					containedMessageCategoriesToFolderOIDsClone = new Dictionary<OID, OID>(receiveFolderHolder.ContainedMessageCategoriesToFolderOIDs, ApplicationServer.Converters.OID.EqualityComparer.Instance);
				}

				_FillContainedMessageCategoriesToFolderOIDs(containedMessageCategoriesToFolderOIDsClone, categoryOID, out folderOID, out superCategoryOID);

				lock (_ReceiveFolderOIDs)
				{
					// Stores the folder found, or Unspecified when none was found, so the next
					// call for this category takes the direct path.
					receiveFolderHolder.ContainedMessageCategoriesToFolderOIDs[categoryOID] = folderOID;
				}
			}
		}

		/// <summary>
		/// Breadth-first walk over the categories GetCloseParentCategories returns, level by level.
		/// On the first category found in the map, folderOID is its folder and superCategoryOID is
		/// the category of the level it was reached from. Example: C reaches P1, and P1 reaches P2,
		/// which maps to folder F, giving F and P1. Both outputs stay Unspecified when a level adds
		/// no new categories.
		/// </summary>
		void _FillContainedMessageCategoriesToFolderOIDs(Dictionary<OID, OID> containedMessageCategoriesToFolderOIDs, OID categoryOID, out OID folderOID, out OID superCategoryOID)
		{
			folderOID = ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
			superCategoryOID = ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;

			Dictionary<OID, object> traceCategories = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
			traceCategories[categoryOID] = null;

			OID[] categories = new OID[] { categoryOID };

			while (true)
			{
				OID[][] closeParents = _Session.ObjectDataManager.CategoriesManager.GetCloseParentCategories(categories);

				Dictionary<OID, object> levelCategories = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
				for (int i = 0; i < closeParents.Length; i++)
				{
					foreach (OID t in closeParents[i])
					{
						// The categoryOID parameter is reused as the loop variable; its original
						// value is already recorded in traceCategories.
						categoryOID = t;

						// Если для данной категории folderEntryCategoryOID не найден то, что сейчас проверяется должно быть его базовыми категориями и категория folderEntryCategoryOID обязана лежать выше этими категории, проверяем:
						// 1) Проверка сруктуры базы 
						// 2) не начался ли цикл
						if (!traceCategories.ContainsKey(categoryOID))
						{
							traceCategories[categoryOID] = null;
							OID foundFolderOID;
							if (containedMessageCategoriesToFolderOIDs.TryGetValue(categoryOID, out foundFolderOID))
							{
								folderOID = foundFolderOID;
								superCategoryOID = categories[i];
								return;
							}

							levelCategories[categoryOID] = null;
						}
					}
				}

				if (levelCategories.Count == 0)
					// Дочерних категорий почему-то нет
					return;

				categories = Sets.GetKeyArray(levelCategories);
			}
		}

		/// <summary>
		/// Keyed by inbound folder OID rather than user OID, and also used as the lock for every
		/// read and write of the holders' category maps.
		/// </summary>
		Dictionary<OID, ReceiveFolderHolder> _ReceiveFolderOIDs = new Dictionary<OID, ReceiveFolderHolder>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

		/// <summary>
		/// Выбирает Receive Folders заданного пользователя
		/// </summary>
		/// <param name="userOID">Пользователь, для которого выбираются Receive Folders</param>
		/// <returns>Система накопления информации о папках сообщений для заданного пользователя</returns>
		ReceiveFolderHolder _LoadReceiveFolderHolder(OID userOID)
		{
			// Находим папку сообщений для данного пользователя
			OID inboundMessagesFolderOID = GetSpecialMessagingFolders(new[] { userOID }, SpecialMessagingFolder.Inbox)[0][0];

			// Проверка и, если необходимо, заполнение контейнера для получения ReceiveFolders для текущего пользователя в качестве каталога для которого обнаружен один из как минимум двух элемнтов, дочерних в дереве категорий для категории объекта.
			lock (_ReceiveFolderOIDs)
			{
				ReceiveFolderHolder result;
				if (_ReceiveFolderOIDs.TryGetValue(inboundMessagesFolderOID, out result))
				{
					return result;
				}
			}

			//Строим каталоги Receive Folders для текущего пользователя
			OID[] newReceiveFolderOIDs = _Session.ObjectDataManager.GetChildren(inboundMessagesFolderOID, InboundMessagesFolder.Attributes.ReceiveFolders.Tag);
			// Выбираем категория корневых папок сообщений для ReceiveFolders для текущего пользователя

			ObjectProperty[][] newReceiveFolders = _Session.ObjectDataManager.GetProperties(newReceiveFolderOIDs, new[]{InboundMessagesFolder.Attributes.MessagesCategory.Tag});
			//В категорию запомним категорию ReceiveFolder, указывающую на корневую папку сроков Receive Folders
			Dictionary<OID,OID> containedMessageCategoriesToFolderOIDs = new Dictionary<OID, OID>(newReceiveFolderOIDs.Length, ApplicationServer.Converters.OID.EqualityComparer.Instance);
			// Only one tag was requested, so each row has one entry; rows whose value is not an
			// OID are skipped, and when two folders share a category the later one wins.
			for (int i = 0; i < newReceiveFolders.Length; i++)
			{
				if (newReceiveFolders[i][0].Value.Discriminator == DS.ptOID.ConstVal)
				{
					containedMessageCategoriesToFolderOIDs[newReceiveFolders[i][0].Value.GetoidVal()] = newReceiveFolderOIDs[i];
				}
			}

			ReceiveFolderHolder receiveFolderHolder = new ReceiveFolderHolder(newReceiveFolderOIDs,
			                                                                  containedMessageCategoriesToFolderOIDs);

			// Запоминаем результат поиска
			lock (_ReceiveFolderOIDs)
			{
				_ReceiveFolderOIDs[inboundMessagesFolderOID] = receiveFolderHolder;
			}

			return receiveFolderHolder;
		}

		/// <summary>
		/// See <see cref="IMessagingController.GetUsersSharedFolders"/> docs.
		/// </summary>
		public OID[] GetUsersSharedFolders(OID[] userOIDs)
		{
			return _SpecialFolderManager.GetSpecialMessagingFolder(FolderTypeEnum.SharedFolder, userOIDs);
		}
		/// <summary>
		/// Delegates to SpecialFolderManager for the system folder kind.
		/// </summary>
		public OID[] GetUsersSystemFolders(OID[] userOIDs)
		{
			return _SpecialFolderManager.GetSpecialMessagingFolder(FolderTypeEnum.SystemFolder, userOIDs);
		}

		#endregion
		

		/// <summary>
		/// Only object creation, binary stream updates and copies are checked. The administrator,
		/// users without a private folder and users under their limit are let through. For a user
		/// over the limit, the parents of the first affected object are walked upward: reaching an
		/// empty or unspecified OID lets the action through, while reaching the user's private
		/// folder, or having no affected objects at all, queues a notification and rejects the
		/// action.
		/// </summary>
		public void Validate(IAccessControlExtensionSite site)
		{
			if (_ObjectSizeAndSizeQuotaUpdater == null)
				return;

			switch (site.Action)
			{
				case ContextActionEnum.CreateNewObject:
				case ContextActionEnum.UpdateBinaryStream:
				case ContextActionEnum.CopyObjects:
					OID actingUserOID = site.AccessControlManager.RoleManager.ActingUserOID;

					//boDravodor пользователь пропускаем
					if (ApplicationServer.Converters.OID.Equals(actingUserOID, AccessControl.Schema.Objects.AdministratorUserOID))
						return;

					//Проверяем всегда, даже если операция вставки/копирования выполняется не в основном хранилище
					UserQuotaSizeInformation userQuotaSizeInformation = _ObjectSizeAndSizeQuotaUpdater.GetUserQuotaSizeInformation(new[] { actingUserOID })[0];

					//Если нет личной папки то ничего не делаем
					if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(userQuotaSizeInformation.PrivateFolderOID))
					{
						return;
					}
					//Если не превышен лимит то можно вставлять
					if (!userQuotaSizeInformation.Exceeded)
					{
						return;
					}

					TraceSource.Instance.TraceWarning("Controller: Validate user '{0}' quota exeeded. Storage size: '{1}'. Quota limit: {2}", ApplicationServer.Converters.OID.ToString(actingUserOID), userQuotaSizeInformation.SummarySize, userQuotaSizeInformation.SizeLimit);

					//Проверяем, что объект вставляется внутрь Private folder
					//Если явно не указывается, то считаем, что вставка делается внутрь Private folder пользователя
					if (site.AffectedObjectOIDs != null && site.AffectedObjectOIDs.Length != 0)
					{
						Dictionary<OID, object> detectedOIDS = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);

						OID currenOID = site.AffectedObjectOIDs[0];
						while (true)
						{
							//Проверяем пустой OID или unspecified если да 
							if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(currenOID))
							{
								TraceSource.Instance.TraceWarning("Controller: User '{0}'. Validate allow to do actions. Private forders not found for affected objects.", ApplicationServer.Converters.OID.ToString(actingUserOID));
								return;
							}

							//Изменяемый объект вставляется внутрь приватной папки? Разрешаем тогда
							if (ApplicationServer.Converters.OID.Equals(userQuotaSizeInformation.PrivateFolderOID, currenOID))
							{
								// The break leaves the walk and falls through to the rejection
								// below.
								break;
							}
							else
							{
								if (detectedOIDS.ContainsKey(currenOID))
								{
									TraceSource.Instance.TraceWarning("Controller: User '{0}'. Cycle detected! Validate allow to do actions. Private forders not found for affected objects.", ApplicationServer.Converters.OID.ToString(actingUserOID));
									return;
								}

								//Поднимаемся вверх
								currenOID = site.ObjectDataAccessControlManager.GetParent(currenOID);
							}
						}
					}
					//Нотификация о превышении хранилища
					DefferedInvoker.AddWork(new DefferedInvoker.MethodToInvoke(delegate
						{
							//Нужно использовать новый менеджер, потому что в данный момент контекст раелизован только на пустых менеджерах (CreateEmptyObjectDataManager)
							IObjectDataManager objectDataManagerNotify = _Session.ObjectDataManager;
							IManager messagingManagerNotify = _Session.MessagingManager;
							try
							{
								// Send failures inside the deferred work are logged and do not
								// affect the rejection already thrown.
								QuotaNotifySender quotaNotifySender = new QuotaNotifySender(objectDataManagerNotify, messagingManagerNotify, this, actingUserOID, userQuotaSizeInformation.SummarySize, userQuotaSizeInformation.SizeLimit);
								quotaNotifySender.SendMessage();
							}
							catch (Exception ex)
							{
								TraceSource.Instance.TraceError(string.Format(Resource.MessageSendError, ex));
							}
						}));

					// This exception is what makes the access-control check fail for the acting
					// user.
					throw new QuotaLimitExceededException(Resource.QuotaLimitExceeded);

			}
		}

		/// <summary>
		/// Опрашивает каталоги в порядке перебора (для всех пользователей)
		/// </summary>
		public void FlushAllInboundQueues()
		{
			Spooler.PollAndFlushAllInboundQueues();
		}

		/// <summary>
		/// Опрашивает указанные каталоги
		/// </summary>
		/// <param name="userOIDs">Идентификаторы каталогов для опроса</param>
		public void FlushInboundQueues(params OID[] userOIDs)
		{
			Spooler.FlushInboundQueues(userOIDs);
		}

		/// <summary>
		/// Writes defaults for settings that are missing: 60 for each check interval and false for
		/// the tools-menu flag. Results are read by position in request order, and a slot whose tag
		/// type is ptError counts as missing. Example: only the inbound interval missing writes
		/// just the inbound value of 60; with nothing missing nothing is written.
		/// </summary>
		internal void LoadSettings()
		{
			ObjectProperty[] prop = _Session.ObjectDataManager.GetProperties(ApplicationServer.ServerSettings.Schema.Settings.ObjectID,
				new[]
				{
					Schema.Settings.Attributes.InboundMessagesCheckInterval.Tag,
					Schema.Settings.Attributes.OutboundMessagesCheckInterval.Tag,
					ApplicationServer.ServerSettings.Schema.Settings.Attributes.DisplayAdditionalTechnicalToolsInToolsMenu.Tag
				});

			var resultsProperties = new List<ObjectProperty>();

			if (prop[0].PropertyTag.Type == (int)DS.ptError.ConstVal)
			{//Атрибут времени проверки пришедших писем
				resultsProperties.Add(ObjectPropertyBuilder.Create(60, Schema.Settings.Attributes.InboundMessagesCheckInterval.Tag));
			}
			if (prop[1].PropertyTag.Type == (int)DS.ptError.ConstVal)
			{//Атрибут времени проверки исходящих писем
				resultsProperties.Add(ObjectPropertyBuilder.Create(60, Schema.Settings.Attributes.OutboundMessagesCheckInterval.Tag));
			}
			//Атрибут показывать дополнительные технические обработчики в выпадающем меню
			if (prop[2].PropertyTag.Type == (int)DS.ptError.ConstVal)
				resultsProperties.Add(ObjectPropertyBuilder.Create(false, ApplicationServer.ServerSettings.Schema.Settings.Attributes.DisplayAdditionalTechnicalToolsInToolsMenu.Tag));

			// All missing values go out in a single SetProperties call.
			if (resultsProperties.Count != 0)
				_Session.ObjectDataManager.SetProperties(ApplicationServer.ServerSettings.Schema.Settings.ObjectID, resultsProperties.ToArray());
		}

		/// <summary>
		/// Needs the Spooler from NotifyServerStarted.
		/// </summary>
		public void StartInboundMessageReception(ISession session, IProvider transportProvider, object context)
		{
			_Spooler.StartInboundMessageReception(session, transportProvider, context);
		}

		/// <summary>
		/// Per-inbound-folder cache entry: the receive folder OIDs and a map from message category
		/// to receive folder. The property references never change after construction, but
		/// GetReceiveFolder adds to the map under the lock on _ReceiveFolderOIDs.
		/// </summary>
		class ReceiveFolderHolder
		{
			public ReceiveFolderHolder(OID[] receiveFolderOIDs, Dictionary<OID, OID> containedMessageCategoriesToFolderOIDs)
			{
				ReceiveFolderOIDs = receiveFolderOIDs;
				ContainedMessageCategoriesToFolderOIDs = containedMessageCategoriesToFolderOIDs;
			}

			/// <summary>
			/// ReceiveFolders, открытые для опроса в текущем экземпляре спулера
			/// </summary>
			public OID[] ReceiveFolderOIDs
			{
				get;
				private set;
			}

			/// <summary>
			/// Типы сообщений ReceiveFolders этого пользователя, которые размещены самим пользователем 
			/// в соответствующей структуре папок
			/// </summary>
			public Dictionary<OID, OID> ContainedMessageCategoriesToFolderOIDs
			{
				get;
				private set;
			}
		}
	}
}
