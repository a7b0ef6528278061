/*
 * Adds RcvEdrpou, RcvDept, MedocKvt, MedocBody, File members for an image and attachments, and
 * FileName to the credential base. All of them start null and are written as JSON nulls; only
 * DocVer is dropped when null.
 */
using Dravodor.JalmeZo.ExternalModules.EDI.Core.Rcv;
using Newtonsoft.Json;
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.SendAns
{
    class SendAnsInputParams : InputParamsBaseCertKeyPass
    {
        public SendAnsInputParams()
        {
        }

        public string RcvEdrpou { get; set; }

        public string RcvDept { get; set; }

        public string MedocKvt { get; set; }

        public string MedocBody { get; set; }

        public File ImageBody { get; set; }

        public File[] AttachmentBody { get; set; }

        public string FileName { get; set; }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
