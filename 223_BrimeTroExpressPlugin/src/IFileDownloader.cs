/*
 * Downloads an attachment by ID to a named file, reporting progress.
 */
using DS;

namespace BrimeTro.Express.Plugin
  {
  interface IFileDownloader
    {
    string Download(OID attachID, string folder, string fileName, IProgressCallback2 progress);
    }
  }
