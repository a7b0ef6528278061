// Gap: ChannelsController reads the mail server's and each inbound SMTP channel's "address translation
// list" ("key;value" strings) into these; no part holds the class. SMTPInboundChannel applies them to
// recipient addresses.
namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.MailServer.Channels.SMTP
{
    /// <summary>
    /// One entry of an address translation list: mail for the address Key is delivered to Value.
    /// </summary>
    internal class AddressTranslation
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
