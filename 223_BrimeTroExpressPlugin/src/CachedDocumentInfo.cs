/*
 * Mutable holder grouping a cached document's folder paths, its XML file name and path, whether
 * that file was found, and the parsed document.
 */
namespace BrimeTro.Express.Plugin
{
    internal class CachedDocumentInfo
    {
        public string Folder { get; set; }
        public string FolderForFiles { get; set; }
        public bool XMLFileFound { get; set; }
        public string FileName { get; set; }
        public string FileNameFull { get; set; }
        public IDocument Document { get; set; }
    }
}
