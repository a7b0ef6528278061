/*
 * Reports whether a document attachment is present, returning it through the out parameter.
 */
namespace BrimeTro.Express.Plugin
  {
  interface IDocumentDetector
    {
    bool ContainsDocumentAttach(out IAttach attach);
    }
  }
