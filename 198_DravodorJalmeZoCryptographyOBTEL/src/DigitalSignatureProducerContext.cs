/*
 * Signs the bytes gathered by BaseContext through the provider's wrapper and returns the
 * signature.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature;

namespace Dravodor.JalmeZo.Cryptography.OBTELIX
{
    internal class DigitalSignatureProducerContext : BaseContext, IDigitalSignatureProducerContext
    {
        #region Konstruktor

        public DigitalSignatureProducerContext(ProviderContext providerContext, ICryptoProviderContext serverProviderContext)
            : base(providerContext, serverProviderContext)
        {
        }

        #endregion

        public byte[] ProduceSign()
        {
            EndHash();
            // Null only when UpdateHash was never called; an empty input passes this check.
            if (Hash == null)
            {
                throw new DigitalSignatureException(Resources.SignatureErrorDueToHash);
            }

            byte[] signature;
            var s = this.ProviderContext.Provider.Wrapper;
            // Locking on the wrapper serializes Sign calls from all contexts that share this
            // provider.
            lock (s)
            {
                bool result = s.Sign(Hash, out signature);
                if (!result)
                {
                    throw new DigitalSignatureException(Resources.SignatureError);
                }
            }
            return signature;
        }

    }
}
