/*
 * Shows a loaded document together with a folder holding its files.
 */
namespace BrimeTro.Express.Plugin
  {
  interface IDocumentDisplayer
    {
    void ShowDocument(IDocument document, string folderWithFiles);
    }
  }
