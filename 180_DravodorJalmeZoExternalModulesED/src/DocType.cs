/*
 * Maps the document-type codes "1" and "2" to tagged strings for log output; any other code,
 * including null, is returned unchanged.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Core
{
    public class DocType
    {
        public const string TYPE_DOCUMENT = "1";
        public const string TYPE_KVT = "2";

        /// <summary>
        /// Формирует описание типа документа для лога
        /// </summary>
        /// <param name="docType">Тип документа</param>
        public static string GetLogDescription(string docType)
        {
            // For example "2" becomes "2(kvt)", while "7" comes back as "7" through the default
            // branch.
            switch (docType)
            {
                case DocType.TYPE_DOCUMENT:
                    return docType + "(document)";
                case DocType.TYPE_KVT:
                    return docType + "(kvt)";
                default:
                    return docType;
            }
        }
    }
}
