namespace Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting.TNEF.DataObjectToTnef
{
    /// <summary>
    /// MAPI error codes that a property value of the error type carries.
    /// </summary>
    internal enum MAPI_E : uint
    {
        /// <summary>The property is not set on the object.</summary>
        NOT_FOUND = 0x8004010F,
        /// <summary>
        /// The value is not returned with the property (MAPI_E_TOO_BIG); it is read through
        /// OpenProperty.
        /// </summary>
        TOO_BIG = 0x80040305,
        NULL_OBJECT = TOO_BIG
    }
}
