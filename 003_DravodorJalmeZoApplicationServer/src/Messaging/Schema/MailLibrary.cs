/*
 * Holds the mail library's identifier and two attribute tags. These tags are built from numeric
 * literals with PropertyTag.FromUInt32 rather than parsed from strings.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.Schema
{
    public static class MailLibrary
    {
        public static readonly DS.OID LibraryMailID = Converters.OID.FromString("000000040042932FF6534177A344642755A116CC");

        public static class Attributes
        {
            public static class DoNotSendReadReport
            {
                public static TPropertyTag Tag = PropertyTag.FromUInt32(0x9002000B);
            }
            public static class BlockSendMessagesToTheInternalAddressesJalmeZo
            {
                /// <summary>
                /// Only this attribute has a display name; DoNotSendReadReport has just a tag.
                /// </summary>
                public const string Name = "Deny send messages to the internal addresses JalmeZo";
                public static TPropertyTag Tag = PropertyTag.FromUInt32(0x9003000B);
            }

        }


    }
}
