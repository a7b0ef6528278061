/*
 * Adds ParseDocs, ParseKvt, GetKvtFileName, a Signer array named CertKeyGroup and LastDocVer to
 * the base. DocVer and LastDocVer are left out of the JSON when null, but a null CertKeyGroup is
 * written as null.
 */
using Newtonsoft.Json;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.Rcv
{
    class RcvInputParams: InputParamsBase
    {
        public RcvInputParams()
        {
        }

        public bool ParseDocs { get; set; }

        public bool ParseKvt { get; set; }

        public string GetKvtFileName { get; set; }

        public Signer[] CertKeyGroup { get; set; }

        [JsonProperty(NullValueHandling=NullValueHandling.Ignore)]
        public long? LastDocVer { get; set; }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
