/*
 * Binds a record set to one file path: the constructor stores the path and loads it, each later
 * Load replaces the path, and the parameterless Save writes back to it. The file properties query
 * the file system on every read, so they show what is on disk rather than what is loaded.
 */
using System;
using System.IO;
using Dravodor.TemplateLibrary.IO;

namespace Dravodor.FAB.Management
{
    public class FABFile : FABRecords
    {
        private string _FilePath;

        public FABFile(string fileName) 
        {
            _FilePath = fileName;
            Load(fileName);
        }

        public bool Save()
        {
            return Save(_FilePath);
        }
        public override void Load(string filePath)
        {            
            _FilePath = filePath; 
            base.Load(filePath);
        }

        public DateTime LastModificationTime { get { return File.GetLastWriteTimeUtc(_FilePath); } }

        public string Name { get { return Path.GetFileNameWithoutExtension(_FilePath); } }

        public long Size { get { return new FileInfo(_FilePath).Length; } }

        public string FilePath { get { return _FilePath; } }

        public string FileName { get { return Path.GetFileName(_FilePath); } }

        public string DirectoryPath { get { return Path.GetDirectoryName(_FilePath); } }

        public string FileMD5Hash { get { return FileHelper.GetMD5HashFromFile(_FilePath); } }
    }
}
