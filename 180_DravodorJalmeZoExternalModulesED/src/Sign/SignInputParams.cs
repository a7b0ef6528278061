/*
 * Carries a Body string, a string array of Attachments, one set of Cert, Key and Password, and an
 * optional File ImageBody, and Serialize renders them as one JSON object. The credentials here are
 * a single set, whereas SignExInputParams takes an array of Signer objects instead.
 */
using Newtonsoft.Json;
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.Sign
{
    class SignInputParams
    {
        private string _Body = string.Empty;
        /// <summary>
        /// Attachments and ImageBody start null and are written as JSON null when unset, while the
        /// strings start empty and are written as "".
        /// </summary>
        private string[] _Attachments = null;
        private string _Cert = string.Empty;
        private string _Key = string.Empty;
        private string _Password = string.Empty;
        private File _ImageBody = null;


        public SignInputParams()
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

        public string[] Attachments
        {
            get
            {
                return this._Attachments;
            }

            set
            {
                this._Attachments = value;
            }
        }

        public string Cert
        {
            get
            {
                return this._Cert;
            }

            set
            {
                this._Cert = value;
            }
        }

        public string Key
        {
            get
            {
                return this._Key;
            }

            set
            {
                this._Key = value;
            }
        }

        public string Password
        {
            get
            {
                return this._Password;
            }

            set
            {
                this._Password = value;
            }
        }

        public File ImageBody
        {
            get
            {
                return this._ImageBody;
            }

            set
            {
                this._ImageBody = value;
            }
        }

        /// <summary>
        /// The properties, not the underscored fields, supply the JSON keys. Password is written
        /// into the JSON text along with Cert and Key.
        /// </summary>
        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
