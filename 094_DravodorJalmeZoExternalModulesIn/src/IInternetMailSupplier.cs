/*
 * Declares a single check that reports whether a given address exists.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
  public interface IInternetMailSupplier
  {
    bool AddressExist(string address);
  }
}
