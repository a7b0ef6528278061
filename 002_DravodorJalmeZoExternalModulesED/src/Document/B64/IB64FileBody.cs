/*
 * Gets a file body as base64 text, by attachment OID or by file name.
 */
using DS;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.B64
{
    internal interface IB64FileBody
    {
        string GetBase64FileBody(OID attachID);
        string GetBase64FileBodyForFile(string fileName);
    }
}
