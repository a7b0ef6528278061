/*
 * Adds a Text string to InputParamsBaseForKvt. It is the only member that sets its JSON apart from
 * that of RcvKvtOKInputParams.
 */
using Dravodor.JalmeZo.ExternalModules.EDI.Core.RcvKvtOK;
using Newtonsoft.Json;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.RcvKvtErr
{
    class RcvKvtErrInputParams: InputParamsBaseForKvt
    {
        public RcvKvtErrInputParams()
        {
        }

        public string Text { get; set; }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
