/*
 * Creates a cloned session that acts as a given user, optionally ignoring object locks, and
 * exposes it through Session. The caller's session serves only as the source of the clone. Dispose
 * disposes the clone, and a second Dispose call does nothing because the field is cleared.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Utilities;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    internal class SessionUserSwitcher : IDisposable
    {
        private SessionHolder _Session;
        public SessionHolder Session
        {
            get { return _Session; }
        }
        public SessionUserSwitcher(SessionHolder session, DS.OID userOID, bool ignoreLocks)
        {
            this._Session = new SessionHolder(session.Session.Clone());
            if(ignoreLocks)
                _Session.ObjectDataManager.BeginIgnoreObjectLocks();
            _Session.Session.AccessControlManager.RoleManager.BeginActAs(userOID);
        }

        public void Dispose()
        {
            if (_Session != null)
            {
                _Session.Session.Dispose();
                _Session = null;
            }
        }
    }
}
