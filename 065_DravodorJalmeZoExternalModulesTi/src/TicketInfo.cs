/*
 * Carries what CreateTicket returns: the ticket OID, its pass key, its URL and the user to operate
 * as.
 */
using System;


namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication 
{
    [Serializable]
    public class TicketInfo
    {
        public DS.OID TicketID { get; set; }
        public string TicketPassKey { get; set; }
        public string URL { get; set; }
        public DS.OID UserForOperation { get; set; }

        public TicketInfo() {}
    }
}
