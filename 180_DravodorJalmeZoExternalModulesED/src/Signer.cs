/*
 * Groups one Cert, Key and Password, each starting as an empty string. It has no Serialize of its
 * own and is written as a nested object inside SignExInputParams.Signers and
 * RcvInputParams.CertKeyGroup.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.Core
{
    class Signer
    {
        /// <summary>
        /// Because of these initializers, unset members serialize as "" rather than null.
        /// </summary>
        private string _Cert = string.Empty;
        private string _Key = string.Empty;
        private string _Password = string.Empty;

        public Signer()
        {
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
    }
}
