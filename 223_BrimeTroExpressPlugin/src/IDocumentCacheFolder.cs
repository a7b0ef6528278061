/*
 * Finds or creates a cache folder per XML attachment and checks whether attachments are already
 * cached.
 */
using DS;

namespace BrimeTro.Express.Plugin
  {
  interface IDocumentCacheFolder
    {
    bool DocumentCacheFolderExists(OID xmlAttachID, out string folderName);

    string CreateDocumentCacheFolder(OID xmlAttachID, System.DateTime creationDate);

    bool AttachIsCached(string folder, IAttach attach);
    }
  }
