/*
 * Logs each stage of a send (building the XML and PDF, signing, sending), with a success method
 * and an error method per stage; every call names the folder to log into, and each error method
 * takes a numeric code and a message.
 */
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.Logger
{
    /// <summary>
    /// Для логирвания работы с PDF/XML клиентом
    /// </summary>
    internal interface ISenderLogger
    {
        void LogMakeXMLDoc(string folderForLogging, string requestJsonBody, string xmlBodyB64, string pdfBodyB64);
        void LogMakeXMLDocError(string folderForLogging, int code, string error);
        void LogSign(string folderForLogging, string signedXmlBodyB64, string signedPdfBodyB64, string[] signedAttachesB64, string[] attachNames);

        void LogSignError(string folderForLogging, int code, string error);

        void LogSend(string folderForLogging, string sendRequestJson);
        void LogSendError(string folderForLogging, int code, string error);


    }
}
