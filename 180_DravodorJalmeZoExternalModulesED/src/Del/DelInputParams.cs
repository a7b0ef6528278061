/*
 * Holds Edrpou, Dept, FileName, AnsFileName and the Cert, Key and Password credential strings for
 * one request, and turns them into JSON text. Every field starts as an empty string, so an unset
 * value serializes as "" rather than null.
 */
using Newtonsoft.Json;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.Del
{
    class DelInputParams
    {
        private string _Edrpou = string.Empty;
        private string _Dept = string.Empty;
        private string _FileName = string.Empty;
        private string _AnsFileName = string.Empty;
        private string _Cert = string.Empty;
        private string _Key = string.Empty;
        private string _Password = string.Empty;

        public DelInputParams()
        {
        }

        public string Edrpou { get { return this._Edrpou; } set { this._Edrpou = value; } }
        public string Dept { get { return this._Dept; } set { this._Dept = value; } }
        public string FileName { get { return this._FileName; } set { this._FileName = value; } }
        public string AnsFileName { get { return this._AnsFileName; } set { this._AnsFileName = value; } }
        public string Cert { get { return this._Cert; } set { this._Cert = value; } }
        public string Key { get { return this._Key; } set { this._Key = value; } }
        public string Password { get { return this._Password; } set { this._Password = value; } }
        /// <summary>
        /// JsonConvert writes the public properties under their own names, not the underscored
        /// fields. Cert, Key and Password go into the text along with the rest.
        /// </summary>
        public string Serialize() { return JsonConvert.SerializeObject(this); }
    }
}
