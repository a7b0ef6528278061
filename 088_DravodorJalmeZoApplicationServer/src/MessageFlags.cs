using System;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    /// <summary>
    /// Constants for the PR_MESSAGE_FLAGS property
    /// </summary>
    [Flags]
    public enum MessageFlags: uint
    {
        /// <summary>
        /// No flags
        /// </summary>
        None = 0,
        /// <summary>
        /// The message is marked as having been read.
        /// </summary>
        MSGFLAG_READ = 0x00000001,
        /// <summary>
        /// The message has not been modified since being read.
        /// </summary>
        MSGFLAG_UNMODIFIED = 0x00000002,
        /// <summary>
        /// The contents of the message are being submitted to the MTA. 
        /// </summary>
        MSGFLAG_SUBMIT = 0x00000004,
        /// <summary>
        /// The message has not been sent. 
        /// </summary>
        MSGFLAG_UNSENT = 0x00000008,
        /// <summary>
        /// The message has an attachment.
        /// </summary>
        MSGFLAG_HASATTACH = 0x00000010,
        /// <summary>
        /// The sender generated the message.
        /// </summary>
        MSGFLAG_FROMME = 0x00000020,
        /// <summary>
        /// The message is an FAI message.
        /// </summary>
        MSGFLAG_ASSOCIATED = 0x00000040,
        /// <summary>
        /// The client uses this flag to indicate that a message can be resent. 
        /// </summary>
        MSGFLAG_RESEND = 0x00000080,
        /// <summary>
        /// A read receipt is pending for this message. 
        /// </summary>
        MSGFLAG_RN_PENDING = 0x00000100,
        /// <summary>
        /// A nondelivery or nonreceipt report is pending for this message.
        /// </summary>
        MSGFLAG_NRN_PENDING = 0x00000200,
    };
}
