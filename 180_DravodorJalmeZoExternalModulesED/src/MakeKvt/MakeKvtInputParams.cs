/*
 * Carries Edrpou and Dept with their Rcv counterparts, a document number and charcode, FileName,
 * the Kvt type and text, DocName and signing credentials, and serializes them to one JSON object.
 * Strings default to empty, KvtType to -1 and SignKvt to true. A freshly built instance therefore
 * already has a value for every key the JSON will contain.
 */
using Newtonsoft.Json;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.MakeKvt
{
    class MakeKvtInputParams
    {
        private string _DocNum = string.Empty;
        private string _DocCharcode = string.Empty;
        private string _Edrpou = string.Empty;
        private string _Dept = string.Empty;
        private string _RcvEdrpou = string.Empty;
        private string _RcvDept = string.Empty;
        private string _FileName = string.Empty;
        /// <summary>
        /// Starts at -1 rather than 0, so JSON from an instance whose KvtType was never set carries
        /// -1.
        /// </summary>
        private int _KvtType = -1;
        private string _KvtText = string.Empty;
        private string _DocName = string.Empty;
        /// <summary>
        /// Defaults to true, so a caller must set it to false explicitly for the JSON to say false.
        /// </summary>
        private bool _SignKvt = true;
        private string _Cert = string.Empty;
        private string _Key = string.Empty;
        private string _Password = string.Empty;

        public MakeKvtInputParams()
        {
        }

        public string DocNum { get { return this._DocNum; } set { this._DocNum = value; } }
        public string DocCharcode { get { return this._DocCharcode; } set { this._DocCharcode = value; } }
        public string Edrpou { get { return this._Edrpou; } set { this._Edrpou = value; } }
        public string Dept { get { return this._Dept; } set { this._Dept = value; } }
        public string RcvEdrpou { get { return this._RcvEdrpou; } set { this._RcvEdrpou = value; } }
        public string RcvDept { get { return this._RcvDept; } set { this._RcvDept = value; } }
        public string FileName { get { return this._FileName; } set { this._FileName = value; } }
        public int KvtType { get { return this._KvtType; } set { this._KvtType = value; } }
        public string KvtText { get { return this._KvtText; } set { this._KvtText = value; } }
        public string DocName { get { return this._DocName; } set { this._DocName = value; } }
        public bool SignKvt { get { return this._SignKvt; } set { this._SignKvt = value; } }
        public string Cert { get { return this._Cert; } set { this._Cert = value; } }
        public string Key { get { return this._Key; } set { this._Key = value; } }
        public string Password { get { return this._Password; } set { this._Password = value; } }
        /// <summary>
        /// The private fields reach the JSON only through their public properties, under the
        /// property names.
        /// </summary>
        public string Serialize() { return JsonConvert.SerializeObject(this); }
    }
}
