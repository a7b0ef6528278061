/*
 * Remotable front for the extender-category operations. Each call runs inside an
 * ExecutionTimeTrace, checks its arguments and then passes them unchanged to the Controller given
 * at construction. A failed check throws before the controller is reached. So the controller never
 * gets an empty or unspecified document type OID, or a null or empty category array.
 */
using System;
using System.CodeDom.Compiler;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentTypeExtenderCategory
{
    /// <summary>
    /// Очередной менеджер
    /// </summary>
    class Manager : MarshalByRefObject
        , IDocumentTypeExtenderCategory
    {
        #region Внутренние переменные
        /// <summary>
        /// Controller that does the work; Manager keeps no other state.
        /// </summary>
        Controller _Controller;
        #endregion // private fields

        #region Конструктор
        /// <summary>
        /// Конструктор
        /// </summary>
        public Manager(Controller controller)
        {
            _Controller = controller;
        }
        #endregion // constructor

        #region Методы
        /// <summary>
        /// Добавить расширения категорий
        /// </summary>
        /// <param name="documentTypeOID"></param>
        /// <param name="addCategoriesOIDs"></param>
        public void AddExtenderCategories(DS.OID documentTypeOID, params DS.OID[] addCategoriesOIDs)
        {
            // The using block disposes the trace object also when a check or the controller
            // throws.
            using (var timeTrace = new ExecutionTimeTrace("DocumentTypeExtenderCategory.Manager.AddExtenderCategory"))
            {
                #region Валидация
                if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(documentTypeOID))
                    throw new ArgumentException("documentTypeOID");

                if (addCategoriesOIDs == null)
                    throw new ArgumentNullException("addCategoriesOIDs");

                // An empty params array, as from a call that passes only the document type, is
                // rejected rather than treated as nothing to do.
                if (addCategoriesOIDs.Length == 0)
                    throw new ArgumentException("addCategoriesOIDs.Length == 0");
                #endregion // Валидация

                _Controller.AddExtenderCategories(documentTypeOID, addCategoriesOIDs);
            }
        }

        /// <summary>
        /// Удалить расширения категорий
        /// </summary>
        /// <param name="documentTypeOID"></param>
        /// <param name="removeCategoriesOIDs"></param>
        public void RemoveExtenderCategories(DS.OID documentTypeOID, params DS.OID[] removeCategoriesOIDs)
        {
            // Same checks in the same order as AddExtenderCategories, this time for the remove
            // path.
            using (var timeTrace = new ExecutionTimeTrace("DocumentTypeExtenderCategory.Manager.RemoveExtenderCategory"))
            {
                #region Валидация
                if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(documentTypeOID))
                    throw new ArgumentException("documentTypeOID");

                if (removeCategoriesOIDs == null)
                    throw new ArgumentNullException("removeCategoriesOIDs");

                if (removeCategoriesOIDs.Length == 0)
                    throw new ArgumentException("removeCategoriesOIDs.Length == 0");
                #endregion // Валидация

                _Controller.RemoveExtenderCategories(documentTypeOID, removeCategoriesOIDs);
            }
        }
        #endregion // methods
    }
}
