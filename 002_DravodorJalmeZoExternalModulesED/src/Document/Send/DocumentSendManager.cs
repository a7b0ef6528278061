using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Components;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.Correspondent;
using Dravodor.JalmeZo.ExternalModules.EDI.Correspondent.Validation;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.Acceptance.SignOnClient;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.DocumentSigns;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.FileSignsLoader;
using Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.SinglePackCreation;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.Record;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.Make;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.SenderClientSign;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema.Multiside;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.IO;
using Dravodor.TemplateLibrary.Queue;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using FileSinglePack = Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.FileSinglePackSign;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using DS;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using File = System.IO.File;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.Send
{
    /// <summary>
    /// Gathers everything one outgoing send needs: the correspondents, the XML body and PDF view
    /// with their single-pack signatures, and the signature records of attachments. Send then
    /// creates the sent records and queues them. Body and signature files are kept in a private
    /// temp folder.
    /// </summary>
    class DocumentSendManager : DisposableMarshalByRefObject, IDocumentSendManager, IDisposable
    {
        private ITransactionManager _Tr;
        private IObjectDataManager _Obj;

        private DS.OID _DocumentID;
        private DS.OID _UserID;

        private DS.OID[] _CorrespondentsForSendIDs;
        private CorrespondentInfo[] _CorrespondentInfos;
        private DocumentDigitalSignaturesInfo _DocumentSignatures;
        private DS.OID[] _SignAuthorsForSendIDs;
        private DS.OID _FileIDForPDFBody;
        private DS.OID[] _AdditionalFilesIDs;
        private IXMLBodyAndPDFCreator _XmlBodyAndPDFCreator;
        private IDepartmentInfo _DepartmentInfo;

        private IRecordCreator _RecordCreator;
        private IQueue _Queue;

        //В одном последовательном подключении имеем место вызывов метода Send, который обрабатывает ситуации по-разному
        //Это нужно для загрузки файла с помощью клиентского плагина на клиентском хосте
        private IFilesWithSignatures2 _FilesWithSignatures;


        /// <summary>
        /// Guards the XML and PDF body fields and their signature fields, because the Get and Set
        /// calls can come from outside while a send is being prepared.
        /// </summary>
        private object _LockRoot = new object();
        #region Temp files and body on disk

        private string _TempFolder;

        private byte[] _XMLBody;
        private string _XMLBodyFileName;
        private byte[] _XMLBodyFullPackSignature;
        private string _XMLBodyFullPackSignatureFileName;

        /// <summary>
        /// Если предоставляется PDF-тело как файл, то не генерируем (на это время) и используем как есть
        /// </summary>
        private byte[] _PDFBodyFullPackSignature;
        /// <summary>
        /// Если предоставляется PDF-тело как файл, то не генерируем (на это время) и используем как есть
        /// </summary>
        private string _PDFBodyFullPackSignatureFileName;


        /// <summary>
        /// Наименование файла, который будет представлять то, что будет просмотренно кореспондентом (как основное тело серии обменов)
        /// </summary>
        private string _PdfBodyFileName;

        /// <summary>
        /// Если не передан идентификатор файла, используемого вп качестве PDF тела PDF генерируется автоматически и помещается сюда
        /// </summary>
        private DataCachedOnDisk _PDFBody;

        #endregion
        /// <summary>
        /// Соотнесение идентификатора файла (его конкретной версии на данный момент), < пользователю < записи подписи пакета
        /// </summary>
        private Dictionary<DS.OID, Dictionary<DS.OID, DS.OID>> _AttachToUserToSignatureRecord = new Dictionary<DS.OID, Dictionary<DS.OID, DS.OID>>(OID.EqualityComparer.Instance);

        /// <summary>
        /// Arguments are checked in order, then preparation starts at once, so a constructed
        /// manager already has its temp folder, correspondents and signature index ready. For the
        /// web client the XML and PDF bodies come later through SetXMLBody and SetPdfBody.
        /// </summary>
        public DocumentSendManager( IObjectDataManager obj, ITransactionManager tr,
                                    DS.OID documentID, DS.OID viewFileID, DS.OID[] additionalFilesIDs, DS.OID userID,
                                    IDepartmentInfo departmentInfo,
                                    DS.OID[] correspondentsForSendIDs, bool multiSideMode,
                                    DocumentDigitalSignaturesInfo docSignInfo, DS.OID[] signAuthorsForSendIDs,
                                    IXMLBodyAndPDFCreator xmlBodyAndPDFCreator,
                                    IRecordCreator recordCreator, IQueue queue,
                                    IFilesWithSignatures2 filesWithSignatures, bool isFromWebClient)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            _Obj = obj;

            _Tr = tr ?? throw new ArgumentNullException("tr");
           

            _DocumentID = documentID;
            _UserID = userID;
            _FileIDForPDFBody = viewFileID;
            _AdditionalFilesIDs = additionalFilesIDs;

            _DepartmentInfo = departmentInfo ?? throw new ArgumentNullException("departmentInfo");

            _CorrespondentsForSendIDs = correspondentsForSendIDs ?? throw new ArgumentNullException("correspondentsForSendIDs");

            // Multi-side mode rejects exactly one correspondent, while ordinary mode rejects more
            // than one. Zero correspondents passes both checks here, but Send later reads element
            // 0.
            if (multiSideMode)
            {
                //В многостороннем режиме нужно кол-во корреспондентов больше 1, но допустим 0 корреспондентов в случае других ситуаций.
                if (correspondentsForSendIDs.Length == 1)
                    throw new ArgumentException("Не можна починати багатосторонній режим обміну та надати лише одного кореспондента");
            }
            else
            {
                if (correspondentsForSendIDs.Length > 1)
                {
                    throw new ArgumentException("У звичайному режимі (не багатосторонньому) передавайте лише одного кореспондента-отримувача");
                }
            }

            _DocumentSignatures = docSignInfo ?? throw new ArgumentNullException("docSignInfo");
            // At least one sign author is required, because Send looks up the PDF body signature
            // by the first author.
            if (signAuthorsForSendIDs == null || signAuthorsForSendIDs.Length == 0)
                throw new ArgumentException("signAuthorsForSendIDs", "signAuthorsForSendIDs");
            _SignAuthorsForSendIDs = signAuthorsForSendIDs;

            _XmlBodyAndPDFCreator = xmlBodyAndPDFCreator ?? throw new ArgumentNullException("xmlBodyAndPDFCreator");
            _RecordCreator = recordCreator ?? throw new ArgumentNullException("recordCreator");
            _Queue = queue ?? throw new ArgumentNullException("queue");

            _FilesWithSignatures = filesWithSignatures ?? throw new ArgumentNullException("filesWithSignatures");

            try
            {
                if (isFromWebClient)
                    _PrepareWebClient();
                else
                    _Prepare();
            }
            catch
            {
                _DeleteTempFolder();
                throw;
            }
        }

        private void _DeleteTempFolder()
        {
            if (_TempFolder == null)
                return;
            try
            {
                if (Directory.Exists(_TempFolder))
                    Directory.Delete(_TempFolder, true);
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            _TempFolder = null;
        }

        /// <summary>
        /// Шаг в векторе (в порядке получения доступа к сборам необходимой информации для отправки)
        /// <q><list type="number">
        /// <item>Предварительное времянное хранение (временная деталь реализации) файлов на диске</item>
        /// <item>Подготовка правил поиска по коллекциям: информация о корреспондент); подписях и подписантах</item>
        /// <item>Построение/формирование XML-тела сообщения (тело старта обмена по документу)</item>
        /// <item>Построение/формирование PDF-файла для просмотра кореспондентом</item>
        /// </list>
        /// </q>
        /// <para>Все original данные собираются по ранее выполненной загрузке на сервер препарированных звеньев</para>
        /// </summary>
        private void _Prepare()
        {
            _TempFolder = TempFolder.CreateTempFolder("Dravodor-On-Line", "EDI_SENDMGR");

            // The session name joins the local time, to the second, with a GUID without dashes, so
            // two sends in the same second still get different names.
            string sessionName = "EDI_SEND_" + string.Format("{0:yyyy.MM.dd_HH_mm_ss}", DateTime.Now) + Guid.NewGuid().ToString().Replace("-", string.Empty); ;

            _CorrespondentInfos = CorrespondentInfo.Load(_Obj, _CorrespondentsForSendIDs);
            var sides = CorrespondentInfo.CreateRouteSides(_CorrespondentInfos);
            var genResult = _XmlBodyAndPDFCreator.CreateXMLBodyAndPDFForSend(sides, _DocumentID, _FileIDForPDFBody, _DepartmentInfo.GenerateDocNameAsFileName, _AdditionalFilesIDs, _DepartmentInfo, sessionName);
            // Any nonzero code from the generator stops preparation, and the generator's message
            // and code go into the exception.
            if (genResult.Code != 0)
                throw new ApplicationException(string.Format("{0} ({1})", genResult.Message, genResult.Code));

            _PdfBodyFileName = genResult.PdfBodyFileName;

            // With no view file given, the generated PDF is written to the temp folder and becomes
            // the body that GetPDFBody returns and SetPDFSignature signs.
            if (_FileIDForPDFBody.IsEmptyOrUnspecified())
            {
                //Нужно создать PDF, если автоматической генерации не было (в случае DISK)
                string uniqFileName = "pdfbody_" + _DocumentID.ToStringRepresentation() + ".pdf";
                string fullTempFilePath = Path.Combine(_TempFolder, uniqFileName);
                var pdfBody = Convert.FromBase64String(genResult.PdfBodyB64);
                File.WriteAllBytes(fullTempFilePath, pdfBody);
                _PDFBody = new DataCachedOnDisk(fullTempFilePath);
            }

            //Файл (его конкретную версию) содержащий тело сообщения сериализуем на диск в файл до начала отправки
            _XMLBody = Convert.FromBase64String(genResult.XmlBodyB64);

            //Нужно под тело сообщения иметь уникальный файл, чтобы его легко отличать от других файлов в папке
            string uniqueFileName = "medocbody_" + _DocumentID.ToStringRepresentation() + ".xml";
            _XMLBodyFileName = Path.Combine(_TempFolder, uniqueFileName);
            // The XML body has to be on disk before SetXMLBodySignature runs, because the merge
            // into a single P7S reads it from this path.
            File.WriteAllBytes(_XMLBodyFileName, _XMLBody);

            _PrepareAttachAndSignSearchData();
        }

        private void _PrepareWebClient()
        {
            _TempFolder = TempFolder.CreateTempFolder("Dravodor-On-Line", "EDI_SENDMGR");

            //Необходимая информация о получателях
            _CorrespondentInfos = CorrespondentInfo.Load(_Obj, _CorrespondentsForSendIDs);

            _PrepareAttachAndSignSearchData();
        }

        /// <summary>
        /// Индексация для быстрого получения записей подписи - какие файлы подписаны?
        /// </summary>
        private void _PrepareAttachAndSignSearchData()
        {
            // Builds the file-to-author-to-signature-record index. Every listed file must have at
            // least one signature. Signatures without an author are skipped, and when an author
            // signed the same file twice, the later record wins.
            foreach (var f in _DocumentSignatures.FilesAndSigns)
            {
                var fileID = f.ID;
                Dictionary<DS.OID, DS.OID> dic;
                if (_AttachToUserToSignatureRecord.TryGetValue(fileID, out dic) == false)
                {
                    dic = new Dictionary<DS.OID, DS.OID>(OID.EqualityComparer.Instance);
                    _AttachToUserToSignatureRecord[fileID] = dic;
                }

                var signList = f.Signatures;
                if (signList == null || signList.Length == 0)
                    throw new JalmeZoException(string.Format(DigitalSignatures.Resource.FileHasNoDigitalSign, f.FileName));

                foreach (var sign in signList)
                {
                    var userID = sign.SignatureAuthorID;
                    if (!userID.IsEmptyOrUnspecified())
                        dic[userID] = sign.ID;
                }
            }
        }

        public byte[] GetXMLBody()
        {
            lock (_LockRoot)
            {
                return _XMLBody;
            }
        }

        /// <summary>
        /// Предоставляем подпись
        /// Может вызываться внешней стороной и нужно использовать Get/Set по месту записи-чтения XMLBodySign
        /// </summary>
        /// <param name="signature"></param>
        public void SetXMLBodySignature(byte[] signature)
        {
            // The detached signature is written beside the body and merged with it into one P7S.
            // Both the bytes and the path are kept, because Send needs the bytes for the queue and
            // the path for the record.
            if ((signature == null) || (signature.Length == 0))
                throw new ArgumentException("signature", "signature");

            //lock-Start
            lock (_LockRoot)
            {
                //Может вызываться внешней стороной и нужно исп./исп-ть Get/Set по месту записи-чтения XMLBodySign
                string fileName = "medocbody_" + _DocumentID.ToStringRepresentation() + ".p7s";
                string fullPath = System.IO.Path.Combine(_TempFolder, fileName);
                System.IO.File.WriteAllBytes(fullPath, signature);

                //Создаем Single-Pack
                var p7sMemger = new P7sFileMerge();
                string fullPackSingnFile = p7sMemger.MergeIntoSingleP7S(_XMLBodyFileName, fullPath);
                _XMLBodyFullPackSignature = File.ReadAllBytes(fullPackSingnFile);

                _XMLBodyFullPackSignatureFileName = fullPackSingnFile;
            }
            //lock-End
        }

        /// <summary>
        /// Отдает временный трек, по окончанию использования на стороне вызывающего кода удалять файл
        /// </summary>
        /// <returns></returns>
        public StreamEx GetPDFBody()
        {
            lock (_LockRoot)
            {
                if (_PDFBody == null)
                    throw new JalmeZoException("Автоматично згенерований PDF не використовується");
                return _PDFBody.OpenForRead();
            }
        }

        /// <summary>
        /// Предоставляем подпись
        /// </summary>
        /// <param name="signature"></param>
        public void SetPDFSignature(byte[] signature)
        {
            if ((signature == null) || (signature.Length == 0))
                throw new ArgumentException("signature", "signature");

            // This check runs outside the lock; it fails when a stored file was chosen as the PDF
            // body, because that body's signature comes from the signature records instead.
            if (_PDFBody == null)
                throw new JalmeZoException("Було вказано наявний файл як основний, виклик цієї функції не потрібен");

            //lock-Start
            lock (_LockRoot)
            {
                //Может вызываться внешней стороной и нужно использовать Get/Set по месту записи-чтения PDFBodySign
                string fileName = "pdfbody_" + _DocumentID.ToStringRepresentation() + ".p7s";
                string fullPath = System.IO.Path.Combine(_TempFolder, fileName);
                System.IO.File.WriteAllBytes(fullPath, signature);

                //Создаем Single-Pack
                var p7sMemger = new P7sFileMerge();
                string fullPackSingnFile = p7sMemger.MergeIntoSingleP7S(_PDFBody.FullFileName, fullPath);
                _PDFBodyFullPackSignature = File.ReadAllBytes(fullPackSingnFile);

                _PDFBodyFullPackSignatureFileName = fullPackSingnFile;
            }
            //lock-End
        }


        /// <summary>
        /// Со стороны клиента (DravodorOnLineWeb) созданий XML-тела собщения и его подпись <see cref="SetXMLBodySignature"/>
        /// вложений файлов (не дефолтный-первый файл) с их возможной подписью
        /// </summary>
        /// <returns></returns>
        public DS.OID Send()
        {
            string pdfBodyFileName; byte[] pdfBodyFullSignature;
            // Without a view file, the signature must come from SetPDFSignature. With a view file,
            // the signed version of that file made by the first sign author is used, and a missing
            // entry makes the dictionary lookup throw.
            if (_FileIDForPDFBody.IsEmptyOrUnspecified())
            {
                if ((_PDFBodyFullPackSignature == null) || (_PDFBodyFullPackSignature.Length == 0))
                    throw new JalmeZoException("Не було передано підпис ЕЦП pdf тіла (SetPDFSignature)");
                pdfBodyFullSignature = _PDFBodyFullPackSignature;
                pdfBodyFileName = _PDFBodyFullPackSignatureFileName;
            }
            else
            {
                //Файл должен был быть подписан с отправки сообщения, но если не все его подписали, то на кого-то передачи не будет.
                //Ищем по первому, кто должен подписать, что это файл уже подписан и берем ту версию
                var fileSignUser = _SignAuthorsForSendIDs[0];
                var fileSignID = _GetSignatureRecord(_FileIDForPDFBody, fileSignUser);
                var pdfBodyFilePack = _FilesWithSignatures.PrepareFilesForSinglePackFromRecords(new[] { fileSignID }, _TempFolder)[0];
                pdfBodyFileName = pdfBodyFilePack.FullP7sTempFileName; //Если основной файл с подписью, то нужно освобождать временный файл после операции
                pdfBodyFullSignature = pdfBodyFilePack.FileBody;
            }

            //XML-тело
            var xmlBodySignature = _XMLBodyFullPackSignature;
            string xmlBodyFileName = _XMLBodyFullPackSignatureFileName;
            if ((xmlBodySignature == null) || (xmlBodySignature.Length == 0))
                throw new JalmeZoException("Не завантажено на сервер ЕЦП для XML-тіла повідомлення");

            FileSinglePack[] filesPacks = null;
            filesPacks = null;
            // Additional files are packed with the signatures of every sign author, so each pair
            // of attachment and author must exist in the index.
            if ((_AdditionalFilesIDs != null) && (_AdditionalFilesIDs.Length > 0))
                filesPacks = _GetAdditionalPack(_AdditionalFilesIDs, _SignAuthorsForSendIDs);

            // The queue sends later, after Dispose has deleted the temp folder, so the packs are
            // read into memory now.
            if (filesPacks != null)
                foreach (var filePack in filesPacks)
                    filePack.LoadBody();

            // With several correspondents, the first one gets the main record, which carries the
            // bodies and files. Each of the others gets a record with order i that points to the
            // main record. Only one queue item is sent, for the main correspondent.
            if (_CorrespondentInfos.Length > 1)
            {
                var mainCorrespondentInfo = _CorrespondentInfos[0];
                string correspondentCode = mainCorrespondentInfo.Code;

                bool isMultiside = true;
                int multisideOrder = 0;

                DS.OID recordID;
                // All the records of a multi-side send are created in one transaction. When a
                // transaction already exists, the returned object is null and committing is left
                // to the outer transaction.
                using (var tr = _Tr.BeginTransactionIfNotExist())
                {
                    recordID = _RecordCreator.CreateSentRecord(_Obj, _DocumentID, _UserID,
                                                                    mainCorrespondentInfo.Name,
                                                                    correspondentCode,
                                                                    isMultiside, multisideOrder, OID.Unspecified,
                                                                    pdfBodyFileName,
                                                                    xmlBodyFileName,
                                                                    _PdfBodyFileName,
                                                                    filesPacks);

                    //При мульти-сторонней передачы нужно создать по записи - отправителю по каждого получателя
                    for (int i = 1; i < _CorrespondentInfos.Length; i++)
                    {
                        var corInfo = _CorrespondentInfos[i];
                        _RecordCreator.CreateSentRecord(_Obj, _DocumentID, _UserID, corInfo.Name, corInfo.Code, OID.Unspecified,
                                                                                                                isMultiside, i, recordID);
                    }
                    if (tr != null) tr.Commit();
                }

                // The item is queued only after the records are committed, so the sender never
                // sees a record id that does not exist yet.
                var qo = new SendRecordClientSignature(recordID, _UserID, _DocumentID, correspondentCode, mainCorrespondentInfo.Name, filesPacks, xmlBodySignature, pdfBodyFullSignature, _PdfBodyFileName);
                _Queue.AddToQueue(qo);

                return recordID;
            }
            else
            {
                var correspondentInfo = _CorrespondentInfos[0];
                string correspondentCode = correspondentInfo.Code;

                bool isMultiside = false;
                int multisideOrder = 0;

                DS.OID recordID = _RecordCreator.CreateSentRecord(_Obj, _DocumentID, _UserID,
                                                                    correspondentInfo.Name,
                                                                    correspondentCode,
                                                                    isMultiside, multisideOrder, OID.Unspecified,
                                                                    pdfBodyFileName,
                                                                    xmlBodyFileName,
                                                                    _PdfBodyFileName,
                                                                    filesPacks);

                var qo = new SendRecordClientSignature(recordID, _UserID, _DocumentID, correspondentCode, correspondentInfo.Name, filesPacks, xmlBodySignature, pdfBodyFullSignature, _PdfBodyFileName);
                _Queue.AddToQueue(qo);

                return recordID;
            }
        }


        /// <summary>
        /// В папке _TempFolder будут находиться два файла для каждого файла вложения (для всех пользователей)
        /// </summary>
        /// <param name="attachIDs"></param>
        /// <param name="userIDs"></param>
        /// <returns></returns>
        private FileSinglePack[] _GetAdditionalPack(DS.OID[] attachIDs, DS.OID[] userIDs)
        {
            // Asks for attachments times authors signature records, in order by attachment and
            // then by author. For example, 2 files and 3 authors give 6 records.
            if (attachIDs == null || attachIDs.Length == 0)
                throw new ArgumentException("attachIDs", "attachIDs");

            if (userIDs == null || userIDs.Length == 0)
                throw new ArgumentException("userIDs", "userIDs");

            List<DS.OID> signRecordIDs = new List<DS.OID>(attachIDs.Length * userIDs.Length);
            foreach (var attachID in attachIDs)
            {
                foreach (var userID in userIDs)
                {
                    var signRecord = _GetSignatureRecord(attachID, userID);
                    signRecordIDs.Add(signRecord);
                }
            }

            return _FilesWithSignatures.PrepareFilesForSinglePackFromRecords(signRecordIDs.ToArray(), _TempFolder);
        }

        /// <summary>
        /// Подписи (записи подписи) на файле конкретной версии искользуемого сейчас
        /// </summary>
        /// <param name="attachID"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        private DS.OID _GetSignatureRecord(DS.OID attachID, DS.OID userID)
        {
            // Throws KeyNotFoundException when the file has no signatures indexed or the user did
            // not sign it.
            return _AttachToUserToSignatureRecord[attachID][userID];
        }

        protected override void Dispose(bool disposing)
        {
            _DeleteTempFolder();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Writes the XML body to the same file name that _Prepare uses, so a later
        /// SetXMLBodySignature merges the body that was set last.
        /// </summary>
        public void SetXMLBody(byte[] xmlBody)
        {
            _XMLBody = xmlBody;

            //Нужно под тело сообщения иметь уникальный файл, чтобы его легко отличать от других файлов в папке
            string uniqueFileName = "medocbody_" + _DocumentID.ToStringRepresentation() + ".xml";
            _XMLBodyFileName = Path.Combine(_TempFolder, uniqueFileName);
            File.WriteAllBytes(_XMLBodyFileName, _XMLBody);
        }

        /// <summary>
        /// Makes the PDF body available to GetPDFBody and SetPDFSignature, just as the generated
        /// PDF in _Prepare does.
        /// </summary>
        public void SetPdfBody(byte[] pdfBody)
        {
            string uniqueFileName = "pdfbody_" + _DocumentID.ToStringRepresentation() + ".pdf";
            string fullTempFilePath = Path.Combine(_TempFolder, uniqueFileName);
            File.WriteAllBytes(fullTempFilePath, pdfBody);
            _PDFBody = new DataCachedOnDisk(fullTempFilePath);
        }

        public string PdfBodyFileName { get { return _PdfBodyFileName; } set { _PdfBodyFileName = value; } }
    }
}
