/*
 * Replaces each document OID with the OID of its linked document, where one exists, and keeps the
 * original OID otherwise. The LinkedDocument attribute is fetched in one batch for all inputs, and
 * the inputs' categories are checked in a second batch. A position is replaced only when the
 * document has exactly one existing linked value, that value is not the ignored object, and the
 * document's category is or inherits from ObjectWithLinkedDocument. For example, inputs [A, B],
 * where only A links to L, give [L, B].
 */
namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.LinkedDocuments
{
    using System;
    using DS;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using System.Linq;

    public class LinkedDocumentsHelper
    {
        /// <summary>
        /// Производит подмену списка OID'ов документов, на списка OID'ов связанных документов.
        /// </summary>
        /// <param name="jalmeZoSession">Сессия к базе данных объектной модели JalmeZo.</param>
        /// <param name="documentsOIDs">Исходный массив со значениями OID'ов документов.</param>
        /// <param name="ignoredObjectOID">Объект, связанные документы которого не учитываются при подмене.</param>
        /// <returns>Массив со значениями OID'ов объектов, полученных в результате подмены значений OID'ов документов на
        /// OID'ы связанных документов.</returns>
        public static OID[] GetLinkedDocumentsOIDs(Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession jalmeZoSession,
            OID[] documentsOIDs, OID ignoredObjectOID)
        {
            // A null session or a null or empty input array gives null rather than an empty array.
            if (jalmeZoSession == null || documentsOIDs == null || documentsOIDs.Length < 1)
            {
                return null;
            }

            // The result has the same length and order as the input. It is filled only inside the
            // length check below, so if that check fails the result keeps default entries.
            OID[] result = new OID[documentsOIDs.Length];
            // The flag lets the loop body run exactly twice. Both passes read the same
            // documentsOIDs, so the second pass writes the same values again.
            bool recursive = true;
            do
            {
                var linkedDocumentsProperty = jalmeZoSession.GetObjectsProperties(
                    documentsOIDs, new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.RoutePoint.Attributes.LinkedDocument.Tag });

                // A position-by-position mapping is only valid when the server returns one
                // property row per input OID.
                if (linkedDocumentsProperty != null && linkedDocumentsProperty.Length == documentsOIDs.Length)
                {
                    // Each category is tested against the same base category, repeated once per
                    // object, so isLinkedDocument[i] lines up with documentsOIDs[i].
                    var objsCategories = jalmeZoSession.CategoriesManager.GetObjectsCategoryOIDs(documentsOIDs);
                    var isLinkedDocument = jalmeZoSession.CategoriesManager.IsOrInheritedFrom(
                        objsCategories, System.Linq.Enumerable.Repeat(ObjectWithLinkedDocument.Category.OID, objsCategories.Length).ToArray());

                    for (int i = 0; i < documentsOIDs.Length; i++)
                    {
                        result[i] = documentsOIDs[i];
                        // A replacement needs exactly one existing value. Several values or an
                        // empty value leave the original OID in place.
                        if (linkedDocumentsProperty[i] != null
                            && linkedDocumentsProperty[i].Length == 1
                            && linkedDocumentsProperty[i][0].Exists)
                        {
                            OID linkedDocumentOID = linkedDocumentsProperty[i][0].Property.GetoidVal();

                            // The link is skipped when it points back to the ignored object, which
                            // stops a document from being swapped for that object.
                            if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(ignoredObjectOID, linkedDocumentOID)
                                && isLinkedDocument[i])
                            {
                                result[i] = linkedDocumentOID;
                            }
                        }
                    }
                }

                if (recursive)
                    recursive = false;
                else
                    break;

            } while (true);

            return result;
        }
    }
}
