/*
 * Holds one process-wide array of signer entries, each with a user id, private key file path and
 * password, which Manager's multiple-key signing reads. The instance is created on the first
 * GetCurrentInstance call and then reused.
 */
using Dravodor.JalmeZo.Cryptography;

namespace Dravodor.JalmeZo.DigitalSignature.Sign
{
    public class KeyHolder
    {
        #region Private Static Fields

        private static KeyHolder _KeyHolder;
        private Dravodor.JalmeZo.Cryptography.SignerInfo[] _SignerInfos;
        #endregion

        private KeyHolder()
        {
        }

        public static KeyHolder GetCurrentInstance()
        {
            if (_KeyHolder == null)
                _KeyHolder = new KeyHolder();

            return _KeyHolder;
        }

        public Dravodor.JalmeZo.Cryptography.SignerInfo[] SignerInfos
        {
            get
            {
                return _SignerInfos;
            }
            set
            {
                // Replaces the whole array; if it is null, multiple-key signing in Manager returns
                // an empty result.
                _SignerInfos = value;
            }
        }
    }
}
