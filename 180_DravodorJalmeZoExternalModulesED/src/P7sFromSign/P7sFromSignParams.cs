/*
 * Wraps a single Body string, empty by default. Serialize turns it into a JSON object with one
 * Body key, such as {"Body":""} when unset.
 */
using Newtonsoft.Json;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.P7sFromSign
{
    class P7sFromSignParams
    {
        private string _Body = string.Empty;


        public P7sFromSignParams()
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
