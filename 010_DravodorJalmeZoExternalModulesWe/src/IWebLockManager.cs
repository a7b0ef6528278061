/*
 * Disposable contract that records user activity and configures a timed lock policy.
 */
using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.WebXsp
{
    public interface IWebLockManager : IDisposable
    {
        void RenewUserActivityStatus(OID userOID);

        void SetUseLockPolicy(bool enabled, int minutes);
    }
}
