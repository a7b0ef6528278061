/*
 * Manager is a per-user front end to the external-module controller. Each public method checks its
 * arguments and then hands the work to IExtModulesController. Methods that change modules
 * (register, unregister, change, start, stop, restart) first call EnsureNotInTransaction and then
 * ValidateAccessRights with the stored user OID. Queries, interface lookups and connectivity
 * reports skip those two guards. Interface lookups also pass the stored user session to the
 * controller.
 */
using System;
using DS;
using System.Xml.Serialization;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules
{
	/// <summary>
	///  Implementation der Schnittstelle IManagerInternal
	/// </summary>
	/// <remarks>
	/// Der Anwendungsserver kann mehrere Externe Module dynamisch verwalten. 
	/// Dazu baut er einen ExtModuleManager auf, welcher fuer die Verwaltung
	/// der Module verantwortlich ist.
	/// </remarks>
	/// <threadsafety static="true" instance="false"/>
	internal class Manager : DisposableMarshalByRefObject, IManagerInternal
	{
		/// <summary>
		/// Controller that performs every operation delegated from this class; set to null when the
		/// object is disposed.
		/// </summary>
		private IExtModulesController _Controller;
		/// <summary>
		/// OID of the connected user, used for the access-rights check before each change; the
		/// constructor rejects an empty or unspecified value.
		/// </summary>
		private DS.OID _UserOID;
		// Session of the connected JalmeZo application.
		private FD.IUserSession _UserSession;

		/// <summary>
		/// userOID is checked before the null checks, so an empty OID is reported even when the
		/// session or controller is also null.
		/// </summary>
		public Manager (FD.IUserSession userSession, DS.OID userOID, IExtModulesController controller)
		{
			if (userOID.IsEmptyOrUnspecified ())
			{
				throw new ArgumentException ("userOID.IsEmptyOrUnspecified:" + userOID.ToStringRepresentation(), "userOID");
			}
			
			_UserSession = userSession ?? throw new ArgumentNullException("userSession");
			_UserOID = userOID;

			_Controller = controller ?? throw new ArgumentNullException("controller");
		}

		public DS.OID RegisterExternalModule (ExternalModuleInformation information)
		{
			if(information == null)
			{
				throw new ArgumentNullException ("information");
			}
			// The transaction guard and then the access-rights guard come before every modifying
			// controller call in this class.
			_Controller.EnsureNotInTransaction ();
			_Controller.ValidateAccessRights (_UserOID);

			return _Controller.Register (information);
		}

		public DS.OID RegisterExternalModule2(ExternalModuleInformation2 information)
		{
			if (information == null)
			{
				throw new ArgumentNullException("information");
			}
			_Controller.EnsureNotInTransaction();
			_Controller.ValidateAccessRights(_UserOID);

			// Same guards as RegisterExternalModule, but delegates to Register2 with the extended
			// information type.
			return _Controller.Register2(information);
		}
		public void UnregisterExternalModule (DS.OID externalModuleOID)
		{
			if (externalModuleOID.IsEmptyOrUnspecified ())
			{
				throw new ArgumentException ("externalModuleOID.IsEmptyOrUnspecified", "externalModuleOID");
			}
			_Controller.EnsureNotInTransaction ();
			_Controller.ValidateAccessRights (_UserOID);

			_Controller.Unregister (externalModuleOID);
		}

		public DS.OID[] ExternalModuleOIDs
		{
			get
			{
				return _Controller.OIDs;
			}
		}

		/// <summary>
		/// A null array throws, but an empty one, including a call with no arguments through
		/// params, is replaced by all OIDs from ExternalModuleOIDs, so the result covers every
		/// registered module.
		/// </summary>
		public ExternalModuleInformation[] GetExternalModules (params DS.OID[] oids)
		{
			if (oids == null)
			{
				throw new ArgumentNullException("oids");
			}
			if (oids.Length == 0)
			{
				oids = ExternalModuleOIDs;
			}
			return _Controller.GetInformations (oids);
		}       

		public ExternalModuleInformation GetExternalModuleByName (string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentException ("name");
			}

			// The lookup by name goes through a descriptor and returns its Information property,
			// while the URL lookup gets the information directly.
			return _Controller.GetDescriptorByName (name).Information;
		}

		public ExternalModuleInformation GetExternalModuleByURL (string url)
		{
			if (string.IsNullOrEmpty(url))
			{
				throw new ArgumentException ("url");
			}

			return _Controller.GetInformationByURL (url);
		}

		public void ChangeExternalModule (ExternalModuleInformation information)
		{
			if(information == null)
			{
				throw new ArgumentNullException ("information");
			}
			_Controller.EnsureNotInTransaction ();
			_Controller.ValidateAccessRights (_UserOID);

			_Controller.Change (information);
		}

		public void StartExternalModule (DS.OID oid)
		{
			if (oid.IsEmptyOrUnspecified ())
			{
				throw new ArgumentException ("oid.IsEmptyOrUnspecified", "oid");
			}
			_Controller.EnsureNotInTransaction ();
			_Controller.ValidateAccessRights (_UserOID);

			_Controller.Start (oid);
		}

		public void StopExternalModule (DS.OID oid)
		{
			if (oid.IsEmptyOrUnspecified ())
			{
				throw new ArgumentException ("oid.IsEmptyOrUnspecified", "oid");
			}
			_Controller.EnsureNotInTransaction ();
			_Controller.ValidateAccessRights (_UserOID);

			// The second argument is false here; OnewayStopExternalModule passes true for the same
			// call.
			_Controller.Stop (oid, false);
		}

		public void OnewayStopExternalModule(DS.OID oid)
		{
			if (oid.IsEmptyOrUnspecified())
			{
				throw new ArgumentException("oid.IsEmptyOrUnspecified", "oid");
			}
			_Controller.EnsureNotInTransaction();
			_Controller.ValidateAccessRights(_UserOID);
			if(_Controller == null) {
				throw new System.InvalidOperationException();
			}

			_Controller.Stop(oid, true);
		}

		public void RestartExternalModule(DS.OID oid)
		{
			if (oid.IsEmptyOrUnspecified())
			{
				throw new ArgumentException("oid.IsEmptyOrUnspecified", "oid");
			}
			_Controller.EnsureNotInTransaction();
			_Controller.ValidateAccessRights(_UserOID);
			if (_Controller == null)
			{
				throw new System.InvalidOperationException();
			}

			// A restart is a stop followed by a start on the same OID, after a single pass through
			// the guards; if Stop throws, Start is not reached.
			_Controller.Stop(oid, false);
			_Controller.Start(oid);
		}

		public object GetExternalModuleInterface (string name, string interfaceName)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentException ("name");
			}
			if (string.IsNullOrEmpty(interfaceName))
			{
				throw new ArgumentException ("interfaceName");
			}
			// No transaction or access-rights check is made; the stored user session is passed
			// with the module name and interface name.
			return _Controller.GetInterface (_UserSession, name, interfaceName);
		}

		public object GetExternalModuleInterfaceByOID (DS.OID oid, string interfaceName)
		{
			// Only interfaceName is validated here; oid is passed to the controller as given.
			if (string.IsNullOrEmpty(interfaceName))
			{
				throw new ArgumentException ("interfaceName");
			}
			return _Controller.GetInterface (_UserSession, oid, interfaceName);
		}

		public void ReportExternalModulePotentialConnectivityProblem (DS.OID oid)
		{
			// Forwards the OID without argument validation or access check.
			_Controller.ReportExternalModuleConnectivityProblem (oid);
		}

		public ExternalModuleInformation2[] GetUnregisteredExternalModulesFromFileSystem()
		{
			return _Controller.GetUnregisteredModulesFromFileSystem();
		}

		/// <summary>
		/// With disposing set, drops the controller and session references before calling the base
		/// Dispose; _UserOID is left as it is.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_Controller = null;
				_UserSession = null;
			}
			base.Dispose(disposing);
		}
	}

}
