/*
 * Finds working IMAP settings for a mail address by trying many host and security combinations in
 * parallel. AutodetectSupplier builds candidate host names from the address's domain and its DNS
 * results. It queues one background connection test per host, with SSL on port 993 tried before
 * plain on 143. Each test owns an AsyncResult whose event and callback fire when it ends; its
 * AsyncState carries an IMAPAsyncState with the outcome and the progress index. TryToAutodetect
 * waits on all the events, stops at a success or after a minute with no signal, and prefers an SSL
 * result.
 */
using System;

using Dravodor.InternetMail.Settings;
using System.Threading;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.InternetMail.Protocols.DNS;
using Dravodor.TemplateLibrary;
using System.Collections.Generic;
using System.Net.Security;
using System.Security.Authentication;
using System.Linq;
using Dravodor.InternetMail.IMAP.Client.AutodetectionSupplier;

namespace Dravodor.InternetMail.IMAP.Client.AutodetectionSupplier
{
  /// <summary>
  /// Completion token for one connection test; its wait handle and AutoResetEvent are the same
  /// object, so a signal from CallCallback wakes WaitAny in TryToAutodetect.
  /// </summary>
  public class AsyncResult: IAsyncResult
  {
    private AutoResetEvent _AutoResetEvent;
    public AsyncResult()
    {
      // Created signalled; _TestIMAPAuthetification consumes that signal with WaitOne at once,
      // leaving the event unset until CallCallback runs.
      _AutoResetEvent = new AutoResetEvent(true);
    }

    public AsyncCallback Callback
    {
      get;
      set;
    }

    public object AsyncState
    {
      get;
      set;
    }

    public AutoResetEvent AutoResetEvent
    {
      get { return _AutoResetEvent; }
    }

    public WaitHandle AsyncWaitHandle
    {
      get { return _AutoResetEvent; }
    }

    public bool CompletedSynchronously
    {
      get { return false; }
    }

    public bool IsCompleted
    {
      get;
      set;
    }

    /// <summary>
    /// Marks completion before signalling, so a woken waiter already sees IsCompleted; the callback
    /// then runs on the caller's thread.
    /// </summary>
    public void CallCallback()
    {
      IsCompleted = true;
      AutoResetEvent.Set();
      if (Callback != null)
      {
        Callback(this);
      }
    }
  }


  /// <summary>
  /// Outcome of one test: Successful means a login worked, Connected means the server answered;
  /// ProgressItemValue is the test's index in the progress list.
  /// </summary>
  internal class IMAPAsyncState
  {
    public IMAPAsyncState(ExternalMailServerAccountSettingsIMAP settings, bool successful, bool connected, int progress)
    {
      Settings = settings;
      Successful = successful;
      ProgressItemValue = progress;
      Connected = connected;
    }

    public ExternalMailServerAccountSettingsIMAP Settings
    {
      get;
      private set;
    }

    public bool Successful
    {
      get;
      private set;
    }

    public int ProgressItemValue
    {
      get;
      set;
    }

    public bool Connected
    {
      get;
      set;
    }
  }
}

namespace Dravodor.InternetMail.IMAP.Client.AutodetectSupplier
{
  public class AutodetectSupplier
  {
    string _Login;
    string _Password;
    string _EmailAddress;
    string _EmailAddressBox;
    string _EmailAddressUrl;
    IProgressCallback _ProgressCallback;


    public AutodetectSupplier(string login, string emailAddress, string password, IProgressCallback progressCallback)
    {
      _Login = login;
      _EmailAddress = emailAddress;
      _Password = password;
      string[] e = emailAddress.Split('@');
      if (e.Length > 0)
      {
        _EmailAddressBox = e[0];
      }
      else
      {
        _EmailAddressBox = String.Empty;
      }
      if (e.Length > 1)
      {
        _EmailAddressUrl = e[1];
      }
      else
      {
        _EmailAddressUrl = String.Empty;
      }
      _ProgressCallback = progressCallback;
    }

