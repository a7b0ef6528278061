/*
 * Creates an attachment under a parent record from a base64 body, file name and extension,
 * returning its OID; overloads add a hidden flag and a combined body-and-signature byte array.
 */
using DS;
namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Attach
{
    internal interface IAttachCreator
    {
        OID CreateAttach(OID parentRecordID, string fileWithNewExtension, string extension, string bodyBase64, bool hidden);

        OID CreateAttach(OID parentRecordID, string fileWithNewExtension, string extension, string bodyBase64);

        OID CreateAttach(OID parentRecordID, string fileWithNewExtension, string extension, string bodyBase64, byte[] bodyAndSignature, bool hidden);
    }
}
