/*
 * Finds working POP3 settings for a mail address by probing candidate host names in parallel, over
 * TLS on port 995 and plain on port 110, each with a list of logins and authentication types.
 * TryToAutodetect builds one settings template per host and channel, queues a Pop3Client session
 * for each through _TestPOP3Authetification, and waits on their AsyncResult handles. A
 * Pop3ClientCallback drives each session: it moves to the next login or authentication type after
 * each authorization error, records a Pop3AsyncState, quits, and signals on close, which also
 * updates progress. A successful TLS probe is preferred over a plain one, and a server that
 * rejects all combinations can make the search throw InvalidCredentialException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using System.Threading;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.InternetMail;
using Dravodor.InternetMail.POP3.Client;
using Dravodor.InternetMail.POP3.Client.AutodetectionSupplier;
using Dravodor.InternetMail.Settings;
using Dravodor.InternetMail.Authentication;
using Dravodor.InternetMail.Protocols.DNS;
using Dravodor.InternetMail.Protocols.TCP;

namespace Dravodor.InternetMail.POP3.Client.AutodetectSupplier
{
  public class AutodetectSupplier
  {
    /// <summary>
    /// Explicit login; when null or empty, TryToAutodetect tries the local part and then the whole
    /// address instead.
    /// </summary>
    private String                      _Login;
    private String                      _Password;
    private String                      _EmailAddress;
    /// <summary>
    /// Local part and domain of _EmailAddress, split at '@' by the constructor.
    /// </summary>
    private String                      _EmailAddressBox;
    private String                      _EmailAddressUrl;
    /// <summary>
    /// May be null; then no progress descriptions are sent and _OnPop3ClientCallback does nothing.
    /// </summary>
    private IProgressCallback                 _ProgressCallback;

    /*************************************************************************************/
    /*                                 AutodetectSupplier                                */
    /*************************************************************************************/

    public AutodetectSupplier(String login, String emailAddress, String password, IProgressCallback progressCallback)
    {
      _Login              = login;
      _EmailAddress       = emailAddress;
      _Password           = password;

      String[]  dt = emailAddress.Split('@');
      if (dt.Length != 0)
        _EmailAddressBox  = dt[0];
      else
        _EmailAddressBox  = String.Empty;

      if (dt.Length > 1)
        _EmailAddressUrl  = dt[1];
      else
        _EmailAddressUrl  = String.Empty;

      _ProgressCallback   = progressCallback;
    }

    /*************************************************************************************/

    private String[] _GetExpectedServerNames( String emailAddressUrl)
    {
      // The dictionary serves as a set, so a DNS-resolved name equal to one of the fixed guesses
      // is probed only once.
      Dictionary<String, Object>  possibleUrlDictionary = new Dictionary<String, Object>();

      // For the domain "example.org" the fixed guesses are pop.example.org, pop.mail.example.org,
      // pop3.example.org, example.org itself and pop-mail.example.org.
      possibleUrlDictionary["pop." + emailAddressUrl]       = null;
      possibleUrlDictionary["pop.mail." + emailAddressUrl]  = null;
      possibleUrlDictionary["pop3." + emailAddressUrl]      = null;
      possibleUrlDictionary[emailAddressUrl]                = null;
      possibleUrlDictionary["pop-mail." + emailAddressUrl]  = null;

      String[]            haNames = DNSHostResolver.ResolveHost(emailAddressUrl,false);
      foreach (String haName in haNames)
      {
        possibleUrlDictionary[haName]                       = null;
      }

      return Sets.GetKeyArray(possibleUrlDictionary);
    }
    
    /*************************************************************************************/

    public ServerConnectionSettings TryToAutodetect(out String detectedLogin)
    {
      // Returns the settings of a successful probe and its login through detectedLogin, or null
      // with an empty login when none succeeded. It blocks until every probe has signalled, a TLS
      // probe succeeds, or 60 seconds pass with no signal.
      List<IAsyncResult>      submittingList  = new List<IAsyncResult>();
      detectedLogin           = String.Empty;
      IAsyncResult            asyncResult     = null;

      String[]  hostNames             = _GetExpectedServerNames(_EmailAddressUrl);
      // SIMPLE (USER/PASS) is absent here, so _CompareAuthTypes drops it from every server's list,
      // and a server offering only USER ends with no common type.
      AuthenticationType[] atypes     = new AuthenticationType[] { AuthenticationType.LOGIN, AuthenticationType.PLAIN, AuthenticationType.CRAM_MD5, AuthenticationType.DRAVODOR_MD5, AuthenticationType.APOP };
      ChannelType[]        cTypes     = new ChannelType[] { ChannelType.TLS, ChannelType.PLAIN };

      List<String>  logins = new List<string>();
      if (String.IsNullOrEmpty(_Login))
      { 
        logins.Add(_EmailAddressBox);
        logins.Add(_EmailAddress);
      }
      else
      { 
        logins.Add(_Login);
      }

      List<String>   top1 = null;
      if (_ProgressCallback != null)
        top1 = new List<String>();

      // Each probe gets the next index, which matches the position of its description in top1, so
      // the progress callback marks the right item. Example: with three host names, indexes 0-2
      // are the TLS probes and 3-5 the plain ones.
      int     progressCounter = 0;

      foreach (ChannelType ct in cTypes)
      { 
        foreach (String urlNeme in hostNames)
        {
          if (top1 != null)
            top1.Add(urlNeme + " " + ct.ToString());

          // atypes and logins are passed as fresh arrays, so no probe shares them with another.
          asyncResult = _TestPOP3Authetification(_GetPOP3AccountTemplateSimple(urlNeme, _EmailAddress, _Password, ct), atypes.ToArray(), logins.ToArray(), progressCounter++);
          submittingList.Add(asyncResult);
        }
      }

      if (_ProgressCallback != null) 
        _ProgressCallback.SetProgressItemsDescription(top1.ToArray());

      // Probes that finished during submission are checked first; a state that isn't set yet
      // counts as no success.
      foreach (IAsyncResult ar in submittingList)
      { 
        Pop3AsyncState  ass = ar.AsyncState as Pop3AsyncState;

        if (_GetSubmitResult(ass))
        {
          detectedLogin = ass.Settings.POP3Login;
          return ass.Settings.POP3;
        }
      }

      // Each handle is an AutoResetEvent, so WaitAny resets the one it returns, and a probe wakes
      // this loop only once per signal.
      WaitHandle[]                wHandles          = submittingList.Select(a => a.AsyncWaitHandle).ToArray();
      HashSet<Int32>              handledPositions  = new HashSet<int>();
      while (true)
      { 
        // A 60-second gap with no signal ends the wait, and probes that haven't signalled are left
        // out of the result.
        Int32 handlePos = WaitHandle.WaitAny(wHandles, 60000);
        if (handlePos < 0 || handlePos == WaitHandle.WaitTimeout)
          break;

        handledPositions.Add(handlePos);
        // Once every probe has signalled the loop ends, and the last one is examined only by the
        // pass below.
        if (handledPositions.Count == wHandles.Length)
          break;

        // States recorded for rejected credentials carry no Settings, so they are skipped here
        // without throwing.
        Pop3AsyncState  ass = submittingList[handlePos].AsyncState as Pop3AsyncState;
        if (ass == null)
          continue;
        if (ass.Settings == null)
          continue;
        if (ass.Settings.POP3 == null)
          continue;
        // Inside the loop only a secure probe's success stops the wait early; plain successes are
        // left for the final pass, so a slower TLS probe can still win.
        if (ass.Settings.POP3.ChannelType != ChannelType.TLS && ass.Settings.POP3.ChannelType != ChannelType.STARTTLS)
          continue;
        if (_GetSubmitResult(ass))
          break;
      }

      ServerConnectionSettings   psRes = null;
      // Every signalled probe is checked again. A state for rejected credentials reaches
      // _GetSubmitResult here and throws InvalidCredentialException, unless a TLS success is
      // returned before it.
      foreach (Int32 ha in handledPositions)
      { 
        Pop3AsyncState  ass = submittingList[ha].AsyncState as Pop3AsyncState;
        if (ass == null)
          continue;
        if (_GetSubmitResult(ass))
        {
          if (ass.Settings.POP3.ChannelType == ChannelType.TLS)
          {
            detectedLogin = ass.Settings.POP3Login;
            return ass.Settings.POP3;
          }

          // Of the plain successes, only the first one met while enumerating the set is kept.
          if (psRes == null)
          {
            psRes = ass.Settings.POP3;
            detectedLogin = ass.Settings.POP3Login;
          }
        }
      }

      return psRes;
    }

    /*************************************************************************************/
    /*                           _GetSubmitResult                                        */
    /*************************************************************************************/
    private Boolean _GetSubmitResult(Pop3AsyncState submittingStateObject)
    {
      if (submittingStateObject == null)
        return false;

      // A probe that connected but didn't authenticate means the server answered and rejected
      // every combination; this is raised as an exception instead of counting as no result.
      if (!submittingStateObject.Successful && submittingStateObject.Connected)
        throw new InvalidCredentialException();

      return submittingStateObject.Successful;
    }
    /*************************************************************************************/
    /*                                    _GetPOP3AccountTemplateSimple                                */
    /*************************************************************************************/
    private ExternalMailServerAccountSettings _GetPOP3AccountTemplateSimple(String url, String emailAddress, String password, ChannelType channelType)
    {
      ExternalMailServerAccountSettings res = new ExternalMailServerAccountSettings()
      {
        POP3Password  = password
      , MailAddress   = emailAddress
      };

      res.POP3.Address          = url;
      res.POP3.ChannelType      = channelType;
      // Only TLS gets the implicit-TLS port 995; any other channel type gets 110.
      if (channelType == ChannelType.TLS)
        res.POP3.Port           = 995;
      else
        res.POP3.Port           = 110;

      return res;
    }

    /*************************************************************************************/
    /*                               _TestPOP3Authetification                             */
    /*************************************************************************************/
    private IAsyncResult _TestPOP3Authetification(ExternalMailServerAccountSettings pop3ServerSettings, AuthenticationType[] authenticationTypes, String[] logins, Int32 progress)
    {
      // Each call creates its own AsyncResult with _OnPop3ClientCallback as its callback.
      AsyncResult res = null;
      lock (this)
      { 
        if (res == null)
        {
          res = new AsyncResult();
          res.Callback = _OnPop3ClientCallback;
        }
      }
      // The event starts signalled; this wait consumes that signal, so the handle stays
      // unsignalled until the session's close calls CallCallback.
      res.AutoResetEvent.WaitOne();
      MonitoredThreadPoolLocalized.QueueUserWorkItem((a) =>
      {
        try
        {
          // The callback and the client reference each other so that OnCloseSession can dispose
          // the client.
          Pop3ClientCallback  p3cc  = new Pop3ClientCallback(pop3ServerSettings, res, authenticationTypes, logins, progress);
          Pop3Client          p3c   = new Pop3Client(p3cc);
          p3cc.Pop3Client           = p3c;
          // Only PLAIN connects without a wrapper; TLS probes use the SSL wrapper from the start
          // of the connection.
          TcpConnectionWrapper tw   = (pop3ServerSettings.POP3.ChannelType == ChannelType.PLAIN) ? TcpConnectionWrapper.NONE : TcpConnectionWrapper.SSL;
          p3c.OpenSession(pop3ServerSettings.POP3.Address, pop3ServerSettings.POP3.Port, tw);
          // The work item blocks until the session ends; exceptions are swallowed, so the probe
          // reports only through what its session close signals.
          p3c.WaitForSessions();
        }
        catch {}
      }, "InternetMail -> TestPOP3Authetification");

      return res;
    }

    /*************************************************************************************/
    /*                                    _OnPop3ClientCallback                                */
    /*************************************************************************************/
    private void _OnPop3ClientCallback(IAsyncResult ar)
    {
      // Runs on the probe's thread from CallCallback; if no Pop3AsyncState was recorded, no
      // progress item is marked.
      if (_ProgressCallback == null)
        return;

      Pop3AsyncState assO = ar.AsyncState as Pop3AsyncState;
      if (assO == null)
        return;

      _ProgressCallback.SetPositionCompleteState(assO.ProgressItemValue);
    }
  }
}

