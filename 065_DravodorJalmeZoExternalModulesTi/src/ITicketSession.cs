
/*
 * Gives the email and the ticket OID that belong to a ticket session.
 */
namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication
{
    public interface ITicketSession
    {
        string TicketEmail
        {
            get;
        }
        DS.OID Ticket { get; }
    }
}
