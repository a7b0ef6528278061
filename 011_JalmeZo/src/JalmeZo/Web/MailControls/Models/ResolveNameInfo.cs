/*
 * Holds the outcome of resolving one entered name: resolved flag, matched addresses and the
 * unresolved entry.
 */
using Dravodor.JalmeZo.ApplicationServer.Messaging;

namespace JalmeZo.Web.MailControls.Models
{
    public class ResolveNameInfo
    {
        public string Name { get; set; }

        public bool Resolved { get; set; }

        public AddressDescription[] Address { get; set; }

        public AddressDescription NotResolved { get; set; }
    }
}
