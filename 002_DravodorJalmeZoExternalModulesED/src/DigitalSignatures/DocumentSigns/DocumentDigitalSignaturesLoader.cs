/*
 * Builds the signature data for a document. It first asks the user-signs loader for the document's
 * files and signers, without signature bodies. It then keeps as view files those files whose
 * extension is in a fixed list of locally viewable types. If no file qualifies, it throws.
 * Otherwise it returns every file's signature record together with the signers and the view files.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.DocumentSigns {
    internal class DocumentDigitalSignaturesLoader : IDocumentDigitalSignaturesLoader {

        /// <summary>
        /// Public const, so it can serve as a switch case label in _DoesFileFit.
        /// </summary>
        public const string PDF_EXT = ".pdf";

        private UserSigns.IUserSignsLoader _UserSignsLoader;

        public DocumentDigitalSignaturesLoader(UserSigns.IUserSignsLoader userSignsLoader) {
            // The loader is required; without it no file or signer data can be obtained.
            if (userSignsLoader is null) throw new ArgumentNullException(nameof(userSignsLoader));
            _UserSignsLoader = userSignsLoader;
        }

        /// <summary>
        /// формирует данные для заполнения DocumentDigitalSignatured
        /// </summary>
        /// <param name="documentID"></param>
        public DocumentDigitalSignaturesInfo GetDocumentSignedFiles(DS.OID documentID) {

            // The false argument asks for signature records without their binary bodies, since
            // only file IDs, names and signers are used here.
            var userSignsInfo = _UserSignsLoader.GetDocumentSignedFiles(documentID, false);

            // Распределяем файлы по категориям
            var lstViewFiles = new List<ViewFile>();
            var lstOtherFiles = new List<GenericFile>();
            var arFilesAndSigns = userSignsInfo.FilesAndSigns;
            foreach (var inf in arFilesAndSigns) {
                var fileID = inf.ID;
                // Path.GetExtension keeps the leading dot and the original case, e.g. "Act.PDF"
                // gives ".PDF"; a name without an extension gives an empty string.
                var fileExt = Path.GetExtension(inf.FileName);
                if (_DoesFileFit(fileExt)) {
                    // A view file keeps only the attachment ID and name; the signatures stay in
                    // FilesAndSigns.
                    var fl = new ViewFile() { FileID = fileID, FileName = inf.FileName };
                    lstViewFiles.Add(fl);
                }
            }

            // Сохраняем итоговый набор данных
            var arFilesToDownload = new DocumentDigitalSignaturesInfo() {
                FilesAndSigns = arFilesAndSigns,
                SignAuthors = userSignsInfo.SignAuthors
            };

            // Валидация набора файлов для загрузки
            if (lstViewFiles.Count == 0) {
                // Raised when no file has a viewable extension, so a returned result always has a
                // non-empty ViewFiles.
                throw new JalmeZoException(Resource.NoAcceptableViewFilesFound);
            }
            else {
                arFilesToDownload.ViewFiles = lstViewFiles.ToArray();
                if (lstOtherFiles.Count > 0) {
                    arFilesToDownload.OtherFiles = lstOtherFiles.ToArray();
                }
            }

            return arFilesToDownload;
        }

        /// <summary>
        /// Оценивает, годится ли данный файл для локального просмотра на компьютере пользователя
        /// </summary>
        /// <param name="extension"></param>
        /// <returns></returns>
        private bool _DoesFileFit(string extension) {
            // A missing extension, e.g. for a file named "README", is never viewable.
            if (string.IsNullOrEmpty(extension)) return false;

            bool result = false;

            // Lower-casing lets ".DOCX" match the ".docx" case.
            var ext = extension.ToLower();
            switch (ext) {
                case ".txt":
                case ".rtf":
                case ".doc":
                case ".docx":
                case ".xls":
                case ".xlsx":
                case PDF_EXT:
                case ".jpg":
                case ".jpeg":
                case ".png":
                    result = true;
                    break;

                default:
                    result = false;
                    break;
            }

            return result;
        }
    }
}
