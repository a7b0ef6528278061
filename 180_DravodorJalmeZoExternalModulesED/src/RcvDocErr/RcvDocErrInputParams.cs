/*
 * Adds nothing but Serialize to InputParamsBaseForDoc, so its JSON has the same keys as
 * RcvDocOKInputParams.
 */
using Dravodor.JalmeZo.ExternalModules.EDI.Core.RcvDocOK;
using Newtonsoft.Json;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.RcvDocErr
{
    class RcvDocErrInputParams: InputParamsBaseForDoc
    {
        public RcvDocErrInputParams()
        {
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
