/*
 * Applies fixed remoting lease times to the lease object that a MarshalByRefObject receives in
 * InitializeLifetimeService. The lease starts with 5 minutes, sponsors get 2 minutes to answer a
 * renewal request, and each call extends the remaining time to at least 2 minutes. Lease
 * properties can only be changed while the lease is in its initial state, so leases that are
 * already active are returned unchanged.
 */
using System;
using System.Runtime.Remoting.Lifetime;

namespace Dravodor.JalmeZo.ApplicationServer.Remoting
{
  static class StreamLifetimeService
  {
    [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.Infrastructure)] 
    static public object Initialize(object lifetimeService)
    {
      // The argument must be an ILease; anything else fails this cast.
      ILease lease = (ILease) lifetimeService;
      
      if (lease.CurrentState == LeaseState.Initial) 
      {
        lease.InitialLeaseTime = TimeSpan.FromMinutes(5);
        lease.SponsorshipTimeout = TimeSpan.FromMinutes(2);
        lease.RenewOnCallTime = TimeSpan.FromMinutes(2);
      }
      
      return lease;
    }
  }
}
