using DS;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
  /// <summary>
  /// Reads a user's mail addresses, split into external and internal accounts.
  /// </summary>
  public interface IUsersAddressesManager
  {
    /// <summary>
    /// /Gets the high priority external mail account.
    /// </summary>
    /// <param name="userOID">The user OID.</param>
    AddressDescription2 GetHighestPriorityExternalMailAccount(OID userOID);

    /// <summary>
    /// /Gets the high priority internal mail account.
    /// </summary>
    /// <param name="userOID">The user OID.</param>
    AddressDescription2 GetHighestPriorityInternalMailAccount(OID userOID);

    /// <summary>
    /// Lists every external account of the user, not just the highest-priority one.
    /// </summary>
    AddressDescription2[] GetExternalMailAccounts(OID userOID);

    AddressDescription2[] GetInternalMailAccounts(OID userOID);
  }
}