namespace Dravodor.InternetMail.POP3.Client.AutodetectionSupplier
{
  /// <summary>
  /// Completion signal shared between a probe and TryToAutodetect: the probe stores a
  /// Pop3AsyncState in AsyncState and calls CallCallback, and the waiter sees this through
  /// AsyncWaitHandle.
  /// </summary>
  internal class AsyncResult : IAsyncResult
  {
    AutoResetEvent                 _AutoResetEvent;

    public AsyncResult()
    {
      _AutoResetEvent               = new AutoResetEvent(true);
    }

    public AsyncCallback            Callback { get; set; }
    public Object                   AsyncState { get; set; }
    public AutoResetEvent           AutoResetEvent { get { return _AutoResetEvent; } }

    /// <summary>
    /// The same AutoResetEvent is exposed as the wait handle, so a wait that returns on it also
    /// resets it.
    /// </summary>
    public WaitHandle               AsyncWaitHandle { get { return _AutoResetEvent; } }
    public Boolean                  CompletedSynchronously { get { return false; } }
    public Boolean                  IsCompleted { get; set; }

    /// <summary>
    /// The event is set before the callback runs, so a waiter may wake and read AsyncState while
    /// the progress callback is still running.
    /// </summary>
    public void CallCallback()
    {
      IsCompleted = true;
      AutoResetEvent.Set();
      if (Callback != null)
        Callback(this);
    }
  }

