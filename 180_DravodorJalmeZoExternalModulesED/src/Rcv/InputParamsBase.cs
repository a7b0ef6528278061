/*
 * Abstract root that gives its derived parameter classes Edrpou, Dept and a nullable DocVer.
 * DocVer is left out of the JSON when null.
 */
using Newtonsoft.Json;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.Rcv
{
    abstract class InputParamsBase
    {
        protected InputParamsBase()
        {
        }

        public string Edrpou { get; set; }

        public string Dept { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public long? DocVer { get; set; }
    }
}
