/*
 * Pairs a file ID with a signature file cached on disk at the given path; the base class handles
 * the file, and ID records which file the signature belongs to.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.Acceptance.SignOnClient
{
    internal class FileSignatureCachedOnDisk : DataCachedOnDisk
    {
        public FileSignatureCachedOnDisk(DS.OID fileID, string fileNameForSignature)
          : base(fileNameForSignature)
        {
            ID = fileID;
        }

        public DS.OID ID { get; private set; }
    }
}
