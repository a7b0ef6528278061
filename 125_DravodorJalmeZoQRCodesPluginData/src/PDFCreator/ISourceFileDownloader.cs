/*
 * Downloads an attachment into a destination folder and returns a string. It picks the file's name
 * either from an extension or from an explicit file name.
 */
using DS;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator
{
    public interface ISourceFileDownloader
    {
				/// <summary>
				/// Для обратной совместимости
				/// </summary>
        string DownloadSourceFile(OID fileID, string destFolder, string fileExt);



				string DownloadSourceFileWithName(OID fileID, string destFolder, string fileName);
    }
}
