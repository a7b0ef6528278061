/*
 * Declares a login step and three lookups, each returning an IPasswordChanger for one stored
 * password of the external account that an OID identifies.
 */
using Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
  public interface ISecuritySupplier
  {
    /// <summary>
    /// Logins this instance.
    /// </summary>
    void Login();

    IPasswordChanger QueryExternalAccountPop3PwdSecurePropertyChanger(DS.OID accountOid);

    IPasswordChanger QueryExternalAccountSmtpPwdSecurePropertyChanger(DS.OID accountOid);

    IPasswordChanger QueryExternalAccountIMAPPwdSecurePropertyChanger(DS.OID accountOid);
  }

}
