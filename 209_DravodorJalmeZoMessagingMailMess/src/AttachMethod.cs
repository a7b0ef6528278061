namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting
{
    /// <summary>
    /// Values are sequential codes rather than bit flags, so they are compared directly and never
    /// combined.
    /// </summary>
    public enum AttachMethod
    {
        /// <summary>
        /// Because this is zero, an unassigned field reads as None.
        /// </summary>
        None =              0x00000000,
        ByValue =           0x00000001,  
        ByReference =       0x00000002,
        ByResolvedReference = 0x00000003,
        ByReferenceOnly =   0x00000004,
        EmbeddedMessage =   0x00000005,
        OLE =               0x00000006,
        /// <summary>
        /// The attachment is found through a web service (afByWebReference).
        /// </summary>
        BY_WEB_REFERENCE =  0x00000007,
        // MAPI defines no codes beyond 7; the following are this product's own, kept apart from
        // the MAPI codes above because callers handle them beside those in one switch.
        /// <summary>
        /// A message inside a message that is passed on as a file, like ByValue.
        /// </summary>
        EmbededMessageInAMessage = 0x00000008,
        /// <summary>
        /// An object kept in a structured storage, like OLE.
        /// </summary>
        StorageItem =       0x00000009,
        /// <summary>
        /// An object streamed inside a document, like OLE.
        /// </summary>
        StreamedObjectInADocument = 0x0000000A,
        /// <summary>
        /// Content embedded in the message body, written out like an attachment without a method.
        /// </summary>
        EMBEDDED =          0x0000000B,
    }
}
