/*
 * Exposes the server certificate descriptions of a disposable channels supplier.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
  public interface IChannelsSupplier : IDisposable
  {
    ServerSertificateDescription[] ExistsSertificates { get; }

  }
}
