/*
 * Declares a disposable supplier whose one operation changes a channel's domain name, given the
 * old and new domain names.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Interfaces
{
  public interface IInternetMailTransportSupplier : IDisposable
  {
    void ChangeDomainNameOfUsers(DS.OID channelOID, string oldDomainName, string newDomainName, bool changeDomainNameOfUsers);
  }
}
