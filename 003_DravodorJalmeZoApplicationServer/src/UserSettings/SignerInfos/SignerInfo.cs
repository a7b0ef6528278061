/*
 * Serializable pair of a user OID and a private key file path. UserSettingsData matches entries by
 * UserOID when the SignerInfos array is replaced, so the path plays no part in its change check.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.UserSettings.SignerInfos
{
    [Serializable]
    public class SignerInfo
    {
        private string _UserOID;
        public string UserOID
        {
            get
            {
                return _UserOID;
            }
            set
            {
                _UserOID = value;
            }
        }

        private string _PrivateKeyFilePath;
        public string PrivateKeyFilePath
        {
            get
            {
                return _PrivateKeyFilePath;
            }
            set
            {
                _PrivateKeyFilePath = value;
            }
        }
    }
}
