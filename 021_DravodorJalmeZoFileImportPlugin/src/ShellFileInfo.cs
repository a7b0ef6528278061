/*
 * Reads document metadata for one file through the Windows Shell COM object. Every public property
 * calls _DetectProperties, which on first use loads all seven values together and caches them.
 * Later reads return the cached strings without calling the shell again, so the values reflect the
 * file as it was at the first access.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Shell32;

namespace Dravodor.JalmeZo.FileImport.Plugin
{
    public class ShellFileInfo
    {
        public ShellFileInfo(string fileName)
        {
            _FileName = fileName;
        }

        private string _FileName;
        private bool _PropsDetected;
        public string Title { get { _DetectProperties(); return _Title; } }
        private string _Title;
        public string Subject { get { _DetectProperties(); return _Subject; } }
        private string _Subject;
        public string Comments { get { _DetectProperties(); return _Comments; } }
        private string _Comments;
        public string Categories { get { _DetectProperties(); return _Categories; } }
        private string _Categories;
        public string Company { get { _DetectProperties(); return _Company; } }
        private string _Company;
        public string Authors { get { _DetectProperties(); return _Authors; } }
        private string _Authors;
        public string Tags { get { _DetectProperties(); return _Tags; } }
        private string _Tags;

        //  открывает свойства (метаданные) файла средствами оболочкой Windows
        //  по материалам статьи http://support.microsoft.com/kb/q202450/  
        private void _DetectProperties()
        {
            // The flag is set only after every read completes, so an exception leaves it false and
            // the next property access retries.
            if (_PropsDetected) 
            return;

            Guid CLSID_Shell = new Guid("13709620-C279-11CE-A49E-444553540000");

            Shell32.Shell shellObj = (Shell32.Shell)Activator.CreateInstance(Type.GetTypeFromCLSID(CLSID_Shell));
            // NameSpace opens the containing directory and ParseName finds the item by its bare
            // file name; both parts are split from _FileName.
            Shell32.Folder folderObj = shellObj.NameSpace(Path.GetDirectoryName(_FileName));
            Shell32.FolderItem folderItemObj = folderObj.ParseName(Path.GetFileName(_FileName));

            _Title = folderObj.GetDetailsOf(folderItemObj, 21);
            _Subject = folderObj.GetDetailsOf(folderItemObj, 22);
            _Comments = folderObj.GetDetailsOf(folderItemObj, 24);
            _Company = folderObj.GetDetailsOf(folderItemObj, 33);
            _Authors = folderObj.GetDetailsOf(folderItemObj, 20);
            _Tags = folderObj.GetDetailsOf(folderItemObj, 18);
            _Categories = folderObj.GetDetailsOf(folderItemObj, 23);

            _PropsDetected = true;
        }
    }
}
