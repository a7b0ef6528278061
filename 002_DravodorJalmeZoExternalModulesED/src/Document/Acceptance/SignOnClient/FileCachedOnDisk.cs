/*
 * Downloads one attachment into a given folder on first use and remembers the local path. Reading
 * FullFileName or calling Prepare triggers the download once; both take the same lock, so
 * concurrent callers wait and later calls reuse the stored path. Prepare also records the
 * attachment's long file name in FileNameReal.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using System;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.EDI.Document.Acceptance.SignOnClient
{
    internal class FileCachedOnDisk
    {
        private IObjectDataManager _Obj;
        private string _FullFileName;

        private object _LockRoot = new object();

        public FileCachedOnDisk(IObjectDataManager obj, DS.OID fileID, string folder)
        {
            _Obj = obj ?? throw new ArgumentNullException("obj");
            ID = fileID;
            Folder = folder;
        }

        public DS.OID ID { get; private set; }
        public string Folder { get; private set; }

        public string FileNameReal { get; private set; }

        public string FullFileName
        {
            get
            {
                lock (_LockRoot)
                {
                    if (!string.IsNullOrEmpty(this._FullFileName))
                    {
                        return this._FullFileName;
                    }

                    this.Prepare();
                    return this._FullFileName;
                }
            }
        }

        public void Prepare()
        {
            lock (_LockRoot)
            {
                if (!string.IsNullOrEmpty(_FullFileName))
                    return;

                // Each value is used only when its returned tag matches the requested one. A
                // missing extension gives a name that is just the ID, and a missing long name
                // leaves FileNameReal null.
                var props = _Obj.GetProperties(ID, Attachment.PR_ATTACH_EXTENSION, Attachment.PR_ATTACH_LONG_FILENAME);
                if (props == null)
                {
                    throw new ObjectNotExists(ID.ToStringRepresentation());
                }

                string ext = string.Empty;
                if (props[0].PropertyTag.IsEquals(Attachment.PR_ATTACH_EXTENSION))
                {
                    ext = props[0].Value.GetstrVal();
                }

                if (props[1].PropertyTag.IsEquals(Attachment.PR_ATTACH_LONG_FILENAME))
                {
                    FileNameReal = props[1].Value.GetstrVal();
                }


                // The local name is the ID string followed directly by the extension value, with
                // no separator added.
                string fileName = ID.ToStringRepresentation() + ext;
                string fullFileName = Attach.DownloadAttach(_Obj, ID, Folder, fileName, 0);
                _FullFileName = fullFileName;
            }
        }
    }
}
