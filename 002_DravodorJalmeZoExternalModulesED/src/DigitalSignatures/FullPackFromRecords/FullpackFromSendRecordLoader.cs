using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.FullPackFromRecords {

    /// <summary>
    /// Collects the detached .p7s files attached to a dispatch record and downloads each one under
    /// a name built from its object ID.
    /// </summary>
    internal class FullpackFromSendRecordLoader : IFullpackFromSendRecordLoader {

        public const string P7S_EXT = ".p7s";

        private IObjectDataManager _Obj;
        private static readonly DS.TPropertyTag[] _ATTACHES = new[] { ObjectWithAttachedFile.Attributes.AttachedFiles.Tag };
        private static readonly DS.TPropertyTag[] _ATTACH_TAGS = new[] { Attachment.PR_ATTACH_LONG_FILENAME };


        public FullpackFromSendRecordLoader(IObjectDataManager obj) {
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            _Obj = obj;
        }

        /// <summary>
        /// Возвращает данные о вложениях записи о рассылке, которые были добавлены на этапе рассылки. Список этих файлов представлен в свойстве $RecipientList
        /// </summary>
        /// <param name="sendRecordID"></param>
        /// <param name="folderForFilesDownload">Путь, куда складывают файлы подписи. Требуются для проверки всего пакета. Содержимое папки будет очищено!</param>
        /// <returns></returns>
        public FileSinglePackSign[] LoadFromRecord(DS.OID sendRecordID, string folderForFilesDownload) {

            // Returns null, not an empty array, both when the record has no attachments and when
            // none of them are .p7s.
            var attIDs = _Obj.GetChildren(new[] { sendRecordID }, _ATTACHES, default(DS.TableRestriction));
            if (attIDs == null || attIDs.Length == 0) {
                return null;
            }
            else {
                var resultFiles = new List<FileSinglePackSign>(attIDs.Length);

                // Все файлы с расширением .p7s добавляем в результирующий список
                var attachesFiles = _Obj.GetProperties(attIDs, _ATTACH_TAGS);
                for (int i = 0; i < attIDs.Length; i++) {
                    // GetProperties results line up with attIDs by index. Missing objects come
                    // back as null and are skipped.
                    var curFilePack = attachesFiles[i];
                    if (curFilePack != null) {
                        var fileNameProp = curFilePack[0];
                        // Slot 0 carries another tag when the name property is absent; such
                        // attachments are skipped.
                        if (fileNameProp.PropertyTag.IsEquals(Attachment.PR_ATTACH_LONG_FILENAME)) {
                            var fileName = fileNameProp.Value.GetstrVal();

                            var curExt = Path.GetExtension(fileName);
                            // Нас интерисуют только файлы .p7s
                            if (!string.IsNullOrEmpty(curExt) && curExt.ToLower() == P7S_EXT) {


                                // Файл сохраняется под именем {ObjectID}.p7s
                                // Поэтому исходное имя файла запоминается отдельно

                                var origFileName = Path.GetFileNameWithoutExtension(fileName);  // имя без .p7s
                                // Example: "act.pdf.p7s" gives origFileName "act.pdf", which
                                // FileSinglePackSign turns back into "act.pdf.p7s".
                                var fileID = attIDs[i];


                                // Будущий файл
                                var newTargetFileName = DS.OIDExtensions.ToStringRepresentation(fileID) + P7S_EXT;    //  ИД.p7s

                                var fullFileName = Attach.DownloadAttach(_Obj, fileID, folderForFilesDownload, newTargetFileName, 0);


                                var p = new FileSinglePackSign(fullFileName, origFileName);
                                resultFiles.Add(p);
                            }
                        }
                    }
                }

                if (resultFiles != null && resultFiles.Count > 0) {
                    return resultFiles.ToArray();
                }
                return null;
            }
        }
    }
}
