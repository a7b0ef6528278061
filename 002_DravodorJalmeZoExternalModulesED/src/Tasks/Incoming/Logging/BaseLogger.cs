/*
 * Base for loggers that write files into a per-call folder. _FolderForLogging creates the root
 * folder under CommonApplicationData from the subclass's _FolderMain the first time it is read,
 * then caches it. _GetFolderForCurrentCall creates a day folder and a per-call subfolder beneath
 * that root and returns the subfolder's full path.
 */
using System;
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Tasks.Incoming.Logging
{
    internal abstract class BaseLogger
    {
        public const string SUFFIX_DOC = "_Doc";
        public const string SUFFIX_KVT = "_Kvt";
        public const string SUFFIX_DOC_AND_KVT = "_Doc_and_Kvt";

        public const string REQUEST_FILE_NAME = "request.json";
        public const string RESPONSE_FILE_NAME = "response.json";

        private string _Folder = null;

        protected virtual string _FolderMain => throw new NotSupportedException();

        protected string _GetFolderForCurrentCall(string departmentEdrpou, string suffix)
        {
            string mainFolder = _FolderForLogging;
            DateTime now = DateTime.Now;
            // Layout is root\yyyy.MM.dd\HH_mm_ss_<edrpou><suffix>; a call at 14:05:09 for EDRPOU E
            // with suffix _Kvt gets folder 14_05_09_E_Kvt.
            var format = $"{now:yyyy.MM.dd}";

            var currDayFolder = Directory.CreateDirectory(Path.Combine(mainFolder, format));

            string subFolder = $"{now:HH_mm_ss}_{departmentEdrpou}{suffix}";
            var full = Path.Combine(currDayFolder.FullName, subFolder);

            // Two calls in the same second for the same department and suffix would collide, so
            // the second one gets a hyphen-free GUID inserted before the suffix.
            if (Directory.Exists(full))
            {
                var guid = Guid.NewGuid().ToString().Replace("-", string.Empty);
                subFolder = $"{now:HH_mm_ss}_{departmentEdrpou}_{guid}{suffix}";
                full = Path.Combine(currDayFolder.FullName, subFolder);
            }

            var x = Directory.CreateDirectory(full);
            return x.FullName;
        }

        protected string _FolderForLogging
        {
            get
            {
                // The lock makes concurrent first reads create and cache the root only once per
                // instance.
                lock (_LockRoot)
                {
                    if (_Folder != null)
                    {
                        return _Folder;
                    }
                    
                    var folderApp = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    // Root is CommonApplicationData\Dravodor-On-Line\<_FolderMain>; a subclass that
                    // does not override _FolderMain throws NotSupportedException here.
                    var driOut = Directory.CreateDirectory(Path.Combine(folderApp, "Dravodor-On-Line", _FolderMain));
                    _Folder = driOut.FullName;
                    return _Folder;
                }
            }
        }

        protected object _LockRoot = new object();
    }
}
