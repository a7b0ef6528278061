namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Transport
{
    /// <summary>
    /// Interface that defines mechanism to supply messaging transports providers external modules
    /// </summary>
    public interface IProvidersSupplier
    {
        /// <summary>
        /// Gets external module providers of messaging transports
        /// </summary>
        IProvider[] Providers { get; }
    }

    /// <summary>
    /// Static class that contains external module interface name for messaging transport providers
    /// </summary>
    public static class ProvidersSupplier
    {
        /// <summary>
        /// External module interface name for messaging transport providers
        /// </summary>
        public const string ExternalModuleInterfaceName = "Messaging Transports Supplier";
    }
}
