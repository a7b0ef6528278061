/*
 * Wraps a JSON-over-HTTP driver service: each network method copies its arguments into a request
 * parameter object, serializes it, posts it through _MakeRequest to a path under URL, and
 * deserializes the reply into a result object whose Code, Message and payload fields become the
 * return value and out parameters. Failures caught around the post yield -1 with the exception
 * text in errorMessage; otherwise the return is the service's Code, or 0 when the reply
 * deserializes to null. The HttpClient given to the constructor is reused by every call, and the
 * static RcvFromJsonFile reads a saved reply from disk instead of the network.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Core
{
    public class Request
    {
        /// <summary>
        /// Адрес HttpClient для запроса документа
        /// </summary>
        public string URL { get; set; }
        /// <summary>
        /// HttpClient, переданный в конструктор
        /// </summary>
        private HttpClient _HttpClient;
        /// <summary>
        /// Нужно создавать отдельный Request для каждого потока обмена
        /// </summary>
        public Request(string url, HttpClient httpClient)
        {
            //Отрезать / в конце, если есть
            URL = url.TrimEnd(new Char[] { '/' });
            // The client is stored without a null check; a null client only fails later inside
            // _MakeRequest, where the caller's catch turns the exception into -1.
            _HttpClient = httpClient;
        }
        /// <summary>
        /// Создать документ
        /// </summary>
        public int MakeXMLDoc(
            string edrpou, string department, string name, string documentName, string tmplOwnerCode, string tmplVersion, string charCode, int sdocType,
            bool noXsdValidation, bool noLogicalValidation, string docId, string outId, string notation,
            Dictionary<int, Dictionary<string, object>[]> tables,
            Core.MakeXMLDoc.Multiside.RouteSide[] routeSides,
            out string errorMessage, out string xmlBody, out string pdfBody, out string requestJsonBody
            )
        {
            //Адрес запроса
            string url = URL + "/ptn/makexmldoc";
            // Result stays 0 when the reply deserializes to null; all out strings start empty so
            // every exit path leaves them assigned.
            int Result = 0;
            errorMessage = xmlBody = pdfBody = requestJsonBody = String.Empty;

            //Определить параметры запроса MakeXMLDoc
            //Если множественные стороны маршрута документа, то вносится таблица маршрута
            Core.MakeXMLDoc.MakeXMLDocInputParams MakeXMLDocParams;

            // With two sides passed in, _routeSides gets three entries: index 0 is the sender
            // built from edrpou, department and name, and indexes 1 and 2 are the caller's sides
            // in their original order. A null or empty array takes the plain branch and sends no
            // Route at all.
            if(routeSides!=null && routeSides.Length > 0)
            {
                //Добавляем первую точку
                Core.MakeXMLDoc.Multiside.RouteSide point1 = new Core.MakeXMLDoc.Multiside.RouteSide
                {
                    Dept = department,
                    Edrpou = edrpou,
                    Name = name
                };
                Core.MakeXMLDoc.Multiside.RouteSide[] _routeSides = new Core.MakeXMLDoc.Multiside.RouteSide[routeSides.Length + 1];
                _routeSides[0] = point1;
                //Добавляем промежуточные точки
                for(int i =0;i< routeSides.Length;i++)
                {
                    _routeSides[i + 1] = routeSides[i];
                }
                // The multiside parameter type is assignable to MakeXMLDocInputParams, so the
                // common fields set below apply the same way on either branch.
                MakeXMLDocParams = new Core.MakeXMLDoc.Multiside.MakeXMLDocInputParamsMultiside
                {
                    AutoFillRoute = false,
                    Route = _routeSides
                };
            }
            else
            {
                MakeXMLDocParams = new Core.MakeXMLDoc.MakeXMLDocInputParams();
                MakeXMLDocParams.AutoFillRoute = false;
            }

            // These assignments come after the branch so both the plain and the multiside
            // parameter object receive the same header values.
            MakeXMLDocParams.Edrpou = edrpou;
            MakeXMLDocParams.Dept = department;
            MakeXMLDocParams.Name = name;
            MakeXMLDocParams.DocName = documentName;
            MakeXMLDocParams.TmplOwnerCode = tmplOwnerCode;
            MakeXMLDocParams.TmplVersion = tmplVersion;
            MakeXMLDocParams.CharCode = charCode;
            MakeXMLDocParams.SdocType = sdocType;

            // Only the false case assigns 0; when the flag is true the property keeps whatever
            // default the parameter class gives it.
            if (!noXsdValidation)
            {
                MakeXMLDocParams.NoXsdValidation = 0;
            }

            if (!noLogicalValidation)
            {
                MakeXMLDocParams.NoLogicalValidation = 0;
            }

            MakeXMLDocParams.DocId = docId;
            MakeXMLDocParams.OutId = outId;
            MakeXMLDocParams.Notation = notation;
            MakeXMLDocParams.Tables = tables;

            string data;

            try
            {
                // requestJsonBody is assigned before the post, so the caller still gets the
                // serialized request when the post itself throws and -1 is returned.
                requestJsonBody= MakeXMLDocParams.Serialize();

                data = _MakeRequest(url, requestJsonBody);
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return -1;
            }

            try
            {
                // Unlike the other methods, a JSON syntax error in the reply is rethrown as
                // ApplicationException carrying the raw reply text instead of becoming a return
                // code; other deserialization exceptions propagate unchanged.
                Core.MakeXMLDoc.CommandMakeXMLDocResult answer = Newtonsoft.Json.JsonConvert.DeserializeObject<Core.MakeXMLDoc.CommandMakeXMLDocResult>(data);
                if (answer != null)
                {
                    // Fields are copied whatever Code says, so on a service-side error
                    // errorMessage carries the service's Message and xmlBody or pdfBody become
                    // null if the reply omits them.
                    Result = answer.Code;
                    errorMessage = answer.Message;
                    xmlBody = answer.Body;
                    pdfBody = answer.Pdf;
                }
            }
            catch(JsonReaderException)
            {
                throw new ApplicationException(data);
            }

            return Result;
        }
        /// <summary>
        /// Подписать документ
        /// </summary>
        public int Sign(
            string xmlBody, string cert, string key, string password, string pdfName, string pdfBody, string[] attachments,
            out string errorMessage, out string signedXmlBody, out string signedPdfBody, out string[] signedAttachments
            )
        {
            //Адрес запроса
            string url = URL + "/ptn/sign";
            int Result = 0;
            errorMessage = signedXmlBody = signedPdfBody = string.Empty;
            signedAttachments = null;

            Core.Sign.SignInputParams Params = new Core.Sign.SignInputParams();
            Params.Body = xmlBody;
            Params.Cert = cert;
            Params.Key = key;
            Params.Password = password;
            Params.Attachments = attachments;

            // The PDF is always wrapped in a File, even when pdfName or pdfBody is null or empty,
            // so the request always carries an ImageBody object.
            File imageBody = new File{ FileName = pdfName, Body = pdfBody };
            Params.ImageBody = imageBody;

            string data = String.Empty;

            try
            {
                data = _MakeRequest(url, Params.Serialize());
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return -1;
            }

            // Deserialization sits outside the try, so a malformed reply throws out of Sign
            // instead of returning -1; the same holds for the methods below.
            Core.Sign.CommandSignResult answer = Newtonsoft.Json.JsonConvert.DeserializeObject<Core.Sign.CommandSignResult>(data);
            if (answer != null)
            {
                Result = answer.Code;
                errorMessage = answer.Message;
                signedXmlBody = answer.Body;
                signedAttachments = answer.Attachments;
                // When the reply has no ImageBody, signedPdfBody stays the empty string rather
                // than null.
                if (answer.ImageBody != null)
                {
                    signedPdfBody = answer.ImageBody.Body;
                }
            }

            return Result;
        }

        /// <summary>
        /// Подписать документ несколькими подписями
        /// </summary>
        public int SignEx(
            string xmlBody, string[] certs, string[] keys, string[] passwords, string pdfName, string pdfBody, string[] attachments,
            out string errorMessage, out string signedXmlBody, out string signedPdfBody, out string[] signedAttachments
            )
        {
            //Адрес запроса
            string url = URL + "/ptn/signex";
            int Result = 0;
            errorMessage = signedXmlBody = signedPdfBody = string.Empty;
            signedAttachments = null;

            Core.SignEx.SignExInputParams Params = new Core.SignEx.SignExInputParams();
            Params.Body = xmlBody;
            Params.Attachments = attachments;

            File imageBody = new File{ FileName = pdfName, Body = pdfBody };
            Params.ImageBody = imageBody;

            // Signers is filled only when all three arrays are non-null and equal in length; three
            // certs with two keys, for example, send the request with no Signers and raise nothing
            // locally. Empty arrays pass this check and give an empty Signers array.
            if(certs!=null && keys!=null && 
               passwords!=null && certs.Length == keys.Length &&
               certs.Length == passwords.Length)
            {
                List<Signer> signerList = new List<Signer>();
                // Index i pairs certs[i], keys[i] and passwords[i] into one Signer, so the three
                // arrays must be in matching order.
                for (int i = 0; i < certs.Length;i++)
                {
                    Signer signer = new Signer();
                    signer.Cert = certs[i];
                    signer.Key = keys[i];
                    signer.Password = passwords[i];
                    signerList.Add(signer);
                }

                Params.Signers = signerList.ToArray();
            }

            string data = String.Empty;

            try
            {
                data = _MakeRequest(url, Params.Serialize());
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return -1;
            }

            Core.SignEx.CommandSignExResult answer = Newtonsoft.Json.JsonConvert.DeserializeObject<Core.SignEx.CommandSignExResult>(data);
            if (answer != null)
            {
                Result = answer.Code;
                errorMessage = answer.Message;
                signedXmlBody = answer.Body;
                signedAttachments = answer.Attachments;
                if (answer.ImageBody != null)
                {
                    signedPdfBody = answer.ImageBody.Body;
                }
            }

            return Result;
        }
        /// <summary>
        /// Отправка файла
        /// </summary>
        public int Send(
            string edrpou, string senderOrganization, string dept, string rcvEdrpou, string rcvDept,
            string cert, string key, string password, string medocBody, string pdfName, string pdfBody, string[] attachmentNames, string[] signAttchments,
            out string errorMessage, out string fileName, out Nullable<long> responseDocVer, out string sendRequestJson, out string sendResponseJson
            )
        {
            //Адрес запроса
            string url = URL + "/ptn/send";
            // responseDocVer stays null on a transport failure or a null reply; it becomes -1 only
            // when the service answers without a DocVer.
            responseDocVer = null;
            int Result = 0;
            errorMessage = fileName = sendRequestJson = string.Empty;

            Core.Send.SendInputParams Params = new Core.Send.SendInputParams();
            Params.Edrpou = edrpou;
            Params.Name = senderOrganization;
            Params.Dept = dept;
            Params.RcvEdrpou = rcvEdrpou;
            Params.RcvDept = rcvDept;
            Params.Cert = cert;
            Params.Key = key;
            Params.Password = password;
            Params.MedocBody = medocBody;

            File imageBody = new File { FileName = pdfName, Body = pdfBody };
            Params.ImageBody = imageBody;

            // Attachments go out only when names and bodies are both non-null, non-empty and equal
            // in length; a count mismatch drops every attachment rather than sending some of them.
            if (attachmentNames != null && signAttchments != null && attachmentNames.Length > 0 &&
               attachmentNames.Length == signAttchments.Length)
            {
                List<File> attachmentList = new List<File>();
                for (int i = 0; i < attachmentNames.Length; i++)
                {
                    File attachment = new File();
                    attachment.FileName = attachmentNames[i];
                    attachment.Body = signAttchments[i];
                    attachmentList.Add(attachment);
                }
                Params.AttachmentBody = attachmentList.ToArray();
            }

            string data = String.Empty;
            // sendResponseJson is set only after a successful post, so on failure it stays empty
            // while sendRequestJson may already hold the serialized request.
            sendResponseJson = string.Empty;

            try
            {
                sendRequestJson = Params.Serialize();

                data = _MakeRequest(url, sendRequestJson);
                sendResponseJson = data;
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return -1;
            }

            Core.Send.CommandSendResult answer = Newtonsoft.Json.JsonConvert.DeserializeObject<Core.Send.CommandSendResult>(data);
            if (answer != null)
            {
                Result = answer.Code;
                errorMessage = answer.Message;
                fileName = answer.FileName;
                // A missing DocVer is reported as -1, which keeps "answered without DocVer" apart
                // from "no answer", where responseDocVer stays null.
                responseDocVer = (answer.DocVer == null? -1: answer.DocVer);
            }

            return Result;
        }
        /// <summary>
        /// Принять из json-файла
        /// </summary>
        public static int RcvFromJsonFile(string jsonFileName, out Document[] docs, out Int64 responseLastDocVer, out string errorMessage, out bool hasMore)
        {
            // Needs no URL or client and maps the saved reply exactly as Rcv does. ReadAllText is
            // not inside a try, so a missing or unreadable file throws out of the method instead
            // of returning -1; errorMessage also starts as null here rather than empty.
            docs = null;
            responseLastDocVer = 0;
            errorMessage = null;
            hasMore = false;


            string data = System.IO.File.ReadAllText(jsonFileName);

            int Result = 0;

            Core.Rcv.CommandRcvResult answer = Newtonsoft.Json.JsonConvert.DeserializeObject<Core.Rcv.CommandRcvResult>(data);
            if (answer != null)
            {
                Result = answer.Code;
                errorMessage = answer.Message;
                hasMore = answer.HasMore;
                docs = answer.Docs;
                // responseLastDocVer stays 0 when the reply carries no LastDocVer.
                if (answer.LastDocVer.HasValue)
                {
                    responseLastDocVer = answer.LastDocVer.Value;
                }
            }

            return Result;
        }
        /// <summary>
        /// Метод принятия документов
        /// </summary>
        public int Rcv(
            string edrpou, string dept, bool parseDocs, bool parseKvt,
            string[] certs, string[] keys, string[] passwords,
            string getKvtFileName, Nullable<Int64> lastDocVer,
            out string errorMessage, out bool hasMore, out Document[] docs, out string rawJsonRequest, out string rawJsonResponse, out Int64 responseLastDocVer
            )
        {
            //Адрес запроса
            string url = URL + "/ptn/rcv";

            int Result = 0;
            errorMessage = String.Empty;
            hasMore = false;
            docs = null;
            responseLastDocVer = 0;

            Core.Rcv.RcvInputParams Params = new Core.Rcv.RcvInputParams();
            Params.Edrpou = edrpou;
            Params.Dept = dept;
            Params.ParseDocs = parseDocs;
            Params.ParseKvt = parseKvt;
            Params.GetKvtFileName = getKvtFileName;
            // lastDocVer is forwarded unchanged, including null.
            Params.LastDocVer = lastDocVer;

            // Unlike SignEx, this check also requires at least one cert, so empty arrays leave
            // CertKeyGroup unset rather than empty; matching indexes form each Signer as in
            // SignEx.
            if (certs != null && keys != null && passwords != null &&
               certs.Length > 0 && certs.Length == keys.Length &&
               certs.Length == passwords.Length)
            {
                List<Signer> signerList = new List<Signer>();
                for (int i = 0; i < certs.Length; i++)
                {
                    Signer signer = new Signer();
                    signer.Cert = certs[i];
                    signer.Key = keys[i];
                    signer.Password = passwords[i];
                    signerList.Add(signer);
                }

                Params.CertKeyGroup = signerList.ToArray();
            }

            // Serialize runs outside the try, so its exceptions leave Rcv instead of becoming -1.
            // The indented copy is only for rawJsonRequest; the compact jsonRequest is what gets
            // posted.
            string jsonRequest = Params.Serialize();
            rawJsonRequest =_MakeJsonFormatted(jsonRequest);
            rawJsonResponse = null;

            string data;

            try
            {
                data = _MakeRequest(url, jsonRequest);
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return -1;
            }

            // rawJsonResponse is the reply pretty-printed, or the raw text when it is not a JSON
            // object; it stays null on a transport failure because that path returns before this
            // line.
            rawJsonResponse = _MakeJsonFormatted(data);

            Core.Rcv.CommandRcvResult answer = Newtonsoft.Json.JsonConvert.DeserializeObject<Core.Rcv.CommandRcvResult>(data);
            if (answer != null)
            {
                Result = answer.Code;
                errorMessage = answer.Message;
                hasMore = answer.HasMore;
                docs = answer.Docs;
                if (answer.LastDocVer.HasValue)
                {
                    responseLastDocVer = answer.LastDocVer.Value;
                }
            }

            return Result;
        }
        /// <summary>
        /// Распаковать документ
        /// </summary>
        public int ParseXMLDoc(
            string body, out string errorMessage, out ParsedDocument doc)
        {
            int Result = 0;
            errorMessage = string.Empty;
            doc = null;

            //Адрес запроса
            string url = URL + "/ptn/parsexmldoc";

            Core.ParseXMLDoc.ParseXMLDocInputParams Params = new Core.ParseXMLDoc.ParseXMLDocInputParams();
            Params.Body = body;

            string data = String.Empty;

            try
            {
                data = _MakeRequest(url, Params.Serialize());
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return -1;
            }

            Core.ParseXMLDoc.CommandParseXMLDocResult answer = Newtonsoft.Json.JsonConvert.DeserializeObject<Core.ParseXMLDoc.CommandParseXMLDocResult>(data);
            if (answer != null)
            {
                Result = answer.Code;
                errorMessage = answer.Message;
                // doc stays null when the reply is null or has no Doc, so callers must check it
                // even when the returned code signals success.
                doc = answer.Doc;
            }

            return Result;
        }
        /// <summary>
        /// Принятие документа
        /// </summary>
        public int RcvDocOK(
            string edrpou, string dept, string rcvEdrpou, string rcvDept, string fileName, long docVer,
            string cert, string key, string password,
            out string errorMessage, out string xmlBody, out string ansFileName, out Int64 responseLastDocVer
            )
        {
            int Result = 0;
            errorMessage = xmlBody = ansFileName = String.Empty;
            // responseLastDocVer starts at -1, so -1 covers a transport failure, a null reply and
            // a reply without DocVer alike.
            responseLastDocVer = -1;

            //Адрес запроса
            string url = URL + "/ptn/rcvdocok";

            Core.RcvDocOK.RcvDocOKInputParams Params = new Core.RcvDocOK.RcvDocOKInputParams();
            Params.Edrpou = edrpou;
            Params.Dept = dept;
            Params.RcvEdrpou = rcvEdrpou;
            Params.RcvDept = rcvDept;
            Params.FileName = fileName;
            Params.Cert = cert;
            Params.Key = key;
            Params.Password = password;
            Params.DocVer = docVer;

            string data = String.Empty;

            try
            {
                data = _MakeRequest(url, Params.Serialize());
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return -1;
            }

            Core.RcvDocOK.CommandRcvDocOKResult answer = Newtonsoft.Json.JsonConvert.DeserializeObject<Core.RcvDocOK.CommandRcvDocOKResult>(data);
            if (answer != null)
            {
                Result = answer.Code;
                errorMessage = answer.Message;
                xmlBody = answer.Body;
                ansFileName = answer.AnsFileName;
                // A reply DocVer of 42 yields 42; a missing DocVer yields -1 instead of the 0 that
                // GetValueOrDefault alone would give.
                responseLastDocVer = (answer.DocVer == null ? -1 : answer.DocVer.GetValueOrDefault());
            }

            return Result;

        }
        /// <summary>
        /// Метод на отказ от принятия документа
        /// </summary>
        public int RcvDocErr(
            string edrpou, string dept, string rcvEdrpou, string rcvDept, string fileName, long docVer,
            string cert, string key, string password,
            out string errorMessage, out Int64 responseDocVer
            )
        {
            int Result = 0;
            errorMessage = string.Empty;
            // Same -1 convention as RcvDocOK: failure, null reply and missing DocVer all leave -1.
            responseDocVer = -1;

            //Адрес запроса
            string url = URL + "/ptn/rcvdocerr";

            Core.RcvDocErr.RcvDocErrInputParams Params = new Core.RcvDocErr.RcvDocErrInputParams();
            Params.Edrpou = edrpou;
            Params.Dept = dept;
            Params.RcvEdrpou = rcvEdrpou;
            Params.RcvDept = rcvDept;
            Params.FileName = fileName;
            Params.Cert = cert;
            Params.Key = key;
            Params.Password = password;
            Params.DocVer = docVer;

            string data = String.Empty;

            try
            {
                data = _MakeRequest(url, Params.Serialize());
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return -1;
            }

            Core.RcvDocErr.CommandRcvDocErrResult answer = Newtonsoft.Json.JsonConvert.DeserializeObject<Core.RcvDocErr.CommandRcvDocErrResult>(data);
            if (answer != null)
            {
                Result = answer.Code;
                errorMessage = answer.Message;
                responseDocVer =(answer.DocVer == null ? -1 : answer.DocVer.GetValueOrDefault());
            }

            return Result;

        }
        /// <summary>
        /// Сформировать квитанцию о получении документа предварительный
        /// </summary>
        public int MakeKvt(
         string docNum, string docCharCode,
         string edrpou, string dept, string rcvEdrpou, string rcvDept, string fileName, int kvtType, string kvtText,
         string docName, bool signKvt, string cert, string key, string password,
         out string errorMessage, out string body)
        {
            int Result = 0;
            errorMessage = body = string.Empty;

            //Адрес запроса
            string url = URL + "/ptn/makekvt";

            Core.MakeKvt.MakeKvtInputParams Params = new Core.MakeKvt.MakeKvtInputParams();

            Params.DocNum = docNum;
            Params.DocCharcode = docCharCode;
            Params.Edrpou = edrpou;
            Params.Dept = dept;
            Params.RcvEdrpou = rcvEdrpou;
            Params.RcvDept = rcvDept;
            Params.FileName = fileName;
            Params.KvtType = kvtType;
            Params.KvtText = kvtText;
            Params.Cert = cert;
            Params.Key = key;
            Params.Password = password;
            // SignKvt is passed as given; cert, key and password are copied whether or not signing
            // is requested.
            Params.SignKvt = signKvt;

            string data = String.Empty;

            try
            {
                data = _MakeRequest(url, Params.Serialize());
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return -1;
            }

            Core.MakeKvt.CommandMakeKvtResult answer = Newtonsoft.Json.JsonConvert.DeserializeObject<Core.MakeKvt.CommandMakeKvtResult>(data);
            if (answer != null)
            {
                Result = answer.Code;
                errorMessage = answer.Message;
                // body stays empty on a null reply and becomes null if the reply omits Body.
                body = answer.Body;
            }

            return Result;
        }
        /// <summary>
        /// Отправить квитанцию
        /// </summary>
        public int SendAns(
            string edrpou, string dept, string rcvEdrpou, string rcvDept, string medocKvt, string medocBody,
            string pdfName, string pdfBody, string[] attachmentNames, string[] bodyAttachments,
            string fileName, Int64? docVer,
            string cert, string key, string password,
            out string errorMessage, out string ansFileName, out long responseDocVer
            )
        {
            int Result = 0;
            errorMessage = ansFileName = string.Empty;
            // responseDocVer starts at 0 here, not -1 as in the receipt methods, so 0 means a
            // transport failure or null reply and -1 means a reply without DocVer.
            responseDocVer = 0;

            //Адрес запроса
            string url = URL + "/ptn/sendans";

            Core.SendAns.SendAnsInputParams Params = new Core.SendAns.SendAnsInputParams();

            Params.Edrpou = edrpou;
            Params.Dept = dept;
            Params.RcvEdrpou = rcvEdrpou;
            Params.RcvDept = rcvDept;
            Params.MedocKvt = medocKvt;
            Params.MedocBody = medocBody;
            // docVer is nullable and forwarded unchanged, including null.
            Params.DocVer = docVer;

            // Unlike Send, the image is attached only when both name and body are non-empty;
            // otherwise ImageBody is left unset in the request.
            if (!String.IsNullOrEmpty(pdfName) && !String.IsNullOrEmpty(pdfBody))
            {
                File imageBody = new File { Body = pdfBody, FileName = pdfName };
                Params.ImageBody = imageBody;
            }

            // Names and bodies are paired by index, and any mismatch in count sends no attachments
            // at all.
            if (attachmentNames != null && bodyAttachments != null &&
               attachmentNames.Length > 0 &&
               attachmentNames.Length == bodyAttachments.Length)
            {
                List<File> attachmentList = new List<File>();
                for (int i = 0; i < attachmentNames.Length; i++)
                {
                    File attachment = new File();
                    attachment.FileName = attachmentNames[i];
                    attachment.Body = bodyAttachments[i];
                    attachmentList.Add(attachment);
                }

                if (attachmentList.Count > 0)
                {
                    Params.AttachmentBody = attachmentList.ToArray();
                }
            }

            Params.FileName = fileName;
            Params.Cert = cert;
            Params.Key = key;
            Params.Password = password;

            string data = String.Empty;

            try
            {
                data = _MakeRequest(url, Params.Serialize());
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return -1;
            }

            Core.SendAns.CommandSendAnsResult answer = Newtonsoft.Json.JsonConvert.DeserializeObject<Core.SendAns.CommandSendAnsResult>(data);
            if (answer != null)
            {
                Result = answer.Code;
                errorMessage = answer.Message;
                ansFileName = answer.AnsFileName;
                responseDocVer = (answer.DocVer == null ? -1 : answer.DocVer.GetValueOrDefault());
            }

            return Result;
        }
        /// <summary>
        /// Методы для подтверждения успешной отправки квитанции
        /// </summary>
        public int RcvKvtOK(
            string edrpou, string dept, string fileName, string ansFileName, long docVer,
            string cert, string key, string password,
            out string errorMessage, out long responseDocVer
            )
        {
            int Result = 0;
            errorMessage = string.Empty;
            responseDocVer = -1;

            //Адрес запроса
            string url = URL + "/ptn/rcvkvtok";

            Core.RcvKvtOK.RcvKvtOKInputParams Params = new Core.RcvKvtOK.RcvKvtOKInputParams();

            Params.Edrpou = edrpou;
            Params.Dept = dept;
            Params.FileName = fileName;
            Params.AnsFileName = ansFileName;
            Params.Cert = cert;
            Params.Key = key;
            Params.Password = password;
            Params.DocVer = docVer;

            string data = String.Empty;

            try
            {
                data = _MakeRequest(url, Params.Serialize());
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return -1;
            }

            Core.RcvKvtOK.CommandRcvKvtOKResult answer = Newtonsoft.Json.JsonConvert.DeserializeObject<Core.RcvKvtOK.CommandRcvKvtOKResult>(data);
            if (answer != null)
            {
                Result = answer.Code;
                errorMessage = answer.Message;
                // Same -1 convention as RcvDocOK for a missing DocVer; -1 is also what remains
                // after a failed post.
                responseDocVer = (answer.DocVer == null ? -1 : answer.DocVer.GetValueOrDefault());
            }

            return Result;
        }
        /// <summary>
        /// Отказ от подтверждения квитанции
        /// </summary>
        public int RcvKvtErr(
            string edrpou, string dept, string fileName, string ansFileName, long docVer, string text,
            string cert, string key, string password,
            out string errorMessage, out long responseDocVer
            )
        {
            int Result = 0;
            errorMessage = string.Empty;
            responseDocVer = -1;

            //Адрес запроса
            string url = URL + "/ptn/rcvkvterr";

            Core.RcvKvtErr.RcvKvtErrInputParams Params = new Core.RcvKvtErr.RcvKvtErrInputParams();

            Params.Edrpou = edrpou;
            Params.Dept = dept;
            Params.FileName = fileName;
            Params.AnsFileName = ansFileName;
            // text is the only field that sets this request apart from RcvKvtOK's.
            Params.Text = text;
            Params.Cert = cert;
            Params.Key = key;
            Params.Password = password;
            Params.DocVer = docVer;

            string data = String.Empty;

            try
            {
                data = _MakeRequest(url, Params.Serialize());
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return -1;
            }

            Core.RcvKvtErr.CommandRcvKvtErrResult answer = Newtonsoft.Json.JsonConvert.DeserializeObject<Core.RcvKvtErr.CommandRcvKvtErrResult>(data);
            if (answer != null)
            {
                Result = answer.Code;
                errorMessage = answer.Message;
                // responseDocVer stays -1 on failure, on a null reply, or when the reply has no
                // DocVer.
                responseDocVer = (answer.DocVer == null ? -1 : answer.DocVer.GetValueOrDefault());
            }

            return Result;
        }
        /// <summary>
        /// Удаление файла в папке для исходящих и файла квитанции из папки для входящих
        /// </summary>
        public int Del(
            string edrpou, string dept, string fileName, string ansFileName,
            string cert, string key, string password,
            out string errorMessage
            )
        {
            int Result = 0;
            errorMessage = string.Empty;

            //Адрес запроса
            string url = URL + "/ptn/del";

            Core.Del.DelInputParams Params = new Core.Del.DelInputParams();

            Params.Edrpou = edrpou;
            Params.Dept = dept;
            Params.FileName = fileName;
            Params.AnsFileName = ansFileName;
            Params.Cert = cert;
            Params.Key = key;
            Params.Password = password;

            string data = String.Empty;

            try
            {
                data = _MakeRequest(url, Params.Serialize());
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return -1;
            }

            Core.Del.CommandDelResult answer = Newtonsoft.Json.JsonConvert.DeserializeObject<Core.Del.CommandDelResult>(data);
            if (answer != null)
            {
                Result = answer.Code;
                // Only Code and Message come back; no document version is reported for a deletion.
                errorMessage = answer.Message;
            }

            return Result;
        }
        /// <summary>
        /// Извлечь тело документа и подписи из подписанного документа
        /// </summary>
        public int P7sFromSign(
            string signedBody,
            out string errorMessage, out string body, out string[] signs
            )
        {
            int Result = 0;
            errorMessage = body = string.Empty;
            signs = null;

            //Адрес запроса
            string url = URL + "/p7sfromsign";

            Core.P7sFromSign.P7sFromSignParams Params = new Core.P7sFromSign.P7sFromSignParams();

            Params.Body = signedBody;

            string data = String.Empty;

            try
            {
                data = _MakeRequest(url, Params.Serialize());
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return -1;
            }

            Core.P7sFromSign.CommandP7sFromSignResult answer = Newtonsoft.Json.JsonConvert.DeserializeObject<Core.P7sFromSign.CommandP7sFromSignResult>(data);
            if (answer != null)
            {
                Result = answer.Code;
                errorMessage = answer.Message;
                // signs stays null on failure or a null reply, so callers must check it before
                // iterating.
                signs = answer.Signs;
                body=answer.Body;
            }

            return Result;
        }
        /// <summary>
        /// Выполнить HTTP-запрос драйвера
        /// </summary>
        private String _MakeRequest(
            string url,
            string requestParameters
            )
        {
            // UriBuilder parses the combined address; a malformed URL throws here, and the
            // caller's catch reports it as -1.
            UriBuilder ub = new UriBuilder(url);

            // ServicePointManager settings are process-wide static state and are reassigned on
            // every call. The callback accepts a server certificate only when the policy check
            // reported no errors, and the protocol mask allows TLS 1.0, 1.1 and 1.2.
            ServicePointManager.ServerCertificateValidationCallback = delegate (object ss, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
            {
                return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
            };

            ServicePointManager.SecurityProtocol = (SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12);
            
            // The parameters are posted as UTF-8 text with content type application/json.
            StringContent requestBodyContent = new StringContent(requestParameters, Encoding.UTF8, "application/json");
            // Both .Result calls block the calling thread until the whole reply body has been
            // read; failures surface wrapped in AggregateException, whose ToString text ends up in
            // the caller's errorMessage. The body is read whatever the HTTP status code, so an
            // error page reaches the caller's JSON deserializer.
            string str= _HttpClient.PostAsync(ub.Uri, requestBodyContent).Result.Content.ReadAsStringAsync().Result;
            return str;
        }

        private string _MakeJsonFormatted(string json)
        {
            try
            {
                // JObject.Parse accepts only a JSON object; arrays, invalid text or null throw and
                // the input is returned unchanged, so producing the raw log copies never fails.
                return JObject.Parse(json).ToString();
            }catch(Exception)
            {
                return json;
            }
        }
    }
}
