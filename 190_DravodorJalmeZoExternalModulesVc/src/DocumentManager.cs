/*
 * Drives incoming documents through the remote service's REST API: rejecting them, posting
 * signatures and stamps, sending them, and refreshing their status and signature data. Each public
 * method resolves the department URL and token for the current user of the user session, reads the
 * remote document ID from the stored object through the admin session, and calls the matching
 * endpoint with a fresh HTTP client. After a successful call, some methods record who acted and
 * when, writing with object locks ignored, and then refresh the status. A response other than the
 * expected status becomes a JalmeZoException carrying the service's reason or the HTTP reason
 * phrase.
 */
using System;
using DS;
using System.Net.Http;
using System.Net;
using System.Text;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Interfaces;
using Dravodor.JalmeZo.ExternalModules.Vchasno.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.TemplateLibrary;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
    /// <summary>
    /// Класс для обработки входящих документов
    /// </summary>
    class DocumentManager : DisposableMarshalByRefObject, IDocumentManager
    {
        /// <summary>
        /// Used for every object read and write.
        /// </summary>
        private Dravodor.JalmeZo.ApplicationServer.ISession _AdminSession;
        /// <summary>
        /// Used only to identify the current user.
        /// </summary>
        private Dravodor.JalmeZo.ApplicationServer.ISession _UserSession;

        private Department.IDepartmentFactory _DepartmentFactory;

        private IWebRequestFactory _WebReqFactoryForSendAndDownload;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="adminSession">Сессия администратора</param>
        /// <param name="userSession">Сессия пользователя</param>
        /// <param name="webReqFactoryForSendAndDownload">Фабрика для создания http-клиентов</param>
        /// <param name="departmentFactory">Фабрика подразделений</param>
        public DocumentManager(Dravodor.JalmeZo.ApplicationServer.ISession adminSession, FD.IUserSession userSession,
            IWebRequestFactory webReqFactoryForSendAndDownload, Department.IDepartmentFactory departmentFactory)
        {
            _AdminSession = adminSession;
            // A direct cast, so a userSession object that does not implement this ISession throws
            // InvalidCastException here.
            _UserSession = (Dravodor.JalmeZo.ApplicationServer.ISession)userSession;

            _WebReqFactoryForSendAndDownload = webReqFactoryForSendAndDownload;

            _DepartmentFactory = departmentFactory;
        }

        /// <summary>
        /// Обновить статус документа и обновить данные о наложенных подписях
        /// </summary>
        /// <param name="documentOID">OID документа</param>
        /// <returns>Удачно/Не удачно</returns>
        public bool UpdateStatusDocuments(DS.OID documentOID)
        {
            Department.IDepartmentInfo department = _DepartmentFactory.GetDepartment(_UserSession.AccessControlManager.CurrentUserOID);
            // Returns true only when a new status was stored and the signatures were refreshed.
            return _UpdateStatusDocuments(documentOID, department.URL, department.Token);
        }

        /// <summary>
        /// Обновить статус документа и обновить данные о наложенных подписях
        /// </summary>
        /// <param name="documentOID">OID документа</param>
        /// <param name="url">URL-адрес подразделения</param>
        /// <param name="token">Токен</param>
        /// <returns>Удачно/Не удачно</returns>
        private bool _UpdateStatusDocuments(DS.OID documentOID, string url, string token)
        {
            // получение свойств документа
            DS.ObjectProperty[] properties = _AdminSession.ObjectDataManager.GetProperties(documentOID, new DS.TPropertyTag[] { BaseDocumentIncoming.Attributes.IDDocument.Tag, 
                BaseDocumentIncoming.Attributes.StatusDocument.Tag, BaseDocumentIncoming.Attributes.File.Tag });

            // Exactly three properties, in the requested order, are expected; anything else
            // returns false and changes nothing.
            if (properties == null || properties.Length != 3)
            {
                return false;
            }

            string docID = string.Empty;
            string statusDocument = string.Empty;
            DS.OID fileOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

            // Each position is checked against its tag, so that a reordered or partial result is
            // not read as the wrong value.
            if (!properties[0].PropertyTag.IsEquals(BaseDocumentIncoming.Attributes.IDDocument.Tag))
            {
                return false;
            }
            docID = properties[0].Value.GetstrVal();

            if (!properties[1].PropertyTag.IsEquals(BaseDocumentIncoming.Attributes.StatusDocument.Tag))
            {
                return false;
            }
            statusDocument = properties[1].Value.GetstrVal();

            if (!properties[2].PropertyTag.IsEquals(BaseDocumentIncoming.Attributes.File.Tag))
            {
                return false;
            }
            fileOID = properties[2].Value.GetoidVal();

            // запрос статуса документа
            StatusManager statusManager = new StatusManager(_WebReqFactoryForSendAndDownload);
            string newStatusDocument = statusManager.GetStatusDocument(url, token, docID);

            // A null or empty status, or one equal to the stored value, returns false without
            // touching the object, and in that case the signatures are not refreshed either.
            if (string.IsNullOrEmpty(newStatusDocument) || newStatusDocument.CompareTo(statusDocument) == 0)
            {
                return false; // статус не изменился / не получен
            }
            // The write happens inside the scope returned by BeginIgnoreObjectLocks, so it goes
            // through even if the object is locked, and the scope ends right after the write.
            using (_AdminSession.ObjectDataManager.BeginIgnoreObjectLocks())
            {
                // установка статуса
                _AdminSession.ObjectDataManager.SetProperties(documentOID, new DS.ObjectProperty[]{
                    ObjectPropertyBuilder.Create(newStatusDocument, BaseDocumentIncoming.Attributes.StatusDocument.Tag)});
            }

            // обновление подписей
            _UpdateDigitalSignatures(documentOID, url, token, docID, fileOID);

            // Reached only after the status was written and the signature update ran without
            // throwing.
            return true;
        }

        /// <summary>
        /// Обновить данные о наложенных подписях
        /// </summary>
        /// <param name="documentOID">OID документа</param>
        /// <param name="url">URL-адрес подразделения</param>
        /// <param name="token">Токен</param>
        /// <param name="docID">Идентификатор документа</param>
        /// <param name="fileOID">OID файла</param>
        private void _UpdateDigitalSignatures(DS.OID documentOID, string url, string token, string docID, DS.OID fileOID)
        {
            // A new SignatureManager is created for each update, working with the admin session
            // and the same request factory.
            SignatureManager signatureManager = new SignatureManager(_AdminSession, _WebReqFactoryForSendAndDownload); 
            signatureManager.UpdateDigitalSignatures(documentOID, url, token, docID, fileOID);
        }

        /// <summary>
        /// Отклонить документ из записи
        /// </summary>
        /// <param name="recordOID">OID записи</param>
        /// <param name="rejectionReason">Причина отклонения</param>
        public void RejectFromRecord(DS.OID recordOID, string rejectionReason)
        {
            Department.IDepartmentInfo department = _DepartmentFactory.GetDepartment(_UserSession.AccessControlManager.CurrentUserOID);
            // The record variant only calls the service: it writes no rejection fields and does
            // not refresh the status.
            _Reject(recordOID, BaseRecord.Attributes.IDDocument.Tag, rejectionReason, department.URL, department.Token);
        }

        /// <summary>
        /// Отклонить документ
        /// </summary>
        /// <param name="documentOID">OID документа</param>
        /// <param name="rejectionReason">Причина отклонения</param>
        public void Reject(DS.OID documentOID, string rejectionReason)
        {
            Department.IDepartmentInfo department = _DepartmentFactory.GetDepartment(_UserSession.AccessControlManager.CurrentUserOID);
            // The remote rejection runs first; if it throws, the local rejection fields below are
            // not written.
            _Reject(documentOID, BaseDocumentIncoming.Attributes.IDDocument.Tag, rejectionReason, department.URL, department.Token);

            using (_AdminSession.ObjectDataManager.BeginIgnoreObjectLocks())
            {
                // Stores the rejecting user, the local time from DateTime.Now and the reason text
                // on the document.
                _AdminSession.ObjectDataManager.SetProperties(documentOID, new DS.ObjectProperty[]{
                    ObjectPropertyBuilder.Create(_UserSession.AccessControlManager.CurrentUserOID, BaseDocumentIncoming.Attributes.EmployeeWhoRejectedDocument.Tag),
                    ObjectPropertyBuilder.Create(DateTime.Now, BaseDocumentIncoming.Attributes.TimeDocumentRejection.Tag),
                    ObjectPropertyBuilder.Create(rejectionReason, BaseDocumentIncoming.Attributes.RejectionText.Tag)});
            }
            // Refreshes the status so the local copy reflects the rejection; the boolean result is
            // ignored.
            _UpdateStatusDocuments(documentOID, department.URL, department.Token);
        }

        /// <summary>
        /// Отклонить документ
        /// </summary>
        /// <param name="objectOID">OID объекта</param>
        /// <param name="documentIDTag">Тег свойства, содержащего идентификатор документа</param>
        /// <param name="rejectionReason">Причина отклонения</param>
        /// <param name="url">Url-адрес подразделения</param>
        /// <param name="token">Токен</param>
        private void _Reject(DS.OID objectOID, DS.TPropertyTag documentIDTag, string rejectionReason, string url, string token)
        {
            // Only the document-ID property named by the caller's tag is requested.
            DS.ObjectProperty[] properties = _AdminSession.ObjectDataManager.GetProperties(objectOID, new DS.TPropertyTag[] { documentIDTag });

            if (properties == null || properties.Length == 0 || !properties[0].PropertyTag.IsEquals(BaseDocumentIncoming.Attributes.IDDocument.Tag))
            {
                // Thrown when the document ID cannot be read, before any request is made.
                throw new JalmeZoException(Resource.CannotRejectDocText);
            }

            string docID = properties[0].Value.GetstrVal();

            HttpResponseMessage responseMessage = null;

            var builder = new UriBuilder(string.Format("{0}/api/v2/documents/{1}/reject", url, docID));
            // The reason is sent as JSON built by TextInputParams.Serialize, with UTF-8 encoding.
            var content = new StringContent(new TextInputParams { text = rejectionReason }.Serialize(), Encoding.UTF8, "application/json");
            responseMessage = _WebReqFactoryForSendAndDownload.CreateHttpClient(token, false, TimeSpan.Zero).PostAsync(builder.Uri, content).Result;

            // The reject endpoint counts only 200 OK as success.
            if (responseMessage.StatusCode != HttpStatusCode.OK)
            {
                ErrorResult errorResult = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorResult>(responseMessage.Content.ReadAsStringAsync().Result);
                if (errorResult != null && !string.IsNullOrEmpty(errorResult.reason))
                {
                    throw new JalmeZoException(string.Format(Resource.RejectingDocError, docID, (int)responseMessage.StatusCode, errorResult.reason));
                }
                else
                {
                    throw new JalmeZoException(string.Format(Resource.RejectingDocError, docID, (int)responseMessage.StatusCode, responseMessage.ReasonPhrase));
                }
            }
        }

        /// <summary>
        /// Наложить подписи и штампы на документ
        /// </summary>
        /// <param name="documentOID">OID документа</param>
        /// <param name="signatureOID">OID подписи</param>
        /// <param name="stampOID">OID штампа</param>
        public void AddSignatures(DS.OID documentOID, DS.OID signatureOID, DS.OID stampOID)
        {
            Department.IDepartmentInfo department = _DepartmentFactory.GetDepartment(_UserSession.AccessControlManager.CurrentUserOID);
            // Signatures are posted first, and the returned ID is reused for the send call.
            string documentID = _AddSignatures(documentOID, BaseDocumentIncoming.Attributes.IDDocument.Tag, signatureOID, stampOID, department.URL, department.Token);
 
            using (_AdminSession.ObjectDataManager.BeginIgnoreObjectLocks())
            {
                // The sender and time are recorded after the signatures were accepted but before
                // the send, so a failing send still leaves these fields set.
                _AdminSession.ObjectDataManager.SetProperties(documentOID, new DS.ObjectProperty[]{
                    ObjectPropertyBuilder.Create(_UserSession.AccessControlManager.CurrentUserOID, BaseDocumentIncoming.Attributes.EmployeeWhoSentDigitalSignature.Tag),
                    ObjectPropertyBuilder.Create(DateTime.Now, BaseDocumentIncoming.Attributes.TimeSendingDigitalSignature.Tag)});
            }

            // The order is send, then status refresh, so the refreshed status already reflects the
            // send.
            _SendWithoutParams(department.URL, department.Token, documentID);
            _UpdateStatusDocuments(documentOID, department.URL, department.Token);
        }

        /// <summary>
        /// Наложить подписи и штампы на документ из записи
        /// </summary>
        /// <param name="recordOID">OID записи</param>
        /// <param name="signatureOID">OID подписи</param>
        /// <param name="stampOID">OID штампа</param>
        public void AddSignaturesFromRecord(DS.OID recordOID, DS.OID signatureOID, DS.OID stampOID)
        {
            Department.IDepartmentInfo department = _DepartmentFactory.GetDepartment(_UserSession.AccessControlManager.CurrentUserOID);
            // The record variant signs and sends, but writes no fields and does not refresh the
            // status.
            string documentID = _AddSignatures(recordOID, BaseRecord.Attributes.IDDocument.Tag, signatureOID, stampOID, department.URL, department.Token);

            _SendWithoutParams(department.URL, department.Token, documentID);
        }

        /// <summary>
        /// Наложить подписи и штампы на документ из карточки документа
        /// </summary>
        /// <param name="documentOID">OID документа</param>
        /// <param name="signatureOID">OID подписи</param>
        /// <param name="stampOID">OID штампа</param>
        public void AddSignaturesFromDocument(DS.OID documentOID, DS.OID signatureOID, DS.OID stampOID)
        {
            Department.IDepartmentInfo department = _DepartmentFactory.GetDepartment(_UserSession.AccessControlManager.CurrentUserOID);
            // The signatures are posted before the status check, so they are added even when the
            // send is skipped.
            string documentID = _AddSignatures(documentOID, BaseDocumentIncoming.Attributes.IDDocument.Tag, signatureOID, stampOID, department.URL, department.Token);

            StatusManager statusManager = new StatusManager(_WebReqFactoryForSendAndDownload);
            // The document is not sent again when the service reports status "7008". A null status
            // is treated as any other status, so the document is sent.
            if (string.Compare(statusManager.GetStatusDocument(department.URL, department.Token, documentID), "7008") != 0)
            {
                _SendWithoutParams(department.URL, department.Token, documentID);
            }

            // информация о наложенных подписях
            System.Collections.Generic.List<string> signaturesInformation = new System.Collections.Generic.List<string>();
            // The existing log entries are read first, so the new line is appended and the earlier
            // history is kept.
            DS.ObjectProperty[] arrProperty = _AdminSession.ObjectDataManager.GetProperties(documentOID, new DS.TPropertyTag[] { BaseDocumentIncoming.Attributes.AddedSignaturesInformationTag });
            if (arrProperty != null && arrProperty.Length != 0 && arrProperty[0].PropertyTag.IsEquals(BaseDocumentIncoming.Attributes.AddedSignaturesInformationTag))
            {
                // Values are copied only when the property exists with the expected tag; otherwise
                // the log starts empty.
                signaturesInformation.AddRange(arrProperty[0].Value.GetMVstrVal());
            }
            // Example entry: "Employee with identifier 'U' added signature in document with
            // identifier 'D'. Date: '...'", where the date uses the current culture's default
            // format.
            signaturesInformation.Add(string.Format("Employee with identifier '{0}' added signature in document with identifier '{1}'. Date: '{2}'",
                _UserSession.AccessControlManager.CurrentUserOID.ToStringRepresentation(), documentOID.ToStringRepresentation(), DateTime.Now.ToString()));

            // The whole multi-valued property is replaced with the extended list.
            using (_AdminSession.ObjectDataManager.BeginIgnoreObjectLocks())
            {
                _AdminSession.ObjectDataManager.SetProperties(documentOID, new DS.ObjectProperty[]{
                    ObjectPropertyBuilder.Create(signaturesInformation.ToArray(), BaseDocumentIncoming.Attributes.AddedSignaturesInformationTag)});
            }
        }

        /// <summary>
        /// Наложить подписи и штампы на документ
        /// </summary>
        /// <param name="objectOID">OID объекта</param>
        /// <param name="documentIDTag">Тег свойства, содержащего идентификатор документа</param>
        /// <param name="signatureOID">OID подписи</param>
        /// <param name="stampOID">OID штампа</param>
        /// <param name="url">Url-адрес подразделения</param>
        /// <param name="token">Токен</param>
        /// <returns>Идентификатор документа</returns>
        private string _AddSignatures(DS.OID objectOID, DS.TPropertyTag documentIDTag, DS.OID signatureOID, DS.OID stampOID, string url, string token)
        {
            DS.ObjectProperty[] properties = _AdminSession.ObjectDataManager.GetProperties(objectOID, new DS.TPropertyTag[] { documentIDTag });

            // Thrown when the document ID is missing, before the signature or stamp objects are
            // read.
            if (properties == null || properties.Length == 0 || !properties[0].PropertyTag.IsEquals(BaseDocumentIncoming.Attributes.IDDocument.Tag))
            {
                throw new JalmeZoException(Resource.CannotAddSignaturesDocText);
            }

            string docID = properties[0].Value.GetstrVal();

            // The signature bytes are read from the Signature attribute of the signature object;
            // the stamp, if given, is read from the same attribute of its own object.
            DS.ObjectProperty[] arrProperty = _AdminSession.ObjectDataManager.GetProperties(signatureOID, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag });
            if (arrProperty == null || arrProperty.Length == 0 || !arrProperty[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag))
            {
                // These checks throw a JalmeZoException with no message when the signature or
                // stamp property is missing or empty.
                throw new JalmeZoException();
            }

            byte[] documentSignature = arrProperty[0].Value.GetbinVal();
            if (documentSignature == null || documentSignature.Length == 0)
            {
                throw new JalmeZoException();
            }

            // The raw bytes are sent as Base64 text inside the JSON body.
            string signatureString = Convert.ToBase64String(documentSignature);
            string inputParamsString = string.Empty;

            // The stamp is optional: an empty or unspecified OID sends only the signature.
            if (!stampOID.IsEmptyOrUnspecified())
            {
                DS.ObjectProperty[] arrPropertyStamp = _AdminSession.ObjectDataManager.GetProperties(stampOID, new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag });
                if (arrPropertyStamp == null || arrPropertyStamp.Length == 0 || !arrPropertyStamp[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.Signature.Tag))
                {
                    throw new JalmeZoException();
                }

                byte[] documentStamp = arrPropertyStamp[0].Value.GetbinVal();
                if (documentStamp == null || documentStamp.Length == 0)
                {
                    throw new JalmeZoException();
                }

                string stampString = Convert.ToBase64String(documentStamp);
                // With a stamp present, the signature and the stamp go together in one request
                // body.
                inputParamsString = new SignatureAndStampInputParams { signature = signatureString, stamp = stampString }.Serialize();
            }
            else
            {
                inputParamsString = new SignatureInputParams { signature = signatureString }.Serialize();
            }

            HttpResponseMessage responseMessage = null;

            var builder = new UriBuilder(string.Format("{0}/api/v2/documents/{1}/signatures", url, docID));
            var content = new StringContent(inputParamsString, Encoding.UTF8, "application/json");
            responseMessage = _WebReqFactoryForSendAndDownload.CreateHttpClient(token, false, TimeSpan.Zero).PostAsync(builder.Uri, content).Result;

            // This endpoint expects 201 Created, unlike the reject and send endpoints, which
            // expect 200 OK.
            if (responseMessage.StatusCode != HttpStatusCode.Created)
            {
                ErrorResult errorResult = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorResult>(responseMessage.Content.ReadAsStringAsync().Result);
                if (errorResult != null && !string.IsNullOrEmpty(errorResult.reason))
                {
                    // Unlike the other errors, this message is formatted with the status code and
                    // reason but without the document ID.
                    throw new JalmeZoException(string.Format(Resource.AddingSignatureError, (int)responseMessage.StatusCode, errorResult.reason));
                }
                else
                {
                    throw new JalmeZoException(string.Format(Resource.AddingSignatureError, (int)responseMessage.StatusCode, responseMessage.ReasonPhrase));
                }
            }
            // Returned so callers can send the same document without reading its ID again.
            return docID;
        }

        /// <summary>
        /// Отправить документ
        /// </summary>
        /// <param name="documentOID">OID документа</param>
        public void Send(DS.OID documentOID)
        {
            Department.IDepartmentInfo department = _DepartmentFactory.GetDepartment(_UserSession.AccessControlManager.CurrentUserOID);

            // получение свойств документа
            DS.ObjectProperty[] properties = _AdminSession.ObjectDataManager.GetProperties(documentOID, new DS.TPropertyTag[] { BaseDocumentIncoming.Attributes.IDDocument.Tag });

            // A missing or mismatched ID property throws CannotSendDocText, and no request is
            // made.
            if (properties == null || properties.Length == 0 || !properties[0].PropertyTag.IsEquals(BaseDocumentIncoming.Attributes.IDDocument.Tag))
            {
                throw new JalmeZoException(Resource.CannotSendDocText);
            }

            string docID = properties[0].Value.GetstrVal();

            _SendWithoutParams(department.URL, department.Token, docID);
        }

        /// <summary>
        /// Отправить документ
        /// </summary>
        /// <param name="url">Url-адрес подразделения</param>
        /// <param name="token">Токен</param>
        /// <param name="id">Идентификатор документа</param>
        private void _SendWithoutParams(string url, string token, string id)
        {
            HttpResponseMessage responseMessage = null;

            // /api/v2/documents/{id}/send
            var builder = new UriBuilder(string.Format("{0}/api/v2/documents/{1}/send", url, id));

            // A new client is created for each send, using the department token.
            var request = _WebReqFactoryForSendAndDownload.CreateHttpClient(token, false, TimeSpan.Zero);
            // The body comes from SendWithoutInputParams, which carries no recipient data.
            var inputParams = new SendWithoutInputParams();
            var content = new StringContent(inputParams.Serialize(), Encoding.UTF8, "application/json");
            responseMessage = request.PostAsync(builder.Uri, content).Result;

            // Only 200 OK counts as success; otherwise the service's reason or the HTTP reason
            // phrase goes into SendingDocumentError along with the ID.
            if (responseMessage.StatusCode != HttpStatusCode.OK)
            {
                ErrorResult errorResult = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorResult>(responseMessage.Content.ReadAsStringAsync().Result);
                if (errorResult != null && !string.IsNullOrEmpty(errorResult.reason))
                {
                    throw new JalmeZoException(string.Format(Resource.SendingDocumentError, id, (int)responseMessage.StatusCode, errorResult.reason));
                }
                else
                {
                    throw new JalmeZoException(string.Format(Resource.SendingDocumentError, id, (int)responseMessage.StatusCode, responseMessage.ReasonPhrase));
                }
            }
        }

        /// <summary>
        /// Отправить документ
        /// </summary>
        /// <param name="documentOID">OID документа</param>
        /// <param name="edrpou">ЕДРПОУ или ИНН</param>
        /// <param name="email">E-mail корреспондента</param>
        public void Send(DS.OID documentOID, string edrpou, string email)
        {
            Department.IDepartmentInfo department = _DepartmentFactory.GetDepartment(_UserSession.AccessControlManager.CurrentUserOID);

            // получение свойств документа
            DS.ObjectProperty[] properties = _AdminSession.ObjectDataManager.GetProperties(documentOID, new DS.TPropertyTag[] { BaseDocumentIncoming.Attributes.IDDocument.Tag });

            if (properties == null || properties.Length == 0 || !properties[0].PropertyTag.IsEquals(BaseDocumentIncoming.Attributes.IDDocument.Tag))
            {
                throw new JalmeZoException(Resource.CannotSendDocText);
            }

            string docID = properties[0].Value.GetstrVal();

            // Same lookup as the parameterless Send, but the recipient's code and e-mail go into
            // the request body.
            _SendWithoutParams(department.URL, department.Token, docID, edrpou, email);
        }

        /// <summary>
        /// Отправить документ
        /// </summary>
        /// <param name="url">Url-адрес подразделения</param>
        /// <param name="token">Токен</param>
        /// <param name="id">Идентификатор документа</param>
        /// <param name="edrpou">ЕДРПОУ или ИНН</param>
        /// <param name="email">E-mail корреспондента</param>
        private void _SendWithoutParams(string url, string token, string id, string edrpou, string email)
        {
            HttpResponseMessage responseMessage = null;

            var builder = new UriBuilder(string.Format("{0}/api/v2/documents/{1}/send", url, id));

            var request = _WebReqFactoryForSendAndDownload.CreateHttpClient(token, false, TimeSpan.Zero);
            // The request body carries the recipient's edrpou and email as given, without
            // validation here.
            var inputParams = new SendWithInputParams { edrpou = edrpou, email = email };

            var content = new StringContent(inputParams.Serialize(), Encoding.UTF8, "application/json");
            responseMessage = request.PostAsync(builder.Uri, content).Result;

            // Error handling matches the parameterless overload, with the same message resource
            // and arguments.
            if (responseMessage.StatusCode != HttpStatusCode.OK)
            {
                ErrorResult errorResult = Newtonsoft.Json.JsonConvert.DeserializeObject<ErrorResult>(responseMessage.Content.ReadAsStringAsync().Result);
                if (errorResult != null && !string.IsNullOrEmpty(errorResult.reason))
                {
                    throw new JalmeZoException(string.Format(Resource.SendingDocumentError, id, (int)responseMessage.StatusCode, errorResult.reason));
                }
                else
                {
                    throw new JalmeZoException(string.Format(Resource.SendingDocumentError, id, (int)responseMessage.StatusCode, responseMessage.ReasonPhrase));
                }
            }
        }

        /// <summary>
        /// Проверка текущего пользователя для проверки его наличия в настройках подразделения
        /// </summary>
        public void CheckCurrentUserForSettingsInDepartment()
        {
            // The returned department is discarded; only the lookup matters, so any exception it
            // raises reaches the caller.
            _DepartmentFactory.GetDepartment(_UserSession.AccessControlManager.CurrentUserOID);
        }
    }
}
