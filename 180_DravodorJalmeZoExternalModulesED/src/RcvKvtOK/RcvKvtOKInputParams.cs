/*
 * Concrete form of InputParamsBaseForKvt. Serialize writes its inherited properties and omits
 * DocVer when it is null.
 */
using Newtonsoft.Json;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.RcvKvtOK
{
    class RcvKvtOKInputParams: InputParamsBaseForKvt
    {
        public RcvKvtOKInputParams()
        {
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
