using DS;
using System;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.InternetMail.Settings;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
  /// <summary>
  /// Finds and tests mail server settings; disposable, so callers must release it after use.
  /// </summary>
  public interface IAutodetectSupplier : IDisposable
  {
    IPasswordChanger PasswordChanger { get; }

    #region Pop3

    /// <summary>
    /// Detects the settings POP3.
    /// Important: This method also checks the passed parameters (login and password)!
    /// </summary>
    /// <param name="login">Encrypted login.</param>
    /// <param name="emailAddress">The email address.</param>
    /// <param name="scrambledPassword">Enscrambled password.</param>
    /// <param name="progressCallBack">For progress and cancelling.</param>
    /// <returns>Returns the POP3 and SMTP Settings.</returns>
    /// <exception cref="System.ArgumentException">When the account already exists.</exception>
    /// <exception cref="System.ArgumentNullException">loginWithDomain or emailAddress or password is null.</exception>
    ExternalMailServerAccountSettings Autodetect(string login, string emailAddress, byte[] scrambledPassword, DS.IAsyncProgressCallback progressCallBack);

    /// <summary>
    /// Tests the settings for POP3.
    /// </summary>
    /// <param name="login">Enscrambled login.</param>
    /// <param name="scrambledPassword">Enscrambled password.</param>
    /// <param name="settings">The POP3/SMTP settings.</param>
    /// <param name="progressCallBack">For progress and cancelling.</param>
    void TestSettings(string login, byte[] scrambledPassword, ExternalMailServerAccountSettings settings, DS.IProgressCallbackEx progressCallBack);

    #endregion

    #region IMAP

    /// <summary>
    /// Detects the settings IMAP.
    /// Important: This method also checks the passed parameters (login and password)!
    /// </summary>
    /// <param name="login">Encrypted login.</param>
    /// <param name="emailAddress">The email address.</param>
    /// <param name="scrambledPassword">Enscrambled password.</param>
    /// <param name="progressCallBack">For progress and cancelling.</param>
    /// <returns>Returns the IMAP and SMTP Settings.</returns>
    /// <exception cref="System.ArgumentException">When the account already exists.</exception>
    /// <exception cref="System.ArgumentNullException">loginWithDomain or emailAddress or password is null.</exception>
    MailServerAccountSettingsIMAP AutodetectIMAP(string login, string emailAddress, byte[] scrambledPassword, DS.IAsyncProgressCallback progressCallBack);

    /// <summary>
    /// Tests the settings for.
    /// </summary>
    /// <param name="accountOID">The account OID.</param>
    /// <param name="progressCallBack">For progress and cancelling.</param>
    /// <exception cref="System.InvalidOperationException">When password decryption fails.</exception>
    /// <exception cref="System.ArgumentException">When pop3 account with OID was not found.</exception>
    /// <exception cref="System.ArgumentNullException">When accountOID is null.</exception>
    void TestSettings(OID accountOID, DS.IProgressCallbackEx progressCallBack);

    /// <summary>
    /// Tests the settings IMAP.
    /// </summary>
    /// <param name="login">Enscrambled login.</param>
    /// <param name="scrambledPassword">Enscrambled password.</param>
    /// <param name="settings">The IMAP/SMTP settings.</param>
    /// <param name="progressCallBack">For progress and cancelling.</param>
    void TestSettingsIMAP(string login, byte[] scrambledPassword, MailServerAccountSettingsIMAP settings, DS.IProgressCallbackEx progressCallBack);

    /// <summary>
    /// Tests the settings for.
    /// </summary>
    /// <param name="accountOID">The account OID.</param>
    /// <param name="progressCallBack">For progress and cancelling.</param>
    /// <exception cref="System.InvalidOperationException">When password decryption fails.</exception>
    /// <exception cref="System.ArgumentException">When IMAP account with OID was not found.</exception>
    /// <exception cref="System.ArgumentNullException">When accountOID is null.</exception>
    void TestSettingsIMAP(OID accountOID, DS.IProgressCallbackEx progressCallBack);
    #endregion
  }
}
