/*
 * Abstract base that adds RcvEdrpou, RcvDept and FileName to the Edrpou, Dept, DocVer, Cert, Key
 * and Password inherited from the credential base.
 */
using Dravodor.JalmeZo.ExternalModules.EDI.Core.Rcv;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.RcvDocOK
{
    abstract class InputParamsBaseForDoc: InputParamsBaseCertKeyPass
    {
        protected InputParamsBaseForDoc()
        {
        }

        public string RcvEdrpou { get; set; }

        public string RcvDept { get; set; }

        public string FileName { get; set; }
    }
}
