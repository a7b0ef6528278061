using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using System;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.FileSignsLoader {
    /// <summary>
    /// Класс, который загружает файлы и записи о их подписях
    /// </summary>
    internal class FileSignaturesLoader : IFileSignaturesLoader {

        private IObjectDataManager _Obj;
        private SignsLoader.IDigitalSignLoader _DigitalSignLoader;

        public FileSignaturesLoader(IObjectDataManager obj, SignsLoader.IDigitalSignLoader digitalSignLoader) {
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            if (digitalSignLoader == null) throw new ArgumentNullException(nameof(digitalSignLoader));

            _Obj = obj;
            _DigitalSignLoader = digitalSignLoader;
        }

        /// <summary>
        /// Загружает подпись по массиву идентификаторов вложений (объектов Attachment)
        /// </summary>
        /// <param name="attaches">Идентификаторы вложений (объектов Attachment)</param>
        /// <param name="loadSignatureBody"></param>
        /// <returns></returns>
        public FileSignatureInfo[] LoadFilesSignatures(DS.OID[] attaches, bool loadSignatureBody) {
            // Null or empty input throws ArgumentNullException, even in the empty case.
            if (attaches == null || attaches.Length == 0) throw new ArgumentNullException(nameof(attaches));

            var result = new FileSignatureInfo[attaches.Length];

            // Загружаем нужные свойства файла и найденные подписи
            var attProps = _Obj.GetProperties(attaches, new[] { 
                    Attachment.PR_ATTACH_LONG_FILENAME,        // Имя файла
                    ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag  // Перечень ссылок спбъекты с информацией о подписи
                });

            // attProps lines up with attaches by index, and the result keeps the same order.
            for (int i = 0; i < attaches.Length; i++) {
                var curFileID = attaches[i];
                var curFilePack = attProps[i];

                // A null pack means the attachment object does not exist, which aborts the whole
                // batch.
                if (curFilePack == null) throw new ApplicationServer.ObjectDataManagment.ObjectNotExists(string.Format(Resource.FileNotExists, curFileID.ToStringRepresentation()));

                // загружаем данные

                if (!curFilePack[0].PropertyTag.IsEquals(Attachment.PR_ATTACH_LONG_FILENAME)) throw new System.ApplicationException(string.Format(Resource.FileWithoutName, curFileID.ToStringRepresentation()));
                var fileName = curFilePack[0].Value.GetstrVal();

                // Подписи могут быть отсутствуты
                DigitalSignInfo[] sigInfos = null;
                // When the attachment has no signatures, sigInfos stays null; callers such as
                // UserSignsLoader reject that.
                if (curFilePack[1].PropertyTag.IsEquals(ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag)) {
                    var digitalSignatures = curFilePack[1].Value.GetMVoidVal();
                    sigInfos = _DigitalSignLoader.Load(digitalSignatures, loadSignatureBody);
                }

                var ithInfo = new FileSignatureInfo(curFileID, fileName, sigInfos);

                result[i] = ithInfo;
            }

            return result;
        }

        /// <summary>
        /// Загружает подписанные файлы документа и данные для проверки ЭЦП
        /// </summary>
        /// <param name="documentID"></param>        
        /// <returns></returns>
        public FileSignatureInfo[] LoadFilesWithSigns(DS.OID documentID) {

            // Нужен перечень файлов, который остается неизменным при рассылке документа
            // Однако у файлов, назначенных к рассылке, некоторые свойства модифицируются.
            // Нельзя использовать $RecipientList

            var attachIDs = _Obj.GetChildren(documentID, Message.PR_MESSAGE_ATTACHMENTS);
            // Returns null here, whereas UserSignsLoader throws on the same condition.
            if (attachIDs == null || attachIDs.Length == 0) {
                return null;
            }

            // Загружаем файлы и подписи к ним
            return LoadFilesSignatures(attachIDs, true);            
        }
    }
}
