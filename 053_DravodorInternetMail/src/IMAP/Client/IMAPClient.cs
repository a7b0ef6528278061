/*
 * Wraps a MailKit ImapClient. It logs in with the first working login from a list, lists the inbox
 * under keys built from that login and each server UID, and fetches one message's raw bytes by
 * key. Connect must run first, and reading MessagesOnServer fills the key-to-UID map that
 * GetMailMessage needs. Disconnect drops both caches, so they are rebuilt after the next
 * connection. When an AsyncResult is supplied, Connect reports through it once, either on the
 * first successful login or after the logins end in an error.
 */
using System;
using System.Collections.Generic;
using System.IO;

using MailKit;
using MailKit.Net.Imap;
using MailKit.Search;
using MimeKit;

using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.IO;
using Dravodor.InternetMail.Settings;
using Dravodor.InternetMail.IMAP.Client.AutodetectionSupplier;

namespace Dravodor.InternetMail.IMAP.Client
{
  /*************************************************************************************/
  /*                                    IMAPClient                                     */
  /*************************************************************************************/
  public class IMAPClient
  {
    /// <summary>
    /// Optional: only the four-argument constructor sets it, and Connect reports through it only
    /// when it is non-null.
    /// </summary>
    private AsyncResult                               _AsyncResult;
    private ExternalMailServerAccountSettingsIMAP     _IMAPSettings;
    /// <summary>
    /// Logins tried in order by Connect; the one that authenticates is written back into
    /// _IMAPSettings.IMAPLogin.
    /// </summary>
    private String[]                                  _Logins;
    /// <summary>
    /// Passed unchanged into every state object Connect builds.
    /// </summary>
    private Int32                                     _Progress;
    private ImapClient                                _OClient;
    private String                                    _LastError;
    /// <summary>
    /// Messages keyed by "login-uid", filled lazily by MessagesOnServer; _MessageUniqueIds maps the
    /// same keys back to server UIDs.
    /// </summary>
    private Dictionary<String, IMAPMessage>           _IMAPMessages;
    private Dictionary<String, UniqueId>              _MessageUniqueIds;

    /// <summary>
    /// Tries only the login already held in the settings and reports to no AsyncResult.
    /// </summary>
    public IMAPClient(ExternalMailServerAccountSettingsIMAP imapServerSettings)
    {
      _IMAPSettings         = imapServerSettings;
      _Logins               = new String[] { imapServerSettings.IMAPLogin };
    }

    public IMAPClient(ExternalMailServerAccountSettingsIMAP imapServerSettings, AsyncResult asyncResult, String[] logins, Int32 progress)
    {
      _AsyncResult          = asyncResult;
      _IMAPSettings         = imapServerSettings;
      _Logins               = logins;
      _Progress             = progress;
    }

    /*************************************************************************************/
    /*                                       Connect                                     */
    /*************************************************************************************/
    public void Connect(String address, Int32 port, Boolean useSSLConnection, Boolean checkCertificateRevocation)
    {
      for (Int32 i = 0; i < _Logins.Length; i++)
      {
        // Cleared on every attempt, so a successful login leaves it empty even when earlier logins
        // failed; after the loop it holds error text only if no attempt succeeded.
        LastError             = String.Empty;
        try
        {
          // Each attempt starts from a fresh client, so no connection state from a previous
          // attempt carries over.
          if (_OClient != null)
            _OClient.Dispose();
          _OClient                            = new ImapClient();
          _OClient.CheckCertificateRevocation = checkCertificateRevocation;
          _OClient.Connect(address, port, useSSLConnection);
          _OClient.Authenticate(_Logins[i], _IMAPSettings.IMAPPassword);
          // Recorded only after Authenticate returns, so the settings hold the login that worked;
          // MessagesOnServer later builds its keys from it.
          _IMAPSettings.IMAPLogin             = _Logins[i];
          if (_AsyncResult != null)
          {
            _AsyncResult.AsyncState           = new IMAPAsyncState(_IMAPSettings, true, true, _Progress);
            _AsyncResult.CallCallback();
          }
          break;
        }
        catch (Exception ex)
        {
          // Any failure, in connecting or in authenticating, moves on to the next login.
          _LastError          = ex.ToString();
        }
      }
      // When every login failed, the result is signalled as failed so that a waiting detector
      // sees it.
      if (!String.IsNullOrEmpty(_LastError) && _AsyncResult != null)
      {
        _AsyncResult.AsyncState               = new IMAPAsyncState(_IMAPSettings, false, false, _Progress);
        _AsyncResult.CallCallback();
      }
    }

