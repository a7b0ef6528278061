/*
 * Internal provider contract: name, description, marking a message object for signing or
 * encryption, and showing settings.
 */
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.Messaging.EncryptionSignature.Plugin
{
    internal interface IEncryptionSignatureCryptoProvider
    {
        string Name { get; }
        string Description { get; }
        void MarkToSign(IObjectHolder objectToApply);
        void MarkToEncrypt(IObjectHolder objectToApply);

        void ShowSettings(System.IntPtr handle, string pluginName, IJalmeZoSession session);
    }
}
