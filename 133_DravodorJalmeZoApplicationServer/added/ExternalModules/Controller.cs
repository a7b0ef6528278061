using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.TemplateLibrary;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using OIDHelper = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using PropertyTagHelper = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using SCH = Dravodor.JalmeZo.ApplicationServer.ExternalModules.Schema;
using ODMTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using UniqueNameTag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules
{
	/// <summary>
	/// Keeps the registered external modules: their records are the children of the external
	/// modules dictionary, each module runs through the loader its URL names (embedded, local
	/// process or remote), is started with a session of its user account and is announced by
	/// ExternalModuleActivated / Deactivated events. Modules with automatic startup are started
	/// with the controller.
	/// </summary>
	internal class Controller : IExtModulesController
	{
		private readonly object _Sync = new object();
		private readonly Dictionary<OID, Descriptor> _Descriptors = new Dictionary<OID, Descriptor>(OIDHelper.EqualityComparer.Instance);
		private ISessionFactory _SessionFactory;
		private ISender _EventsSender;
		private ISession _Session;
		private Loaders.Manager _Loaders;

		private static readonly TPropertyTag[] _InformationTags = new[]
		{
			UniqueNameTag.UniqueName,
			ODMTags.DisplayName,
			ODMTags.Description,
			SCH.PropertyTags.ConnectionString,
			SCH.PropertyTags.Required,
			SCH.PropertyTags.StartupType,
			SCH.PropertyTags.KeepConnectionAlivePeriod,
			SCH.PropertyTags.UserAccount
		};

		#region Start and stop of the controller

		public void StartController(ISessionFactory sessionFactory, ISender eventsSender)
		{
			_SessionFactory = sessionFactory ?? throw new ArgumentNullException("sessionFactory");
			_EventsSender = eventsSender ?? throw new ArgumentNullException("eventsSender");
			_Session = sessionFactory.CreateInternalAdministrativeSession();
			_Loaders = new Loaders.Manager(EqualityComparer<object>.Default, new LocalModulesURLUpdater(_Session));

			OID[] oids = _Session.ObjectDataManager.GetChildren(
				new[] { SCH.Objects.ExternalModulesDictionary }, new[] { SCH.PropertyTags.ExternalModulesContainer }, default(TableRestriction));
			lock (_Sync)
			{
				foreach (ExternalModuleInformation information in _ReadInformations(oids))
				{
					_SetStatus(information, ExternalModuleInformation.StatusEnum.Stopped);
					_Descriptors[information.ObjectID] = new Descriptor(information);
				}
			}

			// A module that fails to start is traced; only a required one stops the server.
			foreach (OID oid in OIDs)
			{
				Descriptor descriptor = _GetDescriptor(oid);
				if (descriptor.Information.StartupType != ExternalModuleInformation.StartupTypeEnum.Automatic)
					continue;
				try
				{
					Start(oid);
				}
				catch (Exception exception)
				{
					TraceSource.Instance.TraceError(string.Format(Resource.ExternalModuleStartError, descriptor.Information.DisplayName, exception));
					if (descriptor.Information.Required)
						throw;
				}
			}
		}

		public void Dispose()
		{
			if (_Loaders == null)
				return;
			foreach (OID oid in OIDs)
			{
				try
				{
					if (_GetDescriptor(oid).Interface != null)
						_StopModule(_GetDescriptor(oid), true);
				}
				catch (Exception exception)
				{
					TraceSource.Instance.TraceWarning(string.Format(Resource.ExternalModuleStoppingError, OIDHelper.ToString(oid), exception));
				}
			}
			Disposable.TryDisposeAndClear(ref _Loaders);
			Disposable.TryDisposeAndClear(ref _Session);
		}

		#endregion

		#region Registration

		public OID Register(ExternalModuleInformation information)
		{
			if (information == null)
				throw new ArgumentNullException("information");
			var properties = new List<ObjectProperty>(_ToProperties(information));
			properties.Add(ObjectPropertyBuilder.Create(SCH.Categories.CategoryExternalModuleOID, ODMTags.ObjectCategoryOID));
			return _Register(information, properties);
		}

		public OID Register2(ExternalModuleInformation2 information)
		{
			if (information == null)
				throw new ArgumentNullException("information");
			var properties = new List<ObjectProperty>(_ToProperties(information));
			properties.Add(ObjectPropertyBuilder.Create(SCH.Categories.CategoryExternalModuleOID, ODMTags.ObjectCategoryOID));
			if (information.SiteURL != null)
				properties.Add(ObjectPropertyBuilder.Create(information.SiteURL, SCH.PropertyTags.SiteURL));
			if (information.Version != null)
				properties.Add(ObjectPropertyBuilder.Create(information.Version, SCH.PropertyTags.AutoconfigVersion));
			return _Register(information, properties);
		}

		private OID _Register(ExternalModuleInformation information, List<ObjectProperty> properties)
		{
			lock (_Sync)
			{
				foreach (Descriptor descriptor in _Descriptors.Values)
				{
					if (string.Equals(descriptor.Information.URL, information.URL, StringComparison.OrdinalIgnoreCase))
						throw new EXT.IManager_package.ExternalModuleURLNotUnique();
				}
				OID oid = _Session.ObjectDataManager.CreateObject(SCH.Objects.ExternalModulesDictionary,
					SCH.PropertyTags.ExternalModulesContainer, properties.ToArray());
				information.ObjectID = oid;
				_SetStatus(information, ExternalModuleInformation.StatusEnum.Stopped);
				_Descriptors[oid] = new Descriptor(information);
				TraceSource.Instance.TraceInformation(string.Format(Resource.CreatedExternalModule, information.DisplayName));
				return oid;
			}
		}

		public void Unregister(OID externalModuleOID)
		{
			Descriptor descriptor = _GetDescriptor(externalModuleOID);
			if (descriptor.Interface != null)
				_StopModule(descriptor, false);
			lock (_Sync)
			{
				_Session.ObjectDataManager.DeleteObjects(new[] { externalModuleOID });
				_Descriptors.Remove(externalModuleOID);
			}
		}

		public OID[] OIDs
		{
			get
			{
				lock (_Sync)
					return Sets.GetKeyArray(_Descriptors);
			}
		}

		public ExternalModuleInformation[] GetInformations(OID[] oids)
		{
			return Array.ConvertAll(oids, oid => _GetDescriptor(oid).Information);
		}

		/// <summary>
		/// The unique name is looked up first and then the display name, case ignored.
		/// </summary>
		public Descriptor GetDescriptorByName(string name)
		{
			lock (_Sync)
			{
				foreach (Descriptor descriptor in _Descriptors.Values)
					if (string.Equals(descriptor.Information.UniqueName, name, StringComparison.OrdinalIgnoreCase))
						return descriptor;
				foreach (Descriptor descriptor in _Descriptors.Values)
					if (string.Equals(descriptor.Information.DisplayName, name, StringComparison.OrdinalIgnoreCase))
						return descriptor;
			}
			throw new NotFound(Resource.ExternalModuleNotFound, name);
		}

		public ExternalModuleInformation GetInformationByURL(string url)
		{
			lock (_Sync)
			{
				foreach (Descriptor descriptor in _Descriptors.Values)
					if (string.Equals(descriptor.Information.URL, url, StringComparison.OrdinalIgnoreCase))
						return descriptor.Information;
			}
			throw new NotFound(Resource.ExternalModuleNotFound, url);
		}

		/// <summary>
		/// The stored record and the kept information are both replaced; a running module keeps
		/// running with its old URL until it is restarted.
		/// </summary>
		public void Change(ExternalModuleInformation newInformation)
		{
			if (newInformation == null)
				throw new ArgumentNullException("newInformation");
			Descriptor descriptor = _GetDescriptor(newInformation.ObjectID);
			_Session.ObjectDataManager.SetProperties(newInformation.ObjectID, _ToProperties(newInformation));
			newInformation.Status = descriptor.Information.Status;
			descriptor.Information = newInformation;
		}

		/// <summary>
		/// The module packages in the server's modules folder, each described by its autoconfig.xml
		/// (as 090's ExternalModuleHelper reads them), whose unique name is not registered yet.
		/// </summary>
		public ExternalModuleInformation2[] GetUnregisteredModulesFromFileSystem()
		{
			var result = new List<ExternalModuleInformation2>();
			if (!Directory.Exists(Loaders.LoaderURL.ModulesFolder))
				return result.ToArray();
			foreach (string autoconfig in Directory.GetFiles(Loaders.LoaderURL.ModulesFolder, "autoconfig.xml", SearchOption.AllDirectories))
			{
				ExternalModuleInformation2 information = Utilities.ExternalModules.Helper.ReadAutoconfig2(_Session, autoconfig);
				if (string.IsNullOrEmpty(information.UniqueName))
					continue;
				lock (_Sync)
				{
					if (!_Descriptors.Values.Any(descriptor => string.Equals(descriptor.Information.UniqueName, information.UniqueName, StringComparison.InvariantCultureIgnoreCase)))
						result.Add(information);
				}
			}
			return result.ToArray();
		}

		#endregion

		#region Start and stop of modules

		public void Start(OID oid)
		{
			Descriptor descriptor = _GetDescriptor(oid);
			ExternalModuleInformation information = descriptor.Information;
			lock (descriptor)
			{
				if (descriptor.Interface != null)
					throw new AlreadyStarted(Resource.ExternalModuleStartedAlreadyName, information.DisplayName);
				_SetStatus(information, ExternalModuleInformation.StatusEnum.Starting);
				TraceSource.Instance.TraceInformation(string.Format(Resource.ExternalModuleLaunch, information.DisplayName));

				ISession moduleSession = null;
				try
				{
					_Loaders.Load(oid, information.URL);
					EXT.IExternalModule module = _Loaders.Connect(oid);
					moduleSession = OIDHelper.IsEmptyOrUnspecified(information.UserAccount)
						? _SessionFactory.CreateInternalAdministrativeSession()
						: _SessionFactory.CreateSession(information.UserAccount, false, true);
					FD.IUserSession userSession = (FD.IUserSession)moduleSession;
					module.Start(userSession, userSession.LocationStringFromOID(oid));
					descriptor.SetConnection(module, moduleSession);
				}
				catch (Exception exception)
				{
					_SetStatus(information, ExternalModuleInformation.StatusEnum.Stopped);
					if (moduleSession != null)
						moduleSession.Dispose();
					try
					{
						_Loaders.Unload(oid);
					}
					catch (KeyNotFoundException)
					{
						// The module was not loaded.
					}
					throw new ExternalModulesException(string.Format(Resource.ExternalModuleLaunchError, information.DisplayName, exception.Message), exception);
				}
				descriptor.HasBeenStoppedByUser = false;
				descriptor.AdjustNextCheckConnectionTime();
				_SetStatus(information, ExternalModuleInformation.StatusEnum.Started);
			}
			TraceSource.Instance.TraceInformation(string.Format(Resource.ExternalModuleAttached, information.DisplayName));
			_SendActivity(oid, true);
		}

		public void Stop(OID oid, bool oneway)
		{
			Descriptor descriptor = _GetDescriptor(oid);
			if (descriptor.Interface == null)
				throw new NotStarted(Resource.ExternalModuleNotStarted, descriptor.Information.DisplayName);
			descriptor.HasBeenStoppedByUser = true;
			_StopModule(descriptor, oneway);
		}

		private void _StopModule(Descriptor descriptor, bool oneway)
		{
			ExternalModuleInformation information = descriptor.Information;
			lock (descriptor)
			{
				_SetStatus(information, ExternalModuleInformation.StatusEnum.Stopping);
				try
				{
					EXT.IExternalModule module = descriptor.Interface;
					FD.IUserSession session = descriptor.Session;
					if (module != null && session != null)
					{
						string locationString = session.LocationStringFromOID(information.ObjectID);
						if (oneway)
							module.OnewayStop(session, locationString);
						else
							module._Stop(session, locationString);
					}
				}
				finally
				{
					descriptor.DestroyConnection();
					try
					{
						_Loaders.Unload(information.ObjectID);
					}
					catch (KeyNotFoundException)
					{
						// The module was not loaded.
					}
					_SetStatus(information, ExternalModuleInformation.StatusEnum.Stopped);
				}
			}
			TraceSource.Instance.TraceInformation(string.Format(Resource.ExternalModuleStopped, information.DisplayName));
			_SendActivity(information.ObjectID, false);
		}

		/// <summary>
		/// A module that does not answer a ping is stopped and, unless a user stopped it, started
		/// again.
		/// </summary>
		public void ReportExternalModuleConnectivityProblem(OID oid)
		{
			Descriptor descriptor = _GetDescriptor(oid);
			EXT.IExternalModule module = descriptor.Interface;
			if (module == null)
				return;
			try
			{
				module.Ping();
				return;
			}
			catch (Exception exception)
			{
				TraceSource.Instance.TraceWarning(string.Format(Resource.ConnectionLost, descriptor.Information.DisplayName, exception.Message));
			}
			try
			{
				_StopModule(descriptor, true);
			}
			catch (Exception exception)
			{
				TraceSource.Instance.TraceWarning(string.Format(Resource.ExternalModuleStoppingError, descriptor.Information.DisplayName, exception));
			}
			if (descriptor.HasBeenStoppedByUser)
				return;
			TraceSource.Instance.TraceInformation(string.Format(Resource.AttemptingToRecoverConnection, descriptor.Information.DisplayName));
			try
			{
				Start(oid);
			}
			catch (Exception exception)
			{
				TraceSource.Instance.TraceError(string.Format(Resource.RecoverConnectionError, descriptor.Information.DisplayName, exception));
			}
		}

		public object GetInterface(FD.IUserSession userSession, string name, string interfaceName)
		{
			return _OutsideCallersTransaction(() => GetDescriptorByName(name).GetInterface(userSession, interfaceName));
		}

		public object GetInterface(FD.IUserSession userSession, OID oid, string interfaceName)
		{
			return _OutsideCallersTransaction(() => _GetDescriptor(oid).GetInterface(userSession, interfaceName));
		}

		/// <summary>
		/// The module is asked without the caller's remote transaction key in the call context: the module builds the
		/// interface with calls back on the session, and carrying the key those calls would be queued for the transaction's
		/// thread, which is this one, waiting for the module (a client asking for an interface while it saves hung so).
		/// </summary>
		static object _OutsideCallersTransaction(Func<object> ask)
		{
			object key = System.Runtime.Remoting.Messaging.CallContext.LogicalGetData(Remoting.Interception.Controller.InterceptorKey);
			if (key == null)
				return ask();
			System.Runtime.Remoting.Messaging.CallContext.FreeNamedDataSlot(Remoting.Interception.Controller.InterceptorKey);
			try
			{
				return ask();
			}
			finally
			{
				System.Runtime.Remoting.Messaging.CallContext.LogicalSetData(Remoting.Interception.Controller.InterceptorKey, key);
			}
		}

		#endregion

		#region Checks

		public void ValidateAccessRights(OID userID)
		{
			if (!_Session.AccessControlManager.UserManagment.IsUserInGroup(userID, AccessControl.Schema.Objects.AdministratorsGroupOID))
				throw new AccessControl.AccessDenied(Resource.AdministratorsPermissionsNeed);
		}

		public void EnsureNotInTransaction()
		{
			if (UserConnection.InTransaction)
				throw new InvalidOperationException(Resource.ExternalModulesControlNotAllowedInTransaction);
		}

		#endregion

		#region Supporting members

		private Descriptor _GetDescriptor(OID oid)
		{
			lock (_Sync)
			{
				Descriptor descriptor;
				if (_Descriptors.TryGetValue(oid, out descriptor))
					return descriptor;
			}
			throw new NotFound(Resource.ExternalModuleNotFound, OIDHelper.ToString(oid));
		}

		/// <summary>
		/// The status is kept on the module's object too (its Status attribute), which the console's module list reads.
		/// </summary>
		private void _SetStatus(ExternalModuleInformation information, ExternalModuleInformation.StatusEnum status)
		{
			information.Status = status;
			_Session.ObjectDataManager.SetProperties(information.ObjectID, new[] { ObjectPropertyBuilder.Create((int)status, SCH.PropertyTags.Status) });
		}

		private void _SendActivity(OID oid, bool activated)
		{
			DS.Events._Event @event = default(DS.Events._Event);
			@event.AuthorInfo.AgentId = AccessControl.Schema.Objects.AdministratorUserOID;
			@event.ActingAuthorInfo.AgentId = AccessControl.Schema.Objects.AdministratorUserOID;
			if (activated)
				@event.Info.SetaExternalModuleActivated(new DS.Events.ExternalModuleActivity(oid));
			else
				@event.Info.SetaExternalModuleDeactivated(new DS.Events.ExternalModuleActivity(oid));
			_EventsSender.Send(@event);
		}

		private static ObjectProperty[] _ToProperties(ExternalModuleInformation information)
		{
			var properties = new List<ObjectProperty>
			{
				ObjectPropertyBuilder.Create(information.URL ?? string.Empty, SCH.PropertyTags.ConnectionString),
				ObjectPropertyBuilder.Create(information.Required, SCH.PropertyTags.Required),
				ObjectPropertyBuilder.Create((int)information.StartupType, SCH.PropertyTags.StartupType),
				ObjectPropertyBuilder.Create(information.KeepConnectionAlivePeriod, SCH.PropertyTags.KeepConnectionAlivePeriod)
			};
			if (information.UniqueName != null)
				properties.Add(ObjectPropertyBuilder.Create(information.UniqueName, UniqueNameTag.UniqueName));
			if (information.DisplayName != null)
				properties.Add(ObjectPropertyBuilder.Create(information.DisplayName, ODMTags.DisplayName));
			if (information.Description != null)
				properties.Add(ObjectPropertyBuilder.Create(information.Description, ODMTags.Description));
			if (!OIDHelper.IsEmptyOrUnspecified(information.UserAccount))
				properties.Add(ObjectPropertyBuilder.Create(information.UserAccount, SCH.PropertyTags.UserAccount));
			return properties.ToArray();
		}

		/// <summary>
		/// Properties that are missing (returned under another tag) keep the information's
		/// defaults.
		/// </summary>
		private List<ExternalModuleInformation> _ReadInformations(OID[] oids)
		{
			var result = new List<ExternalModuleInformation>();
			if (oids == null || oids.Length == 0)
				return result;
			ObjectProperty[][] properties = _Session.ObjectDataManager.GetProperties(oids, _InformationTags);
			for (int i = 0; i < oids.Length; i++)
			{
				var information = new ExternalModuleInformation { ObjectID = oids[i], Status = ExternalModuleInformation.StatusEnum.Stopped };
				ObjectProperty[] values = properties[i];
				if (values != null)
				{
					if (_Has(values[0], UniqueNameTag.UniqueName)) information.UniqueName = values[0].Value.GetwstrVal();
					if (_Has(values[1], ODMTags.DisplayName)) information.DisplayName = _GetString(values[1]);
					if (_Has(values[2], ODMTags.Description)) information.Description = _GetString(values[2]);
					if (_Has(values[3], SCH.PropertyTags.ConnectionString)) information.URL = values[3].Value.GetstrVal();
					if (_Has(values[4], SCH.PropertyTags.Required)) information.Required = values[4].Value.GetbVal();
					if (_Has(values[5], SCH.PropertyTags.StartupType)) information.StartupType = (ExternalModuleInformation.StartupTypeEnum)values[5].Value.GetlVal();
					if (_Has(values[6], SCH.PropertyTags.KeepConnectionAlivePeriod)) information.KeepConnectionAlivePeriod = values[6].Value.GetlVal();
					if (_Has(values[7], SCH.PropertyTags.UserAccount)) information.UserAccount = values[7].Value.GetoidVal();
				}
				result.Add(information);
			}
			return result;
		}

		private static bool _Has(ObjectProperty property, TPropertyTag tag)
		{
			return PropertyTagHelper.Equals(property.PropertyTag, tag);
		}

		private static string _GetString(ObjectProperty property)
		{
			return property.Value.Discriminator == ptUnicodeString.ConstVal ? property.Value.GetwstrVal() : property.Value.GetstrVal();
		}

		#endregion
	}
}
