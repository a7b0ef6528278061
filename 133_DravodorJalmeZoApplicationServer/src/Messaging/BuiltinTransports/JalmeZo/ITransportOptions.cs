/*
 * Options for the built-in transport; the only option is whether it is enabled.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Messaging.BuiltinTransports.JalmeZo
{
    internal interface ITransportOptions
    {
        bool TransportEnabled { get; }
    }
}