  /*************************************************************************************/
  /*															                    Pop3AsyncState		  				    		                    */
  /*************************************************************************************/
  internal class Pop3AsyncState
  { 
    /// <summary>
    /// Successful means the session authenticated. Connected true with Successful false means the
    /// server was reached but rejected every combination, and then Settings is null.
    /// </summary>
    public Pop3AsyncState(ExternalMailServerAccountSettings settings, Boolean successful, Boolean connected, int progress)
    {
      Settings              = settings;
      Successful            = successful;
      ProgressItemValue     = progress;
      Connected             = connected;
    }

    public ExternalMailServerAccountSettings      Settings { get; private set; }
    public Boolean        Successful { get; private set; }
    /// <summary>
    /// Index of this probe's progress item, matching its description's position.
    /// </summary>
    public Int32          ProgressItemValue { get; set; }
    public Boolean        Connected { get; set; }

  }
  /*************************************************************************************/
  /*                               Pop3ClientCallback                                  */
  /*************************************************************************************/
  internal class Pop3ClientCallback : IPop3ClientCallback
  {
    private AsyncResult                     _AsyncResult;
    private ExternalMailServerAccountSettings _POP3Settings;
    private AuthenticationType[]            _AuthenticationTypes;
    /// <summary>
    /// Types that the server offers and _AuthenticationTypes also lists; filled on the first
    /// GetUserAuthenticationType call.
    /// </summary>
    private AuthenticationType[]            _ServerClientAuthenticationTypes;
    private String[]                        _Logins;
    /// <summary>
    /// Indexes into _ServerClientAuthenticationTypes and _Logins for the combination being tried;
    /// OnError advances them.
    /// </summary>
    private Int32                           _AuthTryCounter;
    private Int32                           _LoginTryCounter;
    /// <summary>
    /// Starts as NONE; after the first OnRequest it holds QUIT for the rest of the session.
    /// </summary>
    private Pop3ClientRequestType           _Request;
    private Int32                           _Progress;
    /*************************************************************************************/
    /*                                                  Pop3ClientCallback		  				    		      */
    /*************************************************************************************/
    public Pop3ClientCallback(ExternalMailServerAccountSettings pop3ServerSettings, AsyncResult asyncResult, AuthenticationType[] authenticationTypes, String[] logins, Int32 progress)
    {
      _AsyncResult          = asyncResult;
      _POP3Settings         = pop3ServerSettings;
      _AuthenticationTypes  = authenticationTypes;
      _Logins               = logins;
      _Progress             = progress;
    }

