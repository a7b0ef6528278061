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
    }
}
