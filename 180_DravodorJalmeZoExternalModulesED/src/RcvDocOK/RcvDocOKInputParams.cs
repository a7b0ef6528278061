/*
 * Concrete document parameters. Serialize writes each inherited property, nulls included, except a
 * null DocVer, which is omitted.
 */
using Newtonsoft.Json;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.RcvDocOK
{
    class RcvDocOKInputParams: InputParamsBaseForDoc
    {
        public RcvDocOKInputParams()
        {
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
