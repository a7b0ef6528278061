using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{
    /// <summary>
    /// Holder for security plugin's additional tags
    /// </summary>
    class AdditionalCryptoInformationsTag
    {
        /// <summary>
        /// Message open error
        /// </summary>
        public static readonly TPropertyTag OpeningError = PropertyTag.FromString("0xDDFC001E");
    }
}
