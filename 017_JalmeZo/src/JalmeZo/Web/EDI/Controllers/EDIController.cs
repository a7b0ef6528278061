/*
 * Web endpoints for the EDI document exchange flow, returning JSON or partial views to the
 * browser. Outgoing documents go through three steps: their correspondents are collected and each
 * is checked for an identification code, then the send data (file IDs, signers, XML and PDF
 * bodies) is gathered, and the signed bodies are accepted back and sent. The JSON returned by
 * GetDocumentSendPrerequisites uses the same names as the parameters of SendDocument. Incoming
 * documents follow a similar path: GetDocumentXMLAndKVTBody hands out the XML and receipt (KVT)
 * bodies, and ApproveDocument or RejectDocument takes them back with their signatures. Binary data
 * crosses in base64 both ways. Module interfaces are looked up by the name "EDI" and the
 * interface's full name, and they are disposed by using blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.WebClient;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.IO;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Models;
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
using Dravodor.JalmeZo.ExternalModules.EDI;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using OID = DS.OID;
using converter = Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;

namespace JalmeZo.Web.EDI.Controllers
{
    /// <summary>
    /// Checks that every given correspondent object carries the personal ID code property, stopping
    /// at the first one that does not.
    /// </summary>
    internal class CorrespondentValidator
    {
        /// <summary>
        /// Source of property and display-name lookups; set once in the constructor and never null
        /// after it.
        /// </summary>
        private IObjectDataManager _Obj;

        public CorrespondentValidator(IObjectDataManager obj)
        {
            this._Obj = obj ?? throw new ArgumentNullException(nameof(obj));
        }

        /// <summary>
        /// Проверить корреспондента
        /// </summary>
        /// <param name="corrIDs">Корреспондеты</param>
        /// <param name="errorMessage">Сообщение об ошибке</param>
        /// <returns>true - успешно, false - неуспешно</returns>
        public bool Validate(DS.OID[] corrIDs, out string errorMessage)
        {
            // Stays null on success; it is set only on the path that returns false.
            errorMessage = null;

            // A null array and an empty array both throw ArgumentNullException, so callers must
            // pass at least one ID.
            if (corrIDs == null || corrIDs.Length == 0)
            {
                throw new ArgumentNullException(nameof(corrIDs));
            }
            
            // One batched lookup; the outer array is indexed in step with corrIDs, so
            // properties[i] belongs to corrIDs[i].
            ObjectProperty[][] properties = _Obj.GetProperties(corrIDs, PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE);
            for (int i = 0; i < corrIDs.Length; i++)
            {
                OID id = corrIDs[i];
                ObjectProperty[] objProperties = properties[i];
                
                // A null inner array means the object was not found; that case throws instead of
                // returning false, and ValidateCorrespondents does not catch it.
                if (objProperties == null)
                {
                    throw new ObjectNotExists(id.ToStringRepresentation());
                }

                // The first returned property's tag is compared with the requested tag; if they
                // differ, the code is treated as absent. The controller actions below use the same
                // check.
                if (objProperties[0].PropertyTag.IsEquals(PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE) == false)
                {
                    string objName = _Obj.GetObjectDisplayName(id);
                    // Validation stops at the first failure. With IDs A, B and C where B lacks the
                    // code, the message names B and C is never examined.
                    errorMessage = string.Format(Resource.NoEDRPOUCode, objName);
                    return false;
                }
            }

            // Reached only when every correspondent passed the tag check.
            return true;
        }
    }

    /// <summary>
    /// Контроллер для процесса ЭДО.
    /// </summary>
    public class EDIController : ApplicationController
    {
        #region Методы контроллера

        /// <summary>
        /// Загрузка контрола исходящих документов для ЭДО.
        /// </summary>
        /// <param name="partialContainerModel">Параметры контрола</param>
        /// <returns>Представление</returns>
        public ActionResult DocumentOutgoingControl(PartialContainerModel partialContainerModel)
        {
            // ViewBag is filled before the settings are built; column settings are loaded into the
            // settings object before it becomes the view model.
            _InitializeViewBag();
            ObjectContainerSettings settings = ObjectContainerSettings.FromPartialContainerModel(SessionJalmeZo, partialContainerModel);
            settings.LoadColumnSettings(SessionJalmeZo);
            return PartialView("~/Views/_EDIDocumentOutgoingControl.cshtml", settings);
        }

        /// <summary>
        /// Получить корреспондентов.
        /// </summary>
        /// <param name="documentId">ID исходящего документа</param>
        /// <returns>Результат</returns>
        public ActionResult GetCorrespondents(string documentId)
        {
            // The conversion and the save run before the try block, so exceptions from them are
            // not turned into JsonError here.
            OID documentOID = documentId.ToOID();
            // The document is saved through the helper before any of its properties are read
            // below.
            WebObjectModelHeper.SaveObjectToServer(this.SessionJalmeZo, documentOID);

            try
            {
                // Using a set removes duplicates when a correspondent appears in both properties.
                // Storing string forms lets the result go straight to JSON.
                ISet<string> oids = new HashSet<string>();

                // The single-valued correspondent property, read under the incoming-letter tag.
                ObjectProperty[] props = SessionJalmeZo.ObjectDataManager.GetProperties(documentOID, PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT);
                if (props != null && props.Length != 0)
                {
                    if (props[0].PropertyTag.IsEquals(PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT))
                    {
                        oids.Add(props[0].Value.GetoidVal().ToStringRepresentation());
                    }
                }

                // The multi-valued correspondents property, read under the outgoing-letter tag;
                // both reads run on the same document and their results are merged.
                props = SessionJalmeZo.ObjectDataManager.GetProperties(documentOID, PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS);
                if (props != null && props.Length != 0)
                {
                    if (props[0].PropertyTag.IsEquals(PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS))
                    {
                        OID[] correspondents = props[0].Value.GetMVoidVal();
                        for (int i = 0; i < correspondents.Length; i++)
                        {
                            oids.Add(correspondents[i].ToStringRepresentation());
                        }
                    }
                }

                // When no correspondents are found, the action returns an error with a resource
                // message rather than an empty array.
                if (oids.Count == 0)
                {
                    return JsonError(false, Resource.NoCorrespondentsInDocument, JsonRequestBehavior.AllowGet);
                }
                return JsonResult(oids.ToArray(), JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                // Any failure while reading properties is returned as a JSON error rather than
                // thrown.
                return JsonError(ex, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Проверить корреспондентов.
        /// </summary>
        /// <param name="correspondentIds">ID корреспондентов</param>
        /// <returns>Результат</returns>
        public ActionResult ValidateCorrespondents(string[] correspondentIds)
        {
            // Each string ID is converted to an OID in order; the validator keeps that order when
            // it reports.
            List<OID> correspondents = new List<OID>();
            for (int i = 0; i < correspondentIds.Length; i++)
            {
                correspondents.Add(correspondentIds[i].ToOID());
            }

            CorrespondentValidator corrValidator = new CorrespondentValidator(this.SessionJalmeZo.ObjectDataManager);
            string errorMessage;
            // A false result becomes a JSON error carrying the validator's message. The exceptions
            // the validator throws are not caught here.
            if (!corrValidator.Validate(correspondents.ToArray(), out errorMessage))
            {
                return JsonError(false, errorMessage, JsonRequestBehavior.AllowGet);
            }
            
            // Success is reported as a plain true value.
            return JsonResult(true, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Отобразить диалог отправки.
        /// </summary>
        /// <param name="userIDs">Ид сотрудников</param>
        /// <param name="userNames">Имена сотрудников</param>
        /// <returns>Результат</returns>
        public ActionResult CreateDialogSendDocument(string[] userIDs, string[] userNames)
        {
            // The dialog view reads the session and client settings from ViewBag; the model pairs
            // userIDs with userNames by index.
            ViewBag.JalmeZoSession = SessionJalmeZo;
            ViewBag.WebClientSettings = this.WebClientSettings;

            var model = new Models.SendDocumentModel(userIDs, userNames);
            return this.PartialView("~/Views/Dialog/_SendDocument2.cshtml", model);
        }
        
        /// <summary>
        /// Отправить документ.
        /// </summary>
        /// <param name="documentId">ID документа</param>
        /// <param name="files">ID файлов документа</param>
        /// <param name="selectedOIDs">ID сотрудников</param>
        /// <param name="corrIDs">ID корреспондентов</param>
        /// <param name="multiSideMode">Параметр "Общее for" = true/false</param>
        /// <param name="xmlBody">Тело XML</param>
        /// <param name="pdfBody">Тело PDF</param>
        /// <param name="pdfName">Наименование PDF</param>
        /// <param name="signedXML">Данные ЭЦП для XML</param>
        /// <param name="signedPDF">Данные ЭЦП для PDF</param>
        /// <returns>Результат</returns>
        public ActionResult SendDocument(string documentId, string[] files, string[] selectedOIDs, string[] corrIDs, bool multiSideMode,
            string xmlBody, string pdfBody, string pdfName, string signedXML, string signedPDF)
        {
            // documentId is converted before the try block, so a conversion failure is not wrapped
            // by JsonError.
            OID documentOID = documentId.ToOID();
            try
            {
                // The EDI document manager is resolved and cast, and it is disposed only after
                // every send below has finished.
                using (var edi_man = (IDocumentManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("EDI", typeof(IDocumentManager).FullName))
                {
                    // The three string arrays are converted to OID lists in their original order.
                    List<OID> corr = new List<OID>();
                    for (int i = 0; i < corrIDs.Length; i++)
                    {
                        OID corrID = corrIDs[i].ToOID();
                        corr.Add(corrID);
                    }

                    List<OID> f = new List<OID>();
                    for (int i = 0; i < files.Length; i++)
                    {
                        OID fileID = files[i].ToOID();
                        f.Add(fileID);
                    }

                    List<OID> users = new List<OID>();
                    for (int i = 0; i < selectedOIDs.Length; i++)
                    {
                        OID userID = selectedOIDs[i].ToOID();
                        users.Add(userID);
                    }

                    // With multiSideMode, one send manager receives all correspondents. Otherwise
                    // one manager is created per correspondent. For three correspondents that
                    // gives one Send with a three-element array in the first case and three Sends
                    // with one-element arrays in the second.
                    if (multiSideMode)
                    {
                        using (var sendManager = edi_man.CreateWebClientSendManager(documentOID,
                            converter.OID.Unspecified, f.ToArray(), corr.ToArray(), multiSideMode, users.ToArray()))
                        {
                            // Each base64 string is decoded just before use. Invalid or null input
                            // makes Convert throw, and the catch below turns that into JsonError
                            // before Send is reached.
                            sendManager.SetXMLBody(Convert.FromBase64String(xmlBody));
                            // Order per manager: XML body, PDF file name, PDF body, both
                            // signatures, then Send.
                            sendManager.PdfBodyFileName = pdfName;
                            sendManager.SetPdfBody(Convert.FromBase64String(pdfBody));
                            sendManager.SetXMLBodySignature(Convert.FromBase64String(signedXML));
                            sendManager.SetPDFSignature(Convert.FromBase64String(signedPDF));
                            sendManager.Send();
                        }
                    }
                    else
                    {
                        // The same files, signers and signed bodies go to every correspondent, and
                        // they are decoded again on each pass. If one send throws, the earlier
                        // sends have already happened and the later ones are skipped.
                        for (int i = 0; i < corr.Count; i++)
                        {
                            using (var sendManager = edi_man.CreateWebClientSendManager(documentOID,
                            converter.OID.Unspecified, f.ToArray(), new OID[] { corr[i] }, multiSideMode, users.ToArray()))
                            {
                                sendManager.SetXMLBody(Convert.FromBase64String(xmlBody));
                                sendManager.PdfBodyFileName = pdfName;
                                sendManager.SetPdfBody(Convert.FromBase64String(pdfBody));
                                sendManager.SetXMLBodySignature(Convert.FromBase64String(signedXML));
                                sendManager.SetPDFSignature(Convert.FromBase64String(signedPDF));
                                sendManager.Send();
                            }
                        }
                    }
                }

                // Reached only after every Send call has returned.
                return JsonResult(true, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return JsonError(ex, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Согласие с документом.
        /// </summary>
        /// <param name="documentId">ID документа</param>
        /// <param name="kvtBody">Тело КВТ</param>
        /// <param name="signedXML">Данные ЭЦП для XML</param>
        /// <param name="signedKVT">Данные ЭЦП для КВТ</param>
        /// <returns>Результат</returns>
        public ActionResult ApproveDocument(string documentId, string kvtBody, string signedXML, string signedKVT)
        {
            // documentId is converted outside the try block, so a failure here is not turned into
            // a JSON error.
            OID documentOID = documentId.ToOID();
            try
            {
                using (var edi_man = (IDocumentManager)SessionJalmeZo.ExternalModuleManager
                    .GetExternalModuleInterface("EDI", typeof(IDocumentManager).FullName))
                {
                    // The acceptance client is a separate EDI interface, resolved the same way as
                    // the document manager.
                    using (var acceptanceManager = (IDocumentAcceptanceClient)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface
                        ("EDI", typeof(IDocumentAcceptanceClient).FullName))
                    {
                        // The session starts as an acceptance with an empty comment.
                        acceptanceManager.Begin(documentOID, KvtTypes.Accept, String.Empty);
                        // The returned stream is not read here. The call keeps the same step order
                        // as GetDocumentXMLAndKVTBody, where the XML stream is read right after
                        // Begin.
                        acceptanceManager.GetDownloadStreamForXML();
                        // The receipt body is the base64 kvtBody given by the caller, in the same
                        // form that GetDocumentXMLAndKVTBody returns it.
                        acceptanceManager.SetDownloadStreamForKvt(Convert.FromBase64String(kvtBody));
                        byte[] xmlSignature = Convert.FromBase64String(signedXML);
                        // Each signature stream is written and disposed by its using block before
                        // the next step, so both uploads are closed before AcceptDocument.
                        using (StreamEx xmlSignatureStream = acceptanceManager.GetUploadSignatureStreamForXML())
                            xmlSignatureStream.Write(xmlSignature, 0, xmlSignature.Length);
                        byte[] kvtSignature = Convert.FromBase64String(signedKVT);
                        using (StreamEx existingKVTSignatureStream = acceptanceManager.GetUploadSignatureStreamForKvt())
                            existingKVTSignatureStream.Write(kvtSignature, 0, kvtSignature.Length);
                        // Acceptance is finalized only after the receipt body and both signatures
                        // are in place.
                        acceptanceManager.AcceptDocument();
                    }
                }

                // After acceptance, the action returns the sent-receipt file name if the property
                // exists with a matching tag; otherwise it returns an empty string.
                ObjectProperty[] props = SessionJalmeZo.ObjectDataManager.GetProperties(documentOID, DocumentIncoming.Attributes.FileNameSentReceipt.Tag);
                if (props != null && props.Length != 0)
                {
                    if (props[0].PropertyTag.IsEquals(DocumentIncoming.Attributes.FileNameSentReceipt.Tag))
                    {
                        return JsonResult(props[0].Value.GetstrVal(), JsonRequestBehavior.AllowGet);
                    }
                }

                return JsonResult(String.Empty, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return JsonError(ex, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Отобразить диалог отказа в согласовании.
        /// </summary>
        /// <param name="documentOID">ID документа</param>
        /// <returns>Результат</returns>
        public ActionResult CreateDialogReject(string documentOID)
        {
            // Renders the rejection-text dialog with no model; only the session and settings go
            // into ViewBag.
            ViewBag.JalmeZoSession = SessionJalmeZo;
            ViewBag.WebClientSettings = this.WebClientSettings;

            return this.PartialView("~/Views/Dialog/_InputRejectText.cshtml");
        }

        /// <summary>
        /// Отказ в согласовании.
        /// </summary>
        /// <param name="documentID">ID документа</param>
        /// <param name="rejectionCommentText">Комментарий отказа в согласовании</param>
        /// <param name="kvtBody">Тело КВТ</param>
        /// <param name="signedXML">Данные ЭЦП для XML</param>
        /// <param name="signedKVT">Данные ЭЦП для КВТ</param>
        /// <returns>Результат</returns>
        public ActionResult RejectDocument(string documentID, string rejectionCommentText, 
            string kvtBody, string signedXML, string signedKVT)
        {
            // An empty or null comment is refused before any module is opened or anything is
            // decoded.
            if (String.IsNullOrEmpty(rejectionCommentText))
            {
                return JsonError(false, Resource.CommentIsRequiredErrorText, JsonRequestBehavior.AllowGet);
            }
            else
            {
                // Environment.NewLine is replaced first, so a CRLF becomes one space.
                // "late\r\nsum" gives "late sum" where NewLine is "\r\n"; where it is "\n", the
                // lone '\r' becomes a second space. GetDocumentXMLAndKVTBody flattens text the
                // same way.
                rejectionCommentText = rejectionCommentText.Replace(Environment.NewLine, " ")
                              .Replace('\r', ' ')
                              .Replace('\n', ' ');
            }
            OID documentOID = documentID.ToOID();
            try
            {
                using (var edi_man = (IDocumentManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("EDI",
                    typeof(IDocumentManager).FullName))
                {
                    using (var acceptanceManager = (IDocumentAcceptanceClient)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("EDI",
                        typeof(IDocumentAcceptanceClient).FullName))
                    {
                        // The session starts as a rejection that carries the flattened comment.
                        acceptanceManager.Begin(documentOID, KvtTypes.Reject, rejectionCommentText);
                        acceptanceManager.GetDownloadStreamForXML();
                        // The steps that follow match ApproveDocument: the KVT body is set, then
                        // the XML and KVT signature streams are written and closed, and the
                        // session ends with RejectDocument instead of AcceptDocument.
                        acceptanceManager.SetDownloadStreamForKvt(Convert.FromBase64String(kvtBody));
                        byte[] xmlSignature = Convert.FromBase64String(signedXML);
                        using (StreamEx xmlSignatureStream = acceptanceManager.GetUploadSignatureStreamForXML())
                            xmlSignatureStream.Write(xmlSignature, 0, xmlSignature.Length);
                        byte[] kvtSignature = Convert.FromBase64String(signedKVT);
                        using (StreamEx existingKVTSignatureStream = acceptanceManager.GetUploadSignatureStreamForKvt())
                            existingKVTSignatureStream.Write(kvtSignature, 0, kvtSignature.Length);
                        acceptanceManager.RejectDocument();
                    }
                }

                // As in ApproveDocument, the result is the sent-receipt file name, or an empty
                // string when the property is absent.
                ObjectProperty[] props = SessionJalmeZo.ObjectDataManager.GetProperties(documentOID, DocumentIncoming.Attributes.FileNameSentReceipt.Tag);
                if (props != null && props.Length != 0)
                {
                    if (props[0].PropertyTag.IsEquals(DocumentIncoming.Attributes.FileNameSentReceipt.Tag))
                    {
                        return JsonResult(props[0].Value.GetstrVal(), JsonRequestBehavior.AllowGet);
                    }
                }

                return JsonResult(String.Empty, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return JsonError(ex, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Получить данные для отправки документа (содержимое файлов и данных).
        /// </summary>
        /// <param name="documentID">Ид документа</param>
        /// <returns>Данные</returns>
        public ActionResult GetDocumentSendPrerequisites(string documentID)
        {
            // The ID is converted before the try block; everything after it reports failures as a
            // JSON error.
            OID docID = documentID.ToOID();
            try
            {
                using (var edi_man = (IDocumentManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("EDI",
                    typeof(IDocumentManager).FullName))
                {
                    // The module supplies files, signers, correspondents and the multi-side flag
                    // for the document.
                    var validationResult = edi_man.GetDocumentSendPrerequisites(docID);

                    // View files and other files go into one list, view files first; a null or
                    // empty array adds nothing.
                    List<string> viewfilesId = new List<string>();
                    if ((validationResult.ViewFiles != null) && (validationResult.ViewFiles.Length > 0))
                    {
                        for (int i = 0; i < validationResult.ViewFiles.Length; i++)
                            viewfilesId.Add(validationResult.ViewFiles[i].FileID.ToStringRepresentation());
                    }

                    if ((validationResult.OtherFiles != null) && (validationResult.OtherFiles.Length > 0))
                    {
                        for (int i = 0; i < validationResult.OtherFiles.Length; i++)
                            viewfilesId.Add(validationResult.OtherFiles[i].FileID.ToStringRepresentation());
                    }

                    // Three lists indexed in step for each signer: OIDs for the send manager
                    // below, and string IDs and names for the JSON that feeds
                    // CreateDialogSendDocument.
                    List<OID> signAuthorsIds = new List<OID>();
                    List<string> signAuthorsIdsOIDFormat = new List<string>();
                    List<string> signAuthoresNames = new List<string>();

                    if ((validationResult.SignAuthors != null) && (validationResult.SignAuthors.Length > 0))
                    {
                        for (int i = 0; i < validationResult.SignAuthors.Length; i++)
                        {
                            signAuthorsIds.Add(validationResult.SignAuthors[i].UserID);
                            signAuthorsIdsOIDFormat.Add(validationResult.SignAuthors[i].UserID.ToStringRepresentation());
                            signAuthoresNames.Add(validationResult.SignAuthors[i].UserName);
                        }
                    }

                    List<string> corrIDs = new List<string>();

                    if((validationResult.Correspondends != null) && (validationResult.Correspondends.Length > 0))
                    {
                        for(int i = 0; i < validationResult.Correspondends.Length; i++)
                        {
                            corrIDs.Add(validationResult.Correspondends[i].ToStringRepresentation());
                        }
                    }

                    bool multisideMode = validationResult.MultisideMode;
                    string xmlBody = null;
                    string pdfBody = null;
                    string pdfName = string.Empty;

                    // The send manager is built with a null file array and the module's own
                    // correspondents and signers. It is used only to read the bodies, and Send is
                    // never called here.
                    using (var document_sender = edi_man.CreateSendManager(docID, converter.OID.Unspecified, (OID[])null, 
                        validationResult.Correspondends, multisideMode, signAuthorsIds.ToArray()))
                    {
                        // The XML body comes back as a byte array and is encoded directly; the PDF
                        // body is a stream and goes through the helper.
                        xmlBody = Convert.ToBase64String(document_sender.GetXMLBody());
                        pdfBody = _SafeReadDataStream(document_sender.GetPDFBody());
                        pdfName = document_sender.PdfBodyFileName;
                    }

                    // The property names files, corrIDs, multiSideMode, xmlBody, pdfBody and
                    // pdfName match SendDocument's parameters, and userIDs and userNames match
                    // CreateDialogSendDocument's.
                    return JsonResult(new
                    {
                        files = viewfilesId.ToArray(),
                        userIDs = signAuthorsIdsOIDFormat.ToArray(),
                        userNames = signAuthoresNames.ToArray(),
                        corrIDs = corrIDs.ToArray(),
                        multiSideMode = multisideMode,
                        xmlBody,
                        pdfBody,
                        pdfName
                    }, JsonRequestBehavior.AllowGet);
                }
            }
            catch(Exception ex)
            {
                return JsonError(ex, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Принять/отколонить документ
        /// </summary>
        /// <param name="documentID">Ид документа</param>
        /// <param name="accept">true-Отправить КВД, false-Отправить отказ КВТ</param>
        /// <param name="rejectText">Текст отклонения</param>
        /// <returns>Данные</returns>
        public ActionResult GetDocumentXMLAndKVTBody(string documentID, bool accept, string rejectText)
        {
            // The comment stays empty unless rejectText has content; when it does, it is flattened
            // like the comment in RejectDocument.
            string comments = string.Empty;
            if (!string.IsNullOrEmpty(rejectText))
            {
                rejectText = rejectText.Replace(Environment.NewLine, " ")
                              .Replace('\r', ' ')
                              .Replace('\n', ' ');
                comments = rejectText;
            }
            // The ID is converted before the try block, so a conversion failure is not returned as
            // a JSON error.
            OID docID = documentID.ToOID();

            try
            {
                // Only acceptance requires the document to be saved and to hold a
                // RegistrationRecords property with a matching tag. Without it, an error is
                // returned before any module is opened. Rejection skips both the save and the
                // check.
                if (accept == true)
                {
                    WebObjectModelHeper.SaveObjectToServer(this.SessionJalmeZo, docID);
                    ObjectProperty[] regrecordIDProperty = SessionJalmeZo.ObjectDataManager.GetProperties(docID,
                        Document.Attributes.RegistrationRecords.Tag);
                    if (regrecordIDProperty == null || regrecordIDProperty.Length == 0 ||
                        !regrecordIDProperty[0].PropertyTag.IsEquals(Document.Attributes.RegistrationRecords.Tag))
                    {
                        return JsonError(false, Resource.DocumentNotRegistered, JsonRequestBehavior.AllowGet);
                    }
                }
                string xmlBody = null;
                string kvtBody = null;

                using (var edi_man = (IDocumentManager)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface("EDI",
                    typeof(IDocumentManager).FullName))
                {
                    using (var acceptanceManager = (IDocumentAcceptanceClient)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface
                        ("EDI", typeof(IDocumentAcceptanceClient).FullName))
                    {
                        // Rejection is the default, and accept switches the type.
                        KvtTypes kvtType = KvtTypes.Reject;
                        if(accept == true)
                        {
                            kvtType = KvtTypes.Accept;
                        }

                        // The comment is passed whichever type is chosen, so a rejectText sent
                        // with accept=true also reaches Begin.
                        acceptanceManager.Begin(docID, kvtType, comments);

                        // The XML stream is read fully before the KVT stream is requested.
                        StreamEx xmlBodyStream = acceptanceManager.GetDownloadStreamForXML();
                        xmlBody = _SafeReadDataStream(xmlBodyStream);
                        StreamEx kvtBodyStream = acceptanceManager.GetDownloadStreamForKvt();
                        kvtBody = _SafeReadDataStream(kvtBodyStream);
                    }
                }

                // Both bodies are returned as base64; the caller later sends kvtBody back to
                // ApproveDocument or RejectDocument.
                return JsonResult(new
                    {
                        xmlBody,
                        kvtBody
                    }, JsonRequestBehavior.AllowGet);
            }
            catch(Exception ex)
            {
                return JsonError(ex, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Reads the whole stream into memory and returns it as base64. An empty stream gives an
        /// empty string, and the result is about a third larger than the raw bytes.
        /// </summary>
        private string _SafeReadDataStream(Stream stream)
        {
            MemoryStream msXMLBody = new MemoryStream();
            // The stream is wrapped and the wrapper is disposed by the using block once the copy
            // into the memory buffer is done.
            using (Stream xset = StreamAccessOptimizer.WrapStream(stream))
                StreamCopy.Perform(xset, msXMLBody, 65535);
            return Convert.ToBase64String(msXMLBody.ToArray());

        }
        #endregion
    }
}
