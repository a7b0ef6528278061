/*
 * Wraps an existing session so that uses of its members are recorded through an IFunctionStats
 * object, while each call is still passed on to the wrapped session. Every member except Dispose
 * calls DoStat with a fixed key and then forwards the call. DoStat runs before forwarding, so it
 * is called even when the forwarded call then throws. Seven manager properties return lazily
 * created stub wrappers that are handed the same stats object; the other managers are returned
 * unwrapped. A thread-pool timer calls Report every 30 seconds, and Dispose stops it, disposes the
 * inner session and reports once more.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Localization;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Remoting;
using Dravodor.JalmeZo.ApplicationServer.Scripting;
using Dravodor.JalmeZo.ApplicationServer.ServerSettings;
using Dravodor.JalmeZo.ApplicationServer.UserSettings;
using Dravodor.JalmeZo.ApplicationServer.VersionsManagement;
using Dravodor.JalmeZo.ApplicationServer.WorkablingMonitoring;
using Dravodor.JalmeZo.Client.Performance;
using Dravodor.JalmeZo.ApplicationServer.ApplicationUpdater;
using DS;
using FD;
using System;
using System.Threading;
using AAC;
using DS.Events;
using EXT;

namespace Dravodor.JalmeZo.Client.Performance
{
	/// <summary>
	/// The ISession members go through _Session; every other member goes through _UserSession,
	/// which is the same object seen through its IUserSession cast.
	/// </summary>
	public class SessionStub : ISession, IUserSession, IDataStoragesManager, IDataQueryManager, ICategoriesManager, ISerializable, IAccessor, IAdviseManager, EXT.IManager, IAAC
	{
		/// <summary>
		/// Inner session that receives the ISession calls, and the object disposed in Dispose.
		/// </summary>
		ISession _Session;
		/// <summary>
		/// Holds the same object as _Session, cast once in the constructor. Every member whose key
		/// starts with "IUserSession." forwards through this reference.
		/// </summary>
		IUserSession _UserSession;
		/// <summary>
		/// The seven stub fields start null. Each is filled on the first read of the matching
		/// manager property and then reused for the life of this wrapper.
		/// </summary>
		ObjectDataManagerStub _ObjectDataManagerStub;
		AccessControlManagerStub _AccessControlManagerStub;
		LicensingManagerStub _LicensingManagerStub;
		LocalizationManagerStub _LocalizationManagerStub;
		ExternalModulesManagerStub _ExternalModulesManagerStub;
		MessagingManagerStub _MessagingManagerStub;
		WorkablingMonitoringStub _WorkablingMonitoringStub;
		/// <summary>
		/// Started in the constructor and disposed only in Dispose. Destroy and RemoveRef leave it
		/// running.
		/// </summary>
		Timer _Timer;
		/// <summary>
		/// Shared with the stubs built by the manager properties and with wrappers returned by
		/// Clone, so all of them report into this one object.
		/// </summary>
		IFunctionStats _Stats;

		/// <summary>
		/// session is not checked for null, and a null value passes the cast unchanged. A non-null
		/// session that does not implement IUserSession makes the cast throw InvalidCastException,
		/// and that happens before the stats check runs.
		/// </summary>
		public SessionStub( ISession session, IFunctionStats stats )
		{
			_Session = session;
			_UserSession = (IUserSession)session;
			// Checked before the timer is built, so a null stats argument throws without leaving a
			// running timer behind.
			_Stats = stats ?? throw new ArgumentNullException( "stats" );
			// The single-argument Timer constructor creates a timer with no schedule; the Change
			// call below is what starts it.
			_Timer = new Timer( _TimerCallback );
			// The first callback comes after 30000 ms and then every 30000 ms after that. Report
			// therefore runs on a thread-pool thread every 30 seconds and can overlap DoStat calls
			// made on the callers' threads.
			_Timer.Change( 30000, 30000 );
		}

		/// <summary>
		/// Periodic report only; the state argument is ignored.
		/// </summary>
		void _TimerCallback( object state )
		{
			_Stats.Report();
		}

		/// <summary>
		/// Members of the ISession group record a key equal to the member's own name, here "USID".
		/// </summary>
		public OID USID
		{
			get
			{
				_Stats.DoStat( "USID" );
				return _Session.USID;
			}
		}

		public DateTime CreationTime
		{
			get
			{
				_Stats.DoStat( "CreationTime" );
				return _Session.CreationTime;
			}
		}

		public string Origin
		{
			get
			{
				_Stats.DoStat( "Origin" );
				return _Session.Origin;
			}
			// Setters are recorded as the member name plus "_set", so reads and writes of Origin
			// appear under separate keys.
			set
			{
				_Stats.DoStat( "Origin_set" );
				_Session.Origin = value;
			}
		}

		public Features Features
		{
			get
			{
				_Stats.DoStat( "Features" );
				return _Session.Features;
			}
		}

		/// <summary>
		/// The key is recorded on every read, including the first read that builds the stub. The
		/// inner AccessControlManager is fetched only at that first read and then kept inside the
		/// stub.
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager AccessControlManager
		{
			get
			{
				_Stats.DoStat( "AccessControlManager" );
				// Repeated reads return the same stub instance instead of building a new wrapper
				// over the inner manager each time.
				if ( _AccessControlManagerStub == null )
				{
					_AccessControlManagerStub = new AccessControlManagerStub( _Session.AccessControlManager, _Stats );
				}

				return _AccessControlManagerStub;
			}
		}

		public IObjectDataManager ObjectDataManager
		{
			get
			{
				_Stats.DoStat( "ObjectDataManager" );
				if ( _ObjectDataManagerStub == null )
				{
					// The stub wraps the inner ObjectDataManager, which is fetched once here, and
					// is given the same stats object as this wrapper.
					_ObjectDataManagerStub = new ObjectDataManagerStub( _Session.ObjectDataManager, _Stats );
				}

				return _ObjectDataManagerStub;
			}
		}

		/// <summary>
		/// Returned unwrapped. Only this property read is recorded here; calls later made on the
		/// returned manager do not pass through this class.
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.Events.IManager EventsManager
		{
			get
			{
				_Stats.DoStat( "EventsManager" );
				return _Session.EventsManager;
			}
		}

		public IEventManager EventsManagerSimple
		{
			get
			{
				_Stats.DoStat( "EventsManagerSimple" );
				return _Session.EventsManagerSimple;
			}
		}

		/// <summary>
		/// Unwrapped like EventsManager: only the property read is recorded.
		/// </summary>
		public IReccurentTaskManager ReccurentTaskManager
		{
			get
			{
				_Stats.DoStat( "ReccurentTaskManager" );
				return _Session.ReccurentTaskManager;
			}
		}

		/// <summary>
		/// The IUserSession-prefixed external-module methods further down forward straight to
		/// _UserSession and do not go through this stub.
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.ExternalModules.IManager ExternalModulesManager
		{
			get
			{
				_Stats.DoStat( "ExternalModulesManager" );
				if ( _ExternalModulesManagerStub == null )
				{
					_ExternalModulesManagerStub = new ExternalModulesManagerStub( _Session.ExternalModulesManager, _Stats );
				}

				return _ExternalModulesManagerStub;
			}
		}

		public DateTime UTCTime
		{
			get
			{
				_Stats.DoStat( "UTCTime" );
				return _Session.UTCTime;
			}
		}

		/// <summary>
		/// The stream from the inner session is returned as it is; only the CreateStream call
		/// itself is recorded.
		/// </summary>
		public StreamEx CreateStream( StreamKind streamKind )
		{
			_Stats.DoStat( "CreateStream" );
			return _Session.CreateStream( streamKind );
		}

		/// <summary>
		/// Unwrapped; work done through the returned transaction manager is not recorded by this
		/// class.
		/// </summary>
		public ITransactionManager TransactionManager
		{
			get
			{
				_Stats.DoStat( "TransactionManager" );
				return _Session.TransactionManager;
			}
		}

		/// <summary>
		/// Lazily wrapped, cached the same way as the other stub-backed managers.
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.Messaging.IManager MessagingManager
		{
			get
			{
				_Stats.DoStat( "MessagingManager" );
				if ( _MessagingManagerStub == null )
				{
					_MessagingManagerStub = new MessagingManagerStub( _Session.MessagingManager, _Stats );
				}

				return _MessagingManagerStub;
			}
		}

		/// <summary>
		/// The inner WorkablingMonitoring is read once, at first access, and kept inside the stub.
		/// </summary>
		public IWorkablingMonitoring WorkablingMonitoring
		{
			get
			{
				_Stats.DoStat( "WorkablingMonitoring" );
				if ( _WorkablingMonitoringStub == null )
				{
					_WorkablingMonitoringStub = new WorkablingMonitoringStub( _Session.WorkablingMonitoring, _Stats );
				}

				return _WorkablingMonitoringStub;
			}
		}

		public Dravodor.JalmeZo.ApplicationServer.Localization.IManager LocalizationManager
		{
			get
			{
				_Stats.DoStat( "LocalizationManager" );
				if ( _LocalizationManagerStub == null )
				{
					_LocalizationManagerStub = new LocalizationManagerStub( _Session.LocalizationManager, _Stats );
				}

				return _LocalizationManagerStub;
			}
		}

		/// <summary>
		/// The clone shares _Stats but gets its own timer and its own empty stub cache. With one
		/// clone alive, two timers each trigger Report every 30 seconds.
		/// </summary>
		public ISession Clone()
		{
			_Stats.DoStat( "Clone" );
			// If the inner Clone throws, no wrapper and no extra timer are created, but the
			// "Clone" key has already been recorded.
			return new SessionStub( _Session.Clone(), _Stats );
		}

		public IVersionsManager VersionsManager
		{
			get
			{
				_Stats.DoStat( "VersionsManager" );
				return _Session.VersionsManager;
			}
		}

		public ITaskManager TaskManager
		{
			get
			{
				_Stats.DoStat( "TaskManager" );
				return _Session.TaskManager;
			}
		}

		/// <summary>
		/// Licensing calls made through the returned stub use the same stats object as this
		/// wrapper.
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.Licensing.IManager LicensingManager
		{
			get
			{
				_Stats.DoStat( "LicensingManager" );
				if ( _LicensingManagerStub == null )
				{
					_LicensingManagerStub = new LicensingManagerStub( _Session.LicensingManager, _Stats );
				}

				return _LicensingManagerStub;
			}
		}

		/// <summary>
		/// Unwrapped, like the remaining non-stub managers below.
		/// </summary>
		public Dravodor.JalmeZo.ApplicationServer.Scripting.IManager ScriptingManager
		{
			get
			{
				_Stats.DoStat( "ScriptingManager" );
				return _Session.ScriptingManager;
			}
		}

		/// <summary>
		/// Both out values come straight from the inner call. If that call throws, the exception
		/// propagates to the caller.
		/// </summary>
		public void GetCurrentUserProfile( out OID profileOID, out DateTime modificationTime )
		{
			_Stats.DoStat( "GetCurrentUserProfile" );
			_Session.GetCurrentUserProfile( out profileOID, out modificationTime );
		}

		public IRemotingManager RemotingManager
		{
			get
			{
				_Stats.DoStat( "RemotingManager" );
				return _Session.RemotingManager;
			}
		}

		public IServerSettings ServerSettings
		{
			get
			{
				_Stats.DoStat( "ServerSettings" );
				return _Session.ServerSettings;
			}
		}

		public IUserSettings UserSettings
		{
			get
			{
				_Stats.DoStat( "UserSettings" );
				return _Session.UserSettings;
			}
		}

		/// <summary>
		/// Recorded without a prefix, like the rest of the ISession group.
		/// </summary>
		public IApplicationUpdater ApplicationUpdater
		{
			get
			{
				_Stats.DoStat("ApplicationUpdater");
				return _Session.ApplicationUpdater;
			}
		}

		/// <summary>
		/// Dispose is not counted. The inner session is closed first and the final totals are
		/// reported afterwards, so if the inner Dispose throws, the final report is skipped. The
		/// timer is stopped first, so no new periodic report is scheduled after Dispose.
		/// </summary>
		public void Dispose()
		{
			// Timer.Dispose() with no wait handle does not wait for a callback that is already
			// running, so a periodic Report may still be in progress when the final Report below
			// starts.
			_Timer.Dispose();
			// Only the inner session is disposed; the lazily created manager stubs are left as
			// they are.
			_Session.Dispose();
			_Stats.Report();
		}

		/// <summary>
		/// From here on, every key carries the "IUserSession." prefix because these members forward
		/// through _UserSession, whichever interface they satisfy. For example, reading UserId
		/// records "IUserSession.UserId".
		/// </summary>
		public IAccessRoot AccessRoot
		{
			get
			{
				_Stats.DoStat( "IUserSession.AccessRoot" );
				return _UserSession.AccessRoot;
			}
		}

		public OID UserId
		{
			get
			{
				_Stats.DoStat( "IUserSession.UserId" );
				return _UserSession.UserId;
			}
		}

		/// <summary>
		/// Reference counting is forwarded with no effect on this wrapper itself.
		/// </summary>
		public void AddRef()
		{
			_Stats.DoStat( "IUserSession.AddRef" );
			_UserSession.AddRef();
		}

		/// <summary>
		/// Forwarded only; the timer of this wrapper keeps firing until Dispose is called.
		/// </summary>
		public void Destroy()
		{
			_Stats.DoStat( "IUserSession.Destroy" );
			_UserSession.Destroy();
		}

		/// <summary>
		/// The value is forwarded unchanged; this wrapper does no range check of its own.
		/// </summary>
		public int LifeTime
		{
			get
			{
				_Stats.DoStat( "IUserSession.LifeTime" );
				return _UserSession.LifeTime;
			}
			set
			{
				// Recorded under "IUserSession.LifeTime_set", separately from reads.
				_Stats.DoStat( "IUserSession.LifeTime_set" );
				_UserSession.LifeTime = value;
			}
		}

		public void RemoveRef()
		{
			_Stats.DoStat( "IUserSession.RemoveRef" );
			_UserSession.RemoveRef();
		}

		/// <summary>
		/// Recorded under its own key, separately from Ping, so the two kinds of ping can be told
		/// apart in the report.
		/// </summary>
		public void OnewayPing()
		{
			_Stats.DoStat( "IUserSession.OnewayPing" );
			_UserSession.OnewayPing();
		}

		public void Ping()
		{
			_Stats.DoStat( "IUserSession.Ping" );
			_UserSession.Ping();
		}

		/// <summary>
		/// Location strings and elements are passed through unmodified; any parsing or validation
		/// is left to the inner session.
		/// </summary>
		public string AppendLocationStringElement( string LocationString, TLocationElement LocationElement )
		{
			_Stats.DoStat( "IUserSession.AppendLocationStringElement" );
			return _UserSession.AppendLocationStringElement( LocationString, LocationElement );
		}

		public string AppendLocationStringElements( string LocationString, TLocationElement[] LocationElements )
		{
			_Stats.DoStat( "IUserSession.AppendLocationStringElements" );
			return _UserSession.AppendLocationStringElements( LocationString, LocationElements );
		}

		public IDataStorage CreateDataStorage()
		{
			_Stats.DoStat( "IUserSession.CreateDataStorage" );
			return _UserSession.CreateDataStorage();
		}

		/// <summary>
		/// The created object comes from the inner session and is returned without a wrapper, so
		/// calls made on it are not recorded.
		/// </summary>
		public IObject CreateObject( OID DataStorageOID, TPropertyTag ContainerPropertyTag )
		{
			_Stats.DoStat( "IUserSession.CreateObject" );
			return _UserSession.CreateObject( DataStorageOID, ContainerPropertyTag );
		}

		public IObject CreateObjectByLocationString( string LocationString, bool CreateNotExistentObjects )
		{
			_Stats.DoStat( "IUserSession.CreateObjectByLocationString" );
			return _UserSession.CreateObjectByLocationString( LocationString, CreateNotExistentObjects );
		}

		public void DeleteObject( OID ObjectOID, TPropertyTag ContainerPropertyTag )
		{
			_Stats.DoStat( "IUserSession.DeleteObject" );
			_UserSession.DeleteObject( ObjectOID, ContainerPropertyTag );
		}

		public void DeleteObjectByLocationString( string LocationString )
		{
			_Stats.DoStat( "IUserSession.DeleteObjectByLocationString" );
			_UserSession.DeleteObjectByLocationString( LocationString );
		}

		/// <summary>
		/// The array and progress callback go to the inner call as given. The whole batch is one
		/// DoStat call: deleting ten location strings records the key once.
		/// </summary>
		public void DeleteObjectsByLocationString( string[] LocationStrings, IProgressCallback ProgressCallback )
		{
			_Stats.DoStat( "IUserSession.DeleteObjectsByLocationString" );
			_UserSession.DeleteObjectsByLocationString( LocationStrings, ProgressCallback );
		}

		public OID DetermineDataStorage( OID oidObjectID )
		{
			_Stats.DoStat( "IUserSession.DetermineDataStorage" );
			return _UserSession.DetermineDataStorage( oidObjectID );
		}

		/// <summary>
		/// The returned table is not wrapped, so reading from it is not recorded.
		/// </summary>
		public IContainerTable GetDataStorageTable()
		{
			_Stats.DoStat( "IUserSession.GetDataStorageTable" );
			return _UserSession.GetDataStorageTable();
		}

		public IContainerTable GetMultiParentContainerTable( OID[] Parents, TPropertyTag ContainerPropertyTag )
		{
			_Stats.DoStat( "IUserSession.GetMultiParentContainerTable" );
			return _UserSession.GetMultiParentContainerTable( Parents, ContainerPropertyTag );
		}

		public IContainerTable GetMultiStorageFullSearchTable()
		{
			_Stats.DoStat( "IUserSession.GetMultiStorageFullSearchTable" );
			return _UserSession.GetMultiStorageFullSearchTable();
		}

		public bool IsObjectExist( OID oidObject )
		{
			_Stats.DoStat( "IUserSession.IsObjectExist" );
			return _UserSession.IsObjectExist( oidObject );
		}

		public string LocationStringFromElements( TLocationElement[] LocationElements )
		{
			_Stats.DoStat( "IUserSession.LocationStringFromElements" );
			return _UserSession.LocationStringFromElements( LocationElements );
		}

		public string LocationStringFromOID( OID ObjectId )
		{
			_Stats.DoStat( "IUserSession.LocationStringFromOID" );
			return _UserSession.LocationStringFromOID( ObjectId );
		}

		public TLocationElement[] LocationStringToElements( string LocationString )
		{
			_Stats.DoStat( "IUserSession.LocationStringToElements" );
			return _UserSession.LocationStringToElements( LocationString );
		}

		public OID LocationStringToOID( string LocationString )
		{
			_Stats.DoStat( "IUserSession.LocationStringToOID" );
			return _UserSession.LocationStringToOID( LocationString );
		}

		/// <summary>
		/// The OID and property-tag conversions below are plain forwards, each recorded under its
		/// own key.
		/// </summary>
		public OID OIDFromString( string stringID )
		{
			_Stats.DoStat( "IUserSession.OIDFromString" );
			return _UserSession.OIDFromString( stringID );
		}

		public string OIDToString( OID oidID )
		{
			_Stats.DoStat( "IUserSession.OIDToString" );
			return _UserSession.OIDToString( oidID );
		}

		public IDataStorage OpenDataStorage( OID oidStorage )
		{
			_Stats.DoStat( "IUserSession.OpenDataStorage" );
			return _UserSession.OpenDataStorage( oidStorage );
		}

		public IObject OpenLoneObject( OID oidObject )
		{
			_Stats.DoStat( "IUserSession.OpenLoneObject" );
			return _UserSession.OpenLoneObject( oidObject );
		}

		public IObject OpenObject( TPropertyTag ContainerPropertyTag, OID oidObject )
		{
			_Stats.DoStat( "IUserSession.OpenObject" );
			return _UserSession.OpenObject( ContainerPropertyTag, oidObject );
		}

		public IObject OpenObjectByLocationString( string LocationString )
		{
			_Stats.DoStat( "IUserSession.OpenObjectByLocationString" );
			return _UserSession.OpenObjectByLocationString( LocationString );
		}

		public TPropertyTag PropertyTagFromString( string stringTag )
		{
			_Stats.DoStat( "IUserSession.PropertyTagFromString" );
			return _UserSession.PropertyTagFromString( stringTag );
		}

		public string PropertyTagToString( TPropertyTag Tag )
		{
			_Stats.DoStat( "IUserSession.PropertyTagToString" );
			return _UserSession.PropertyTagToString( Tag );
		}

		/// <summary>
		/// One DoStat call for the whole removal, however many storages the inner session removes.
		/// </summary>
		public void RemoveAllDataStorages( IProgressCallback ProgressCallback )
		{
			_Stats.DoStat( "IUserSession.RemoveAllDataStorages" );
			_UserSession.RemoveAllDataStorages( ProgressCallback );
		}

		public void RemoveDataStorage( OID oidStorage )
		{
			_Stats.DoStat( "IUserSession.RemoveDataStorage" );
			_UserSession.RemoveDataStorage( oidStorage );
		}

		public string StringToWideString( string Value )
		{
			_Stats.DoStat( "IUserSession.StringToWideString" );
			return _UserSession.StringToWideString( Value );
		}

		/// <summary>
		/// One DoStat call per array, not per element, so converting 50 strings here records the
		/// key once.
		/// </summary>
		public string[] StringsToWideStrings( string[] Values )
		{
			_Stats.DoStat( "IUserSession.StringsToWideStrings" );
			return _UserSession.StringsToWideStrings( Values );
		}

		public string WideStringToString( string Value )
		{
			_Stats.DoStat( "IUserSession.WideStringToString" );
			return _UserSession.WideStringToString( Value );
		}

		public string[] WideStringsToStrings( string[] Values )
		{
			_Stats.DoStat( "IUserSession.WideStringsToStrings" );
			return _UserSession.WideStringsToStrings( Values );
		}

		/// <summary>
		/// All reading and writing through the given stream iterator is done by the inner session;
		/// the four load and save methods only add a key each.
		/// </summary>
		public SortOrderSet LoadSortOrder( IStreamIterator StreamIterator )
		{
			_Stats.DoStat( "IUserSession.LoadSortOrder" );
			return _UserSession.LoadSortOrder( StreamIterator );
		}

		public TableRestriction LoadTableRestriction( IStreamIterator StreamIterator )
		{
			_Stats.DoStat( "IUserSession.LoadTableRestriction" );
			return _UserSession.LoadTableRestriction( StreamIterator );
		}

		public void SaveSortOrder( IStreamIterator StreamIterator, SortOrderSet SortOrder )
		{
			_Stats.DoStat( "IUserSession.SaveSortOrder" );
			_UserSession.SaveSortOrder( StreamIterator, SortOrder );
		}

		public void SaveTableRestriction( IStreamIterator StreamIterator, TableRestriction Restriction )
		{
			_Stats.DoStat( "IUserSession.SaveTableRestriction" );
			_UserSession.SaveTableRestriction( StreamIterator, Restriction );
		}

		/// <summary>
		/// Each read is recorded and fetches the array from the inner session again; this wrapper
		/// keeps no copy.
		/// </summary>
		public string[] CategoryNames
		{
			get
			{
				_Stats.DoStat( "IUserSession.CategoryNames" );
				return _UserSession.CategoryNames;
			}
		}

		public OID[] CategoryOIDs
		{
			get
			{
				_Stats.DoStat( "IUserSession.CategoryOIDs" );
				return _UserSession.CategoryOIDs;
			}
		}

		/// <summary>
		/// Both arrays go to the inner call unchanged; the batch counts as a single call.
		/// </summary>
		public PropertyInfoDescription[] CategoryPropertyDescFromPropertyNames( OID[] oidCategories, string[] seqPropertyNames )
		{
			_Stats.DoStat( "IUserSession.CategoryPropertyDescFromPropertyNames" );
			return _UserSession.CategoryPropertyDescFromPropertyNames( oidCategories, seqPropertyNames );
		}

		public ICategory CreateCategory( string sCategoryName, short ContainerTagId )
		{
			_Stats.DoStat( "IUserSession.CreateCategory" );
			return _UserSession.CreateCategory( sCategoryName, ContainerTagId );
		}

		/// <summary>
		/// Recorded under a separate key from CreateCategory, so the two creation paths show up
		/// apart in the report.
		/// </summary>
		public ICategory CreateCategoryWithOID( string sCategoryName, short ContainerTagId, OID oidNewCategory )
		{
			_Stats.DoStat( "IUserSession.CreateCategoryWithOID" );
			return _UserSession.CreateCategoryWithOID( sCategoryName, ContainerTagId, oidNewCategory );
		}

		public TPropertyTag GetCategoryContainerTagFromName( string CategoryName )
		{
			_Stats.DoStat( "IUserSession.GetCategoryContainerTagFromName" );
			return _UserSession.GetCategoryContainerTagFromName( CategoryName );
		}

		public OID GetCategoryIdByName( string sCategoryName )
		{
			_Stats.DoStat( "IUserSession.GetCategoryIdByName" );
			return _UserSession.GetCategoryIdByName( sCategoryName );
		}

		public TPropertyTag GetPropertyTagFromName( string CategoryName, string PropertyName )
		{
			_Stats.DoStat( "IUserSession.GetPropertyTagFromName" );
			return _UserSession.GetPropertyTagFromName( CategoryName, PropertyName );
		}

		public ICategory OpenCategory( OID CategoryID )
		{
			_Stats.DoStat( "IUserSession.OpenCategory" );
			return _UserSession.OpenCategory( CategoryID );
		}

		/// <summary>
		/// The access mode is passed through; the returned stream iterator is not wrapped.
		/// </summary>
		public IStreamIterator OpenCategoryIcon( string CategoryName, DS.IObject_package.PropertyAccessMode PropertyAccessMode )
		{
			_Stats.DoStat( "IUserSession.OpenCategoryIcon" );
			return _UserSession.OpenCategoryIcon( CategoryName, PropertyAccessMode );
		}

		public PropertyInfoDescription[] PropertyDescFromPropertyIds( short[] seqPropertyIds )
		{
			_Stats.DoStat( "IUserSession.PropertyDescFromPropertyIds" );
			return _UserSession.PropertyDescFromPropertyIds( seqPropertyIds );
		}

		public PropertyInfoDescription[] PropertyDescFromPropertyNames( string[] seqPropertyNames )
		{
			_Stats.DoStat( "IUserSession.PropertyDescFromPropertyNames" );
			return _UserSession.PropertyDescFromPropertyNames( seqPropertyNames );
		}

		public void RemoveCategory( OID CategoryID )
		{
			_Stats.DoStat( "IUserSession.RemoveCategory" );
			_UserSession.RemoveCategory( CategoryID );
		}

		/// <summary>
		/// This is the wrapper's own ISerializable member, yet it is still recorded under
		/// "IUserSession.Serialize" because it forwards through _UserSession.
		/// </summary>
		public IStreamIterator Serialize( DS.ISerializable_package.SerializeEnum SerializationDirection )
		{
			_Stats.DoStat( "IUserSession.Serialize" );
			return _UserSession.Serialize( SerializationDirection );
		}

		/// <summary>
		/// One DoStat call for the whole batch: asking for 3 OIDs by 4 tags still records the key
		/// once.
		/// </summary>
		public ObjectProperty[][] GetObjectProperties( OID[] OIDs, TPropertyTag[] PropertyTags )
		{
			_Stats.DoStat( "IUserSession.GetObjectProperties" );
			return _UserSession.GetObjectProperties( OIDs, PropertyTags );
		}

		/// <summary>
		/// The callback is registered with the inner session directly, so events delivered to it do
		/// not pass through this wrapper and are not recorded.
		/// </summary>
		public void AdviseOnAllEvents( EventTypeEnum[] EventsToAdvise, IEventsCallback Callback )
		{
			_Stats.DoStat( "IUserSession.AdviseOnAllEvents" );
			_UserSession.AdviseOnAllEvents( EventsToAdvise, Callback );
		}

		public void AdviseOnObjectsEvents( DS.IAdviseManager_package.AdviseInfo[] AdviseInfo, IEventsCallback Callback )
		{
			_Stats.DoStat( "IUserSession.AdviseOnObjectsEvents" );
			_UserSession.AdviseOnObjectsEvents( AdviseInfo, Callback );
		}

		/// <summary>
		/// The callback goes to the inner session as given, the same unwrapped object that was
		/// handed to the advise methods above.
		/// </summary>
		public void UnadviseFromEvents( IEventsCallback Callback )
		{
			_Stats.DoStat( "IUserSession.UnadviseFromEvents" );
			_UserSession.UnadviseFromEvents( Callback );
		}

		public void UnadviseFromObjectsEvents( IEventsCallback Callback, OID[] seqObjectIds )
		{
			_Stats.DoStat( "IUserSession.UnadviseFromObjectsEvents" );
			_UserSession.UnadviseFromObjectsEvents( Callback, seqObjectIds );
		}

		/// <summary>
		/// Reads of the module lists are recorded on each access; the arrays come straight from the
		/// inner session.
		/// </summary>
		public string[] ExternalModuleLocationStrings
		{
			get
			{
				_Stats.DoStat( "IUserSession.ExternalModuleLocationStrings" );
				return _UserSession.ExternalModuleLocationStrings;
			}
		}

		public string[] ExternalModuleNames
		{
			get
			{
				_Stats.DoStat( "IUserSession.ExternalModuleNames" );
				return _UserSession.ExternalModuleNames;
			}
		}

		/// <summary>
		/// The returned MarshalByRefObject comes from the inner session and is not wrapped, so
		/// calls made on it are not recorded.
		/// </summary>
		public MarshalByRefObject GetExternalModuleInterface( string Name, string InterfaceName )
		{
			_Stats.DoStat( "IUserSession.GetExternalModuleInterface" );
			return _UserSession.GetExternalModuleInterface( Name, InterfaceName );
		}

		public string GetExternalModuleLocationStringByName( string Name )
		{
			_Stats.DoStat( "IUserSession.GetExternalModuleLocationStringByName" );
			return _UserSession.GetExternalModuleLocationStringByName( Name );
		}

		public string GetExternalModuleLocationStringByURL( string Name )
		{
			_Stats.DoStat( "IUserSession.GetExternalModuleLocationStringByURL" );
			return _UserSession.GetExternalModuleLocationStringByURL( Name );
		}

		public string GetExternalModuleURL( string LocationString )
		{
			_Stats.DoStat( "IUserSession.GetExternalModuleURL" );
			return _UserSession.GetExternalModuleURL( LocationString );
		}

		public bool IsExternalModuleRequired( string LocationString )
		{
			_Stats.DoStat( "IUserSession.IsExternalModuleRequired" );
			return _UserSession.IsExternalModuleRequired( LocationString );
		}

		/// <summary>
		/// Recorded separately from StopExternalModule below, so the two ways of stopping a module
		/// can be told apart.
		/// </summary>
		public void OnewayStopExternalModule( string LocationString )
		{
			_Stats.DoStat( "IUserSession.OnewayStopExternalModule" );
			_UserSession.OnewayStopExternalModule( LocationString );
		}

		/// <summary>
		/// Each of the four register variants has its own key, so their use can be compared in the
		/// report.
		/// </summary>
		public string RegisterExternalModule( string Name, string URL )
		{
			_Stats.DoStat( "IUserSession.RegisterExternalModule" );
			return _UserSession.RegisterExternalModule( Name, URL );
		}

		public string RegisterExternalModuleWithUniqueURL( string Name, string URL )
		{
			_Stats.DoStat( "IUserSession.RegisterExternalModuleWithUniqueURL" );
			return _UserSession.RegisterExternalModuleWithUniqueURL( Name, URL );
		}

		public string RegisterRequiredExternalModule( string Name, string URL )
		{
			_Stats.DoStat( "IUserSession.RegisterRequiredExternalModule" );
			return _UserSession.RegisterRequiredExternalModule( Name, URL );
		}

		public string RegisterRequiredExternalModuleWithUniqueURL( string Name, string URL )
		{
			_Stats.DoStat( "IUserSession.RegisterRequiredExternalModuleWithUniqueURL" );
			return _UserSession.RegisterRequiredExternalModuleWithUniqueURL( Name, URL );
		}

		public void RestartExternalModule( string LocationString )
		{
			_Stats.DoStat( "IUserSession.RestartExternalModule" );
			_UserSession.RestartExternalModule( LocationString );
		}

		public void SetExternalModuleName( string LocationString, string Name )
		{
			_Stats.DoStat( "IUserSession.SetExternalModuleName" );
			_UserSession.SetExternalModuleName( LocationString, Name );
		}

		public void SetExternalModuleRequirity( string LocationString, bool Requirity )
		{
			_Stats.DoStat( "IUserSession.SetExternalModuleRequirity" );
			_UserSession.SetExternalModuleRequirity( LocationString, Requirity );
		}

		public void SetExternalModuleURL( string LocationString, string URL )
		{
			_Stats.DoStat( "IUserSession.SetExternalModuleURL" );
			_UserSession.SetExternalModuleURL( LocationString, URL );
		}

		public void StartExternalModule( string LocationString )
		{
			_Stats.DoStat( "IUserSession.StartExternalModule" );
			_UserSession.StartExternalModule( LocationString );
		}

		public void StopExternalModule( string LocationString )
		{
			_Stats.DoStat( "IUserSession.StopExternalModule" );
			_UserSession.StopExternalModule( LocationString );
		}

		public void UnregisterExternalModule( string LocationString )
		{
			_Stats.DoStat( "IUserSession.UnregisterExternalModule" );
			_UserSession.UnregisterExternalModule( LocationString );
		}

		/// <summary>
		/// The login and password hash are forwarded as given. The stats object only ever receives
		/// the fixed key string, never argument values.
		/// </summary>
		public IUser CreateUser( string DomainName, string Login, string HashPassword )
		{
			_Stats.DoStat( "IUserSession.CreateUser" );
			return _UserSession.CreateUser( DomainName, Login, HashPassword );
		}

		public IUser OpenUser( OID OID )
		{
			_Stats.DoStat( "IUserSession.OpenUser" );
			return _UserSession.OpenUser( OID );
		}

		public void RemoveUser( OID OID )
		{
			_Stats.DoStat( "IUserSession.RemoveUser" );
			_UserSession.RemoveUser( OID );
		}

		public OID UserLoginToOID( string Login )
		{
			_Stats.DoStat( "IUserSession.UserLoginToOID" );
			return _UserSession.UserLoginToOID( Login );
		}

		/// <summary>
		/// The user, group and domain lists below are fetched from the inner session on every read
		/// and recorded each time.
		/// </summary>
		public string[] UserLogins
		{
			get
			{
				_Stats.DoStat( "IUserSession.UserLogins" );
				return _UserSession.UserLogins;
			}
		}

		public OID[] UserOIDs
		{
			get
			{
				_Stats.DoStat( "IUserSession.UserOIDs" );
				return _UserSession.UserOIDs;
			}
		}

		/// <summary>
		/// The new group comes back from the inner session without a wrapper.
		/// </summary>
		public IGroup CreateGroup( string Name )
		{
			_Stats.DoStat( "IUserSession.CreateGroup" );
			return _UserSession.CreateGroup( Name );
		}

		public OID GroupNameToOID( string Name )
		{
			_Stats.DoStat( "IUserSession.GroupNameToOID" );
			return _UserSession.GroupNameToOID( Name );
		}

		public string[] GroupNames
		{
			get
			{
				_Stats.DoStat( "IUserSession.GroupNames" );
				return _UserSession.GroupNames;
			}
		}

		public OID[] GroupOIDs
		{
			get
			{
				_Stats.DoStat( "IUserSession.GroupOIDs" );
				return _UserSession.GroupOIDs;
			}
		}

		public IGroup OpenGroup( OID OID )
		{
			_Stats.DoStat( "IUserSession.OpenGroup" );
			return _UserSession.OpenGroup( OID );
		}

		public void RemoveGroup( OID OID )
		{
			_Stats.DoStat( "IUserSession.RemoveGroup" );
			_UserSession.RemoveGroup( OID );
		}

		public string[] DomainNames
		{
			get
			{
				_Stats.DoStat( "IUserSession.DomainNames" );
				return _UserSession.DomainNames;
			}
		}

		/// <summary>
		/// Like every forwarded member, a failure in the inner call propagates to the caller after
		/// the key has already been recorded.
		/// </summary>
		public IDomain GetDomain( string DomainName )
		{
			_Stats.DoStat( "IUserSession.GetDomain" );
			return _UserSession.GetDomain( DomainName );
		}
	}
}
