/*
 * Loads a document from an XML file, optionally extracting its files, and reports progress.
 */
namespace BrimeTro.Express.Plugin
  {
  interface IXMLLoader
    {
    IDocument LoadFromFile(string xmlFileName, bool extractFiles, IProgressCallback2 progress);
    }
  }
