/*
 * Handles one incoming receipt. It checks that the receipt parsed, finds the outgoing records it
 * refers to and reads the status and message from the receipt's tables. It then updates those
 * records and their parent documents and acknowledges the receipt through the request object,
 * either as OK or as an error. Process drives the whole path and calls the private helpers; both
 * _RcvKvtOK and _RcvKvtErr store the returned document version into the department's LastDocVer.
 * For an accepted receipt it also stores the signature files as attachments and builds digital
 * signatures, removing the attachments it created if that step throws. Dates come from
 * _GetReportDate, which tries regex patterns on the message before falling back to the message
 * date and then to the current time.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.RecordParentDocument;
using Dravodor.JalmeZo.ExternalModules.EDI.Schema;
using Dravodor.JalmeZo.ExternalModules.EDI.Synchronization;
using DS;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Processors
{
    using Attach;
    using NotifyByRouteTask;
    using Ack.Incoming;
    using static ApplicationServer.Converters.Properties;

    /// <summary>
    /// Класс-обработчик документов типа "Квитанція" (Квитанции)
    /// </summary>
    internal class AcknowledgementProcessor : IProcessor
    {
        /// <summary>
        /// Extension appended to each stored signature file name and passed as the attachment type,
        /// for the image body and for every attachment body alike.
        /// </summary>
        public const string P7S_EXT = ".p7s";

        /// <summary>
        /// Captures the date part and the time part of the delivery timestamp as groups 1 and 2,
        /// which _GetDateViaRegEx joins with a space; the separating letter may be upper or lower
        /// case.
        /// </summary>
        private const string _REG_EXP_DATE_DELIVER = @"Дата та час доставки:\s+(\d+.\d+.\d+)\s+[вВ]\s+(\d+:\d+)";
        /// <summary>
        /// Same shape for the processing timestamp. It is the only pattern for accepted and
        /// rejected receipts and the second choice for delivered ones.
        /// </summary>
        private const string _REG_EXP_DATE_PROCESSING = @"Дата та час обробки документа:\s+(\d+.\d+.\d+)\s+[вВ]\s+(\d+:\d+)";

        /// <summary>
        /// Property written onto a record whose signature could not be built from an accepted
        /// receipt, paired with _DS_NOT_PARSED_VALUE; both are used only by _MarkRecordNotParsedDS.
        /// </summary>
        static private readonly DS.TPropertyTag _DS_NOT_PARSED_TAG = PropertyTag.FromUInt32(0x74B60002);
        const Int16 _DS_NOT_PARSED_VALUE = 5;

        /// <summary>
        /// Base session. Process reads through its object data manager and writes record updates
        /// through a clone of it.
        /// </summary>
        private ISession _Session;
        private IAttachCreator _AttachCreator;
        private IAcceptedAckManager _AcceptedAckManager;
        private IRecordDocument _RecordDocument;
        private INotifyUserByRouteTask _NotifyUserByRouteTask;

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="AcknowledgementProcessor"/>.
        /// </summary>
        public AcknowledgementProcessor(ISession session, IAttachCreator attachCreator, IRecordDocument recordDocument, IAcceptedAckManager acceptedAckManager, INotifyUserByRouteTask notifyUserByRouteTask)
        {
            // Every dependency is required, so a null argument fails here rather than later inside
            // Process.
            if (session == null) throw new ArgumentNullException("session");
            if (attachCreator == null) throw new ArgumentNullException("attachCreator");
            if (recordDocument == null) throw new ArgumentNullException("recordDocument");
            if (acceptedAckManager == null) throw new ArgumentNullException("acceptedAckManager");
            if (notifyUserByRouteTask == null) throw new ArgumentNullException("notifyUserByRouteTask");

            _Session = session;
            _AttachCreator = attachCreator;
            _RecordDocument = recordDocument;
            _AcceptedAckManager = acceptedAckManager;
            _NotifyUserByRouteTask = notifyUserByRouteTask;
        }

        /// <summary>
        /// Выполняет обработку документа
        /// </summary>
        public void Process(DepartmentCreds creds, IDepartmentInfo departmentInfo, Core.Document document, long docVer, out long responseDocVer)
        {
            Request medocRequest = creds.Request;
            string uniqueFileName = document.FileName;
            string ansFileName = document.AnsFileName;
            string edrpou = creds.Edrpou;
            ISyncDepartment syncDepartment = departmentInfo.Sync;

            // Any parse code other than "0" means the receipt itself failed to parse. It is
            // answered with RcvKvtErr, using the parse message as the error text, and no record is
            // touched. The department argument passed to _RcvKvtErr is always empty in this class.
            if (document.ParseCode.CompareTo("0") != 0)
            {
                string traceError = string.Format(Resource.ErrorReceivingReceiptText, ansFileName
                                                  , document.ParseMessage);
                string errorMessage;
                _RcvKvtErr(medocRequest, traceError, edrpou, "", uniqueFileName, docVer, ansFileName, document.ParseMessage, creds.CryptCert, creds.CryptKey, creds.Password, syncDepartment, out errorMessage, out responseDocVer);
                return;
            }
            // The lookup matches records whose result unique file name equals the receipt's file
            // name and whose receiver code equals the code carried by the document; the two
            // property restrictions are combined with AND.
            PropertyRestrictionHelper uniqueNameRestrictionHelperFileNamePropertyRestriction = new PropertyRestrictionHelper(Schema.BaseRecord.Attributes.ResultUniqueFileName.Tag, uniqueFileName, relopEQ.ConstVal);
            TableRestrictionHelper uniqueNameRestrictionHelperFileNameTableRestriction = new TableRestrictionHelper(resProperty.ConstVal, uniqueNameRestrictionHelperFileNamePropertyRestriction);
            string documentOrRecordEdrpou = document.Edrpou;
            PropertyRestrictionHelper clientCodePropertyRestriction = new PropertyRestrictionHelper(Schema.BaseRecord.Attributes.RcvEdrpou.Tag, documentOrRecordEdrpou, relopEQ.ConstVal);
            TableRestrictionHelper clientCodeTableRestriction = new TableRestrictionHelper(resProperty.ConstVal, clientCodePropertyRestriction);
            TableRestrictionHelper fullTableRestriction = new TableRestrictionHelper(resAND.ConstVal, uniqueNameRestrictionHelperFileNameTableRestriction, clientCodeTableRestriction);
            IObjectDataManager objectDataManager = _Session.ObjectDataManager;
            // Searches the Records containers of outgoing documents, so several records can match
            // one receipt; each later per-record step runs once for every record found.
            var records = objectDataManager.GetObjectsInContainers(new DS.TPropertyTag[]
			                                                       {Schema.DocumentOutgoing.Attributes.Records.Tag}, fullTableRestriction, new DS.SortOrderSet());

            // With no matching record, the miss is traced and the receipt is still answered with
            // RcvKvtOK, so no record or attachment is changed.
            if ((records == null) || (records.Length == 0))
            {
                string traceError = string.Format(Resource.NotFoudRecordForUniqueNameText, uniqueFileName, ansFileName) + " report KvtOK";

                TraceSources.Main.Instance.TraceError(traceError);

                _RcvKvtOK(medocRequest, edrpou, uniqueFileName, ansFileName, creds, document, syncDepartment, docVer, out responseDocVer);
                return;
            }

            // The checks below run in order and stop at the first failure: a missing receipt body,
            // a non-zero body code, a missing Doc, then missing Tables. Only the non-zero code
            // case builds a separate trace text; in the other cases the error text itself is
            // traced.
            var isErr = false;
            string errTrace = null;
            string errMsg = null;
            if (document.MedocKvtDoc == null)
            {
                errMsg = string.Format(Resource.ErrorReceivingReceiptText, ansFileName, "MedocKvtDoc == null");
                isErr = true;
            }
            else if (document.MedocKvtDoc.Code.CompareTo("0") != 0)
            {
                errTrace = string.Format(Resource.ErrorReceivingReceiptText, ansFileName
                                       , document.MedocKvtDoc.Message);
                errMsg = document.MedocKvtDoc.Message;
                isErr = true;
            }
            else if (document.MedocKvtDoc.Doc == null)
            {
                errMsg = string.Format(Resource.ErrorReceivingReceiptText, ansFileName
                                       , "MedocKvtDoc.Doc == null");
                isErr = true;
            }
            else if (document.MedocKvtDoc.Doc.Tables == null)
            {
                errMsg = string.Format(Resource.ErrorReceivingReceiptText, ansFileName
                                       , "MedocKvtDoc.Doc.Tables == null");
                isErr = true;
            }
            if (isErr)
            {
                if (errTrace == null)
                {
                    errTrace = errMsg;
                }
                string errorMessage;
                _RcvKvtErr(medocRequest, errTrace, edrpou, "", uniqueFileName, docVer, ansFileName
                           , errMsg
                           , creds.CryptCert, creds.CryptKey, creds.Password, syncDepartment, out errorMessage, out responseDocVer);
                return;
            }
            object status = null;
            object msg = null;
            // Every row overwrites status and msg, so the values used afterwards come from the
            // last row of the last table enumerated.
            foreach (var table in document.MedocKvtDoc.Doc.Tables)
            {
                foreach (var tableRow in table.Value)
                {
                    tableRow.TryGetValue("Status", out status);
                    tableRow.TryGetValue("Msg", out msg);
                }
            }
            // Without a status value there is nothing to apply to the records, so the receipt is
            // answered as an error.
            if (status == null)
            {
                errMsg = string.Format(Resource.ErrorReceivingReceiptText, ansFileName
                                       , "status == null");
                string errorMessage;
                _RcvKvtErr(medocRequest, errMsg, edrpou, "", uniqueFileName, docVer, ansFileName
                           , errMsg
                           , creds.CryptCert, creds.CryptKey, creds.Password, syncDepartment, out errorMessage, out responseDocVer);
                return;
            }
            // The status must be stored as a string for this cast. msgString falls back to the
            // document's own message when the rows carry no Msg value.
            string statusString = (string)status;
            string msgString = document.Message;
            if (msg != null)
                msgString = (string)msg;

            //SUBMISSION_STATUS_VALUESET{
            //	SENT = 0
            //    DELIVERED = 1
            //    ACCEPTED = 2
            //    REJECTED = 3
            //}
            var properties = new List<DS.ObjectProperty>();
            // This list is shared by all records. It starts with the error text and gains a date
            // and the category below; values that differ per record are added only to copies
            // later.
            properties.Add(ObjectPropertyBuilder.Create(msgString, Schema.BaseRecord.Attributes.ErrorText.Tag));
            DS.OID statusCategory = OID.Unspecified;
            string submissionStatusDisplayName = null;
            // Set only in the rejected branch; it makes the update loop send a route notification
            // for each record.
            bool r = false;

            // Status "1" is delivered, "2" accepted and "3" rejected. Any other value, including
            // "0" and "4", leaves statusCategory unspecified.
            switch (statusString)
            {
                case "1":
                    // For delivered receipts the delivery timestamp is tried first and the
                    // processing timestamp second. If neither matches, MsgDate is parsed, and if
                    // that also fails the current time is used.
                    var deliveredDate = _GetReportDate(document.MsgDate, msgString, new string[] { _REG_EXP_DATE_DELIVER, _REG_EXP_DATE_PROCESSING });
                    properties.Add(ObjectPropertyBuilder.Create(deliveredDate, Schema.BaseRecord.Attributes.DeliveredDate.Tag));

                    statusCategory = Schema.SendRecordDelivered.Category.ID;
                    submissionStatusDisplayName = Resource.SendRecordDispNameDelivered;
                    break;
                case "2":
                    // Accepted receipts take their date only from the processing timestamp in the
                    // message.
                    var acceptedDate = _GetReportDate(document.MsgDate, msgString, new string[] { _REG_EXP_DATE_PROCESSING });
                    properties.Add(ObjectPropertyBuilder.Create(acceptedDate, Schema.BaseRecord.Attributes.AcceptDate.Tag));

                    statusCategory = Schema.SendRecordAccepted.Category.ID;
                    submissionStatusDisplayName = Resource.SendRecordDispNameAccepted;

                    // Collects every attachment created for this receipt, so they can be removed
                    // if a later step throws.
                    OIDSet attachsOIDs = new OIDSet();

                    try
                    {
                        // созднание вложений из *.p7s
                        if (document.ImageBody != null)
                        {
                            // получение квитанции об отправке
                            // fileName	search_customs_20180705-1102_20180705-1102.xml
                            var att_name = document.ImageBody.FileName + P7S_EXT;
                            // The same signature body is attached to every matched record, so
                            // three records yield three attachments.
                            for (var index = 0; index < records.Length; index++)
                            {
                                DS.OID record_id = records[index];

                                DS.OID ackAttachment = _AttachCreator.CreateAttach(record_id, att_name, P7S_EXT, document.ImageBody.Body);
                                attachsOIDs.Add(ackAttachment);
                            }

                        }

                        // созднание вложений из *.pkcs7.p7s или *.p7s для отдельных файлов
                        // fileName0	f608ed3b-c261-4d8e-8fee-ff44cd63fbac.v1
                        // fileName1	order.xml
                        if ((document.AttachmentBody != null) && (document.AttachmentBody.Length > 0))
                        {
                            // перебор всех вложенных файлов (их подписей)
                            for (int i = 0; i < document.AttachmentBody.Length; i++)
                            {
                                Dravodor.JalmeZo.ExternalModules.EDI.Core.File attachment = document.AttachmentBody[i];

                                // Null entries in the attachment array are skipped without
                                // affecting the remaining entries.
                                if (attachment == null)
                                    continue;

                                var att_name = attachment.FileName + P7S_EXT;
                                // For each record the attachment is created first, and then the
                                // signature is built on the record's parent document. With two
                                // attachments and three records this makes six attachments and six
                                // signature calls.
                                for (var index = 0; index < records.Length; index++)
                                {
                                    DS.OID record_id = records[index];
                                    DS.OID ackAttachment = _AttachCreator.CreateAttach(record_id, att_name, P7S_EXT, attachment.Body);
                                    attachsOIDs.Add(ackAttachment);
                                    // create or update digital signature
                                    DS.OID documentID = _RecordDocument.GetRecordParentDocument(record_id);
                                    try
                                    {
                                        // A failure here is traced and the record is marked with
                                        // the not-parsed value. The loop goes on, and the
                                        // attachment just created is kept.
                                        _AcceptedAckManager.CreateDigitalSignaturesFromAcceptAck(documentID, attachment);
                                    }
                                    catch (Exception ex)
                                    {
                                        TraceSources.Main.Instance.TraceError(string.Format("WARNING - digital signature not parsed for document: {0}, record: {1}. Accept acknowledgement FileName:{2} AnsFileName:{3} - {4}",
                                            DS.OIDExtensions.ToStringRepresentation(documentID), DS.OIDExtensions.ToStringRepresentation(record_id), document.FileName, document.AnsFileName, ex));
                                        _MarkRecordNotParsedDS(objectDataManager, record_id);
                                    }
                                } // create signatures for records

                            } // process attachments
                        } // has attachments
                    }
                    catch (Exception e)
                    {
                        // Any other exception removes the attachments created so far and is
                        // rethrown, so Process stops before updating records or acknowledging the
                        // receipt. _DeleteAttaches discards its own errors, so the original
                        // exception is the one that propagates.
                        if (attachsOIDs.Count > 0)
                        {
                            TraceSources.Main.Instance.TraceError(string.Format("Error processing accept acknowledgement FileName:{0} AnsFileName:{1} - {2}", document.FileName, document.AnsFileName, e));
                            _DeleteAttaches(objectDataManager, attachsOIDs.ToArray()); // clear items already created
                        }
                        throw;
                    }
                    break;
                case "3":
                {
                    // Rejected receipts also take their date only from the processing timestamp.
                    var rejectDate = _GetReportDate(document.MsgDate, msgString, new string[] { _REG_EXP_DATE_PROCESSING });
                    properties.Add(ObjectPropertyBuilder.Create(rejectDate, Schema.BaseRecord.Attributes.RejectDate.Tag));

                    statusCategory = Schema.SendRecordRejected.Category.ID;
                    submissionStatusDisplayName = Resource.SendRecordDispNameRejected;
                    r = true;
                }
                    break;
                case "4":
                    // Type "4" is only traced; with no category it reaches the early return below.
                    TraceSources.Main.Instance.TraceError("ERROR - тип квітанції '4' не підтримується, зверніться до розробника");
                    break;
            } // switch

            // Without a category nothing is written and no acknowledgement is sent. responseDocVer
            // is returned as the incoming docVer, and LastDocVer is left unchanged.
            if (DS.OIDExtensions.IsEmptyOrUnspecified(statusCategory))
            {
                responseDocVer = docVer;
                return;
            }

            // Sets each record's object category to the one chosen in the switch, alongside the
            // error text and the date.
            properties.Add(ObjectPropertyBuilder.Create(statusCategory, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));

            // Record updates go through a cloned session that is disposed at the end of the block,
            // and object locks are ignored while it writes.
            using (var session = _Session.Clone())
            {
                var objMgr = session.ObjectDataManager;
                // Reads the receiver names for all records in one call; the result is indexed in
                // the same order as records, so props[i] belongs to records[i].
                var props = objMgr.GetProperties(records, new DS.TPropertyTag[] { Schema.BaseRecord.Attributes.RcvName.Tag });
                using (objMgr.BeginIgnoreObjectLocks())
                {
                    for (int i = 0; i < records.Length; i++)
                    {
                        var rcvName = string.Empty;
                        var sets = props[i];
                        // The receiver name is used only when the first returned property carries
                        // the RcvName tag; otherwise the empty string is substituted into the
                        // display name.
                        if ((sets != null) && (DS.TPropertyTagExtensions.IsEquals(sets[0].PropertyTag, Schema.BaseRecord.Attributes.RcvName.Tag)))
                        {
                            rcvName = sets[0].Value.GetstrVal();
                        }
                        // Each record gets its own copy because its display name depends on its
                        // receiver name. Adding to the shared list instead would carry one
                        // record's name over to the next.
                        var propertiesCopy = new List<DS.ObjectProperty>(properties.Count);
                        propertiesCopy.AddRange(properties);
                        string submissionStatus = null;

                        if (submissionStatusDisplayName != null)
                        {
                            // The display name resource is formatted with the receiver name. The
                            // same text becomes the record's display name and, through
                            // _SetSubmissionStatus, the parent document's submission status.
                            submissionStatus = string.Format(submissionStatusDisplayName, rcvName);
                            propertiesCopy.Add(ObjectPropertyBuilder.Create(submissionStatus, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName));
                            _SetSubmissionStatus(objMgr, records[i], submissionStatus);
                        }

                        objMgr.SetProperties(records[i], propertiesCopy.ToArray());
                        // Notifications are sent only for rejections. A failure for one record is
                        // traced without stopping the others.
                        if (r && submissionStatus != null)
                        {
                            try
                            {
                                _NotifyUserByRouteTask.SendTask(records[i], submissionStatus);
                            }
                            catch (Exception e)
                            {
                                TraceSources.Main.Instance.TraceError(string.Format("Error send task for record {0} - {1}",
                                    DS.OIDExtensions.ToStringRepresentation(records[i]), e));
                            }
                            
                        }
                    }
                }
            }

            // The receipt is acknowledged as OK only after every matched record has been updated.
            _RcvKvtOK(medocRequest, edrpou, uniqueFileName, ansFileName, creds, document, syncDepartment, docVer, out responseDocVer);
            TraceSources.Main.Instance.TraceInformation(string.Format(Resource.ReceiptReceivedSuccessfully, uniqueFileName));
        }


        /// <summary>
        /// Sends the OK acknowledgement and stores the returned version as the department's last
        /// version whether or not the response code is zero; a non-zero code is only traced.
        /// </summary>
        private void _RcvKvtOK(Request request, string edrpou, string uniqueFileName, string ansFileName, DepartmentCreds creds, Core.Document document, ISyncDepartment syncDepartment, long docVer, out long responseDocVer)
        {
            int responseCode;
            string responseMessage;
            // для KvtOK  departmentEdrpou всегда пустой
            responseCode = request.RcvKvtOK(edrpou, "", uniqueFileName, ansFileName, docVer, creds.CryptCert, creds.CryptKey, creds.Password, out responseMessage,
                                                   out responseDocVer);

            if (responseCode != 0)
            {
                TraceSources.Main.Instance.TraceError(string.Format("RcvKvtOK: {0}. Error code - {1}", responseMessage, responseCode));
            }

            syncDepartment.LastDocVer = responseDocVer;

            TraceSources.Main.Instance.TraceInformation(string.Format("RcvKvtOK: uniqueFileName:{0} ansFileName:{1} DocVer:{2} responseDocVer:{3}", uniqueFileName, ansFileName, document.DocVer, responseDocVer));
        }

        /// <summary>
        /// Получает дату доставки или обработки документа из сообщения
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private DateTime _GetReportDate(string msgDateValue, string msg, string[] patterns)
        {
            try
            {
                // Patterns are tried in the given order and the first real match wins. Regex
                // errors are ignored, and the method then falls back to MsgDate and finally to
                // DateTime.Now, so it never returns DateTime.MinValue.
                foreach (var pattern in patterns)
                {
                    DateTime resultDateTime = _GetDateViaRegEx(msg, pattern);
                    // DateTime.MinValue is the no-match marker returned by _GetDateViaRegEx.
                    if (resultDateTime != DateTime.MinValue)
                    {
                        return resultDateTime;
                    }
                }
            }
            catch
            {
                // ignored
            }
            try
            {
                DateTime date;
                if (DateTime.TryParse(msgDateValue, out date))
                    return date;
            }
            catch (Exception)
            {}
            return DateTime.Now;
        }

        /// <summary>
        /// Выделение из строки заданного регуляркой шаблона, с последующим преобразованием решультата к типу DateTime 
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="pattern"></param>
        /// <returns></returns>
        private DateTime _GetDateViaRegEx(string msg, string pattern)
        {
            try
            {
                // Only the first match is used. A valid match has three groups: the whole text
                // plus the date and time captures.
                var matches = Regex.Matches(msg, pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

                if (matches.Count == 0 || matches[0].Groups.Count != 3)
                    return DateTime.MinValue;
                var datepart = matches[0].Groups[1].Value;
                var timepart = matches[0].Groups[2].Value;

                // For captures A and B, the string "A B" is parsed with DateTime.TryParse under
                // the current culture; text it cannot parse gives DateTime.MinValue.
                if (DateTime.TryParse(string.Format("{0} {1}", datepart, timepart), out DateTime dateTime))
                    return dateTime;
            }
            catch (Exception)
            {}
            return DateTime.MinValue;
        }

        private void _SetSubmissionStatus(IObjectDataManager obj, DS.OID recordOID, string text)
        {
            // Writes the status text onto the record's parent document, found through the parent
            // object property. An empty record id, a missing property set, or a first property
            // with another tag each throws before anything is written.
            if (DS.OIDExtensions.IsEmptyOrUnspecified(recordOID))
            {
                throw new ArgumentException("recordOID", "recordOID");
            }
            var propParent = obj.GetProperties(recordOID, new[] {Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID});
            if (propParent == null)
            {
                throw new ObjectNotExists("recordOID:" + DS.OIDExtensions.ToStringRepresentation(recordOID));
            }
            if (!DS.TPropertyTagExtensions.IsEquals(propParent[0].PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID))
            {
                throw new ApplicationException("recordOID:" + DS.OIDExtensions.ToStringRepresentation(recordOID) + " has no parent");
            }
            var docOID = propParent[0].Value.GetoidVal();

            obj.SetProperties(docOID, new[] { ObjectPropertyBuilder.Create(text, Schema.DocumentOutgoing.Attributes.SubmissionStatus.Tag) });
        }

        /// <summary>
        /// Traces the error, sends the error acknowledgement with the given error text, and stores
        /// the returned version as LastDocVer whatever the returned code is. The code is also
        /// returned.
        /// </summary>
        private int _RcvKvtErr(Request request, string traceError, string edrpou, string dept, string uniqueFileName, long docVer,
                             string ansFileName, string errorText, string cryptCert, string cryptKey, string password,
                             ISyncDepartment syncDepartment, out string errorMessage, out long responseDocVer)
        {
            TraceSources.Main.Instance.TraceError(traceError);

            int errorCode = 0;
            errorMessage = string.Empty;
            responseDocVer = 0;

            errorCode = request.RcvKvtErr(edrpou, dept, uniqueFileName, ansFileName, docVer, errorText, cryptCert, cryptKey, password,
                                                     out errorMessage, out responseDocVer);

            syncDepartment.LastDocVer = responseDocVer;

            TraceSources.Main.Instance.TraceError(string.Format("RcvKvtErr: uniqueFileName:{0} ansFileName:{1} DocVer:{2} responseDocVer:{3}", uniqueFileName, ansFileName, docVer, responseDocVer));

            if (errorCode != 0)
            {
                TraceSources.Main.Instance.TraceError(string.Format("{0}. Error code - {1}", errorMessage, errorCode));
            }

            return errorCode;
        }

        /// <summary>
        /// Deletes the given attachments in one call and discards any error, so the exception that
        /// led to the cleanup is the one the caller rethrows.
        /// </summary>
        private void _DeleteAttaches(IObjectDataManager obj, DS.OID[] attIDs)
        {
            try
            {
                obj.DeleteObjects(attIDs);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stores the not-parsed marker on the record and discards any error, so a failed signature
        /// never stops the rest of the accepted receipt's processing.
        /// </summary>
        private void _MarkRecordNotParsedDS(IObjectDataManager obj, DS.OID recordID)
        {
            try
            {
                var parsedValueProperty = ObjectPropertyBuilder.Create(_DS_NOT_PARSED_VALUE, _DS_NOT_PARSED_TAG);
                obj.SetProperties(recordID, new[] { parsedValueProperty });
            }
            catch (Exception)
            {
            }
        }
    }
}
