using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.UserSigns
{
    /// <summary>
    /// Loads a user's signatures either for a whole document or for given attachments.
    /// </summary>
    internal interface IUserSignsLoader
    {
        /// <summary>
        /// Подгрузить подписанные файлы по документу
        /// </summary>
        /// <param name="documentID">Документ</param>
        /// <param name="loadSignatureBody">Необходимо ли загружать тело подписи</param>
        /// <returns></returns>
        UserSignsInfo GetDocumentSignedFiles(OID documentID, bool loadSignatureBody);

        /// <summary>
        /// Same as GetDocumentSignedFiles, but limited to the given attachments.
        /// </summary>
        UserSignsInfo GetAttachSignatures(OID[] attIDs, bool loadSignatureBody);
    }
}