    /*************************************************************************************/
    /*                                       OnError		  				    		                    */
    /*************************************************************************************/
    public void OnError(IPop3ClientSession session, Pop3ClientState state, String text)
    {
      // Example with two common types and two logins: errors move the (type, login) pair from
      // (0,0) to (1,0), (0,1) and (1,1), and only the error after (1,1) falls through to the state
      // below. This relies on GetUserAuthenticationType having filled
      // _ServerClientAuthenticationTypes.
      if (state == Pop3ClientState.AUTHORIZATION)
      {
        if (_AuthTryCounter < _ServerClientAuthenticationTypes.Length - 1)
        {
          _AuthTryCounter++;
          session.BeginAuthentification();
          session.SingleLineParser.Reset();
          return;
        }
        else if (_LoginTryCounter < _Logins.Length - 1)
        {
          // The type index returns to the first type, so every type is tried with the next login.
          _AuthTryCounter = 0;
          _LoginTryCounter++;
          session.BeginAuthentification();
          session.SingleLineParser.Reset();
          return;
        }
        // State is recorded once no combination is left, so a probe that runs out of combinations
        // reports a reachable server with failed credentials.
        _AsyncResult.AsyncState = new Pop3AsyncState(null, false, true, _Progress);
      }

      // Errors outside authorization, including the NONE state used by _CompareAuthTypes, only
      // close the session and leave AsyncState as it was.
      session.IsClosing = true;
    }

