/*
 * Caches one UserSession per user token, creating it by a token login the first time a token is
 * seen and returning the cached one afterwards. Lookups and logins run under one lock, and each
 * hit or creation is written to a per-instance log file. When the claim names a delegate user, the
 * caller gets that user's delegate session, which the cached base session creates and disposes
 * with itself. Disposing the manager disposes every cached session and closes the log.
 */
using DS;
using JalmeZo.Web.User;
using Dravodor.TemplateLibrary;
using System;
using System.Collections.Generic;
using System.IO;

namespace JalmeZo.Web.Sessions
{
  public class SessionManager : Disposable, ISessionManager
  {
    private StreamWriter _Log;
    private object _LockRoot = new object();

    private Dictionary<string, UserSession> _TokenToSession = new Dictionary<string, UserSession>();

    public SessionManager()
    {
      // _logger
      string logFileName = string.Format("SessionManager-{0:dd.MM.yyyy__HH_mm_ss}-", DateTime.Now).Replace(":", "_") + Guid.NewGuid().ToString();
      // The timestamp plus a new GUID gives each instance its own file in the temp folder, and
      // AutoFlush writes each line straight through.
      string logFileFullName = Path.Combine(Path.GetTempPath(), logFileName + ".log");
      _Log = File.CreateText(logFileFullName);
      _Log.AutoFlush = true;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // A failing Dispose is swallowed so the remaining sessions are still disposed.
        foreach (KeyValuePair<string, UserSession> item in _TokenToSession)
        {
          try
          {
            item.Value.Dispose();
          }
          catch (Exception)
          {
          }
        }
        _TokenToSession = null;

        if (_Log != null)
        {
          _Log.WriteLine("Stop");
          _Log.Close();
          _Log.Dispose();
          _Log = null;
        }
      }
    }

    public UserSession GetSession(IUserClaim userClaim)
    {
      if(userClaim == null) throw new ArgumentNullException("userClaim");
      string userToken = userClaim.Token;
      if (string.IsNullOrEmpty(userToken)) throw new ArgumentNullException("userClaim", "userClaim.Token IsNullOrEmpty");

      lock (_LockRoot)
      {
        UserSession session;

        if (_TokenToSession.TryGetValue(userToken, out session))
        {
          string trexsLogStr = $"GetSession userID={session.ID.ToStringRepresentation()} return from cache {DateTime.Now}";
          _Log.WriteLine(trexsLogStr);
        }
        else
        {
          ConnectionManager connManager = new ConnectionManager();

          session = new UserSession(connManager.Login(userToken));
          _TokenToSession[userToken] = session;

          string trexsLogStr = $"GetSession userID={session.ID.ToStringRepresentation()} created {DateTime.Now}";
          _Log.WriteLine(trexsLogStr);
        }

        if (!userClaim.DelegateUserID.IsEmptyOrUnspecified())
        {
          session = session.GetDelegateSession(userClaim.DelegateUserID);
        }
        return session;
      }
    }
  }
}
