/*
 * Splits a base64 signature pack into a file body and signature strings, returned through out
 * parameters.
 */
namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures.P7Splitter
{
    internal interface ISinglePackRequestSplitter
    {
        void SplitSignaturesPack(string dataB64, out string fileBody, out string[] signs);
    }
}
