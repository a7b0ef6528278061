/*
 * Writes the raw request and response JSON of a receive call into a fresh per-call folder under
 * EDI\Received. The folder name carries a suffix chosen from the document types found in the
 * response.
 */
using System;
using System.IO;
using Dravodor.JalmeZo.ExternalModules.EDI.Core;
using Dravodor.JalmeZo.ExternalModules.EDI.Department;
using File = System.IO.File;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Logging
{
    internal class RecieveLogger : BaseLogger, IRecieveLogger
    {
        const string _FOLDER_MAIN = @"EDI\Received";

        public RecieveLogger()
        {
        }

        protected override string _FolderMain => _FOLDER_MAIN;

        public void Log(IDepartmentInfo department, string jsonRequest, string jsonResponse, Core.Document[] documents)
        {
            if (department == null)
                throw new ArgumentNullException(nameof(department));

            // A null or empty array throws ArgumentNullException, so only responses that carry
            // documents get logged.
            if (documents == null || documents.Length == 0)
                throw new ArgumentNullException(nameof(documents));

            // The suffix must be known before the folder is created, because it is part of the
            // folder name.
            var suffix = _GetDocsAndKvtSuffix(documents);
            var folderWithCallGuid = _GetFolderForCurrentCall(department.Edrpou, suffix);
            // Each call writes request.json and response.json into its own new folder.
            File.WriteAllText(Path.Combine(folderWithCallGuid, REQUEST_FILE_NAME), jsonRequest);
            File.WriteAllText(Path.Combine(folderWithCallGuid, RESPONSE_FILE_NAME), jsonResponse);
        }

        private string _GetDocsAndKvtSuffix(Core.Document[] documents)
        {
            bool hasKVT = false;
            bool hasDocs = false;

            foreach (var doc in documents)
            {
                if (doc != null)
                {
                    // DocType "1" selects _Doc and "2" selects _Kvt; both together give
                    // _Doc_and_Kvt, and other types or all-null entries give no suffix.
                    if (doc.DocType == "1")
                        hasDocs = true;
                    if (doc.DocType == "2")
                        hasKVT = true;
                }
            }

            // если все ок
            if (hasKVT && hasDocs)
            {
                return SUFFIX_DOC_AND_KVT;
            }

            // есть только квитки, без документов
            if (hasKVT)
            {
                return SUFFIX_KVT;
            }

            // есть только документы, без квиточков
            if (hasDocs)
            {
                return SUFFIX_DOC;
            }

            return string.Empty;
        }
    }
}
