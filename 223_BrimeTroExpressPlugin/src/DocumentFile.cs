/*
 * Snapshots a file's path, bare name, byte size and last write time at construction; ToString
 * gives the bare name.
 */
using System;
using System.IO;

namespace BrimeTro.Express.Plugin
{
    internal class DocumentFile
    {
        public DocumentFile(string fullFileName)
        {
            FullFileName = fullFileName;
            FileName = Path.GetFileName(fullFileName);

            // Read once here, so later disk changes are not seen; Length throws for a missing
            // file.
            var fileInfo = new FileInfo(fullFileName);
            Size = fileInfo.Length;
            ModificationDate = fileInfo.LastWriteTime;
        }

        public string FullFileName { get; private set; }
        public string FileName { get; private set; }
        public long Size { get; private set; }
        public DateTime ModificationDate { get; private set; }

        public override string ToString()
        {
            return FileName;
        }
    }
}
