
/*
 * Holds the name string of the ticket authentication module.
 */
namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Schema
{
    public static class ExternalModule
    {
        public const string Name = "TicketAuthentication";
    }
}
