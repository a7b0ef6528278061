/*
 * Declares a parameterless void delegate, so handlers receive no sender or change details.
 */
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.ServerAddresses
{
    public delegate void AddressListChangedEventHandler();
}
