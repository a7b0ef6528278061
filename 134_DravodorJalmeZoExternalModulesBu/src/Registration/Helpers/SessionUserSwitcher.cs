/*
 * Clones the given session and makes the clone act as userOID, optionally ignoring object locks
 * first; callers work through Session and dispose the switcher to release the clone.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Helpers
{
    internal class SessionUserSwitcher : IDisposable
    {
        private ISession _Session;
        public ISession Session
        {
            get { return _Session; }
        }

        public SessionUserSwitcher( ISession session, OID userOID, bool ignoreLocks )
        {
            _Session = session.Clone();

            if ( ignoreLocks )
            {
                _Session.ObjectDataManager.BeginIgnoreObjectLocks();
            }

            _Session.AccessControlManager.RoleManager.BeginActAs( userOID );
        }
        public void Dispose()
        {
            if ( _Session != null )
            {
                // Only the clone is disposed, never the session passed to the constructor; Session
                // returns null afterwards.
                _Session.Dispose();
                _Session = null;
            }
        }
    }
}
