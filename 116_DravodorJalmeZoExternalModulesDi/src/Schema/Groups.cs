using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema
{
    /// <summary>
    /// Группы
    /// </summary>
    public static class Groups
    {
        /// <summary>
        /// Группа "Право удаления цифровых подписей в документе"
        /// </summary>
        public static DS.OID RightDeleteDigitalSignatureEntriesInDocumentOID
            = OID.FromString("00000000AD07C25B0683434281FCB0CF7F924EB5");
    }
}
