/*
 * Holds the license key string of the ticket authentication module.
 */
namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Schema
{
    public static class Licensing
    {
        public const string LicenseKey = "TicketAuthentication";
    }
}
