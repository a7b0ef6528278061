/*
 * Collects Edrpou and Dept with their Rcv counterparts, a Name, signing credentials, a MedocBody
 * string and optional File objects for an image and attachments, and renders them as one JSON
 * object through Serialize. The private fields only back public properties of the same names, and
 * JsonConvert reads the properties. Every string starts empty, while ImageBody and AttachmentBody
 * start null. SendAnsInputParams has similar members, but as auto-properties that start null.
 */
using System.IO;
using Newtonsoft.Json;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Core.Send
{
    class SendInputParams
    {
        private string _Edrpou = string.Empty;
        private string _Dept = string.Empty;
        private string _RcvDept = string.Empty;
        private string _RcvEdrpou = string.Empty;
        private string _Name = string.Empty;
        private string _Cert = string.Empty;
        private string _Key = string.Empty;
        private string _Password = string.Empty;
        /// <summary>
        /// MedocBody is a plain string, unlike ImageBody and AttachmentBody, which hold File
        /// objects.
        /// </summary>
        private string _MedocBody = string.Empty;
        private File _ImageBody = null;
        /// <summary>
        /// Both File members stay null until assigned and are then written as JSON null, not as an
        /// empty object or array.
        /// </summary>
        private File[] _AttachmentBody = null;

        public SendInputParams()
        {
        }

        public string Edrpou
        {
            get
            {
                return this._Edrpou;
            }

            set
            {
                this._Edrpou = value;
            }
        }

        public string Dept
        {
            get
            {
                return this._Dept;
            }

            set
            {
                this._Dept = value;
            }
        }

        public string RcvDept
        {
            get
            {
                return this._RcvDept;
            }

            set
            {
                this._RcvDept = value;
            }
        }

        public string RcvEdrpou
        {
            get
            {
                return this._RcvEdrpou;
            }

            set
            {
                this._RcvEdrpou = value;
            }
        }

        public string Name
        {
            get
            {
                return this._Name;
            }

            set
            {
                this._Name = value;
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

        public string MedocBody
        {
            get
            {
                return this._MedocBody;
            }

            set
            {
                this._MedocBody = value;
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

        public File[] AttachmentBody
        {
            get
            {
                return this._AttachmentBody;
            }

            set
            {
                this._AttachmentBody = value;
            }
        }

        /// <summary>
        /// Default JsonConvert settings are used, so empty strings come out as "" and unset File
        /// members as null. Cert, Key and Password are written with the rest.
        /// </summary>
        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
