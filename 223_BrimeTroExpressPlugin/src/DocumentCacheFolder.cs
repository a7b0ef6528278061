/*
 * Locates and creates per-document cache directories on disk for a subfolder that a derived class
 * supplies. _GetOBTELIXFolder resolves the user's Documents folder and ensures OBTELIX\<subfolder>
 * exists beneath it. The other two methods take such a home folder path as an argument.
 * _DocumentCacheFolderExists finds a document's folder by attachment ID whatever its date prefix,
 * and _CreateDocumentCacheFolder makes a new dated one.
 */
using System;
using DS;
using System.IO;

namespace BrimeTro.Express.Plugin
{
    /// <summary>
    /// Base for per-document cache folders under Documents\OBTELIX\&lt;subfolder&gt;, one folder per
    /// document, named "&lt;date&gt;_Document_&lt;id&gt;".
    /// </summary>
    internal abstract class DocumentCacheFolder
    {
        #region constants
        public const string OBTELIX_FOLDER_NAME = "OBTELIX";
        /// <summary>
        /// The leading wildcard stands in for the date prefix, so a lookup finds a document's
        /// folder whichever day it was created on.
        /// </summary>
        public const string OBTELIX_FIND_FOLDER_PATTERN = "*_Document_{0}";
        public const string FILES_DIR_NAME = "Files";
        public const string OBTELIX_DOCUMENT_FOLDER_PATTERN = "{0}_Document_{1}";
        #endregion

        #region members
        /// <summary>
        /// Subfolder name under OBTELIX; it is never null and is fixed at construction.
        /// </summary>
        private string _SubFolder;
        #endregion members

        #region .ctor
        public DocumentCacheFolder(string subFolder)
        {
            _SubFolder = subFolder ?? throw new ArgumentNullException("subFolder");
        }
        #endregion .ctor

        protected string _GetOBTELIXFolder()
        {
            string tmpDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            // An empty path means the Personal special folder is unavailable, so there is nowhere
            // to put the cache.
            if (string.IsNullOrEmpty(tmpDir))
                throw new ApplicationException(Resource.UnableToLocateMyDocumentsFolder);

            // E.g. Documents\OBTELIX\Sent for outgoing items. CreateDirectory also creates a missing
            // OBTELIX parent.
            string obtelixDir = Path.Combine(tmpDir, OBTELIX_FOLDER_NAME, _SubFolder);
            if (!Directory.Exists(obtelixDir))
                Directory.CreateDirectory(obtelixDir);

            return obtelixDir;
        }

        protected bool _DocumentCacheFolderExists(string cacheHomeFolder, DS.OID xmlAttachID, out string folderName)
        {
            folderName = null;
            var folderPattern = string.Format(OBTELIX_FIND_FOLDER_PATTERN, xmlAttachID.ToStringRepresentation());
            var dirEnum = Directory.EnumerateDirectories(cacheHomeFolder, folderPattern);
            if (dirEnum == null)
                return false;

            // Returns the first match and stops. If folders with different date prefixes exist for
            // one ID, the file system's enumeration order decides which one is reported.
            foreach (var item in dirEnum)
            {
                folderName = item;
                return true;
            }

            return false;
        }

        protected string _CreateDocumentCacheFolder(string cacheHomeFolder, DS.OID xmlAttachID, DateTime creationDate)
        {
            // The dots in yyyy.MM.dd are literal characters, so the prefix does not depend on
            // culture date separators and sorts chronologically by name.
            string sCreateDate = string.Format("{0:yyyy.MM.dd}", creationDate);
            var obtelixFolder = string.Format(OBTELIX_DOCUMENT_FOLDER_PATTERN, sCreateDate,
                xmlAttachID.ToStringRepresentation());
            var fullObtelixFolder = Path.Combine(cacheHomeFolder, obtelixFolder);
            // CreateDirectory does not fail when the folder already exists, so repeating a call
            // with the same ID and date returns the same path.
            Directory.CreateDirectory(fullObtelixFolder);
            return fullObtelixFolder;
        }
    }
}
