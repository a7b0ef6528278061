using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.UserSigns {
    /// <summary>
    /// Формирует информацию о пользователях, подписавших вложения документа
    /// </summary>
    internal class UserSignsLoader : IUserSignsLoader {

        private IObjectDataManager _Obj;
        private FileSignsLoader.IFileSignaturesLoader _FileSignaturesLoader;

        /// <summary>
        /// Both dependencies are required; null throws at construction rather than later.
        /// </summary>
        public UserSignsLoader(IObjectDataManager obj, FileSignsLoader.IFileSignaturesLoader fileSignaturesLoader) {
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            if (fileSignaturesLoader == null) throw new ArgumentNullException(nameof(fileSignaturesLoader));

            _Obj = obj;
            _FileSignaturesLoader = fileSignaturesLoader;
        }

        /// <summary>
        /// Получить пользователей, подписавших документ и информацию о подписании файлов документа
        /// </summary>
        /// <param name="documentID"></param>
        /// <param name="loadSignatureBody">Загружать содержимое ЭП или нет</param>
        /// <returns></returns>
        public UserSignsInfo GetDocumentSignedFiles(DS.OID documentID, bool loadSignatureBody) {            

            // Нужен перечень файлов, который остается неизменным при рассылке документа
            // Однако у файлов, назначенных к рассылке, некоторые свойства модифицируются.
            // Нельзя использовать $RecipientList
            var attachIDs = _Obj.GetChildren(new[] { documentID }, new[] { ObjectWithAttachedFile.Attributes.AttachedFiles.Tag }, default(DS.TableRestriction));
            // A document with no attachments counts as an error here, not as an empty result.
            if (attachIDs == null || attachIDs.Length == 0) {
                throw new JalmeZoException(Resource.DocumentWithoutFiles);
            }

            return GetAttachSignatures(attachIDs, loadSignatureBody);
        }


        /// <summary>
        /// Получить пользователей, подписавших файлы и информацию о подписании файлов файлов
        /// </summary>
        /// <param name="attIDs">Идентификаторы объектов файлов, подпись которых нужно загрузить</param>
        /// <param name="loadSignatureBody"></param>
        /// <returns></returns>
        public UserSignsInfo GetAttachSignatures(DS.OID[] attIDs, bool loadSignatureBody) {

            // Null or empty input throws before any store access.
            if (attIDs == null || attIDs.Length == 0) {
                throw new ArgumentException(nameof(attIDs), nameof(attIDs));
            }

            var filesAndSigns = _FileSignaturesLoader.LoadFilesSignatures(attIDs, loadSignatureBody);
            if (filesAndSigns == null || filesAndSigns.Length == 0) {
                throw new JalmeZoException(Resource.DocumentWithoutFiles);
            }

            // Пользователи, подписавшие все файлы
            // Словарь содержит подписантов вообще
            var dictSignatureAuthors = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);

            // Словарь содержит файлы и их подписантов в виде dict["идентификатор файла"]["идентификатор подписанта"]
            // Если подписант есть в обоих словарях, считаем, что он подписал все файлы
            var dictFilesAndSignatures = new Dictionary<DS.OID, Dictionary<DS.OID, object>>(Converters.OID.EqualityComparer.Instance);

            // Maps file name to file ID. It only serves to detect two attachments with the same
            // name, and a duplicate name aborts the whole call.
            var dictCurNodeUsers = new Dictionary<string, DS.OID>();

            foreach (var curFileAndSigns in filesAndSigns) {

                // 1. Подписанные файлы и их имена
                var curFileID = curFileAndSigns.ID;
                var fileName = curFileAndSigns.FileName;

                if (dictCurNodeUsers.ContainsKey(fileName)) {
                    throw new JalmeZoException(string.Format(Resource.DuplicateFilesFound, fileName));
                }
                dictCurNodeUsers[fileName] = curFileID;

                
                // 2. Процесс подписания пользователем текущего файла
                var curUserSignatures = curFileAndSigns.Signatures;

                // Проверки
                if (curUserSignatures == null || curUserSignatures.Length == 0) {
                    // Every file must carry at least one signature record, otherwise the call
                    // throws naming that file.
                    throw new JalmeZoException(string.Format(Resource.FileHasNoDigitalSign, curFileAndSigns.FileName));
                }
                
                foreach (var curSignatureInfo in curUserSignatures) {

                    var signAuthorID = curSignatureInfo.SignatureAuthorID;
                    
                    // Records without an internal author, such as third-party signers, are
                    // skipped. A file signed only by such records adds no entry to
                    // dictFilesAndSignatures, so it places no constraint on the authors below.
                    if (! signAuthorID.IsEmptyOrUnspecified()) {

                        // Собираем файлы и подписавших
                        Dictionary<DS.OID, object> fileSignedBy;
                        if (!dictFilesAndSignatures.TryGetValue(curFileID, out fileSignedBy)) {
                            fileSignedBy = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
                            dictFilesAndSignatures[curFileID] = fileSignedBy;
                        }
                        fileSignedBy[signAuthorID] = null;

                        // Собираем подписавших
                        dictSignatureAuthors[signAuthorID] = null;
                    }
                }
            }

            // сформируем окончательный список пользователей, которые подписали все файлы
            foreach (var signUserID in dictSignatureAuthors.Keys.ToArray()) {
                foreach (var kvpFileIDandSignedBy in dictFilesAndSignatures) {
                    if (!kvpFileIDandSignedBy.Value.ContainsKey(signUserID)) {
                        // An author can be removed repeatedly for several files; Remove on a
                        // missing key simply returns false.
                        dictSignatureAuthors.Remove(signUserID);
                    }
                }
            }


            var resultObj = new UserSignsInfo();
            resultObj.FilesAndSigns = filesAndSigns;

            // Выводим авторов подписей всех вложений
            if (dictSignatureAuthors.Count > 0) {
                var kvpUserIDs = dictSignatureAuthors.Keys.ToArray();
                // Names are read by index, which assumes GetObjectDisplayNames returns them in the
                // order of kvpUserIDs.
                var kvpUserNames = _Obj.GetObjectDisplayNames(kvpUserIDs);

                var arSignAuthors = new UserSignature[kvpUserIDs.Length];
                for (int i = 0; i < kvpUserIDs.Length; i++) {
                    var userSignature = new UserSignature() {
                        UserID = kvpUserIDs[i],
                        UserName = kvpUserNames[i]
                    };
                    arSignAuthors[i] = userSignature;
                }
                resultObj.SignAuthors = arSignAuthors;
            }
            else {
                // If no single user signed all files, the call throws instead of returning a
                // partial list.
                throw new JalmeZoException(Resource.NoUserFoundWhichSignEveryFile);
            }

            return resultObj;
        }
    }
}
