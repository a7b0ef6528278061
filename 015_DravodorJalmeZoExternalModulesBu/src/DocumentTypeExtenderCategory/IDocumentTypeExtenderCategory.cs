using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentTypeExtenderCategory
{
    /// <summary>
    /// Интерфейс менеджера расширения категорий у типа элемента
    /// </summary>
    public interface IDocumentTypeExtenderCategory
    {
        /// <summary>
        /// Добавляет расширение категорий документов у типа документа
        /// </summary>
        /// <param name="documentTypeOID">OID типа документа</param>
        /// <param name="addCategoriesOIDs">OID категорий, которые добавляются</param>
        void AddExtenderCategories(OID documentTypeOID, params OID[] addCategoriesOIDs);

        /// <summary>
        /// Удаляет расширения категорий документов у типа элемента 
        /// </summary>
        /// <param name="documentTypeOID">OID типа документа</param>
        /// <param name="removeCategoriesOIDs">OID категорий, которые удаляются</param>
        void RemoveExtenderCategories(OID documentTypeOID, params OID[] removeCategoriesOIDs);
    }
}