    private string[] _GetExpectedServerNames(string emailAddressUrl)
    {
      // Keys act as a set, so a resolved address equal to a built name is tried only once; the
      // values are unused.
      Dictionary<string, object> dictionary = new Dictionary<string, object>();
      dictionary["imap." + emailAddressUrl] = null;
      dictionary["imap.mail." + emailAddressUrl] = null;
      dictionary[emailAddressUrl] = null;
      dictionary["imap-mail." + emailAddressUrl] = null;
      // Host addresses found by DNS for the domain are added as extra candidates.
      string[] hostAddress = DNSHostResolver.ResolveHost(emailAddressUrl, false);
      foreach (string address in hostAddress)
      {
        dictionary[address] = null;
      }
      return Sets.GetKeyArray(dictionary);
    }


    public ServerConnectionSettingsIMAP TryToAutodetect(out string detectedLogin)
    {
      List<IAsyncResult> imapClients = new List<IAsyncResult>();
      detectedLogin = string.Empty;
      IAsyncResult lastResult = null;

      string[] serversAddresses = _GetExpectedServerNames(_EmailAddressUrl);
      // SSL comes first, so SSL tests get the lower indices and progress numbers.
      bool[] sslConnectionTypes = new bool[] { true, false };

      List<string> logins = new List<string>();
      // Without an explicit login, both the part before '@' and the whole address are passed to
      // each test as login candidates.
      if (String.IsNullOrEmpty(_Login))
      {
        logins.Add(_EmailAddressBox);
        logins.Add(_EmailAddress);
      }
      else
      {
        logins.Add(_Login);
      }
      List<string> progressItemsDescriptions = null;
      if (_ProgressCallback != null)
      {
        progressItemsDescriptions = new List<string>();
      }


      int progress = 0;
      foreach (var connectionType in sslConnectionTypes)
      {
        foreach (string serverAddress in serversAddresses)
        {
          if (progressItemsDescriptions != null)
          {
            progressItemsDescriptions.Add(String.Format("{0} SSL - {1}", serverAddress, connectionType));
          }
          // progress++ gives each test a distinct index 0..n-1 in the same order as its
          // description, so SetPositionCompleteState can match them.
          lastResult = _TestIMAPAuthetification(_GetIMAPAccountTemplateSimple(serverAddress, _EmailAddress, _Password, connectionType, true), logins.ToArray(), progress++);
          imapClients.Add(lastResult);
        }
      }

      if (_ProgressCallback != null)
      {
        _ProgressCallback.SetProgressItemsDescription(progressItemsDescriptions.ToArray());
      }

      // Tests that have already filled in their state are checked first; _GetSubmitResult may
      // throw here for a server that rejected the logins.
      foreach (IAsyncResult iar in imapClients)
      {
        IMAPAsyncState iass = iar.AsyncState as IMAPAsyncState;
        if (_GetSubmitResult(iass))
        {
          detectedLogin = ((MailServerAccountSettingsIMAP)iass.Settings).IMAPLogin;
          return ((MailServerAccountSettingsIMAP)iass.Settings).IMAP;
        }
      }
      // Entries in ase line up with imapClients, so the index returned by WaitAny selects the
      // matching test.
      WaitHandle[] ase = imapClients.Select(a => a.AsyncWaitHandle).ToArray();
      HashSet<int> processedConnections = new HashSet<int>();
      int whi;
      do
      {
        // Each auto-reset event is consumed when WaitAny returns it, so a finished test is
        // reported once; a 60-second gap with no completion ends the wait.
        whi = WaitHandle.WaitAny(ase, 60000);
        if (whi < 0 || whi == WaitHandle.WaitTimeout)
        {
          break;
        }
        processedConnections.Add(whi);
        // Once every test has reported, the loop ends; the final pass below evaluates all of them,
        // including this last one.
        if (processedConnections.Count == ase.Length)
        {
          break;
        }
        IMAPAsyncState ias = imapClients[whi].AsyncState as IMAPAsyncState;
        if (ias != null && ias.Settings != null && ((MailServerAccountSettingsIMAP)ias.Settings).IMAP != null)
        {
          if (_GetSubmitResult(ias))
          {
            break;
          }
        }
      }
      while (true);

      ServerConnectionSettingsIMAP serverSettings = null;
      // Only tests that signalled are considered: the first SSL success is returned at once,
      // otherwise the first plain success met is kept; null means none worked.
      foreach (int index in processedConnections)
      {
        IMAPAsyncState ias = imapClients[index].AsyncState as IMAPAsyncState;
        if (ias != null)
        {
          if (_GetSubmitResult(ias))
          {
            detectedLogin = ((MailServerAccountSettingsIMAP)ias.Settings).IMAPLogin;
            if (((MailServerAccountSettingsIMAP)ias.Settings).IMAP.UseSSLConnection == true)
            {
              return ((MailServerAccountSettingsIMAP)ias.Settings).IMAP;
            }
            if (serverSettings == null)
            {
              serverSettings = ((MailServerAccountSettingsIMAP)ias.Settings).IMAP;
            }
          }
        }
      }
      return serverSettings;
    }

