using System;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication
{
	using FD = Dravodor.JalmeZo.ApplicationServer;
	///<summary>
	/// Represent  basic information and functionlity about this exteranl module.
	/// This class must be inherited from Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation.ExternalModuleBase
	/// and must be not sealed.
	///</summary>
	public class ExternalModule : ExternalModuleBase
	{
		#region Public members
	
		/// <summary>
		/// Default consructor 
		/// </summary>
		public ExternalModule():
			base(TraceSources.Main.Instance, "JalmeZo/TicketAuthentication")
		{
			// Resource lookups follow the UI culture, so it is aligned with the thread culture
			// before any localized text is used.
			System.Threading.Thread.CurrentThread.CurrentUICulture =
				System.Threading.Thread.CurrentThread.CurrentCulture;

            FD.AssembliesVersionInheritance.Activate();
        }
		#region Overrided members 		
		/// <summary>
		/// Creates new external module session
		/// </summary>
		/// <param name="internalSession">Internal JalmeZo session instance</param>
		/// <param name="locationString">Connection string for connection with this object from a client side</param>
		/// <returns>New external module session</returns>
		protected override FD.ExternalModules.Implementation.ServerSessionBase
			CreateServerSession(
			global::FD.IUserSession internalSession, string locationString)
		{
			// The session is cast without a check, so any IUserSession passed here must also
			// implement ISession.
			FD.ISession jalmeZoSession = (FD.ISession)internalSession;

			object licenseUserValue = jalmeZoSession.LicensingManager.GetLicenseUserValue("TicketAuthentication");
			// A null license value means this module is not licensed; session creation fails and
			// no ServerSession is built.
			if (licenseUserValue == null)
			{
				throw new ApplicationException(Resource.LicenseViolation);
			}

			return new ServerSession(internalSession, locationString, this);
		}
        /// <summary>
        /// Lazily created and cached, so every session asking for the provider gets the same
        /// instance. The check is not locked, so concurrent first reads may build two instances.
        /// </summary>
        internal AuthenticationAlgorithmsProvider AuthenticationAlgorithmsProvider
        {
            get
            {
                if(_AuthenticationAlgorithmsProvider==null)
                {
                    _AuthenticationAlgorithmsProvider = new AuthenticationAlgorithmsProvider();
                }

                return _AuthenticationAlgorithmsProvider;
            }
        }
        private AuthenticationAlgorithmsProvider _AuthenticationAlgorithmsProvider = null;
		#endregion // member of ExternalModuleBase class
		#endregion
	}

}
