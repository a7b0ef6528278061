using System;

namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules
{
	/// <summary>
	/// Describes a server's external module.
	/// </summary>
	[Serializable]
	public class ExternalModuleInformation
	{
		
		/// <summary>
		/// Defines how the module package provides module functionality.
		/// </summary>
		public enum ModuleTypeEnum 
		{ 
			/// <summary>
			/// Modules of this type are instantiated and initialized
			/// by the extensibility module manager. They share process
			/// space with the FFS instance.
			/// </summary>
			Embedded
			/// <summary>
			/// Modules of this type are instantiated and initialized
			/// by the extensibility module manager. But they don't share process
			/// space with the FFS instance.
			/// </summary>
			, EmbeddedIsolated
			/// <summary>
			/// Modules of this type are instantiated and initialized
			/// at setup time. At service time they require a separate
			/// process or service.
			/// </summary>
			, Local
			/// <summary>
			/// Not supported.
			/// </summary>
			, Remote
			/// <summary>
			/// Not supported.
			/// </summary>
			, Unknown
		};
		
		/// <summary>
		/// Starting condition instructions used when the the registered
		/// service provider is started by the respective host service.
		/// </summary>
		public enum StartupTypeEnum
		{
			/// <summary>
			/// Unspecified. This configuration is invalid for provider
			/// services.
			/// </summary>
			Undefined
			/// <summary>
			/// The service provider is starts his service automatically
			/// on system startup. The host service will load it on start
			/// if not load explicitly.
			/// </summary>
			, Automatic
			/// <summary>
			/// The service provider is only started manually or on demand
			/// of the host application.
			/// </summary>
			, Manual
			/// <summary>
			/// The service provider is not started at all.
			/// <remarks>
			/// This setting will not have any effect on usage
			/// of the module. It will nither be installed nor be started
			/// if used manually.
			/// </remarks>
			/// </summary>
			, Disabled
		};

		/// <summary>
		/// Describes an extensibility module's state.
		/// </summary>
		public enum StatusEnum
		{
			/// <summary>
			/// The state is unknown.
			/// </summary>
			Unrecognized
			/// <summary>
			/// The module is currently initializing.
			/// </summary>
			, Starting
			/// <summary>
			/// The module is started.
			/// </summary>
			, Started
			/// <summary>
			/// The module is currently shutting down.
			/// </summary>
			, Stopping
			/// <summary>
			/// The module is stopped.
			/// </summary>
			, Stopped
			/// <summary>
			/// The module's assembly is missing (the administrator console shows it apart).
			/// </summary>
			, NoAssembly
		};

		/// <summary>
		/// Names of the module object's attributes, as the client's module views read them.
		/// </summary>
		public static class Attibutes
		{
			public const string StartupType = "Startup type";
			public const string ModuleStatus = "Status";
			public const string Category = "Category";
		}
		
		#region Members
		/// <summary>
		/// Every property below locks on this instance, so each single read or write is atomic;
		/// setting several properties together is not.
		/// </summary>
		private DS.OID _ObjectID;
		private string _UniqueName;
		private string _DisplayName;
		private string _Description;
		private string _URL;
		private bool _Required;
		private ModuleTypeEnum _ModuleType;
		private StartupTypeEnum _StartupType;
		private StatusEnum _Status;
		/// <summary>
		/// Its unit is not set here; it is passed through as given.
		/// </summary>
		private int _KeepConnectionAlivePeriod;
		private DS.OID _UserAccount;
		private string _RelativePath;
		private string _ConnectionUrlMask;
		#endregion

		#region Public properties

		public DS.OID ObjectID
		{
			get
			{
				lock (this)
				{
					return _ObjectID;
				}
			}
			set
			{
				lock (this)
				{
					_ObjectID = value;
				}
			}
		}
		
		public string UniqueName
		{
			get
			{
				lock (this)
				{
					return _UniqueName;
				}
			}
			set
			{
				lock (this)
				{
					_UniqueName = value;
				}
			}
		}

		public string DisplayName
		{
			get
			{
				lock (this)
				{
					return _DisplayName;
				}
			}
			set
			{
				lock (this)
				{
					_DisplayName = value;
				}
			}
		}

		public string Description
		{
			get
			{
				lock (this)
				{
					return _Description;
				}
			}
			set
			{
				lock (this)
				{
					_Description = value;
				}
			}
		}

		public string URL
		{
			get
			{
				lock (this)
				{
					return _URL;
				}
			}
			set
			{
				lock (this)
				{
					_URL = value;
				}
			}
		}

		public bool Required
		{
			get
			{
				lock (this)
				{
					return _Required;
				}
			}
			set
			{
				lock (this)
				{
					_Required = value;
				}
			}
		}
		
		public ModuleTypeEnum ModuleType
		{
			get
			{
				lock (this)
				{
					return _ModuleType;
				}
			}
			set
			{
				lock (this)
				{
					_ModuleType = value;
				}
			}
		}

		public StartupTypeEnum StartupType
		{
			get
			{
				lock (this)
				{
					return _StartupType;
				}
			}
			set
			{
				lock (this)
				{
					_StartupType = value;
				}
			}
		}

		public StatusEnum Status
		{
			get
			{
				lock (this)
				{
					return _Status;
				}
			}
			set
			{
				lock (this)
				{
					_Status = value;
				}
			}
		}

		public int KeepConnectionAlivePeriod
		{
			get
			{
				lock (this)
				{
					return _KeepConnectionAlivePeriod;
				}
			}
			set
			{
				lock (this)
				{
					_KeepConnectionAlivePeriod = value;
				}
			}
		}

		public DS.OID UserAccount
		{
			get
			{
				lock (this)
				{
					return _UserAccount;
				}
			}
			set
			{
				lock (this)
				{
					_UserAccount = value;
				}
			}
		}

		public string RelativePath
		{
			get
			{
				lock (this)
				{
					return _RelativePath;
				}
			}
			set
			{
				lock (this)
				{
					_RelativePath = value;
				}
			}
		}

		public string ConnectionUrlMask
		{
			get
			{
				lock (this)
				{
					return _ConnectionUrlMask;
				}
			}
			set
			{
				lock (this)
				{
					_ConnectionUrlMask = value;
				}
			}
		}
		#endregion

		#region Constructors and destructors

		/// <summary>
		/// UniqueName, Description, ModuleType, StartupType, Status, RelativePath and
		/// ConnectionUrlMask keep their default values; name is stored as DisplayName.
		/// </summary>
		public ExternalModuleInformation(DS.OID objectID, string name
			, string url, int keepConnectionAlivePeriod, bool required
				, DS.OID userAccount)
		{
			_ObjectID = objectID;
			_DisplayName = name;
			_URL = url;
			_Required = required;
			_KeepConnectionAlivePeriod = keepConnectionAlivePeriod;
			_UserAccount = userAccount;
		}

		/// <summary>
		/// Parameterless constructor for serialization and for property-by-property setup.
		/// </summary>
		public ExternalModuleInformation()
		{ }
		#endregion

	}
}
