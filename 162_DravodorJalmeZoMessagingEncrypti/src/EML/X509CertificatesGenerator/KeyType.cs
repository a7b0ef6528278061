/*
 * Key usage kinds, starting at 1 for exchange.
 */
namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin.EML.X509CertificatesGenerator
{
    public enum KeyType
    {
        Exchange = 1,
        Signature
    }
}
