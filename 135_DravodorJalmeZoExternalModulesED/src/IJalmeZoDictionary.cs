using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.SEV
{
    /// <summary>
    /// Работа со словарем JalmeZo.
    /// </summary>
    public interface IJalmeZoDictionary
    {
        /// <summary>
        /// Возвращает запись по имени.
        /// </summary>
        /// <param name="dictionaryID">Идентификатор Словаря.</param>
        /// <param name="displayName">Текст фильтрации.</param>
        /// <param name="displayNameTag">Тег в котором находится фильтруемый текст.</param>
        /// <returns>Идентификатор записи.</returns>
        OID GetRecordByName(OID dictionaryID, string displayName, TPropertyTag displayNameTag);

        /// <summary>
        /// Создает или возвращает запись в справочника.
        /// </summary>
        /// <param name="recordID">Идентификатор.</param>
        /// <param name="recordUniqueName">Название структурное.</param>
        /// <param name="recordName">Название.</param>
        /// <param name="documentTypeCategory">Категория типов документов, для которых это вхождение деятельности.</param>
        /// <returns>Идентификатор записи.</returns>
        OID FindOrCreateRecord(OID recordID, string recordUniqueName, string recordName, OID documentTypeCategory, TPropertyTag propertyTag);


        /// <summary>
        /// Создает или возвращает запись в справочника.
        /// </summary>
        /// <param name="recordID">Идентификатор.</param>
        /// <param name="recordUniqueName">Название структурное.</param>
        /// <param name="recordName">Название.</param>
        /// <param name="documentTypeCategory">Категория типов документов, для которых это вхождение деятельности.</param>
        /// <returns>Идентификатор записи.</returns>
        OID FindOrCreateRecord(OID recordID, string recordUniqueName, string recordName, OID documentTypeCategory, TPropertyTag propertyTag, string contactsSearchCode);
    }
}
