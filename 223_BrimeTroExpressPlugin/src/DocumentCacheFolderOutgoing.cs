using System;
using System.IO;
using FDOD = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

namespace BrimeTro.Express.Plugin
{
    /// <summary>
    /// Cache folders for sent documents, kept under Documents\OBTELIX\Sent.
    /// </summary>
    internal class DocumentCacheFolderOutgoing : DocumentCacheFolder
    {
        #region constants
        public const string SENT_FOLDER = "Sent";
        #endregion

        #region .ctor
        public DocumentCacheFolderOutgoing()
            : base(SENT_FOLDER)
        {
        }
        #endregion .ctor

        /// <summary>
        /// Same "&lt;date&gt;_Document_&lt;id&gt;" name as the base class, but from a plain string
        /// id. Ensures OBTELIX\Sent exists first and reuses an existing folder.
        /// </summary>
        public string CreateFolder(string xmlID, DateTime creationDate)
        {
            string obtelixDir = _GetOBTELIXFolder();
            string sCreateDate = string.Format("{0:yyyy.MM.dd}", creationDate);
            var obtelixFolder = string.Format(OBTELIX_DOCUMENT_FOLDER_PATTERN, sCreateDate, xmlID);
            var fullObtelixFolder = Path.Combine(obtelixDir, obtelixFolder);
            Directory.CreateDirectory(fullObtelixFolder);
            return fullObtelixFolder;
        }
    }
}
