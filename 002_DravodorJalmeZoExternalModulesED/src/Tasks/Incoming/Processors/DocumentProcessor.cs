/*
 * Turns one incoming EDI document into a stored incoming document, or rejects it with an error
 * receipt. Process checks the sender code and the parse and status codes first; any failure goes
 * through _RcvDocErr, which sends an error receipt and returns. It then picks a document category
 * by the template code, finds or creates the sender's correspondent entry, and collects attributes
 * in one tag-keyed dictionary before creating the object in the department's registration inbox.
 * Next it stores the body, the image file, the attachments and one signature object per detached
 * signature. Only then does _RcvDocOK send the success receipt. Both receipt paths write the
 * returned document version into the department's sync state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

using DS;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Formatters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Import.Sign;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.Correspondent;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDI.Schema.DocumentTypeExtender.Attributes;
using Dravodor.JalmeZo.ExternalModules.EDI.Synchronization;
using Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Attach;
using Dravodor.JalmeZo.ExternalModules.EDMS.Routing.Utils;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;

using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.IO;

using OID = DS.OID;
using String = System.String;
using File = System.IO.File;
using TempFolder = Dravodor.TemplateLibrary.IO.TempFolder;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Kontragent = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Processors
{
    /// <summary>
    /// Обработчик документов
    /// </summary>
    internal class DocumentProcessor : IProcessor
    {
        #region ====== Константы ======

        /// <summary>
        /// Поле - дата документа.
        /// </summary>
        public const string DOCDATE_FIELD = "DOCDATE";

        /// <summary>
        /// Поле - номер документа.
        /// </summary>
        public const string NUM_FIELD = "NUM";

        /// <summary>
        /// Поле - сумма документа.
        /// </summary>
        public const string DOCSUM_FIELD = "DOCSUM";
        #endregion

        #region ===== Поля и свойства =======

        /// <summary>
        /// Сессия подключения.
        /// </summary>
        private ISession _Session;

        /// <summary>
        /// Объект создания аттачей.
        /// </summary>
        private IAttachCreator _AttachCreator;

        #endregion

        #region ====== Конструкторы ======

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        /// <param name="session">Сессия подключения.</param>
        /// <param name="attachCreator">Объект создания аттачей.</param>
        public DocumentProcessor(ISession session, IAttachCreator attachCreator)
        {
            // Both dependencies are required; a null argument throws at construction, not at first
            // use.
            _Session = session ?? throw new ArgumentNullException("session");
            _AttachCreator = attachCreator ?? throw new ArgumentNullException("attachCreator");
        }

        #endregion

        /// <summary>
        /// Обработать входящий документ.
        /// </summary>
        /// <param name="creds">Учетные данные отдела.</param>
        /// <param name="departmentInfo">Информация об отделе.</param>
        /// <param name="document">Данные документа.</param>
        /// <param name="docVer">Системное поле - документная версия.</param>
        /// <param name="responseDocVer">Системное поле - выходная документная версия. Документную версию ответного системного сообщения указывают</param>
        public void Process(DepartmentCreds creds, IDepartmentInfo departmentInfo, Core.Document document, Int64 docVer, out long responseDocVer)
        {
            // The file name identifies the document in every receipt and trace below and is also
            // stored on the new object.
            String uniqueFileName = document.FileName;
            Request request = creds.Request;
            String edrpou = creds.Edrpou;
            ISyncDepartment syncDepartment = departmentInfo.Sync;

            // The sender code comes from the document itself, while edrpou above is the receiving
            // department's own code from its credentials.
            String senderEdrpou = document.Edrpou; // ЕЗРПБО отправителя

            // An empty sender code is rejected at once. Every later step, including the
            // correspondent lookup, depends on it.
            if (String.IsNullOrEmpty(senderEdrpou))
            {
                string traceError = String.Format(Resource.ErrorReceivingDocText, uniqueFileName, "senderEdrpou not specified");
                string errorMessage;
                // Each rejection sends the department code as sender and the document's sender as
                // receiver, with empty department fields and the encryption material from creds.
                // The method then returns without creating anything.
                _RcvDocErr(request, traceError, edrpou, "", senderEdrpou, "", uniqueFileName, docVer, creds.CryptCert, creds.CryptKey, creds.Password, syncDepartment, out errorMessage, out responseDocVer);
                return;
            }

            // When the sender code equals the department's own code, a success receipt is sent and
            // no document, correspondent or attachment is created.
            if (departmentInfo.Edrpou == senderEdrpou)
            {
                _RcvDocOK(request, edrpou, senderEdrpou, uniqueFileName, docVer, syncDepartment, departmentInfo, out responseDocVer);
                return;
            }

            // Any parse code other than "0" counts as a parse failure, and the parser's message
            // goes into the trace text.
            if (document.ParseCode.CompareTo("0") != 0)
            {
                string traceError = String.Format(Resource.ErrorReceivingDocText, uniqueFileName, document.ParseMessage);
                string errorMessage;
                _RcvDocErr(request, traceError, edrpou, "", senderEdrpou, "", uniqueFileName, docVer, creds.CryptCert, creds.CryptKey, creds.Password, syncDepartment, out errorMessage, out responseDocVer);
                return;
            }

            // The parsed document wrapper must exist before its own status code and payload can be
            // read.
            if (document.MedocDoc == null)
            {
                string traceError = String.Format(Resource.ErrorReceivingDocText, uniqueFileName, "MedocDoc == null");
                string errorMessage;
                _RcvDocErr(request, traceError, edrpou, "", senderEdrpou, "", uniqueFileName, docVer, creds.CryptCert, creds.CryptKey, creds.Password, syncDepartment, out errorMessage, out responseDocVer);
                return;
            }

            // The wrapper's status code follows the same rule: anything but "0" rejects the
            // document with the wrapper's message.
            if (document.MedocDoc.Code.CompareTo("0") != 0)
            {
                string traceError = String.Format(Resource.ErrorReceivingDocText, uniqueFileName, document.MedocDoc.Message);
                string errorMessage;
                _RcvDocErr(request, traceError, edrpou, "", senderEdrpou, "", uniqueFileName, docVer, creds.CryptCert, creds.CryptKey, creds.Password, syncDepartment, out errorMessage, out responseDocVer);
                return;
            }

            var medocDoc = document.MedocDoc.Doc;

            if (medocDoc == null)
            {
                string traceError = String.Format(Resource.ErrorReceivingDocText, uniqueFileName, "MedocDoc.Doc == null");
                string errorMessage;
                _RcvDocErr(request, traceError, edrpou, "", senderEdrpou, "", uniqueFileName, docVer, creds.CryptCert, creds.CryptKey, creds.Password, syncDepartment, out errorMessage, out responseDocVer);
                return;
            }

            // The template code drives both category searches and is also stored on the new
            // document.
            var charCode = medocDoc.CharCode;

            TraceSources.Main.Instance.TraceInformation("DocName: '" + medocDoc.DocName + "' edrpou:" + senderEdrpou + "  charCode: " + charCode + "  TmplOwnerCode:" + medocDoc.TmplOwnerCode + "  TmplVersion:" + medocDoc.TmplVersion + "  DocId:" + medocDoc.DocId);

            // First search, part one: categories whose template code equals the document's
            // template code.
            PropertyRestrictionHelper restrictCharCode = new PropertyRestrictionHelper(TemplateCode.Tag, charCode, relopEQ.ConstVal);
            TableRestrictionHelper tableRestrictionTemplCode = new TableRestrictionHelper(resProperty.ConstVal, restrictCharCode);  //Код документа

            // NOT(exists) matches categories that have no universal-template flag set at all.
            ExistRestrictionHelper restrict_UseUniversalTemplate_Exist = new ExistRestrictionHelper(UseUniversalTemplate.Tag);
            TableRestrictionHelper trEqualUniversalTemplateExist = new TableRestrictionHelper(resNOT.ConstVal, restrict_UseUniversalTemplate_Exist);

            PropertyRestrictionHelper restrict_UseUniversalTemplate_EqualFalse = new PropertyRestrictionHelper(UseUniversalTemplate.Tag, false, relopEQ.ConstVal);
            TableRestrictionHelper tr_UseUniversalTemplate_EqualFalse = new TableRestrictionHelper(resProperty.ConstVal, restrict_UseUniversalTemplate_EqualFalse);

            // The universal-template flag is either absent or false. Categories flagged as
            // universal are excluded from the first search.
            TableRestrictionHelper tableRestrictionEqualUniversalTemplate_False = new TableRestrictionHelper(resOR.ConstVal, trEqualUniversalTemplateExist, tr_UseUniversalTemplate_EqualFalse);
            // Full first restriction: template code matches AND the category is not universal.
            TableRestrictionHelper totalRestriction = new TableRestrictionHelper(resAND.ConstVal, tableRestrictionTemplCode, tableRestrictionEqualUniversalTemplate_False);

            IObjectDataManager objectManager = _Session.ObjectDataManager;
            // The search runs over the children of the categories storage held in its categories
            // container.
            var docTypeOIDs = objectManager.GetChildren(new OID[] { ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID }, new TPropertyTag[] { ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer }, totalRestriction);
            bool _FindCategory = true;
            // Fallback category when neither search finds anything, so a document is always
            // created with some category.
            OID docTypeOID = Schema.BaseDocumentIncoming.Category.ID;
            if (docTypeOIDs != null && docTypeOIDs.Length > 0)
            {
                docTypeOID = docTypeOIDs[0];
                // Several matches are not an error. The first one is used, and an error trace
                // lists all of them joined by ";". For example, three matches A, B and C give A
                // plus the text "A;B;C".
                if (docTypeOIDs.Length > 1)
                {
                    string docCats = String.Join(";", ApplicationServer.Converters.OID.ToStrings(docTypeOIDs));
                    TraceSources.Main.Instance.TraceError(Resource.WarningFoundMultipleDocTypesByCodes, charCode, docTypeOID.ToStringRepresentation(), docCats);
                }
            }
            else
            {
                // Если не назначен тип документа по универсальному кодку, попробовать определить тип документа из документа. 
                PropertyRestrictionHelper restrict_UseUniversalTemplate_EqualTrue = new PropertyRestrictionHelper(UseUniversalTemplate.Tag, true, relopEQ.ConstVal);
                // Second search, used only when the first finds nothing: categories flagged as
                // universal whose list of conversion codes matches the template code.
                TableRestrictionHelper tr_UseUniversalTemplate_EqualTrue = new TableRestrictionHelper(resProperty.ConstVal, restrict_UseUniversalTemplate_EqualTrue);

                PropertyRestrictionHelper restrictUniversalTemplateEqualCharCode = new PropertyRestrictionHelper(TemplateCodesForCategoryConvertation.Tag, charCode, relopEQ.ConstVal);
                TableRestrictionHelper trUniversalTemplateEqualCharCode = new TableRestrictionHelper(resProperty.ConstVal, restrictUniversalTemplateEqualCharCode);  //Код документа


                // Both conditions must hold. A universal category without this code, or a coded
                // category without the flag, is not found.
                TableRestrictionHelper totalRestriction2 = new TableRestrictionHelper(resAND.ConstVal, tr_UseUniversalTemplate_EqualTrue, trUniversalTemplateEqualCharCode);

                docTypeOIDs = objectManager.GetChildren(new OID[] { ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID }, new TPropertyTag[] { ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer }, totalRestriction2);

                if (docTypeOIDs != null && docTypeOIDs.Length > 0)
                {
                    docTypeOID = docTypeOIDs[0];
                    if (docTypeOIDs.Length > 1)
                    {
                        string docCats = String.Join(";", ApplicationServer.Converters.OID.ToStrings(docTypeOIDs));
                        TraceSources.Main.Instance.TraceError(Resource.WarningFoundMultipleDocTypesByCodes, charCode, docTypeOID.ToStringRepresentation(), docCats);
                    }
                }
            }

            // All attributes for the new document are gathered here by tag. A later write to the
            // same tag replaces an earlier one, so the order of the blocks below decides which
            // value wins.
            var _AttributesValue = new Dictionary<TPropertyTag, ObjectProperty>(PropertyTag.EqualityComparer.Instance);

            // The chosen category, from the first search, the second search or the fallback,
            // becomes the object's category.
            _AttributesValue[PropertyTags.ObjectCategoryOID] = ObjectPropertyBuilder.Create(docTypeOID, PropertyTags.ObjectCategoryOID);
            _AttributesValue[Schema.DocumentIncoming.Attributes.CharCode.Tag] = ObjectPropertyBuilder.Create(charCode, Schema.DocumentIncoming.Attributes.CharCode.Tag);
            _AttributesValue[EDMS.Schema.EDI.IncomingLetter.Attributes.FromEDIServiceDocument.Tag] = ObjectPropertyBuilder.Create(true, EDMS.Schema.EDI.IncomingLetter.Attributes.FromEDIServiceDocument.Tag);

            String content = String.Empty;
            // The document name serves as the display name and as the first part of the content
            // text.
            if (!String.IsNullOrEmpty(medocDoc.DocName))
            {
                content = medocDoc.DocName;
                _AttributesValue[ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName] = ObjectPropertyBuilder.Create(content, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);
            }

            // Notation is appended after a line break. With an empty name and notation "X",
            // content becomes a line break followed by "X", and no display name is set.
            if (!string.IsNullOrEmpty(medocDoc.Notation))
                content = content + Environment.NewLine + medocDoc.Notation;

            if (!String.IsNullOrEmpty(content))
                _AttributesValue[Schema.DocumentIncoming.Attributes.Content.Tag] = ObjectPropertyBuilder.Create(content, Schema.DocumentIncoming.Attributes.Content.Tag);

            // The sender code here is already known to be non-empty because of the check at the
            // top.
            if (!String.IsNullOrEmpty(senderEdrpou))
            {
                _AttributesValue[Schema.DocumentIncoming.Attributes.Edrpou.Tag] = ObjectPropertyBuilder.Create(senderEdrpou, Schema.DocumentIncoming.Attributes.Edrpou.Tag);
                // The correspondent is looked up by personal identification code equal to the
                // sender code.
                PropertyRestrictionHelper restrict_EDMS_FIELD_PERSIONAL_ID_CODE_EqualEDRPBO = new PropertyRestrictionHelper(Kontragent.EDMS_FIELD_PERSONAL_ID_CODE, senderEdrpou, relopEQ.ConstVal);
                TableRestrictionHelper tableRestrictionEDMS_FIELD_PERSIONAL_ID_CODE_EqualEDRPBO = new TableRestrictionHelper(resProperty.ConstVal, restrict_EDMS_FIELD_PERSIONAL_ID_CODE_EqualEDRPBO);

                DS.OID[] kontragentDictionaryOIDs = objectManager.GetChildren(new OID[] { EDMS.Schema.Dictionaries.KorrespondentsDictionary }, new TPropertyTag[] { ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag }, tableRestrictionEDMS_FIELD_PERSIONAL_ID_CODE_EqualEDRPBO);
                DS.OID kontragentDictionaryOID = ApplicationServer.Converters.OID.Unspecified;
                // When several correspondents share the code, the first one returned is linked.
                if (kontragentDictionaryOIDs != null && kontragentDictionaryOIDs.Length > 0)
                {
                    kontragentDictionaryOID = kontragentDictionaryOIDs[0];
                }
                else
                {

                    // The sender's department is stored on the document only in this branch, when
                    // a new correspondent has to be created.
                    String dept = null;
                    if (!String.IsNullOrEmpty(document.Dept))
                    {
                        dept = document.Dept;
                        _AttributesValue[Schema.DocumentIncoming.Attributes.Dept.Tag] = ObjectPropertyBuilder.Create(document.Dept, Schema.DocumentIncoming.Attributes.Dept.Tag);
                    }

                    // The new correspondent's properties are built from the department, the sender
                    // code and the parsed tables, then created in the correspondents dictionary
                    // under its documents collection.
                    CorrespondentPropsFromDoc correspondentPropsFromDoc = new CorrespondentPropsFromDoc();
                    ObjectProperty[] propsCreateCorrespondent = correspondentPropsFromDoc.GetPropertiesForCreation(dept, senderEdrpou, medocDoc.Tables);
                    kontragentDictionaryOID = objectManager.CreateObject(EDMS.Schema.Dictionaries.KorrespondentsDictionary, ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag, propsCreateCorrespondent);
                }
                // Found or new, the correspondent's OID is linked to the document.
                _AttributesValue[Schema.DocumentIncoming.Attributes.EDMS_FIELD_KORRESPONDENT.Tag] = ObjectPropertyBuilder.Create(kontragentDictionaryOID, Schema.DocumentIncoming.Attributes.EDMS_FIELD_KORRESPONDENT.Tag);
            }

            // The file name is stored so the document can be matched to its receipts later.
            if (!String.IsNullOrEmpty(uniqueFileName))
            {
                _AttributesValue[Schema.DocumentIncoming.Attributes.ResultUniqueFileName.Tag] = ObjectPropertyBuilder.Create(uniqueFileName, Schema.DocumentIncoming.Attributes.ResultUniqueFileName.Tag);
            }

            if (!String.IsNullOrEmpty(medocDoc.TmplOwnerCode))
            {
                _AttributesValue[Schema.DocumentIncoming.Attributes.TmplOwnerCode.Tag] = ObjectPropertyBuilder.Create(medocDoc.TmplOwnerCode, Schema.DocumentIncoming.Attributes.TmplOwnerCode.Tag);
            }

            if (!String.IsNullOrEmpty(medocDoc.TmplVersion))
            {
                _AttributesValue[Schema.DocumentIncoming.Attributes.TmplVersion.Tag] = ObjectPropertyBuilder.Create(medocDoc.TmplVersion, Schema.DocumentIncoming.Attributes.TmplVersion.Tag);
            }

            // Zero is treated as "no version" and is not stored.
            if (document.DocVer != 0)
            {
                _AttributesValue[Schema.DocumentIncoming.Attributes.DocVer.Tag] = ObjectPropertyBuilder.Create(document.DocVer, Schema.DocumentIncoming.Attributes.DocVer.Tag);
            }

            Dictionary<string, object> documentTable = null;

            // Table data is used only when the first table exists and has at least one row.
            // Otherwise only the attributes collected so far are saved.
            if (medocDoc.Tables != null && medocDoc.Tables.Count > 0 && medocDoc.Tables[0] != null && medocDoc.Tables[0].Count() > 0)
            {
                // Only the first row of the first table is read, as a field-name-to-value map.
                documentTable = document.MedocDoc.Doc.Tables[0][0];

                // Date, number and sum go in first, so a category attribute mapped to the same tag
                // below overwrites them.
                _LoadIncomingProperties(documentTable, _AttributesValue);

                if (_FindCategory)
                {
                    Dictionary<string, TPropertyTag> fields = new Dictionary<string, TPropertyTag>();
                    // The map from attribute name to tag comes from the chosen category. Table
                    // fields whose names equal attribute names become typed properties.
                    _LoadDocTypeAttribs(objectManager.CategoriesManager, docTypeOID, fields);

                    // Fields with no matching attribute name are ignored.
                    foreach (var itemTable in documentTable)
                    {
                        try
                        {
                            TPropertyTag propTag;
                            if (fields.TryGetValue(itemTable.Key, out propTag))
                            {
                                // A value that is not a string fails the cast, and a string the
                                // formatter cannot convert throws. Both are caught and that field
                                // is skipped, so any earlier value for the tag stays.
                                ObjectProperty prop = ObjectPropertyFormatter.FromString((string)itemTable.Value, propTag);
                                _AttributesValue[propTag] = prop;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }


            // The collected values become the property array for a single create call.
            ObjectProperty[] propsCreateDocument = Sets.GetValueArray(_AttributesValue);
            // The document is created in the department's inbox folder for registration, in its
            // documents collection. The body, files and signatures below are attached to this OID.
            OID newDocumentOID = objectManager.CreateObject(departmentInfo.InboxFolderForRegistrationOID, ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag, propsCreateDocument);
            // The signature-reading module is fetched once, shared by every signature created
            // below, and disposed after the attachments.
            using (ISignatureUserProperties signUserProps = (ISignatureUserProperties)_Session.ExternalModulesManager.GetExternalModuleInterface("Digital signature", typeof(ISignatureUserProperties).FullName))
            {
                string medocBody = document.MedocBody;
                // The body arrives as Base64 and is stored decoded. An invalid Base64 string
                // throws FormatException from Convert, after the document already exists.
                if (!string.IsNullOrEmpty(medocBody))
                {
                    objectManager.SetProperties(newDocumentOID,
                            ObjectPropertyBuilder.Create(Convert.FromBase64String(medocBody), Schema.DocumentIncoming.Attributes.MedocBody.Tag));
                }

                string fileName_ImageBody = String.Empty;
                int length_ImageBody = 0;
                // The image file is handled only when its Body text is non-empty. Its name and
                // length are kept so the attachment loop can skip the same file.
                if ((document.ImageBody != null) && (!String.IsNullOrEmpty(document.ImageBody.Body)))
                {
                    string fileName = document.ImageBody.FileName;
                    fileName_ImageBody = fileName;
                    string fileExtension = Path.GetExtension(fileName);

                    String p7sData;
                    String fileData;
                    String[] sigDatasB64;
                    // The signed container is split into the file data and any detached signatures
                    // in Base64. A code of 0 means success.
                    int code = request.P7sFromSign(document.ImageBody.Body, out p7sData, out fileData, out sigDatasB64);
                    if (code == 0)
                    {
                        // The length is that of the Base64 text, not the decoded byte count, and
                        // it is compared against attachment text lengths the same way.
                        length_ImageBody = document.ImageBody.Body.Length;
                        // The attachment is created under the new document from the unpacked file
                        // data and the decoded original body. Its OID is then linked as the
                        // document's image.
                        OID fileOID = _AttachCreator.CreateAttach(newDocumentOID, fileName, fileExtension, fileData, Convert.FromBase64String(document.ImageBody.Body), false);
                        objectManager.SetProperties(newDocumentOID,
                                ObjectPropertyBuilder.Create(fileOID, Schema.DocumentIncoming.Attributes.ImageBody.Tag));

                        // Each detached signature becomes its own signature object under the file.
                        // A null array means the file is stored without signatures.
                        if (sigDatasB64 != null)
                        {
                            foreach (string sigB64 in sigDatasB64)
                            {
                                _CreateDigitalSignatureInFile(objectManager, fileOID, fileName, Convert.FromBase64String(sigB64), signUserProps);
                            }
                        }
                    }
                    else
                    {
                        // On failure no file is created. The trace holds the returned text and the
                        // full Base64 body.
                        TraceSources.Main.Instance.TraceError("Error request.P7sFromSign: " + p7sData + "  document.ImageBody.Body: " + document.ImageBody.Body);
                    }
                }

                //Прикрепленные файлы
                if (document.AttachmentBody != null && document.AttachmentBody.Length > 0)
                {
                    // Attachments are processed in order, and each failure only skips that one
                    // attachment.
                    for (int t = 0; t < document.AttachmentBody.Length; t++)
                    {
                        string fileName = document.AttachmentBody[t].FileName;
                        int length_AttachmentBody = document.AttachmentBody[t].Body.Length;

                        // An attachment is skipped as a copy of the image only when both its name
                        // and its Base64 length match. For example, image "a.pdf" with length 1000
                        // and attachment "a.pdf" with length 1000 is skipped, while length 1004 is
                        // stored.
                        if ((fileName_ImageBody.CompareTo(fileName) != 0) || (length_ImageBody != length_AttachmentBody))
                        {
                            string fileExtension = Path.GetExtension(fileName);

                            String p7sData;
                            String fileData;
                            String[] sigDatasB64;
                            // Each attachment goes through the same unpacking as the image, but is
                            // not linked as the image property.
                            int code = request.P7sFromSign(document.AttachmentBody[t].Body, out p7sData, out fileData, out sigDatasB64);
                            if (code == 0)
                            {
                                OID fileOID = _AttachCreator.CreateAttach(newDocumentOID, fileName, fileExtension, fileData, Convert.FromBase64String(document.AttachmentBody[t].Body), false);
                                if (sigDatasB64 != null)
                                {
                                    foreach (string sigB64 in sigDatasB64)
                                    {
                                        _CreateDigitalSignatureInFile(objectManager, fileOID, fileName, Convert.FromBase64String(sigB64), signUserProps);
                                    }
                                }
                            }
                            else
                            {
                                TraceSources.Main.Instance.TraceError("Error request.P7sFromSign: " + p7sData + "  document.AttachmentBody[t].Body: " + document.AttachmentBody[t].Body);
                            }
                        }
                    }
                }
            }
            // The document and its files already exist at this point. Without an encryption
            // certificate the exception stops only the success receipt and its trace.
            if (departmentInfo.CryptingCertificate == null)
                throw new ApplicationException(string.Format(Resource.NotSelectedCertError, departmentInfo.Name));

            // Успешное получение документа
            _RcvDocOK(request, edrpou, senderEdrpou, uniqueFileName, docVer, syncDepartment, departmentInfo, out responseDocVer);

            // The success trace is written only after the receipt call, whatever code the receipt
            // returned.
            TraceSources.Main.Instance.TraceInformation(string.Format(Resource.DocumentReceivedSuccessfully, uniqueFileName));
        }

        /// <summary>
        /// Загрузить свойства документа при приеме из таблицы.
        /// </summary>
        /// <param name="table">Таблица.</param>
        /// <param name="objectProperties">Свойства объекта.</param>
        private void _LoadIncomingProperties(Dictionary<string, object> table, Dictionary<DS.TPropertyTag, DS.ObjectProperty> objectProperties)
        {

            // Each of the three known fields is optional. A missing key, a non-string value or an
            // empty string leaves its attribute unset.
            object obj_DOCDATE;
            if (table.TryGetValue(DOCDATE_FIELD, out obj_DOCDATE))
            {
                string DocDate = obj_DOCDATE as string;
                // "15\\.05\\.2015"
                DateTime outDocDate;
                // Parsing uses the current culture. For example, "15.05.2015" reads as 15 May 2015
                // where the day comes first, and is skipped where the month comes first because
                // month 15 is invalid.
                if (!String.IsNullOrEmpty(DocDate) && DateTime.TryParse(DocDate, out outDocDate))
                {
                    objectProperties[BaseDocumentIncoming.Attributes.RegDateSource.Tag] = ObjectPropertyBuilder.Create(outDocDate, BaseDocumentIncoming.Attributes.RegDateSource.Tag);
                }
            }

            object obj_NUM;
            if (table.TryGetValue(NUM_FIELD, out obj_NUM))
            {
                // The source registration number is kept as the raw string, without parsing.
                string regNumberSource = obj_NUM as string;
                if (!String.IsNullOrEmpty(regNumberSource))
                {
                    objectProperties[BaseDocumentIncoming.Attributes.RegNumberSource.Tag] = ObjectPropertyBuilder.Create(regNumberSource, BaseDocumentIncoming.Attributes.RegNumberSource.Tag);
                }
            }

            object obj_DOCSUM;
            if (table.TryGetValue(DOCSUM_FIELD, out obj_DOCSUM))
            {
                string value_DOCSUM = obj_DOCSUM as string;
                decimal value;
                // NumberStyles.Any with the invariant culture treats "." as the decimal point and
                // "," as the group separator. "1,234.50" gives 1234.50, and "1234,50" gives
                // 123450.
                if (!String.IsNullOrEmpty(value_DOCSUM) && decimal.TryParse(value_DOCSUM, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
                {
                    objectProperties[UniversalDocument.Attributes.DocSum.Tag] = ObjectPropertyBuilder.Create(value, UniversalDocument.Attributes.DocSum.Tag);
                }
            }
        }

        /// <summary>
        /// Рассылка системного сообщения об успешном получении документа.
        /// </summary>
        /// <param name="request">Объект запросов.</param>
        /// <param name="edrpou">ЕЗРПБО отправителя </param>
        /// <param name="senderEdrpou">ЕЗРПБО получателя</param>
        /// <param name="uniqueFileName">Уникальное имя файла документа. Для таблиц получения сообщений, используют значение параметра uniqueFileName из ControlDocumentEx</param>
        /// <param name="docVer">Системное поле - документная версия.</param>
        /// <param name="syncDepartment">Синхронизационная информация об отделе.</param>
        /// <param name="departmentInfo">Информация об отделе.</param>
        /// <param name="responseDocVer">Системное поле - выходная документная версия. Документную версию ответного системного сообщения указывают</param>
        private void _RcvDocOK(Request request, string edrpou, string senderEdrpou, string uniqueFileName, long docVer, ISyncDepartment syncDepartment, IDepartmentInfo departmentInfo, out long responseDocVer)
        {
            // Both department fields are sent empty in the success receipt.
            String dept = "";
            String rcvDept = "";

            string errorMessage;
            string respFileName;
            string respCrypted;
            // Unlike the error path, the encryption certificate, key and password come from
            // departmentInfo, and the two byte arrays are Base64-encoded first. A null array would
            // throw in Convert.
            int code = request.RcvDocOK(edrpou, dept, senderEdrpou, rcvDept, uniqueFileName, docVer, Convert.ToBase64String(departmentInfo.CryptingCertificate), Convert.ToBase64String(departmentInfo.CryptingPrivateKey), departmentInfo.Password, out errorMessage, out respFileName, out respCrypted, out responseDocVer);
            // A non-zero code is only traced. Nothing is retried and nothing is thrown.
            if (code != 0)
            {
                TraceSources.Main.Instance.TraceError(string.Format("RcvDocOK: {0}. Error code - {1}", errorMessage, code));
            }
            // The version returned by the call is stored even when the receipt failed, so the next
            // sync continues from it.
            syncDepartment.LastDocVer = responseDocVer;
            TraceSources.Main.Instance.TraceInformation(string.Format("RcvDocOK: uniqueFileName:{0} DocVer:{1} responseDocVer:{2}", uniqueFileName, docVer, responseDocVer));
        }

        /// <summary>
        /// Рассылка системного сообщения о не корректным получении документа.
        /// </summary>
        /// <param name="request">Объект запросов.</param>
        /// <param name="traceError">Текст трассировки ошибки.</param>
        /// <param name="edrpou">ЕЗРПБО отправителя </param>
        /// <param name="dept">Отдел отправителя</param>
        /// <param name="rcvEdrpou">ЕЗРПБО получателя</param>
        /// <param name="rcvDept">Отдел получателя</param>
        /// <param name="uniqueFileName">Уникальное имя файла документа. Для таблиц получения сообщений, используют значение параметра uniqueFileName из ControlDocumentEx</param>
        /// <param name="docVer">Системное поле - документная версия.</param>
        /// <param name="cryptCert">Сертификат шифрования ответного системного сообщения.</param>
        /// <param name="cryptKey">Ключ шифрования ответного системного сообщения.</param>
        /// <param name="password">Пароль.</param>
        /// <param name="syncDepartment">Синхронизационная информация об отделе.</param>
        /// <param name="errorMessage">Сообщение об ошибке.</param>
        /// <param name="responseDocVer">Системное поле - выходная документная версия. Документную версию ответного системного сообщения указывают</param>
        /// <returns>Код ошибки.</returns>
        private int _RcvDocErr(Request request, string traceError, string edrpou, string dept, string rcvEdrpou, string rcvDept, string uniqueFileName, long docVer, string cryptCert, string cryptKey, string password, ISyncDepartment syncDepartment, out string errorMessage, out long responseDocVer)
        {
            // The reason for the rejection is traced before the receipt is sent, so it is logged
            // even if sending fails.
            TraceSources.Main.Instance.TraceError(traceError);
            // The encryption values are passed through as strings, unchanged.
            int code = request.RcvDocErr(edrpou, dept, rcvEdrpou, rcvDept, uniqueFileName, docVer, cryptCert, cryptKey, password, out errorMessage, out responseDocVer);
            if (code != 0)
            {
                TraceSources.Main.Instance.TraceError(string.Format("{0}. Error code - {1}", errorMessage, code));
            }
            // As in the success path, the returned version is saved whatever the result code. The
            // code goes back to the caller, though Process ignores it.
            syncDepartment.LastDocVer = responseDocVer;
            TraceSources.Main.Instance.TraceError(string.Format("RcvDocErr: uniqueFileName:{0} DocVer:{1} responseDocVer:{2}", uniqueFileName, docVer, responseDocVer));
            return code;
        }

        /// <summary>
        /// Загрузить аттрибуты типа документа.
        /// </summary>
        /// <param name="catMngr">Менеджер категорий.</param>
        /// <param name="documentTypeOID">OID типа документа.</param>
        /// <param name="fields">Список полей.</param>
        private void _LoadDocTypeAttribs(IManager catMngr, DS.OID documentTypeOID, Dictionary<string, DS.TPropertyTag> fields)
        {
            // Only the name and tag of each attribute are requested for the single category.
            AttributeDescription[] _Attributes = catMngr.GetCategoriesAttributeDescriptions(new DS.OID[] { documentTypeOID }, AttributeDescription.Fields.Name | AttributeDescription.Fields.Tag);
            for (int t = 0; t < _Attributes.Length; t++)
            {
                // When two attributes share a name, the later one in the array overwrites the
                // earlier, so table fields map to the last tag.
                fields[_Attributes[t].Name] = _Attributes[t].Tag;
            }
        }


        /// <summary>
        /// Creates one signature object under the given file from raw signature bytes, and reads
        /// the signer's name from the signature when it can. Returns the new signature's OID.
        /// </summary>
        private OID _CreateDigitalSignatureInFile(IObjectDataManager obj, OID fileOID, string fileName, byte[] signData, ISignatureUserProperties signUserProps)
        {
            List<ObjectProperty> props = new List<ObjectProperty>();

            // Атрибуты объекта
            props.Add(ObjectPropertyBuilder.Create(ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Category.OID, PropertyTags.ObjectCategoryOID));

            // Атрибуты ЭЦП
            // 1. Атрибуты объекта
            props.Add(ObjectPropertyBuilder.Create(fileName, PropertyTags.DisplayName));

            // 2. Атрибуты ЭЦП
            string tign_FileeName = fileName + ".p7s";
            // The separate signature file name is the file name with ".p7s" appended. For example,
            // "act.pdf" becomes "act.pdf.p7s".
            props.Add(ObjectPropertyBuilder.Create(tign_FileeName, ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SeparateSignatureFile.Tag));
            props.Add(ObjectPropertyBuilder.Create(fileOID, ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignedObject.Tag));
            props.Add(ObjectPropertyBuilder.Create(signData, ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag));
            // The same one-item array names the signed attribute and its display name.
            string[] Body = { "Body" };
            props.Add(ObjectPropertyBuilder.Create(Body, ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignedObjectAttributes.Tag));
            props.Add(ObjectPropertyBuilder.Create(Body, ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SignedObjectAttributesDisplayNames.Tag));

            // 3. Атрибут "Связываемый объект". В данном случае является системный тип, который должен быть связан с процессом верификации.
            OID attachProcessID = ExternalModules.BusinessLogic.DigitalSignature.Schema.DSType.Objects.AttachedFileID;
            // The signature type link is added only if that system object exists. Otherwise the
            // signature is created without it.
            if (obj.GetExistance(attachProcessID))
                props.Add(ObjectPropertyBuilder.Create(attachProcessID, ExternalModules.BusinessLogic.DigitalSignature.Schema.ObjectDigitalSignature.Attributes.DSType.Tag));

            string userName = string.Empty;
            // Each call writes to its own new temporary folder. The finally block removes it
            // whether the reads succeed or throw.
            string tempPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "EDI_SIGN");
            try
            {
                string tempFilePath = Path.Combine(tempPath, "sign.p7s");
                // The signer name is read from a file, so the bytes are written out as sign.p7s
                // first.
                File.WriteAllBytes(tempFilePath, signData);
                try
                {
                    // The first read passes true. A failure is swallowed and leaves userName
                    // empty, which triggers the second read.
                    userName = signUserProps.GetUserNameFromSignature(tempFilePath, true);
                }
                catch (Exception)
                {
                    // попробуем еще раз без поиска в локальном хранилище, более быстрее способ!
                    // если в локальном хранилище найден сертификат и в MSCA нет, то будет ошибка!
                }
                // The second read uses the one-argument overload. It runs both after an exception
                // and after an empty or whitespace result.
                if (string.IsNullOrWhiteSpace(userName)) // добавлено на случай, если ошибка по той причине, что у клиента MSCA не смог проверить сертификат!
                {
                    try
                    {
                        userName = signUserProps.GetUserNameFromSignature(tempFilePath);
                    }
                    catch (Exception)
                    {
                        // пропускаем и ничего страшного не будет, просто пользователь сертификата не будет отображен.
                    }
                }
            }
            finally
            {
                // The second argument is true, and the folder is removed even when writing the
                // file throws.
                TempFolder.RemoveTempFolder(tempPath, true);
            }
            // The signer name is optional. If neither read produced one, the signature is stored
            // without it.
            if (!string.IsNullOrEmpty(userName))
                props.Add(ObjectPropertyBuilder.Create(userName, ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.ThirdPartySigner.Tag));
            
            // The signature is created as a child of the file in its digital signatures
            // collection, not under the document.
            return obj.CreateObject(fileOID, ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag, props.ToArray());
        }
    }
}
