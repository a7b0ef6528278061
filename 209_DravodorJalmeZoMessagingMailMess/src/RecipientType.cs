using System;



namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting
{
    /// <summary>
    /// Describes the message Recipient type.
    /// </summary>
    [Flags]
    public enum RecipientType
    {
        /// <summary>
        /// Zero, so HasFlag(Originator) is always true; compare the low bits instead.
        /// </summary>
        Originator = 0x00000000,
        To = 0x00000001,
        CC = 0x00000002,
        /// <summary>
        /// Three equals To | CC, so test roles by equality.
        /// </summary>
        Bcc = 0x00000003,
        /// <summary>
        /// A resource (room, equipment) invited to a meeting; listed with To but not reported on.
        /// Not a MAPI code.
        /// </summary>
        Resource = 0x00000004,
        P1 = 0x10000000,
        /// <summary>
        /// Sign bit, so the value is negative.
        /// </summary>
        Submitted = unchecked((int)0x80000000),
        /// <summary>
        /// All bits set, so it matches every flag.
        /// </summary>
        Undefined = -1
    }
}
