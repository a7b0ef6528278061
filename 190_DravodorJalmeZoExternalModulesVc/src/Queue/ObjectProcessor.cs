/*
 * Publishes a queued send record's attachment as a document on the remote exchange service through
 * its v2 REST API. ProcessObject first reads the tax document, its attachment and its category to
 * build a query string, then uploads the file as multipart form data. For a bilateral record it
 * posts our existing signatures; for a multilateral one it posts a signing flow built from the
 * correspondent child records. It then calls send. The HTTP helpers each make one request on a new
 * client from the web request factory and report failure through an out message, which
 * ProcessObject stores on the record as its error status.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using DS;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Department;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Ack;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;
using static Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.DocumentOutgoing.Attributes;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside;
using static Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside.Document.Attributes;
using static Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Kontragent.Attributes;
using static Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Settings.Attributes;
using static Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside.CorrespondentRecord.Attributes;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces;
using Dravodor.TemplateLibrary.IO;
using TempFolder = Dravodor.TemplateLibrary.IO.TempFolder;
using SortOrderSet = DS.SortOrderSet;
using Dravodor.TemplateLibrary.Queue;
using Newtonsoft.Json;
using Ionic.Zip;
using Newtonsoft.Json.Linq;
using static Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment;
using OID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.Queue
{
    /// <summary>
    /// Handles one send record per ProcessObject call; besides the injected services it keeps no
    /// state between calls.
    /// </summary>
    class ObjectProcessor : IQueueObjectProcessor
    {
        /// <summary>
        /// Each dependency except the session is rejected with ArgumentNullException when null.
        /// </summary>
        public ObjectProcessor(ISession session,
            IDepartmentFactory departmentFactory,
            IAckManager ackManager,
            IDateSupplier dateSupplier,
            ITrace log,
            IWebRequestFactory webReqFactoryForSendAndDownload)
        {
            _Session = session;
            _DepartmentFactory = departmentFactory ?? throw new ArgumentNullException("departmentFactory");
            _AckManager = ackManager ?? throw new ArgumentNullException("ackManager");
            _DateSupplier = dateSupplier ?? throw new ArgumentNullException("dateSupplier");
            _Log = log ?? throw new ArgumentNullException("log");
            _WebReqFactoryForSendAndDownload = webReqFactoryForSendAndDownload ?? throw new ArgumentNullException("webReqFactoryForSendAndDownload");
        }

        /// <summary>
        /// Runs in three stages: collect query parameters (any failure is rethrown as
        /// JalmeZoException with the document and record IDs), then upload, sign or add
        /// correspondents, and send. Failures in the second stage are not thrown; they are put in
        /// errorText, and the finally block stores that on the record.
        /// </summary>
        public void ProcessObject(IQueueObject objectToProcess)
        {
            // The cast happens outside both try blocks, so a queue object of another type fails
            // with InvalidCastException rather than the wrapped JalmeZoException.
            var record = (ISendRecordBase)objectToProcess;

            // Still null when the first stage fails, but that stage always rethrows, so the second
            // stage can rely on it being set.
            IDepartmentInfo department = null;
            var departmentOID = record.UserID;
            var randomExchangeTaxDocID = record.DocumentID;
            var parameters = new Dictionary<string, string>();
            // Reused by the finally block for the remote delete request.
            HttpResponseMessage webResp = null;
            HttpClient httpClient = null;
            string tempFolder = string.Empty;
            // Set only after the upload returns an ID; together with cleanUpDoc it decides whether
            // finally deletes the remote document.
            string newDocumentID = string.Empty;
            // True only when the document was created remotely but adding signatures or
            // correspondents failed afterwards.
            bool cleanUpDoc = false;
            // The single channel through which the second stage reports failure; finally stores it
            // on the record when it is non-empty.
            string errorText = string.Empty;


            try
            {
                // The department supplies the base URL and token used for every API call below.
                department = _DepartmentFactory.GetDepartment(departmentOID);

                //properties тек. док.
                var propsTaxDoc = _Session.ObjectDataManager.GetProperties(
                                                randomExchangeTaxDocID,
                                                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                                                Amount.Tag,
                                                CategoryDocument.Tag,
                                                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegNumber.Tag,
                                                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegDate.Tag
                                            );
                // Entries follow the order of the requested tags, and each slot is checked by its
                // tag before use, so a slot whose tag differs is treated as absent.
                if (propsTaxDoc == null || propsTaxDoc.Length != 5)
                {
                    // Turned into a JalmeZoException by the catch at the end of this stage.
                    throw new ObjectNotExists(Resource.DocumentNotExistError);
                }

                //properties вложения
                var fileName = string.Empty;
                var propsAttach = _Session.ObjectDataManager.GetProperties(record.FileOID, PR_ATTACH_LONG_FILENAME, PR_ATTACH_FILENAME, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);
                // The title comes from the first tag that matches, in this order: long file name,
                // short file name, display name, always without the extension; for example "Act
                // 15.pdf" gives "Act 15".
                if (propsAttach != null && propsAttach.Length == 3)
                {
                    if (propsAttach[0].PropertyTag.IsEquals(PR_ATTACH_LONG_FILENAME))
                    {
                        fileName = Path.GetFileNameWithoutExtension(propsAttach[0].Value.GetstrVal());
                    }
                    else if (propsAttach[1].PropertyTag.IsEquals(PR_ATTACH_FILENAME))
                    {
                        fileName = Path.GetFileNameWithoutExtension(propsAttach[1].Value.GetstrVal());
                    }
                    else if (propsAttach[2].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
                    {
                        fileName = Path.GetFileNameWithoutExtension(propsAttach[2].Value.GetstrVal());
                    }
                }

                // Title, document number and recipient e-mails are URL-encoded here because the
                // query string is later built by plain concatenation.
                if (!string.IsNullOrEmpty(fileName))
                {
                    parameters["title"] = HttpUtility.UrlEncode(fileName, Encoding.UTF8);
                }
                else if (propsTaxDoc[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
                {
                    var val = propsTaxDoc[0].Value.GetstrVal();
                    parameters["title"] = HttpUtility.UrlEncode(val, Encoding.UTF8);
                }

                // The amount is an OLE currency value converted to hundredths. For example 12.34
                // becomes 1234. It is sent as a whole number written in invariant form.
                if (propsTaxDoc[1].PropertyTag.IsEquals(Amount.Tag))
                {
                    var val = propsTaxDoc[1].Value.GetcurVal();
                    decimal dVal = decimal.FromOACurrency(val);
                    dVal = dVal * 100;
                    // decimal.Round rounds half to even, and an OLE currency value can hold four
                    // decimal places; for example 12.345 becomes 1234.5 and is sent as "1234".
                    parameters["amount"] = decimal.Round(dVal).ToString("0", CultureInfo.InvariantCulture);
                }

                // A category set on the record takes precedence over the document's
                // CategoryDocument property.
                var docCategoryOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                if (!record.CategoryOID.IsEmptyOrUnspecified())
                {
                    docCategoryOID = record.CategoryOID;
                }
                else if (propsTaxDoc[2].PropertyTag.IsEquals(CategoryDocument.Tag))
                {
                    docCategoryOID = propsTaxDoc[2].Value.GetoidVal();
                }
                // The category is sent by its UniqueName, not its OID; if that property cannot be
                // read, no category parameter is added.
                if (!docCategoryOID.IsEmptyOrUnspecified())
                {
                    var props = _Session.ObjectDataManager.GetProperties(docCategoryOID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
                    if (props != null && props.Length > 0 && props[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName))
                    {
                        var uniqName = props[0].Value.GetwstrVal();
                        parameters["category"] = uniqName;
                    }
                }

                if (propsTaxDoc[3].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegNumber.Tag))
                {
                    var regNum = propsTaxDoc[3].Value.GetstrVal();
                    parameters["doc_number"] = HttpUtility.UrlEncode(regNum,Encoding.UTF8);
                }

                if (propsTaxDoc[4].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegDate.Tag))
                {
                    // The registration date is stored as a FILETIME and is sent as an eight-digit
                    // yyyyMMdd string.
                    var docDate = DateTime.FromFileTime(propsTaxDoc[4].Value.GettVal()).ToLocalTime();
                    parameters["date_document"] = docDate.ToString("yyyyMMdd");
                }

                // Only bilateral records name the recipient in the query; multilateral recipients
                // are added later through the flow endpoint.
                if (!record.IsMultilateral)
                {
                    parameters["recipient_edrpou"] = record.RcvEdrpou;
                        parameters["recipient_emails"] = HttpUtility.UrlEncode(record.RcvMail, Encoding.UTF8);
                    // When there are none of our signatures to attach, the recipient is asked to
                    // sign first.
                    if (record.DocumentSignatures == null || record.DocumentSignatures.Length == 0)
                    {
                        parameters["first_sign_by"] = "recipient";
                    }
                }

                // For one-party signing the side that will not sign gets zero expected signatures:
                // the owner if the record has no signatures, otherwise the recipient.
                if (record.SignatureOfOneParty)
                {
                    if (record.DocumentSignatures == null || record.DocumentSignatures.Length == 0)
                    {
                        parameters["expected_owner_signatures"] = "0";
                    }
                    else
                    {
                        parameters["expected_recipient_signatures"] = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the inner message is kept, together with the document and record IDs; this
                // path never reaches the finally block below, so no error status is stored on the
                // record and the exception goes to the queue.
                throw new JalmeZoException(
                    string.Format(Resource.SendingError, ex.Message, randomExchangeTaxDocID.ToStringRepresentation(),
                        record.RecordID.ToStringRepresentation()));
            }

            webResp = null;

            // This call and the temp folder creation run outside the second try, so an exception
            // in either propagates with no error status and no cleanup.
            httpClient = _WebReqFactoryForSendAndDownload.CreateHttpClient(department.Token, true, TimeSpan.Zero);

            // Holds the downloaded attachment for the upload; the finally block deletes it
            // recursively.
            tempFolder = TempFolder.CreateTempFolder(@"Dravodor-On-Line", @"Vchasno");


            try
            {
                var isParallelSign = false;
                OID[] correspondentMultilateralOIDs = null;
                // Correspondent records are child objects of the tax document under Records, read
                // sorted by ObjectCreationTime.
                if (record.IsMultilateral)
                {
                    // Query for sort:
                    SortOrderSet sortOrderSet = default(SortOrderSet);
                    sortOrderSet.SortOrders = new DS.SortOrder[1];
                    sortOrderSet.SortOrders[0].Order = 0;
                    sortOrderSet.SortOrders[0].SortProperty.SetPropertyTag(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime);
                    // End query for sort;
                    correspondentMultilateralOIDs = _Session.ObjectDataManager.GetChildren(
                        new [] {randomExchangeTaxDocID},
                        new [] {Records.Tag}, default(TableRestriction), sortOrderSet);
                    // A multilateral document needs at least two correspondents; both early
                    // returns happen before any upload, so finally only records the error text.
                    if (correspondentMultilateralOIDs == null || correspondentMultilateralOIDs.Length == 0)
                    {
                        errorText = Resource.CorrespondentsMultilateralNotSpecifiedError;
                        return;
                    }
                    if (correspondentMultilateralOIDs.Length == 1)
                    {
                        errorText = Resource.SpecifyMoreCorrespondentText;
                        return;
                    }
                    // The parallel flag is read from the first correspondent record only and
                    // applies to the whole document; it stays false when the property is missing.
                    var prop = _Session.ObjectDataManager.GetProperties(correspondentMultilateralOIDs[0],
                        IsParallel.Tag);
                    if (prop != null && prop.Length > 0 && prop[0].PropertyTag.IsEquals(IsParallel.Tag))
                    {
                        isParallelSign = prop[0].Value.GetbVal();
                    }

                    // The parameter is added only for sequential signing; parallel signing sends
                    // no parallel_signing parameter.
                    if (!isParallelSign)
                    {
                        parameters["parallel_signing"] = "false";
                    }

                    parameters["is_multilateral"] = "true";
                }


                // Parameters are joined with "&" in the dictionary's enumeration order, for
                // example "{URL}/api/v2/documents?title=Act+15&amount=1234"; with no parameters
                // the URI simply ends in "?".
                var uriStr =
                    string.Format("{0}/api/v2/documents?",
                        department.URL);
                var isFirst = true;
                foreach (var pair in parameters)
                {
                    if (isFirst)
                    {
                        isFirst = false;
                    }
                    else
                    {
                        uriStr += "&";
                    }
                    uriStr += string.Format("{0}={1}", pair.Key, pair.Value);
                }

                var uriBldr = new UriBuilder(uriStr);

                var filePath = string.Empty;
                // On failure _DownloadAttach has already set errorText, so returning lets finally
                // store it.
                if (!_DownloadAttach(_Session.ObjectDataManager, record.FileOID, tempFolder, out filePath,
                    out errorText))
                {
                    return;
                }

                var content = new MultipartFormDataContent();
                // The file stream must stay open until PostAsync completes, because StreamContent
                // reads from it while the request is sent.
                using (var stream = File.OpenRead(filePath))
                {
                    content.Add(new StreamContent(stream), "file", Path.GetFileName(filePath));

                    // .Result blocks the queue thread until the service answers.
                    webResp = httpClient.PostAsync(uriBldr.Uri, content).Result;

                    // Only 201 Created counts as success. The body is parsed as an ErrorResult to
                    // get a reason, and a body that is not JSON or has no reason falls back to the
                    // HTTP reason phrase.
                    if (webResp.StatusCode != HttpStatusCode.Created)
                    {
                        ErrorResult errRes = null;
                        try
                        {
                            errRes = JsonConvert.DeserializeObject<ErrorResult>(webResp.Content.ReadAsStringAsync().Result);
                        }
                        catch (JsonException)
                        {
                        }
                        if (errRes != null && !string.IsNullOrEmpty(errRes.reason))
                        {
                            errorText = string.Format(Resource.CreatingDocumentError, (int)webResp.StatusCode, errRes.reason);
                        }
                        else
                        {
                            errorText = string.Format(Resource.CreatingDocumentError, (int)webResp.StatusCode, webResp.ReasonPhrase);
                        }
                        return;
                    }

                    // Only the first entry of the returned Documents array gives the new
                    // document's ID.
                    var resObj = JsonConvert.DeserializeObject<CreateCommandReqResult>(webResp.Content.ReadAsStringAsync().Result);
                    if (resObj != null)
                    {
                        newDocumentID = resObj.Documents[0].ID;
                    }

                    // No cleanup is requested here because no remote ID is known to delete.
                    if (string.IsNullOrEmpty(newDocumentID))
                    {
                        errorText = Resource.FailedGetDocumentIDError;
                        return;
                    }
                }

                // Each of our signatures, with its optional stamp, is posted in turn; the first
                // failure stops the loop and marks the new remote document for deletion.
                if (!record.IsMultilateral && record.DocumentSignatures != null && record.DocumentSignatures.Length > 0)
                {
                    foreach (var signInfo in record.DocumentSignatures)
                    {
                        if (!_AddDigitalSignaturesToDocument(department.URL, department.Token, signInfo.SignatureOID, signInfo.StampOID, newDocumentID,
                            out errorText))
                        {
                            cleanUpDoc = true;
                            return;
                        }
                    }
                }

                // A failed flow upload also marks the remote document for deletion, so a document
                // without its correspondents is not left on the service.
                if (record.IsMultilateral && !_AddCorrespondentToMultilateralDocument(department.URL,
                    department.Token, newDocumentID, correspondentMultilateralOIDs, isParallelSign, out errorText))
                {
                    cleanUpDoc = true;
                    return;
                }

                // A send failure does not set cleanUpDoc, so the created document stays on the
                // service and only the error is recorded.
                if (!_SendDocument(department.URL, department.Token, newDocumentID, out errorText))
                {
                    return;
                }

                // Only after a successful send is the record marked sent with the remote ID, then
                // added under the department so a later status check can pick it up; object locks
                // are ignored while adding it.
                _AckManager.ApplyRecordSendStatus(record.RecordID, DateTime.Now, newDocumentID);

                // Insert RecordID to queue for acknowledgement
                using (_Session.ObjectDataManager.BeginIgnoreObjectLocks())
                    _Session.ObjectDataManager.AddChild(department.ID, RecordsForStatusAcknowledgement.Tag,
                        record.RecordID);
                // END Insert RecordID to queue for acknowledgement
            }
            finally
            {
                // This covers every early return of the second stage; if an exception is thrown
                // instead, an error status is stored only if errorText was already non-empty, and
                // the exception propagates after the cleanup below.
                if (!string.IsNullOrEmpty(errorText))
                {
                    _AckManager.ApplyRecordErrorStatus(record.RecordID, errorText);
                }

                // Failures of the delete request are swallowed so that cleanup never replaces the
                // outcome already recorded.
                try
                {
                    // delete doc in VC
                    if (!string.IsNullOrEmpty(newDocumentID) && cleanUpDoc)
                    {
                        // The delete uses the same upload client and is sent only when a remote ID
                        // exists and a later step asked for cleanup.
                        var uriBldr = new UriBuilder(string.Format("{0}/api/v2/documents/{1}", department.URL, newDocumentID));
                        webResp = null;
                        webResp = httpClient.DeleteAsync(uriBldr.Uri).Result;
                    }
                }
                catch
                {
                }
                // The temp folder is deleted together with its contents, and any failure is
                // ignored.
                try
                {
                    // delete temp folder
                    Directory.Delete(tempFolder, true);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Maps each correspondent record to its counterparty, reads the counterparty's code and
        /// mailbox, and posts the list to the document's flow endpoint. Entries are keyed by code,
        /// so two records whose counterparties share a code become one entry, and the later mailbox
        /// wins. Returns false with a message on the first problem found.
        /// </summary>
        bool _AddCorrespondentToMultilateralDocument(string url, string token, string newDocumentID,
            OID[] correspondentMultilateralOIDs,
            bool isParallel,
            out string errorMessage)
        {
            errorMessage = string.Empty;
            var propsRecordCorr = _Session.ObjectDataManager.GetProperties(
                correspondentMultilateralOIDs, Correspondent.Tag);
            // The batch call returns one property array per OID in the same order; the messages
            // here are fixed diagnostic strings, not resource texts.
            if (propsRecordCorr == null || propsRecordCorr.Length != correspondentMultilateralOIDs.Length)
            {
                errorMessage = "propRecordCorr == null || propRecordCorr.Length != correspondentMultilateralOIDs.Length";
                return false;
            }

            var correspondentOIDs = new List<OID>();
            for (int i = 0; i < correspondentMultilateralOIDs.Length; i++)
            {
                if (propsRecordCorr[i] == null || propsRecordCorr[i].Length == 0 ||
                    !propsRecordCorr[i][0].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.Vchasno.Schema.Multiside.CorrespondentRecord.Attributes.Correspondent.Tag))
                {
                    errorMessage =
                        "propRecordCorr[i] == null || propRecordCorr[i].Length == 0 || !propRecordCorr[i][0].PropertyTag.IsEquals(Schema.Multiside.CorrespondentRecord.Attributes.Correspondent.Tag)";
                    return false;
                }
                // Each correspondent record must link to a counterparty object; that link is the
                // only value taken from it.
                correspondentOIDs.Add(propsRecordCorr[i][0].Value.GetoidVal());
            }

            var propsCorrs = 
                _Session.ObjectDataManager.GetProperties(correspondentOIDs.ToArray(),
                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE,
                    MailboxForVchasno.Tag,
                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.PR_EMAIL_ADDRESS);
            if (propsCorrs == null || propsCorrs.Length != correspondentOIDs.Count)
            {
                errorMessage = "propsCorrs == null || propsCorrs.Length != correspondentOIDs.Length";
                return false;
            }
            var correspondentDict = new Dictionary<string, string>();
            for (int i = 0; i < correspondentOIDs.Count; i++)
            {
                // All three tags are requested, so each counterparty must yield exactly three
                // slots before they are checked by tag.
                if (propsCorrs[i] == null || propsCorrs[i].Length != 3)
                {
                    errorMessage =
                        string.Format(Resource.FailedGetPropsCorrError, _Session.ObjectDataManager.GetObjectDisplayName(correspondentOIDs[i]));
                    return false;
                }
                    
                // The code becomes the edrpou of the flow entry, so a counterparty without it
                // stops the whole flow.
                if (!propsCorrs[i][0].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.EDMS_FIELD_PERSONAL_ID_CODE))
                {
                    errorMessage = string.Format(Resource.NotFilledCodeInCorrError, _Session.ObjectDataManager.GetObjectDisplayName(correspondentOIDs[i]));
                    return false;
                }
                    
                var code = propsCorrs[i][0].Value.GetstrVal();
                var mailbox = string.Empty;
                // The dedicated mailbox field takes precedence; the general e-mail address is used
                // only when it is missing, and an error is returned when both are missing.
                if (!propsCorrs[i][1].PropertyTag.IsEquals(MailboxForVchasno.Tag))
                {
                    if (!propsCorrs[i][2].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Kontragent.PR_EMAIL_ADDRESS))
                    {
                        errorMessage = string.Format(Resource.MailboxNotFilledError, _Session.ObjectDataManager.GetObjectDisplayName(correspondentOIDs[i]));
                        return false;
                    }
                    mailbox = propsCorrs[i][2].Value.GetstrVal();
                }
                else
                {
                    mailbox = propsCorrs[i][1].Value.GetstrVal();
                }
                correspondentDict[code] = mailbox;
            }
            // Parallel entries carry no order, and each one asks for one signature. Sequential
            // entries are numbered from 0 in the dictionary's enumeration order, so three
            // correspondents get orders 0, 1 and 2.
            if (isParallel)
            {
                var paramsList = new List<CorrespondentParallelInputParams>();
                foreach (var pair in correspondentDict)
                {
                    var param = new CorrespondentParallelInputParams();
                    param.edrpou = pair.Key;
                    param.emails = new string[]{ pair.Value };
                    param.sign_num = 1;
                    paramsList.Add(param);
                }

                HttpResponseMessage webResp = null;

                var uriBldr = new UriBuilder(string.Format("{0}/api/v2/documents/{1}/flow", url, newDocumentID));
                var content = new StringContent(JsonConvert.SerializeObject(paramsList, Formatting.Indented),
                    Encoding.UTF8, "application/json");
                // A new client is created for this request; as with the upload, success means 201
                // Created.
                webResp = _WebReqFactoryForSendAndDownload.CreateHttpClient(token, false, TimeSpan.Zero).PostAsync(uriBldr.Uri, content).Result;

                if (webResp.StatusCode != HttpStatusCode.Created)
                {
                    ErrorResult errRes = null;
                    try
                    {
                        errRes = JsonConvert.DeserializeObject<ErrorResult>(webResp.Content.ReadAsStringAsync().Result);
                    }
                    catch (JsonException)
                    {
                    }
                    if (errRes != null && !string.IsNullOrEmpty(errRes.reason))
                    {
                        errorMessage = string.Format(Resource.AddingCorrecpondentsError, (int)webResp.StatusCode, errRes.reason);
                    }
                    else
                    {
                        errorMessage = string.Format(Resource.AddingCorrecpondentsError, (int)webResp.StatusCode, webResp.ReasonPhrase);
                    }
                    return false;
                }
            }
            else
            {
                var paramsList = new List<CorrespondentsInputParams>();
                int order = 0;
                foreach (var pair in correspondentDict)
                {
                    var param = new CorrespondentsInputParams();
                    param.edrpou = pair.Key;
                    param.emails = new string[] { pair.Value };
                    param.order = order;
                    param.sign_num = 1;
                    paramsList.Add(param);
                        
                    order++;
                }

                HttpResponseMessage webResp = null;

                var uriBldr = new UriBuilder(string.Format("{0}/api/v2/documents/{1}/flow", url, newDocumentID));
                var content = new StringContent(JsonConvert.SerializeObject(paramsList, Formatting.Indented),
                    Encoding.UTF8, "application/json");
                webResp = _WebReqFactoryForSendAndDownload.CreateHttpClient(token, false, TimeSpan.Zero).PostAsync(uriBldr.Uri, content).Result;

                if (webResp.StatusCode != HttpStatusCode.Created)
                {
                    ErrorResult errRes = null;
                    try
                    {
                        errRes = JsonConvert.DeserializeObject<ErrorResult>(webResp.Content.ReadAsStringAsync().Result);
                    }
                    catch (JsonException)
                    {
                    }
                    if (errRes != null && !string.IsNullOrEmpty(errRes.reason))
                    {
                        errorMessage = string.Format(Resource.AddingCorrecpondentsError, (int)webResp.StatusCode, errRes.reason);
                    }
                    else
                    {
                        errorMessage = string.Format(Resource.AddingCorrecpondentsError, (int)webResp.StatusCode, webResp.ReasonPhrase);
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the binary body of the signature object and, when a stamp OID is given, of the
        /// stamp object. It base64-encodes them into one JSON body and posts it to the document's
        /// signatures endpoint, expecting 201 Created.
        /// </summary>
        bool _AddDigitalSignaturesToDocument(string url, string token, OID signatuteOID, OID stampOID, string newDocumentID, out string errorMessage)
        {
            errorMessage = string.Empty;

            var prop = _Session.ObjectDataManager.GetProperties(signatuteOID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag);
            if (prop == null || prop.Length == 0 || !prop[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag))
            {
                errorMessage = string.Format(Resource.FailedGetSignatureBodyError, signatuteOID.ToStringRepresentation());
                return false;
            }
            var signatureBody = prop[0].Value.GetbinVal();
            // An empty signature body is treated the same as a missing one.
            if (signatureBody == null || signatureBody.Length == 0)
            {
                errorMessage = string.Format(Resource.FailedGetSignatureBodyError, signatuteOID.ToStringRepresentation());
                return false;
            }

            var sign64 = Convert.ToBase64String(signatureBody);

            var jsonParams = string.Empty;

            // The stamp is optional: an empty or unspecified stamp OID sends the signature alone.
            if (!stampOID.IsEmptyOrUnspecified())
            {
                prop = _Session.ObjectDataManager.GetProperties(stampOID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag);
                if (prop == null || prop.Length == 0 || !prop[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag))
                {
                    errorMessage = string.Format(Resource.FailedGetSignatureBodyError, stampOID.ToStringRepresentation());
                    return false;
                }
                var signatureStampBody = prop[0].Value.GetbinVal();
                if (signatureStampBody == null || signatureStampBody.Length == 0)
                {
                    errorMessage = string.Format(Resource.FailedGetSignatureBodyError, stampOID.ToStringRepresentation());
                    return false;
                }

                var signStamp64 = Convert.ToBase64String(signatureStampBody);

                jsonParams = new SignatureAndStampInputParams()
                {
                    signature = sign64,
                    stamp = signStamp64
                }.Serialize();
            }
            else
            {
                jsonParams = new SignatureInputParams()
                {
                    signature = sign64
                }.Serialize();
            }

            HttpResponseMessage webResp = null;

            var uriBldr = new UriBuilder(string.Format("{0}/api/v2/documents/{1}/signatures", url, newDocumentID));
            var content = new StringContent(jsonParams, Encoding.UTF8, "application/json");
            webResp = _WebReqFactoryForSendAndDownload.CreateHttpClient(token, false, TimeSpan.Zero).PostAsync(uriBldr.Uri, content).Result;

            if (webResp.StatusCode != HttpStatusCode.Created)
            {
                ErrorResult errRes = null;
                try
                {
                    errRes = JsonConvert.DeserializeObject<ErrorResult>(webResp.Content.ReadAsStringAsync().Result);
                }
                catch (JsonException)
                {
                }
                if (errRes != null && !string.IsNullOrEmpty(errRes.reason))
                {
                    errorMessage = string.Format(Resource.AddingSignatureError, (int)webResp.StatusCode, errRes.reason);
                }
                else
                {
                    errorMessage = string.Format(Resource.AddingSignatureError, (int)webResp.StatusCode, webResp.ReasonPhrase);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the attachment's data into destinationFolderPath under its long file name and
        /// returns that path. It fails only when the long file name cannot be read. A data value
        /// that cannot be read in any way still produces a file, possibly empty.
        /// </summary>
        bool _DownloadAttach(IObjectDataManager obj, OID attachID, string destinationFolderPath, out string filePath, out string errorText)
        {
            filePath = string.Empty;
            errorText = string.Empty;
            // The two slots follow the requested order: name first, data second.
            var propsAttach = obj.GetProperties(attachID, PR_ATTACH_LONG_FILENAME, PR_ATTACH_DATA_BIN);
            if (propsAttach == null || propsAttach.Length == 0 || !propsAttach[0].PropertyTag.IsEquals(PR_ATTACH_LONG_FILENAME))
            {
                errorText = string.Format(Resource.AttachNotExistsError, attachID.ToStringRepresentation());
                return false;
            }

            // Path.GetFileName keeps only the last path segment, for example "a\b\doc.pdf" becomes
            // "doc.pdf", so the file is always written directly inside the temp folder.
            var fileName = Path.GetFileName(propsAttach[0].Value.GetstrVal());

            filePath = Path.Combine(destinationFolderPath, fileName);

            var fileBody = new byte[0];
            // When the data is not returned inline and the slot holds an error value with that
            // specific code, the body is copied from a read stream in blocks of 0x40000 bytes,
            // which is 256 KiB.
            if (!(propsAttach[1].PropertyTag.IsEquals(PR_ATTACH_DATA_BIN)))
            {
                if (propsAttach[1].Value.Discriminator == DS.ptError.ConstVal &&
                    propsAttach[1].Value.GetlErr() == -2147220731)
                {
                    var blockSize = 0x40000;
                    using (var newFile = File.Create(filePath))
                    {
                        try
                        {
                            using (var attachmentBody = StreamAccessOptimizer.WrapStream(obj.UpdateBinaryStream(
                                                attachID, PR_ATTACH_DATA_BIN, BinaryStreamAccessMode.Read)))
                            {
                                StreamCopy.Perform(attachmentBody, newFile, blockSize);
                            }
                        }
                        catch (DS.PropertyNotExist)
                        {
                        }
                    }
                }
                else
                {
                    // Any other error produces an empty file, so the upload sends zero bytes
                    // instead of failing here.
                    using (File.Create(filePath))
                    {
                    }
                }
            }
            else
            {
                // Inline data is written to disk in a single step.
                fileBody = propsAttach[1].Value.GetbinVal();
                File.WriteAllBytes(filePath, fileBody);
            }
            return true;
        }

        /// <summary>
        /// Posts an empty-parameter JSON body to the document's send endpoint; unlike the create,
        /// signature and flow calls, this one expects 200 OK, and its error message includes the
        /// document ID.
        /// </summary>
        bool _SendDocument(string url, string token, string id, out string errorMessage)
        {
            errorMessage = string.Empty;
            HttpResponseMessage webResp = null;

            var uriBldr = new UriBuilder(string.Format("{0}/api/v2/documents/{1}/send", url, id));
            var httpClient = _WebReqFactoryForSendAndDownload.CreateHttpClient(token, false, TimeSpan.Zero);
            var jsonParams = new SendWithoutInputParams();
            var content = new StringContent(jsonParams.Serialize(), Encoding.UTF8, "application/json");
            webResp = httpClient.PostAsync(uriBldr.Uri, content).Result;

            if (webResp.StatusCode != HttpStatusCode.OK)
            {
                ErrorResult errRes = null;
                try
                {
                    errRes = JsonConvert.DeserializeObject<ErrorResult>(webResp.Content.ReadAsStringAsync().Result);
                }
                catch (JsonException)
                {
                }
                if (errRes != null && !string.IsNullOrEmpty(errRes.reason))
                {
                    errorMessage = string.Format(Resource.SendingDocumentError, id, (int) webResp.StatusCode, errRes.reason);
                }
                else
                {
                    errorMessage = string.Format(Resource.SendingDocumentError, id, (int) webResp.StatusCode, webResp.ReasonPhrase);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// All fields are assigned once in the constructor and only read afterwards.
        /// </summary>
        ISession _Session;
        ITrace _Log;
        IDepartmentFactory _DepartmentFactory;
        IAckManager _AckManager;
        IDateSupplier _DateSupplier;
        IWebRequestFactory _WebReqFactoryForSendAndDownload;
    }

    /// <summary>
    /// Matches the create response, a Documents array whose entries each carry an ID; Json.NET
    /// binds property names case-insensitively by default.
    /// </summary>
    class CreateCommandReqResult
    {
        public DocumentIDs[] Documents
        {
            get { return _Docs; }
            set { _Docs = value; }
        }

        DocumentIDs[] _Docs;
    }

    class DocumentIDs
    {
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        string _ID;
    }
}
