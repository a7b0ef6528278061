using System;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
  /// <summary>
  /// Transport entry point, exposing its certificate manager; disposable.
  /// </summary>
  public interface IInternetMailTransport : IDisposable
  {
    /// <summary>
    /// /Gets the certificate manager.
    /// </summary>
    IChannelsSupplier CertificateManager { get; }

  }
}
