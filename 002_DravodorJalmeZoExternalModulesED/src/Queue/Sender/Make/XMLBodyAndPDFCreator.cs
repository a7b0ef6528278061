/*
 * Prepares the XML body and PDF rendering of an outgoing document by calling the EDI service's
 * MakeXMLDoc at the department's URL. CreateXMLBodyAndPDFForSend reads the document's properties
 * and takes the template code and owner either from the library's universal-template settings or
 * from the document itself. It builds the field dataset (the dataset creator's, if one is
 * returned, otherwise a default set) and sends all of it to the request, with the full
 * correspondent list when there are several. Output is dumped through the sender logger when a log
 * folder is given. A nonzero code comes back as an error result; otherwise the XML and PDF
 * payloads are returned, the PDF optionally replaced by a user-chosen stored file.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI.Document;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.B64;
using Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.Logger;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using OID = DS.OID;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.Core.MakeXMLDoc.Multiside;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.Make
{
    internal class XMLBodyAndPDFCreator : IXMLBodyAndPDFCreator
    {
        /// <summary>
        /// Longer names are cut to their first 128 characters, after any replacement by attachment
        /// names.
        /// </summary>
        public const int DOC_NAME_MAX_LENGTH = 128;
        /// <summary>
        /// Keys of the field dataset sent to MakeXMLDoc; the default dataset fills them for
        /// universal templates.
        /// </summary>
        public const string SIDE_EDRPOU_K = "SIDE_EDRPOU_K";
        public const string SIDE_SHORTNAME_K = "SIDE_SHORTNAME_K";
        public const string FIRM_EDRPOU = "FIRM_EDRPOU";
        public const string FIRM_NAME = "FIRM_NAME";
        public const string FIRM_INN = "FIRM_INN";
        public const string FIRM_NM = "FIRM_NM";
        public const string DOCDATE = "DOCDATE";
        public const string DOC_NAME = "DOC_NAME";
        public const string NUM = "NUM";
        public const string DOCSUM = "DOCSUM";
        public const string DOCROUTE_NAME = "DOCROUTE_NAME";
        public const string DOCROUTE_EDRPOU = "DOCROUTE_EDRPOU";
        public const string DOCROUTE_INN = "DOCROUTE_INN";


        #region Cnstr
        public XMLBodyAndPDFCreator(
            IObjectDataManager obj,
            IDocumentPropertiesFactory documentPropertiesFactory,
            IDatasetCreator datasetCreator,
            IB64FileBody base64FileBody,
            ISenderLogger senderLogger,
            HttpClient httpClient
            )
        {
            _Obj = obj ?? throw new ArgumentNullException(nameof(obj));
            _DocumentPropertiesFactory = documentPropertiesFactory ?? throw new ArgumentNullException(nameof(documentPropertiesFactory));
            _DatasetCreator = datasetCreator ?? throw new ArgumentNullException(nameof(datasetCreator));
            _B64FileBody = base64FileBody ?? throw new ArgumentNullException(nameof(base64FileBody));
            _SenderLogger = senderLogger ?? throw new ArgumentNullException(nameof(senderLogger));
            _HttpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));

        }
        #endregion


        #region IXMLBodyAndPDFCreator


        /// <summary>
        /// correspondents must hold at least one entry, and the first one supplies the EDRPOU and
        /// name used in the dataset. A null uniqFolderForLog turns dump logging off. Service errors
        /// are returned in the result, while missing template settings or a missing PDF file raise
        /// exceptions.
        /// </summary>
        public XMLAndBodyResult CreateXMLBodyAndPDFForSend(RouteSide[] correspondents, OID documentID, OID fileForPDFBody, bool createDocumentNameAsAdditionalFileNames, OID[] additionalFilesIDs, IDepartmentInfo depInfo, string uniqFolderForLog)
        {
            if (correspondents == null || correspondents.Length == 0)
            {
                throw new ArgumentException(nameof(correspondents));
            }
            var correspondent = correspondents[0];

            var correspondentEdrpou = correspondent.Edrpou;

            var correspondentName = correspondent.Name;
            IDocumentProperties docProps = _DocumentPropertiesFactory.GetDocumentInfo(documentID);

            // A new Request is built on each call, sharing the injected HttpClient and aimed at
            // the department's URL.
            Request request = new Request(depInfo.URL, _HttpClient);

            //*************************************************************
            string orgEdrpou = depInfo.Edrpou;
            string orgName = depInfo.OrganizationName;
            string docName = docProps.Name;
            // Applies only with the flag set and at least one attached file. Names are joined with
            // ';', so "act.pdf" and "invoice.xlsx" give "act.pdf;invoice.xlsx". An empty joined
            // name keeps the document's own name.
            if (createDocumentNameAsAdditionalFileNames && additionalFilesIDs != null && additionalFilesIDs.Length != 0) //возможно необходимо сформировать имя документа из имен приложенных файлов.
            {
                string addFileNamesAsDocName = _GenerateDocumentNameFromFileNames(additionalFilesIDs);
                if (!string.IsNullOrEmpty(addFileNamesAsDocName))
                {
                    docName = addFileNamesAsDocName;
                }
            }

            // For example, a 150-character joined name is cut to 128 characters, and that
            // shortened name goes into DOC_NAME and MakeXMLDoc.
            if (docName.Length > DOC_NAME_MAX_LENGTH)
            {
                docName = docName.Substring(0, DOC_NAME_MAX_LENGTH);
            }
            // Only document-specific templates set a version; universal templates send an empty
            // one.
            string docVersion = string.Empty;
            string docCodeOwner;
            string docCode;
            if (docProps.UseUniversalTemplate) //Оправлять документ по универсальным шаблонам
            {
                // Reads the library object's char code and template owner code. The checks expect
                // results in the requested tag order, with a different tag in a slot marking a
                // missing value; a missing value stops the send with a localized error.
                DS.ObjectProperty[] exportProperties = _Obj.GetProperties(Schema.Library.Objects.LibraryOID,
                new[] { Schema.Library.Attributes.CharCode.Tag,
                        Schema.Library.Attributes.TmplOwnerCode.Tag});
                if (!(exportProperties[0].PropertyTag.IsEquals(Schema.Library.Attributes.CharCode.Tag)))
                {
                    throw new ApplicationException(Resource.UniversalСodeNotSpecified);
                }
                docCode = exportProperties[0].Value.GetstrVal();

                if (!(exportProperties[1].PropertyTag.IsEquals(Schema.Library.Attributes.TmplOwnerCode.Tag)))
                {
                    throw new ApplicationException(Resource.EDRPOUOwnerUniversalTemplateNotSpecified);
                }
                docCodeOwner = exportProperties[1].Value.GetstrVal();
            }
            else
            {
                docCodeOwner = docProps.TemplateOwnerCode;
                docVersion = docProps.TemplateVersion;
                docCode = docProps.TemplateCode;
            }

            // Both attachment arguments carry the same Base64 encoding of the document ID's bytes,
            // not any file content.
            string fileAttachmentsB64 = _ConvertOIDToBase64String(documentID);
            string fileAttachmentsAdditionalB64 = fileAttachmentsB64;
            string documentContent = docProps.Content;

            var documentFieldsArrDictionary = _DatasetCreator.CreateDataset(documentID);
            // A custom dataset is used as given, except that the correspondent's EDRPOU is added
            // under SIDE_EDRPOU_K when that key is missing.
            if (documentFieldsArrDictionary != null) //ds задействованы свои установки
            {
                // The dataset is keyed by part number. Part 0 must exist and be non-empty, and its
                // first dictionary must be non-null; any missing piece aborts with an
                // ApplicationException.
                const int FIRST_PART_KEY = 0;
                if (!documentFieldsArrDictionary.TryGetValue(FIRST_PART_KEY, out var documentFieldsArr))
                {
                    throw new ApplicationException($"fields must contain [{FIRST_PART_KEY}] key");
                }

                if (documentFieldsArr == null || documentFieldsArr.Length == 0)
                {
                    throw new ApplicationException("documentFieldsArr null or empty");
                }

                var documentFields = documentFieldsArr[0]; //первое ds - основное.
                if (documentFields == null)
                {
                    throw new ApplicationException("documentFields == null");
                }

                if (!documentFields.ContainsKey(SIDE_EDRPOU_K))
                {
                    documentFields[SIDE_EDRPOU_K] = correspondentEdrpou;
                }
            }
            else
            {
                //Создание нормального документа без кастомной логики, как в у центра.

                documentFieldsArrDictionary = new Dictionary<int, Dictionary<string, object>[]>();

                var documentFields = new Dictionary<string, object>();

                // For universal templates the firm, correspondent and document fields are filled
                // here. For other templates only SIDE_EDRPOU_K is set, to the correspondent's
                // EDRPOU.
                if (docProps.UseUniversalTemplate)
                {
                    documentFields[FIRM_EDRPOU] = depInfo.Edrpou;
                    documentFields[FIRM_NAME] = orgName;
                    documentFields[SIDE_EDRPOU_K] = correspondentEdrpou;
                    documentFields[DOC_NAME] = docName;
                    documentFields[DOCDATE] = docProps.RegDate;
                    documentFields[NUM] = docProps.RegNum;
                    documentFields[DOCSUM] = docProps.DocSum;

                    // FIRM_NM and FIRM_INN repeat the organization name and the EDRPOU under a
                    // second pair of keys.
                    documentFields[FIRM_NM] = orgName;
                    documentFields[FIRM_INN] = depInfo.Edrpou;
                    documentFields[SIDE_SHORTNAME_K] = correspondentName;
                }
                else
                {
                    documentFields[SIDE_EDRPOU_K] = correspondentEdrpou;
                }
                documentFieldsArrDictionary[0] = new[] { documentFields }; //все в первое ds - сделано для универсального ds шаблона
            }

            // With one correspondent multiside stays null and the service sees only SIDE_EDRPOU_K.
            // With two or more, the whole array is passed, the first one included.
            RouteSide[] multiside = null;
            if (correspondents.Length > 1)
            {
                multiside = correspondents;
            }

            // The arguments after docCode are the same fixed values (0, false, false) on every
            // call. The out values carry the service message, the Base64 XML and PDF packs, and
            // the request JSON used for logging.
            int res = request.MakeXMLDoc(
                orgEdrpou,
                null,
                orgName,
                docName,
                docCodeOwner,
                docVersion,
                docCode,
                0,
                false,
                false,
                fileAttachmentsB64,
                fileAttachmentsAdditionalB64,
                documentContent,
                documentFieldsArrDictionary,
                multiside,
                out string message,
                out string medocSendRequestBodyB64Pack,
                out string medocSendResultBodyB64Pack,
                out string requestJson);

            // The dump is written before the result code is checked, so failed calls still leave
            // their request and any bodies returned.
            if (uniqFolderForLog != null)
            {
                _SenderLogger.LogMakeXMLDoc(uniqFolderForLog, requestJson, medocSendRequestBodyB64Pack, medocSendResultBodyB64Pack);
            }

            // Any nonzero code goes back to the caller with the service message; the XML and PDF
            // fields stay unset in that result.
            if (res != 0)
            {
                if (uniqFolderForLog != null)
                {
                    _SenderLogger.LogMakeXMLDocError(uniqFolderForLog, res, message);
                }

                return new XMLAndBodyResult()
                {
                    Code = res,
                    Message = message
                };
            }

            var pdfFileName = docProps.NameForPDFGeneratedFile;

            // An unspecified file ID keeps the service-generated PDF and the document's configured
            // PDF file name; a chosen file supplies its own long file name and Base64 body
            // instead.
            if (!fileForPDFBody.IsEmptyOrUnspecified()) //пользователь выбрал "сохранненый" pdf файл для отправки
            {
                //получим наименование pdf файла, по которому будет создан pdf файл в формате base64
                var attach = _Obj.GetProperties(fileForPDFBody, new[] { Attachment.PR_ATTACH_LONG_FILENAME });
                // A null property array means the file object does not exist; another tag in the
                // first slot means it has no long file name.
                if (attach == null)
                {
                    throw new ObjectNotExists("fileForPDFBody not exists:" + fileForPDFBody.ToStringRepresentation());
                }
                var propPdfName = attach[0];
                if (!propPdfName.PropertyTag.IsEquals(Attachment.PR_ATTACH_LONG_FILENAME))
                {
                    throw new System.ApplicationException($"fileForPDFBody {fileForPDFBody.ToStringRepresentation()} has no name");
                }
                pdfFileName = propPdfName.Value.GetstrVal();

                medocSendResultBodyB64Pack = _B64FileBody.GetBase64FileBody(fileForPDFBody);
            }

            // BodyFileID echoes the given file ID, empty or not, so callers can see which PDF
            // source was used.
            return new XMLAndBodyResult
            {
                XmlBodyB64 = medocSendRequestBodyB64Pack,
                PdfBodyB64 = medocSendResultBodyB64Pack,
                PdfBodyFileName = pdfFileName,
                BodyFileID = fileForPDFBody
            };
        }

        #endregion

        /// <summary>
        /// Converts the ID to its byte form through the converters library and Base64-encodes those
        /// bytes.
        /// </summary>
        private string _ConvertOIDToBase64String(OID oid)
        {
            var byteArray = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToByteArray(oid);
            return Convert.ToBase64String(byteArray);
        }

        /// <summary>
        /// Requires a non-empty array. Fetches all long file names in one GetProperties call and
        /// expects the result arrays in the same order as fileIDs. A missing file or name throws
        /// ObjectNotExists rather than being skipped.
        /// </summary>
        private string _GenerateDocumentNameFromFileNames(OID[] fileIDs)
        {
            if (fileIDs == null)
            {
                throw new ArgumentNullException(nameof(fileIDs));
            }

            if (fileIDs.Length == 0)
            {
                throw new ArgumentException("fileIDs.Length == 0", nameof(fileIDs));
            }

            StringBuilder resultName = new StringBuilder();

            ObjectProperty[][] propertyArrayArray = _Obj.GetProperties(fileIDs, new[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME });
            for (int i = 0; i < fileIDs.Length;)
            {
                var propertyArray = propertyArrayArray[i];
                if (propertyArray == null)
                {
                    throw new ObjectNotExists("File not exists: " + fileIDs[i].ToStringRepresentation());
                }
                var property = propertyArray[0];
                if (!property.PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME))
                {
                    throw new ObjectNotExists("File " + fileIDs[i].ToStringRepresentation() + " has no PR_ATTACH_LONG_FILENAME");
                }
                var name = property.Value.GetstrVal();

                // ';' is inserted only once something has been appended, so an empty first name
                // produces no leading separator.
                if (resultName.Length > 0)
                {
                    resultName.Append(";");
                }

                resultName.Append(name);

                i++;
            }
            return resultName.ToString();
        }

        private readonly IObjectDataManager _Obj;
        private readonly IDocumentPropertiesFactory _DocumentPropertiesFactory;
        private readonly IDatasetCreator _DatasetCreator;
        private readonly IB64FileBody _B64FileBody;
        private readonly HttpClient _HttpClient;
        private readonly ISenderLogger _SenderLogger;

    }
}
