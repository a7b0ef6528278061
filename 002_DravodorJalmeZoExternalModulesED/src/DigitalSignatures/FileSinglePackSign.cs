/*
 * Represents one downloaded .p7s signature file, recording its temporary path and its original
 * name. The file bytes are read lazily on the first access to FileBody and kept in memory. A lock
 * ensures that concurrent callers read the file at most once.
 */
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.EDI.DigitalSignatures {
    internal class FileSinglePackSign {

        public const string P7S_EXT = ".p7s";

        public FileSinglePackSign(string fullFileName, string originalFileName) {

            FullP7sTempFileName = fullFileName;            
            OriginalFileName    = originalFileName;
            // The original name with ".p7s" appended, e.g. "act.pdf" becomes "act.pdf.p7s".
            OriginalFileNameP7s = originalFileName + P7S_EXT;
        }

        public DS.OID FileID { get; set; }

        public string FullP7sTempFileName { get; private set; }
        public string OriginalFileName    { get; private set; }
        public string OriginalFileNameP7s { get; private set; }

        private byte[] _FileBody;
        private object _LockRoot = new object();
        public void LoadBody() {
            lock (_LockRoot) {
                // After a successful read the bytes are cached, so later changes to the temp file
                // are not seen; a failed read leaves the field null, and the next call reads
                // again.
                if (_FileBody == null) {                    
                    _FileBody = System.IO.File.ReadAllBytes(FullP7sTempFileName);
                }
            }
        }
        public byte[] FileBody {
            get {
                LoadBody();
                return _FileBody;
            }
        }
    }
}
