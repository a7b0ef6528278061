using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.FileSignsLoader
{
    /// <summary>
    /// Finds signatures for files, either from a list of attachment IDs or from all files of one
    /// document.
    /// </summary>
    internal interface IFileSignaturesLoader
    {
        /// <summary>
        /// По файлам достает имеющиеся подписи
        /// </summary>
        /// <param name="attaches">Файлы</param>
        /// <param name="loadSignatureBody">Необходимо ли подгружать тело подписи</param>
        /// <returns></returns>
        FileSignatureInfo[] LoadFilesSignatures(OID[] attaches, bool loadSignatureBody);

        FileSignatureInfo[] LoadFilesWithSigns(OID documentID);
    }
}
