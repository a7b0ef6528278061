/*
 * Wraps a server ISession and records the acting user's OID, the USID and a local creation time
 * when built. It also caches delegate sessions per delegate user OID, each itself a UserSession
 * made from a clone of this session, and checks a cached one with Ping before reusing it. One lock
 * guards construction, disposal and the delegate cache; disposal releases this session and then
 * every delegate, ignoring their errors.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.TemplateLibrary;
using System;
using System.Collections.Generic;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace JalmeZo.Web.Sessions
{
  public class UserSession : Disposable
  {
    private object _LockRoot = new object();

    /// <summary>
    /// Key matching uses the OID converter's equality comparer rather than the default one.
    /// </summary>
    private Dictionary<OID, UserSession> _DelegatedSessions = new Dictionary<OID, UserSession>(Converters.OID.EqualityComparer.Instance);

    public UserSession(ISession session)
    {
      lock (_LockRoot)
      {
        Session = session ?? throw new ArgumentNullException("session");
        ID = session.AccessControlManager.RoleManager.ActAsUserOID;
        USID = session.USID;
        CreationTime = session.UTCTime.ToLocalTime();
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        lock (_LockRoot)
        {
          if (Session != null)
          {
            try
            {
              Session.Dispose();
              Session = null;
              // ID is reset only after Session.Dispose returns; if that call throws, Session and
              // ID both keep their values.
              ID = Converters.OID.Unspecified;
            }
            catch (Exception)
            {
            }
          }
          if (_DelegatedSessions != null)
          {
            foreach (KeyValuePair<OID, UserSession> item in _DelegatedSessions)
            {
              try
              {
                item.Value.Dispose();
              }
              catch (Exception)
              {
              }
            }
            _DelegatedSessions = null;
          }
        }
      }
      base.Dispose(disposing);
    }

    public void Ping()
    {
      ((FD.IPingable)Session).Ping();
    }

    public UserSession GetDelegateSession(OID delegateUserID)
    {
      lock (_LockRoot)
      {
        UserSession result;
        // A cached delegate that fails Ping is removed, disposed and replaced by a newly created
        // one; any exception from Ping counts as failure.
        if (_DelegatedSessions.TryGetValue(delegateUserID, out result))
        {
          try
          {
            result.Ping();
          }
          catch (Exception)
          {
            _DelegatedSessions.Remove(delegateUserID);
            try
            {
              result.Dispose();
            }
            catch (Exception)
            {
            }
            result = null;
          }
        }
        if (result != null)
        {
          return result;
        }
        // If creation throws, nothing is cached and the exception reaches the caller.
        DelegateSessionCreator creator = new DelegateSessionCreator(Session);
        try
        {
          UserSession created;
          created = new UserSession(creator.CreateDelegateSession(delegateUserID));
          _DelegatedSessions[delegateUserID] = created;
          return created;
        }
        catch (Exception)
        {
          throw;
        }
      }
    }


    public ISession Session { get; protected set; }

    public OID ID { get; protected set; }

    public OID USID { get; protected set; }

    public DateTime CreationTime { get; protected set; }
  }
}