    public void OnCreateSession(IPop3ClientSession session, out string hostname)
    {
      hostname = _POP3Settings.POP3.Address;
    }

    public string GetUserLogin(IPop3ClientSession session)
    {

      // While the current type is APOP, both the login and the password are handed over empty.
      if (_ServerClientAuthenticationTypes != null && _ServerClientAuthenticationTypes.Length > 0 
        && _ServerClientAuthenticationTypes[_AuthTryCounter] == AuthenticationType.APOP)
        return string.Empty;

      return _Logins[_LoginTryCounter];
    }

    public string GetUserPassword(IPop3ClientSession session)
    {
      if (_ServerClientAuthenticationTypes != null && _ServerClientAuthenticationTypes.Length > 0 
        && _ServerClientAuthenticationTypes[_AuthTryCounter] == AuthenticationType.APOP)
        return string.Empty;

      return _POP3Settings.POP3Password;
    }

    public AuthenticationType GetUserAuthenticationType(IPop3ClientSession session)
    {
      // The server's options are read lazily, on the first call.
      if (_ServerClientAuthenticationTypes == null)
        _CompareAuthTypes(session);

      // With no common type SIMPLE is returned; by then _CompareAuthTypes has already marked the
      // session as closing.
      if (_ServerClientAuthenticationTypes.Length == 0)
        return AuthenticationType.SIMPLE;

      return _ServerClientAuthenticationTypes[_AuthTryCounter];
    }

    public void OnRequest(IPop3ClientSession session, out Pop3ClientRequest request)
    {
      // Only the first request decides: an authenticated session records the working login and
      // type into the settings and reports success. Every request, including that first one, is
      // QUIT.
      if (_Request == Pop3ClientRequestType.NONE)
      {
        if (session.Authenticated)
        {
          // Example: with no explicit login and the second candidate accepted, POP3Login becomes
          // the full address.
          _POP3Settings.POP3Login             = _Logins[_LoginTryCounter];
          _POP3Settings.POP3.AuthenticationType = _ServerClientAuthenticationTypes[_AuthTryCounter];
          _AsyncResult.AsyncState = new Pop3AsyncState(_POP3Settings, true, true, _Progress);
        }

        _Request = Pop3ClientRequestType.QUIT;
      }
      request = new Pop3ClientRequest(_Request);
    }

    public void OnList(IPop3ClientSession session, IDictionary<int, int> messageSizes)
    {
    }

