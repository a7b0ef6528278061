using DS;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using System;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Ack
{
    interface IAckManager
    {
        /// <summary>
        /// Установка в свойства объекта rec.recordID statusSent
        /// </summary>
        void ApplyRecordSendStatus(OID recordID, DateTime sentDate, string fileNameUniqueKey, long? docVer);
        /// <summary>
        /// Установка в свойства объекта rec.recordID ошибки
        /// </summary>
        void ApplyRecordErrorStatus(OID recordID, string errorMessage, int code);
    }

    namespace Incoming
    {
        /// <summary>
        /// Reads the signatures from an acknowledgement and adds only those the document does not
        /// yet have.
        /// </summary>
        interface IAcceptedAckManager 
        {
            /// <summary>
            /// Парсим ЭЦП из квитанции. Если такой ЭЦП в системе нет - корректируем на основе квитанции
            /// </summary>
            void CreateDigitalSignaturesFromAcceptAck(OID documentID, File signedFile);
        }
    }
}
