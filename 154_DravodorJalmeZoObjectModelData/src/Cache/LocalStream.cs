/*
 * Wraps a cached stream so that closing only marks it closed and leaves the underlying stream open
 * for reuse. Any operation that could change the content sets Dirty. Setting Closed to false
 * reopens the wrapper and rewinds the underlying stream, and CloseDownlevelStream is what finally
 * disposes it. While closed, every member other than Dirty, Closed and the close and dispose
 * methods throws ObjectDisposedException.
 */
using System;
using System.IO;

namespace Dravodor.JalmeZo.ObjectModel.Data.Cache
{
    internal class LocalStream : Stream
    {
        private Stream _Stream;
        private bool _Dirty;
        /// <summary>
        /// When this is false, writes and moves to or past the end throw InvalidOperationException
        /// instead of marking the stream dirty.
        /// </summary>
        private bool _AllowWrite;
        private bool _Closed;
        public LocalStream(Stream downLevelStream)
        {
            _Stream = downLevelStream;
            _AllowWrite = true;
        }
        public override bool CanRead
        {
            get
            {
                _ValidateClosed();
                return true;
            }
        }
        public override bool CanSeek
        {
            get
            {
                _ValidateClosed();
                return true;
            }
        }
        public override bool CanWrite
        {
            get
            {
                _ValidateClosed();
                return _AllowWrite;
            }
        }
        public override void Flush()
        {
            _ValidateClosed();
            _Stream.Flush();
            // do not clear _Dirty
        }
        public override long Length
        {
            get
            {
                _ValidateClosed();
                return _Stream.Length;
            }
        }
        public override long Position
        {
            get
            {
                _ValidateClosed();
                return _Stream.Position;
            }
            set
            {
                _ValidateClosed();
                // A position at or past the end counts as a change, because a later write there
                // extends the content. The end itself counts too, so moving to Length in order to
                // append marks the stream dirty.
                if (value >= Length) _ValidateWrite();
                _Stream.Position = value;
            }
        }
        public override int Read(byte[] buffer, int offset, int count)
        {
            _ValidateClosed();
            return _Stream.Read(buffer, offset, count);
        }
        public override long Seek(long offset, SeekOrigin origin)
        {
            _ValidateClosed();
            switch (origin)
            {
                case SeekOrigin.Begin:
                    if (offset >= Length) _ValidateWrite();
                    break;
                case SeekOrigin.Current:
                    // For example, with Length 10 and Position 8, an offset of 2 reaches 10 and
                    // marks the stream dirty, while an offset of 1 does not.
                    if (offset + Position >= Length) _ValidateWrite();
                    break;
                case SeekOrigin.End:
                    // Zero or any positive offset from End lands at or past the end of the
                    // content, while a negative offset stays inside it.
                    if (offset >= 0) _ValidateWrite();
                    break;
            }
            return _Stream.Seek(offset, origin);
        }
        public override void SetLength(long value)
        {
            _ValidateClosed();
            // Setting the same length is not a change and leaves Dirty as it is.
            if (value != Length) _ValidateWrite();
            _Stream.SetLength(value);
        }
        public override void Write(byte[] buffer, int offset, int count)
        {
            _ValidateClosed();
            _ValidateWrite();
            _Stream.Write(buffer, offset, count);
        }
        /// <summary>
        /// This hides Stream.Dispose(). Like Close, it does nothing when the stream is already closed.
        /// </summary>
        public void Dispose()
        {
            if (!_Closed)
                Close();
        }
        public override void Close()
        {
            Dispose(true);
        }
        public bool Dirty
        {
            get { return _Dirty; }
            set { _Dirty = value; }
        }
        public bool Closed
        {
            get { return _Closed; }
            set
            {
                // Reopening rewinds so that the next reader starts at the beginning of the cached
                // content.
                if (!value) _Stream.Position = 0;
                _Closed = value;
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (_Closed) return;
            // The wrapper is flushed, but the underlying stream stays open; the closed check above
            // makes repeated Close calls do nothing.
            if (CanWrite) Flush();
            _Closed = true;
        }
        public void CloseDownlevelStream()
        {
            // The wrapper is marked closed first, so later calls fail with ObjectDisposedException
            // rather than reaching _Stream.
            _Closed = true;
            TemplateLibrary.Disposable.TryDisposeAndClear(ref _Stream);
        }
        private void _ValidateWrite()
        {
            if (_AllowWrite) _Dirty = true;
            else throw new InvalidOperationException();
        }
        private void _ValidateClosed()
        {
            if (_Closed) throw new ObjectDisposedException(typeof(Stream).Name);
        }
    }
}