    public void OnTop(IPop3ClientSession session, byte[] segment)
    {
    }

    public void OnStat(IPop3ClientSession session, int messageTotalCount, int messageTotalSize)
    {
    }

    public void OnUidl(IPop3ClientSession session, IDictionary<int, string> messageUIDs)
    {
    }

    public void OnRetrive(IPop3ClientSession session, byte[] segment, bool isLastSegment)
    {
    }

    public TimeSpan SessionTimeout { get { return TimeSpan.FromSeconds(30); } }
    public Pop3Client   Pop3Client { get; set; }

    public void OnOpenSession(IPop3ClientSession session)
    {
    }

    /// <summary>
    /// This is the only place in this class where a probe signals completion, whether it succeeded
    /// or not.
    /// </summary>
    public void OnCloseSession(IPop3ClientSession session)
    {
      if (Pop3Client != null)
        Pop3Client.Dispose();

      if (_AsyncResult != null)
        _AsyncResult.CallCallback();
    }

    /*************************************************************************************/
    /*                                           OnSslAuthenticate		  				    		  */
    /*************************************************************************************/
    public void OnSslAuthenticate(IPop3ClientSession session, out X509CertificateCollection certificates, out SslProtocols enabledSslProtocols, out bool mutualAuthenticationRequired, out bool checkCertificateRevocation)
    {
      certificates                          = new X509CertificateCollection();
      // TLS 1.0 through 1.2 are allowed, no client certificate is offered, and revocation is
      // checked.
      enabledSslProtocols                   = SslProtocols.Tls | SslProtocols.Tls11 | SslProtocols.Tls12;
      mutualAuthenticationRequired          = false;
      checkCertificateRevocation            = true;
    }
    /*************************************************************************************/
    /*                                                 OnSslValidateCertificate                       */
    /*************************************************************************************/
    public bool OnSslValidateCertificate(IPop3ClientSession session, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
      // Any chain, name or availability error rejects the server certificate.
      return sslPolicyErrors == SslPolicyErrors.None;
    }
    /*************************************************************************************/
    /*                                                 OnSslSelectCertificate                         */
    /*************************************************************************************/
    public X509Certificate OnSslSelectCertificate(IPop3ClientSession session, string targetHost, X509CertificateCollection localCertificates, X509Certificate remoteCertificate, string[] acceptableIssuers)
    {
      return null;
    }
    /*************************************************************************************/
    /*                                           _CompareAuthTypes                                          */
    /*************************************************************************************/
    private void _CompareAuthTypes(IPop3ClientSession session)
    {
      // Server options are mapped to authentication types, then narrowed to those the caller
      // allowed.
      List<AuthenticationType>      srtAu   = new List<AuthenticationType>();
      if (session.GetOptionSupported(Pop3ClientOptions.USER))
        srtAu.Add(AuthenticationType.SIMPLE);
      if (session.GetOptionSupported(Pop3ClientOptions.AUTH_LOGIN))
        srtAu.Add(AuthenticationType.LOGIN);
      if (session.GetOptionSupported(Pop3ClientOptions.CRAM_MD5))
        srtAu.Add(AuthenticationType.CRAM_MD5);
      if (session.GetOptionSupported(Pop3ClientOptions.APOP))
        srtAu.Add(AuthenticationType.APOP);
      if (session.GetOptionSupported(Pop3ClientOptions.AUTH_PLAIN))
        srtAu.Add(AuthenticationType.PLAIN);
      if (session.GetOptionSupported(Pop3ClientOptions.AUTH_DRAVODOR_MD5))
        srtAu.Add(AuthenticationType.DRAVODOR_MD5);

      _ServerClientAuthenticationTypes 
        = Sets.Intersect(srtAu, _AuthenticationTypes).ToArray();

      // An empty intersection is reported with state NONE, so OnError closes the session instead
      // of retrying.
      if (_ServerClientAuthenticationTypes.Length == 0)
        OnError(session, Pop3ClientState.NONE, "Нет совпадающих типов авторизации");
    }
  }
}
