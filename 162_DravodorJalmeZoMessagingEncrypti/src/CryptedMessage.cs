using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{
    /// <summary>
    /// Extension for message was crypted by security plugin
    /// </summary>
    class CryptedMessage
    {
        /// <summary>
        /// Options of cryptoplugin
        /// </summary>
        public static readonly TPropertyTag PluginOptionsTag = PropertyTag.FromString("0x40F0101F");        
    }
}
