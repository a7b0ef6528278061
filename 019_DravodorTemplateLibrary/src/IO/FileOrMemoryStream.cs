using System;
using System.IO;

namespace Dravodor.TemplateLibrary.IO
{
    /// <summary>
    /// Keeps its data in memory up to maxSizeOnMemory bytes; a write or SetLength beyond that moves
    /// the data to a file at path and goes on there. The file is deleted on close only when
    /// deleteFileOnClose is set.
    /// </summary>
    public class FileOrMemoryStream : Stream
    {
        private readonly string _Path;
        private readonly int _MaxSizeOnMemory;
        private readonly bool _DeleteFileOnClose;
        private Stream _Stream = new MemoryStream();
        private bool _OnFile;

        public FileOrMemoryStream(string path, int maxSizeOnMemory, bool deleteFileOnClose)
        {
            _Path = path;
            _MaxSizeOnMemory = maxSizeOnMemory;
            _DeleteFileOnClose = deleteFileOnClose;
        }

        private Stream _Current
        {
            get
            {
                if (_Stream == null)
                    throw new ObjectDisposedException(GetType().FullName);
                return _Stream;
            }
        }

        private void _MoveToFileIfOver(long length)
        {
            if (_OnFile || length <= _MaxSizeOnMemory)
                return;
            Stream memory = _Current;
            var file = new FileStream(_Path, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            long position = memory.Position;
            memory.Position = 0;
            memory.CopyTo(file);
            file.Position = position;
            memory.Dispose();
            _Stream = file;
            _OnFile = true;
        }

        public override bool CanRead { get { return _Stream != null; } }
        public override bool CanSeek { get { return _Stream != null; } }
        public override bool CanWrite { get { return _Stream != null; } }
        public override long Length { get { return _Current.Length; } }

        public override long Position
        {
            get { return _Current.Position; }
            set { _Current.Position = value; }
        }

        public override void Flush()
        {
            _Current.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return _Current.Read(buffer, offset, count);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return _Current.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            _MoveToFileIfOver(value);
            _Current.SetLength(value);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _MoveToFileIfOver(_Current.Position + count);
            _Current.Write(buffer, offset, count);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _Stream != null)
            {
                _Stream.Dispose();
                _Stream = null;
                if (_OnFile && _DeleteFileOnClose)
                    File.Delete(_Path);
            }
            base.Dispose(disposing);
        }
    }
}
