/*
 * Per-attempt link between an authentication context and the AccessRoot: it gives the context the
 * administrative session, the caller's IP address and brute-force protection, and turns a
 * successful login into at most one user session.
 */
namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication.Algorithms
{
	using Dravodor.JalmeZo.ApplicationServer.Implementation;
	using Dravodor.JalmeZo.ApplicationServer.Licensing;

	#region class Site
	internal class Site : XInterface, IServerAlgorithmSite
	{
		#region constructors
		public Site(AccessRoot accessRoot, object networkAddressOfUserSessionInitiation, System.Collections.Generic.Dictionary<DS.OID, object> blockedUsers, IBruteForceProtection bruteForceProtection)
		{
			this._AccessRoot = accessRoot;
			this._NetworkAddressOfUserSessionInitiation = networkAddressOfUserSessionInitiation;
			this._BlockedUsers = blockedUsers;
			this.BruteForceProtection = bruteForceProtection;
			if(networkAddressOfUserSessionInitiation != null)
				this.Address = networkAddressOfUserSessionInitiation as System.Net.IPAddress;
            TraceSource.Instance.TraceInformation("Authentication.Algorithms Site {0}, {1}", networkAddressOfUserSessionInitiation, System.DateTime.Now);
		}
		public override object InitializeLifetimeService()
		{
			// Applies the same lease times to the site's own lease.
			return this.InitializeLifetimeService(base.InitializeLifetimeService());
		}
		#endregion
		#region members
		private AccessRoot _AccessRoot;
		private object _NetworkAddressOfUserSessionInitiation;
		private System.Collections.Generic.Dictionary<DS.OID, object> _BlockedUsers;
		private bool _WorkingInterfaceCreated;

		#endregion
		#region properties
		public ISession AdministrativeSession
		{
			get
			{
				return this._AccessRoot.AdministrativeSession;
			}
		}

		public IBruteForceProtection BruteForceProtection { get; private set; }
		public System.Net.IPAddress Address { get; private set; }
		#endregion
		#region public methods
		/// <summary>
		/// Synchronized so two concurrent calls cannot both pass the single-use check, and a later
		/// call throws InvalidOperationException. Users in the blocked-user table are refused with
		/// a license violation before any session is made. The flag is set only after creation
		/// succeeds, so a failed creation can be retried.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
		public System.MarshalByRefObject CreateWorkingInterface(DS.OID userOID)
		{
			if(this._WorkingInterfaceCreated)
			{
				throw new System.InvalidOperationException(AccessControl.Resource.WorkingInterfaceCreated);
			}
			if(this._BlockedUsers != null && this._BlockedUsers.ContainsKey(userOID))
			{
				throw new LicenseViolatedException(AccessControl.Resource.AuthorizingBlockedLicense);
			}
			System.MarshalByRefObject result = this._AccessRoot.CreateWorkingInterface(userOID, this._NetworkAddressOfUserSessionInitiation);
			this._WorkingInterfaceCreated = true;
			return result;
		}
		/// <summary>
		/// Only a lease still in its initial state can be changed. It gets 5 minutes at first, is
		/// renewed to at least 2 minutes on each call, and gives sponsors 2 minutes to answer.
		/// </summary>
		public object InitializeLifetimeService(object liveTimeServiceObject)
		{
			System.Runtime.Remoting.Lifetime.ILease lease = (System.Runtime.Remoting.Lifetime.ILease)liveTimeServiceObject;
			if(lease != null && lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial)
			{
				lease.InitialLeaseTime = System.TimeSpan.FromMinutes(5.0);
				lease.SponsorshipTimeout = System.TimeSpan.FromMinutes(2.0);
				lease.RenewOnCallTime = System.TimeSpan.FromMinutes(2.0);
			}
			return lease;
		}
		#endregion
	}
	#endregion
}
