/*
 * Carries one Body string and writes it as a one-key JSON object. An unset instance serializes to
 * {"Body":""} because the field starts empty.
 */
using Newtonsoft.Json;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.ParseXMLDoc
{
    class ParseXMLDocInputParams
    {
        private string _Body = string.Empty;


        public ParseXMLDocInputParams()
        {
        }

        public string Body
        {
            get
            {
                return this._Body;
            }

            set
            {
                this._Body = value;
            }
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
