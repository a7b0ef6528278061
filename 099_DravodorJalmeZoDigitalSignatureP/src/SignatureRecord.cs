namespace Dravodor.JalmeZo.DigitalSignature.Plugin
{
    /// <summary>
    /// Класс для записи
    /// </summary>
    internal class SignatureRecord
    {
        /// <summary>
        /// Идентификатор записи
        /// </summary>
        public DS.OID ID { get; set; }     
        /// <summary>
        /// Имя отдельного файла подписи
        /// </summary>
        public string SeparateFileName { get; set; }
        /// <summary>
        /// Идентификатор документа, к которому относится подпись
        /// </summary>
        public DS.OID ParentFileID { get; set; }
        /// <summary>
        /// Подпись
        /// </summary>
        public byte[] Signature { get; set; }
        /// <summary>
        /// Автор подписи, если внутренний
        /// </summary>
        public DS.OID SignatureAuthor { get; set; }
        /// <summary>
        /// Автор подписи, если внешний
        /// </summary>
        public string SignatureAuthorExternal { get; set; }
    }
}
