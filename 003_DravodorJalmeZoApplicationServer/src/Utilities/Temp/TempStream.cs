/*
 * Creates an empty temporary file at construction. The file is opened read-write on the first
 * Stream access, and that same stream is returned afterwards. Dispose closes the stream and
 * deletes the file.
 */
using System;
using System.IO;

using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Utilities.Temp
{
    public class TempStream : IDisposable
    {
        public TempStream()
        {
            this._Path = Path.GetTempFileName();
        }

        private string _Path = null;
        private Stream _Stream = null;
        public System.IO.Stream Stream 
        {
            get { return this._Stream == null ? this._Stream = File.Open(this._Path, FileMode.Open, FileAccess.ReadWrite) : this._Stream; }
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Disposable.TryDisposeAndClear<Stream>(ref this._Stream);
                // Any failure to delete is swallowed, so it never escapes Dispose.
                try { File.Delete(this._Path); }
                catch { }
            }
        }

        #endregion
    }
}
