/*
 * Declares how tickets are issued: an email and an object to open yield a TicketInfo, and the
 * manager is disposable.
 */
using System;


namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication 
{
    public interface ITicketManager : IDisposable
    {
        TicketInfo CreateTicket(string email, DS.OID objectForOpen);
    }
}
