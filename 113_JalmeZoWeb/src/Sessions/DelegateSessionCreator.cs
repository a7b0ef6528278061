/*
 * Clones a session and switches the clone to act as another user, leaving the original untouched.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using System;

namespace JalmeZo.Web.Sessions
{
  internal class DelegateSessionCreator
  {
    private ISession _Session;

    public DelegateSessionCreator(ISession session)
    {
      _Session = session ?? throw new ArgumentNullException("session");
    }

    public ISession CreateDelegateSession(OID delegateUserID)
    {
      bool result = false;
      ISession created = _Session.Clone();
      try
      {
        created.AccessControlManager.RoleManager.BeginActAs(delegateUserID);
        result = true;
        return created;
      }
      finally
      {
        // result is set only after BeginActAs succeeds, so the clone is disposed exactly when that
        // call throws.
        if (!result)
        {
          created.Dispose();
        }
      }
    }
  }
}
