using System;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature
{
    /// <summary>
    /// Информация об экспорте подписей
    /// </summary>
    [Serializable]
    public class DigitalSignatureExportInfo
    {
        /// <summary>
        /// Имена выгружаемых файлов в подписанном сообщении
        /// </summary>
        public string[] FileNames { get; set; }

        /// <summary>
        /// Идентификаторы файлов, соответсвующих именам выгружаемых файлов
        /// </summary>
        public DS.OID[] FileIDs { get; set; }

        /// <summary>
        /// Идентификаторы экспортируемых подписей
        /// </summary>
        public DS.OID[] SignatureIDs { get; set; }

        /// <summary>
        /// Выгружаемые подписи
        /// </summary>
        public byte[][] Signatures { get; set; }

        /// <summary>
        /// Имена файлов, соответсвующие подписям
        /// </summary>
        public string[] SignatureFileNames { get; set; }
    }
}
