/*
 * Replays a receive from JSON files in a folder instead of calling the service. Perform takes the
 * first *.json file the directory enumeration yields and parses it with Request.RcvFromJsonFile.
 * It returns that file's documents and last version, then renames the file to .bak so a later call
 * moves on to another file. With no JSON file present it returns an empty result.
 */
using System.Net.Http;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using System.IO;
using File = System.IO.File;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Downloader
{
    internal class IncomingDocumentsDownloaderForDebugJson
            : IIncomingDocumentsDownloader // класс для отладки json
    {
        private string _Folder;
        private HttpClient _HttpClient;

        public IncomingDocumentsDownloaderForDebugJson(
            string folder,
            HttpClient httpClient)
        {
            _Folder = folder;
            _HttpClient = httpClient;
        }

        public DocumentsForDepartment Perform(
            IDepartmentInfo department,
            RecordWithUniq[] priorityRecordsForAck)
        {
            string mostFreshFile = null;

            foreach (var file in Directory.EnumerateFiles(_Folder, "*.json"))
            {
                mostFreshFile = file;
                break;
            }

            DocumentsForDepartment result = new DocumentsForDepartment();

            if (mostFreshFile == null)
            {
                return result;
            }

            Core.Document[] documents;
            long lastDocVer;
            string errorMessage;
            bool hasMore;

            int code = Request.RcvFromJsonFile(mostFreshFile, out documents, out lastDocVer, out errorMessage,
                out hasMore);

            // A nonzero code throws before the rename, leaving the file in place under its .json
            // name.
            if (code != 0)
            {
                throw new System.InvalidOperationException(string.Format("{0} ({1})", errorMessage, code));
            }

            result.DocumentsForDownload = documents;
            result.LastDocVer = lastDocVer;
            result.Creds = new DepartmentCreds("dummy edrpou", "dummy cryptCert", "dummy cryptKey", "dummy pass",
                new Request(department.URL, _HttpClient));

            var safeDeleted = Path.ChangeExtension(mostFreshFile, ".bak");
            // File.Move throws IOException if a .bak file with that name already exists.
            File.Move(mostFreshFile, safeDeleted);

            return result;
        }
    }
}
