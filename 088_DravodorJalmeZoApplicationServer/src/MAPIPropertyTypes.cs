namespace Dravodor.JalmeZo.ApplicationServer
{
    /// <summary>
    /// MAPI property types that DS has no constant for.
    /// </summary>
    internal static class MAPIPropertyTypes
    {
        /// <summary>
        /// PT_OBJECT: the value is an object, such as an attached message (PR_ATTACH_DATA_OBJ).
        /// </summary>
        public const short PT_OBJECT = 0x000D;

        /// <summary>
        /// PT_BINARY: a counted array of bytes.
        /// </summary>
        public const short PT_BINARY = DS.ptBinary.ConstVal;
    }
}
