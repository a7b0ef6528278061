/*
 * Logs send exchanges and acceptance replies for a department, keyed by document OID and, for
 * sends, by record OID too.
 */
using System;
using System.Collections.Generic;

using DS;

using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using Dravodor.JalmeZo.ExternalModules.EDI.Document.FromEDI;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Queue.Sender.Logging
{
    internal interface ISendLogger
    {
        void Log(IDepartmentInfo department, OID documentID, OID recordID, string jsonRequest, byte[] xmlBodySignedPack, string jsonResponse);

        /// <summary>
        /// Takes an Exception parameter, so failed acceptances can be logged with the same call as
        /// successful ones, along with base64 bodies and the response version.
        /// </summary>
        void LogAcceptDocument(IncomingFromEDIDocument document, IDepartmentInfo department, long? docVer, string kvtBodyBase64, string xmlMedocBase64,
            string imageFileName, string signedImageFileBodyB64, string[] fileNames,
                string[] fileFullSigns, long responseDocVer, string ansUniqFileName, Exception error);
    }
}
