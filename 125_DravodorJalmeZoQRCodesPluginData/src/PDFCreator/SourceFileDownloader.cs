/*
 * Downloads a stored attachment into a folder through Attach.DownloadAttach and returns the path
 * that call reports. DownloadSourceFile names the copy with a dash-free GUID plus the given
 * extension, so repeated downloads of one file land in separate files; DownloadSourceFileWithName
 * keeps the name the caller passes.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;

namespace Dravodor.JalmeZo.QRCodes.Plugin.Data.PDFCreator
{
    public class SourceFileDownloader : ISourceFileDownloader
    {
        IObjectDataManager _Obj;

        public SourceFileDownloader(IObjectDataManager obj)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
        }


        public string DownloadSourceFile(OID fileID, string destFolder, string fileExt)
        {
            string resFileName = Guid.NewGuid().ToString().Replace("-", string.Empty) + fileExt;
            return Attach.DownloadAttach(_Obj, fileID, destFolder, resFileName, 0);
        }

        public string DownloadSourceFileWithName(OID fileID, string destFolder, string fileName)
        {
            return Attach.DownloadAttach(_Obj, fileID, destFolder, fileName, 0);
        }
    }
}
