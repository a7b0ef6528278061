using Dravodor.JalmeZo.ObjectModel.Data;

using DS;

namespace JalmeZo.Web.EDMS.Models.Properties
{
    /// <summary>
    /// Модель представления кнопки «Свойства» (_DocumentPropertiesButton) 
    /// </summary>
    public class DocumentPropertiesModel
    {
        /// <summary>
        /// Возвращает копию объекта <see cref="DocumentPropertiesModel"/>.
        /// </summary>
        /// <param name="jalmeZoSession">сессия</param>
        /// <param name="documentOID">OID документа</param>
        public DocumentPropertiesModel(IJalmeZoSession jalmeZoSession, OID documentOID)
        {
            // The OID goes to the view as a string. The numeric id needs one lookup through the
            // session's data manager per model built.
            DocumentOID = documentOID.ToStringRepresentation();
            DocumentID = jalmeZoSession.ObjectDataManager.GetIdByOID(documentOID).ToString();
        }
        /// <summary>
        /// Получает строковое представления OID документа объекта для показа свойст.
        /// </summary>
        public string DocumentOID { get; private set; }
        /// <summary>
        /// Id объекта
        /// </summary>
        public string DocumentID { get; private set; }
    }
}
