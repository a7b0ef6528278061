namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL
{
    /// <summary>
    /// Error codes a property value of type DS.ptError carries when the provider cannot give the
    /// value (the MAPI codes the server checks for).
    /// </summary>
    internal static class ErrorCode
    {
        /// <summary>
        /// The object has no row for the property (MAPI_E_NOT_FOUND).
        /// </summary>
        public const int ecNotFound = unchecked((int)0x8004010F);

        /// <summary>
        /// The binary value is too large to be read with the other properties (MAPI_E_TOO_BIG).
        /// </summary>
        public const int ecTooBig = unchecked((int)0x80040305);
    }
}
