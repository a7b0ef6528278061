using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.FileSignsLoader {
    /// <summary>
    /// Содержит подпись пользователя для определенного файла
    /// </summary>
    internal class FileSignatureInfo {

        /// <summary>
        /// Requires a specified ID and a non-empty name. Signatures may be null when the attachment
        /// has no signature records.
        /// </summary>
        public FileSignatureInfo(DS.OID attachID, string fileName, DigitalSignInfo[] signs) {
            if (attachID.IsEmptyOrUnspecified()) throw new ArgumentException(nameof(attachID), nameof(attachID));
            if (string.IsNullOrEmpty(fileName)) throw new ArgumentNullException(nameof(fileName));

            ID = attachID;
            FileName = fileName;
            Signatures = signs;
        }

        public DS.OID ID { get; private set; }
        public string FileName { get; private set; }

        /// <summary>
        /// Содержит массив подписей, которыми подписан файл с идентификатором ID
        /// </summary>
        public DigitalSignInfo[] Signatures { get; private set; }
    }
}