    private bool _GetSubmitResult(IMAPAsyncState submittingStateObject)
    {
      if (submittingStateObject == null)
        return false;
      // A connected but unsuccessful test means the server was reached but refused the
      // credentials, so the search aborts with an exception instead of trying other hosts.
      if (!submittingStateObject.Successful && submittingStateObject.Connected)
      {
        throw new InvalidCredentialException();
      }

      return submittingStateObject.Successful;
    }

    private ExternalMailServerAccountSettingsIMAP _GetIMAPAccountTemplateSimple(string url, string emailAddress, string password, bool useSSLConection, bool checkCertificateRevocation)
    {

      ExternalMailServerAccountSettingsIMAP imapSettings = new ExternalMailServerAccountSettingsIMAP() { IMAPPassword = password, MailAddress = emailAddress };
      imapSettings.IMAP.Address = url;
      imapSettings.IMAP.UseSSLConnection = useSSLConection;
      // 143 and 993 are the standard IMAP and IMAP-over-SSL ports.
      imapSettings.IMAP.Port = 143;
      imapSettings.IMAP.CheckCertificateRevocation = checkCertificateRevocation;
      if (useSSLConection)
      {
        imapSettings.IMAP.Port = 993;
      }
      return imapSettings;
    }

    private IAsyncResult _TestIMAPAuthetification(ExternalMailServerAccountSettingsIMAP imapServerSettings, string[] logins, int progress)
    {
      AsyncResult imapClient = null;
      lock (this)
      {
        if (null == imapClient)
        {
          imapClient = new AsyncResult();
          imapClient.Callback = _OnIMAPClientCallback;
        }
      }
      // Resets the event's initial signal so it is only set again when this test completes.
      imapClient.AutoResetEvent.WaitOne();
      // The connection runs on a pool thread; this method returns the token without waiting.
      MonitoredThreadPoolLocalized.QueueUserWorkItem(a =>
      {
        try
        {
          IMAPClient c = new IMAPClient(imapServerSettings, imapClient, logins, progress);
          c.Connect(imapServerSettings.IMAP.Address, imapServerSettings.IMAP.Port, imapServerSettings.IMAP.UseSSLConnection, imapServerSettings.IMAP.CheckCertificateRevocation);
        }
        catch
        {
          // A failed connect records a failure that is neither successful nor connected, unless a
          // state was already stored, and still signals so the waiter is not left hanging.
          if (imapClient.AsyncState == null)
          {
            imapClient.AsyncState = new IMAPAsyncState(imapServerSettings, false, false, progress);
          }
          imapClient.CallCallback();
        }
      }, "InternetMail -> TestIMAPAuthetification");
      return imapClient;
    }

    /// <summary>
    /// Runs on the test's thread when it completes and ticks that test's progress item as done.
    /// </summary>
    private void _OnIMAPClientCallback(IAsyncResult ar)
    {
      if (_ProgressCallback == null)
      {
        return;
      }
      var state = ar.AsyncState as IMAPAsyncState;
      if (state == null)
        return;
      _ProgressCallback.SetPositionCompleteState(state.ProgressItemValue);
    }
  }
}
