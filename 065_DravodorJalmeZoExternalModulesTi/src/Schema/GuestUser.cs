
/*
 * Holds the login name and the fixed OID of the account used for ticket authentication.
 */
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Schema
{
    public static class GuestUser
    {
        public const string GuestUserLogin = "Ticket authentication account";

        public static DS.OID GuestUserID = OID.FromString("00000000CF64ADF47C9741DDA26DAC68EAF0F7D5");
    }
}
