/*
 * Runs the receive exchange with the remote service for one department and collects the documents
 * that parsed successfully. Perform checks the department's certificates and turns each encryption
 * certificate, private key and password into index-aligned lists. It builds one Request and the
 * DepartmentCreds returned with the result, then calls _DoRcv once per non-null priority record
 * with that record's unique file name, or once with no file name when no priority records are
 * given. All calls append to one shared document list, and the returned LastDocVer is the one
 * reported by the last call made. _DoRcv sends the request, writes the raw JSON to disk through
 * the receive logger and keeps only documents whose parse code reads as zero.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Synchronization;
using Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Logging;
using Dravodor.JalmeZo.ExternalModules.EDI.TraceSources;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Downloader
{
    internal class IncomingDocumentsDownloader : IIncomingDocumentsDownloader
    {
        private IRecieveLogger _RecieveLogger;
        /// <summary>
        /// Shared HTTP client handed to the Request built in each Perform call.
        /// </summary>
        private HttpClient _HttpClient;

        public IncomingDocumentsDownloader(IRecieveLogger recieveLogger, HttpClient httpClient)
        {
            _RecieveLogger =
                recieveLogger ?? throw new ArgumentNullException(nameof(recieveLogger));

            _HttpClient =
                httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        }

        /// <summary>
        /// Для подразделения выполняет прием документов
        /// </summary>
        /// <param name="department">Подразделение</param>
        /// <param name="priorityRecordsForAck">Записи, для которых в первую очередь запрашиваются квитанции</param>
        /// <returns>Документы для загрузки</returns>
        public DocumentsForDepartment Perform(
            IDepartmentInfo department,
            RecordWithUniq[] priorityRecordsForAck)
        {
            if (department == null)
            {
                throw new ArgumentNullException(nameof(department));
            }

            // Both the department's own crypting certificate and at least one encryption
            // certificate are required; the error message is the resource text formatted with the
            // department name.
            if (department.CryptingCertificate == null 
                || department.EncryptionCertificates == null 
                || department.EncryptionCertificates.Length == 0)
            {
                throw new ApplicationException(
                    string.Format(Resource.NotSelectedCertError, department.Name));
            }

            // The three lists stay index-aligned: entry i of each comes from the same encryption
            // certificate entry, and they reach Rcv in that order.
            var certificates = new List<string>();
            var prikeys = new List<string>();
            var passwords = new List<string>();

            if (department.EncryptionCertificates != null && department.EncryptionCertificates.Length != 0)
            {
                for (int i = 0; i < department.EncryptionCertificates.Length; i++)
                {
                    // Convert.ToBase64String throws ArgumentNullException if a certificate or
                    // private key byte array is null.
                    certificates.Add(Convert.ToBase64String(department.EncryptionCertificates[i].CryptingCertificate));
                    prikeys.Add(Convert.ToBase64String(department.EncryptionCertificates[i].CryptingPrivateKey));
                    passwords.Add(department.EncryptionCertificates[i].Password);
                }
            }

            string departmentEdrpou = department.Edrpou;
            string senderCert = Convert.ToBase64String(department.CryptingCertificate);
            string senderPrkey = Convert.ToBase64String(department.CryptingPrivateKey);
            string senderPassword = department.Password;
            string recieverUrl = department.URL;
            
            var request = new Request(recieverUrl, _HttpClient);
            var result = new DocumentsForDepartment();

            // The credentials hold this same Request instance, built from department.URL and the
            // shared HttpClient.
            result.Creds = new DepartmentCreds(departmentEdrpou, senderCert, senderPrkey, senderPassword, request);

            var receivedDocuments = new List<Core.Document>();

            ISyncDepartment departmentSync = department.Sync;
            // Without synchronization mode the version stays null; when it is set, every call
            // below sends this same starting version, not a version returned by an earlier call.
            long? lastDocVer = null;

            if (departmentSync.SynchronizationMode)
            {
                lastDocVer = departmentSync.LastDocVer;
            }

            // Stays 0 only when no request is made, for example when the priority array holds
            // nothing but null entries.
            long resultLastDocVer = 0;

            if (priorityRecordsForAck != null && priorityRecordsForAck.Length != 0)
            {
                for (int i = 0; i < priorityRecordsForAck.Length; i++)
                {
                    var record = priorityRecordsForAck[i];

                    // Null entries are skipped without a request.
                    if ( record != null )
                    {
                        string xmlUniqueFileNameToAck = record.UniqueFileXML;

                        int scoreKvtGUID,
                            totalDocs,
                            totalSuccessDocs;
                        string errorMessage;
                        bool hasMore;

                        #region Запрос к серверу
                        
                        // Each call overwrites resultLastDocVer, so with three priority records
                        // three requests run and the third response's value is the one returned.
                        scoreKvtGUID = _DoRcv(
                            department,
                            request,
                            certificates,
                            prikeys,
                            passwords,
                            xmlUniqueFileNameToAck,
                            lastDocVer,
                            receivedDocuments,
                            out totalDocs,
                            out totalSuccessDocs,
                            out errorMessage,
                            out hasMore,
                            out resultLastDocVer);

                        string debugErrorMessage = string.Empty;

                        // A nonzero code is only written to the trace; Perform carries on, and
                        // documents that _DoRcv already added for that call stay in the result.
                        if ( scoreKvtGUID != 0 ) // если сервер запросу ответил его кодом ошибки
                        {
                            debugErrorMessage = $" - Загальний код помилки: {scoreKvtGUID} {errorMessage}";
                        }
                        
                        TraceSources.Main.Instance.TraceError($"Rcv для xmlFileName {xmlUniqueFileNameToAck}: {totalDocs} всього документів, успішно розшифрованих: {totalSuccessDocs}, hasMore: {hasMore} responseLastDocVer: {resultLastDocVer}  {debugErrorMessage}");

                        #endregion
                    }
                }
            }
            else
            {
                int totalCodeKvtGUID,
                    totalDocs,
                    totalSuccessDocs;
                string errorMessage;
                bool hasMore;

                #region Запрос к серверу
                
                // With no priority records, a single request is made with a null file name.
                totalCodeKvtGUID = _DoRcv(
                    department,
                    request,
                    certificates,
                    prikeys,
                    passwords,
                    null,
                    lastDocVer,
                    receivedDocuments,
                    out totalDocs,
                    out totalSuccessDocs,
                    out errorMessage,
                    out hasMore,
                    out resultLastDocVer);

                string debugErrorMessage = string.Empty;

                if (totalCodeKvtGUID != 0) // если сервер запросу ответил его кодом ошибки
                {
                    debugErrorMessage = $" - Загальний код помилки: {totalCodeKvtGUID} {errorMessage}";
                }

                TraceSources.Main.Instance.TraceError($"Rcv: {totalDocs} всього документів, успішно розшифрованих: {totalSuccessDocs}, hasMore: {hasMore} responseLastDocVer: {resultLastDocVer} {debugErrorMessage}");
                
                #endregion
            }

            result.DocumentsForDownload = receivedDocuments.ToArray();
            result.LastDocVer = resultLastDocVer;

            return result;
        }

        /// <summary>
        /// Sends one Rcv request and appends each document whose parse code is zero to
        /// recievedDocuments. It returns Rcv's own result code, and the counters report how many
        /// documents came back and how many were kept.
        /// </summary>
        private int _DoRcv(
            IDepartmentInfo department,
            Request request,
            List<string> cerst,
            List<string> keys,
            List<string> passwords,
            string xmlFileUniqueNameToRecieveAck,
            long? lastDocVer,
            List<Core.Document> recievedDocuments,
            out int documentsTotal,
            out int documentsSuccess,
            out string errorMessage,
            out bool hasMore,
            out long responseLastDocVer)
        {
            // The certificate, key and password lists are converted to arrays in the same order,
            // which keeps them aligned.
            int result = request.Rcv(
                department.Edrpou,
                "",
                true,
                true,
                cerst.ToArray(),
                keys.ToArray(),
                passwords.ToArray(),
                xmlFileUniqueNameToRecieveAck,
                lastDocVer,

                out errorMessage,
                out hasMore,
                out Core.Document[] documents,
                out string requstJson,
                out string successDocsJson,
                out responseLastDocVer);

            // Counters start at 0, so a response with no documents reports 0 of 0.
            documentsTotal = 0;
            documentsSuccess = 0;

            // Logging runs only when documents exist, which matches RecieveLogger.Log throwing on
            // a null or empty document array.
            if (documents != null && documents.Length != 0)
            {
                documentsTotal = documents.Length;

                #region debug logging to disc
                // A failure while writing the debug files is traced and swallowed, so it cannot
                // abort the receive.
                try
                {
                    _RecieveLogger.Log(department, requstJson, successDocsJson, documents);
                }
                catch (Exception ex)
                {
                    TraceSources.Main
                       .Instance.TraceError($"_RecieveLogger.Log {ex}");
                }
                #endregion

                for (int i = 0; i < documents.Length; i++)
                {
                    var document = documents[i];

                    if (document != null)
                    {
                        int allParseCodes;
                        // int.TryParse leaves 0 when parsing fails, so a null, empty or
                        // non-numeric ParseCode counts as success; for example "3" rejects the
                        // document while "" keeps it.
                        int.TryParse(document.ParseCode, out allParseCodes);

                        string debugParseMessage = string.Empty;

                        if (allParseCodes == 0)
                        {
                            // документ успешно разобран - добавляем к полученным
                            recievedDocuments.Add(document);
                            documentsSuccess++;
                        }
                        else
                        {
                            debugParseMessage =
                                $" ParseCode:{document.ParseCode} - {document.ParseMessage}";
                        }
                        
                        // Every non-null document is traced, and rejected ones have their parse
                        // code and message appended.
                        TraceSources.Main.Instance.TraceInformation($"Rcv: documents[{i}] - MsgDate:{document.MsgDate} - DocType:{DocType.GetLogDescription(document.DocType)} - FileName:{document.FileName} - AnsFileName:{document.AnsFileName} - Edrpou: {document.Edrpou}{debugParseMessage}");
                    }
                }
                
            }

            return result;
        }
    }
}