    public String LastError
    {
      get { return _LastError; }
      set { _LastError = value; }
    }

    /*************************************************************************************/
    /*                                      Disconnect                                   */
    /*************************************************************************************/
    public void Disconnect()
    {
      if (_OClient == null)
        return;

      // Passing true makes MailKit send LOGOUT before closing the connection.
      _OClient.Disconnect(true);
      _OClient              = null;
      // Both caches are dropped so that a later MessagesOnServer call lists the inbox again for
      // the new connection.
      if (_IMAPMessages != null)
        _IMAPMessages.Clear();
      _IMAPMessages         = null;
      if (_MessageUniqueIds != null)
        _MessageUniqueIds.Clear();
      _MessageUniqueIds     = null;
    }

    /*************************************************************************************/
    /*                                   MessagesOnServer                                */
    /*************************************************************************************/
    public IMAPMessage[] MessagesOnServer
    {
      get
      {
        // The cache is rebuilt only when it is empty; a filled cache is returned without
        // contacting the server, so later arrivals stay unseen until Disconnect resets it.
        if (_IMAPMessages == null || _IMAPMessages.Count == 0)
        {
          _IMAPMessages       = new Dictionary<String, IMAPMessage>();
          _MessageUniqueIds   = new Dictionary<String, UniqueId>();

          // The new empty dictionaries stay in place when there is no connection or the inbox is
          // empty, so the next read tries again and GetMailMessage returns null meanwhile.
          if (_OClient == null || !_OClient.IsConnected)
            return null;

          _OClient.Inbox.Open(FolderAccess.ReadOnly);
          IList<UniqueId>   uids = _OClient.Inbox.Search(SearchQuery.All);
          if (uids == null || uids.Count == 0)
            return null;

          foreach (UniqueId uid in uids)
          {
            IMAPMessage     message = new IMAPMessage();
            // Example: login "box" and UID 17 give the key "box-17".
            String          uidl    = String.Format("{0}-{1}", _IMAPSettings.IMAPLogin, uid);
            message.MessageUIDL     = uidl;
            _IMAPMessages[uidl]     = message;
            _MessageUniqueIds[uidl] = uid;
          }
        }

        return Sets.GetValueArray(_IMAPMessages);
      }
    }

    /*************************************************************************************/
    /*                                    GetMailMessage                                 */
    /*************************************************************************************/
    public Byte[] GetMailMessage(String messageUIDL)
    {
      // Only keys produced by an earlier MessagesOnServer read can be resolved; otherwise the
      // method returns null at once.
      if (_MessageUniqueIds == null || _MessageUniqueIds.Count == 0)
        return null;

      UniqueId    uid;
      if (_MessageUniqueIds.TryGetValue(messageUIDL, out uid))
      {
        // Any exception from the fetch or the file handling yields null instead of propagating.
        try
        {
          if (_OClient == null || !_OClient.IsConnected)
            return null;

          // The inbox is opened read-only, so fetching doesn't change message flags on the server.
          _OClient.Inbox.Open(FolderAccess.ReadOnly);
          MimeMessage   mimeMessage = _OClient.Inbox.GetMessage(uid);
          if (mimeMessage == null)
            return null;

          // The message is written to a temporary .eml file named after the UID and then read back
          // to get its serialized bytes.
          String        tempFolder  = TempFolder.CreateTempFolder("Dravodor-On-Line", "IMAP_MESS");
          Byte[]        data;
          try
          {
            String      filePath    = Path.Combine(tempFolder, uid.Id + ".eml");
            mimeMessage.WriteTo(filePath);
            data                    = File.ReadAllBytes(filePath);
          }
          finally
          {
            // A failure to delete the folder is ignored, so the bytes already read are still
            // returned.
            try
            {
              Directory.Delete(tempFolder, true);
            }
            catch {}
          }

          return data;
        }
        catch {}
      }

      return null;
    }
  }
}
