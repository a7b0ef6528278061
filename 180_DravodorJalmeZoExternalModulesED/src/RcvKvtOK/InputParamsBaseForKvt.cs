/*
 * Abstract base that adds FileName and AnsFileName to the credential base, without the Rcv fields
 * that InputParamsBaseForDoc carries.
 */
using Dravodor.JalmeZo.ExternalModules.EDI.Core.Rcv;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.RcvKvtOK
{
    abstract class InputParamsBaseForKvt: InputParamsBaseCertKeyPass
    {
        protected InputParamsBaseForKvt()
        {
        }

        public string FileName { get; set; }

        public string AnsFileName { get; set; }
    }
}
