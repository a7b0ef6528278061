using System;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces
{
    /// <summary>
    /// Интерфейс удаленного управления документами вида 'исходящий' элемента 'документы'.
    /// </summary>
    public interface IDocumentSendManager : IDisposable
    {
        /// <summary>
        /// Отправка документа.
        /// </summary>
        /// <param name="documentID">Идентификатор документа для отправки.</param>
        DS.OID Send(DS.OID documentID, DS.OID fileOID, SignatureInfo[] documentSignatures, bool signatureOfOneParty, DS.OID categoryOID);

        /// <summary>
        /// Sends a document with multilateral signing. Unlike Send, it takes no signature list and
        /// no one-party flag. It returns an object id, as Send does.
        /// </summary>
        DS.OID SendMultilateralDocument(DS.OID documentID, DS.OID fileOID, DS.OID categoryOID);

    } // IDocumentSendManager

} // Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces
