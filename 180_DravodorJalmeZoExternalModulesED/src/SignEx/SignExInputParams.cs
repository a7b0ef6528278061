/*
 * Carries a Body string, a string array of Attachments, an array of Signer credentials and an
 * optional File ImageBody, and Serialize writes them as one JSON object. It differs from
 * SignInputParams by taking any number of Signer entries in place of one Cert, Key and Password.
 */
using Newtonsoft.Json;
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.SignEx
{
    class SignExInputParams
    {
        private string _Body = string.Empty;
        private string[] _Attachments = null;
        /// <summary>
        /// Signers starts null and is written as JSON null. Each assigned Signer becomes a nested
        /// object with Cert, Key and Password keys.
        /// </summary>
        private Signer[] _Signers = null;
        private File _ImageBody = null;


        public SignExInputParams()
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

        public Signer[] Signers
        {
            get
            {
                return this._Signers;
            }

            set
            {
                this._Signers = value;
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

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
