/*
 * Builds an export file name for a signature that includes the signer's name. For an internal
 * author the name is the display name from the object data manager; otherwise it is the external
 * author text. Characters not allowed in file names are replaced, and the result is placed between
 * the base name and the original extensions.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using System;
using System.IO;
using System.Linq;

namespace Dravodor.JalmeZo.ExternalModules.DigitalSignature.Export.NameCompose
{
    internal class SignFileNameComposer : ISignFileNameComposer
    {
        private IObjectDataManager _Obj;

        public SignFileNameComposer(IObjectDataManager obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            this._Obj = obj;
        }

        /// <summary>
        /// Вырабатывает уникальное имя файла подписи с учетом имени подписывающего
        /// </summary>
        public string ComposeP7SFileName(SignatureRecordInfo rec)
        {
            string outputFileName;
            // An empty or unspecified SignatureAuthor falls back to SignatureAuthorExternal, which
            // may be null.
            string authorName = rec.SignatureAuthor.IsEmptyOrUnspecified() ? rec.SignatureAuthorExternal : this._Obj.GetObjectDisplayName(rec.SignatureAuthor);

            //получаем имя файла без расширения .p7s
            string declaredName = Path.GetFileNameWithoutExtension(rec.SeparateFileName);

            //извлекаем реальное имя и расширение
            string fileExt = Path.GetExtension(declaredName);
            string fileName = Path.GetFileNameWithoutExtension(declaredName);
            string declaredExt = Path.GetExtension(rec.SeparateFileName);

            //очищаем имя подписывающего от символов, недопустимых в именах файлов
            string cleanName = _RemoveInvalidFileNameCharacters(authorName);

            // Example: SeparateFileName "report.pdf.p7s" with author "Sales/East" gives
            // declaredName "report.pdf", fileName "report", fileExt ".pdf", declaredExt ".p7s" and
            // cleanName "Sales_East", so the else branch returns "report_Sales_East_.pdf.p7s".
            // With no author name, or with one already inside declaredName, this branch gives
            // "report_.pdf.p7s".
            if (string.IsNullOrEmpty(cleanName) || declaredName.Contains(cleanName))
            {
                outputFileName = fileName + "_" + fileExt + declaredExt;

            }
            else
            {
                //склеиваем 
                outputFileName = fileName + "_" + cleanName + "_" + fileExt + declaredExt;
            }

            return outputFileName;
        }

        private string _RemoveInvalidFileNameCharacters(string fileName)
        {
            // Null or whitespace names are returned as they are.
            if (String.IsNullOrWhiteSpace(fileName))
                return fileName;

            foreach (char symbol in Path.GetInvalidFileNameChars())
                fileName = fileName.Replace(symbol, '_');

            return fileName;
        }

    }

}
