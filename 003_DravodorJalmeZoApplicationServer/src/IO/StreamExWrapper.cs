/*
 * Adapts any Stream to the StreamEx contract by delegating to the wrapped stream. When the wrapped
 * stream is itself a StreamEx, Progress, ReadData, WriteData and WriteDataComplete forward to it;
 * when it is also a remoting transparent proxy, Read and Write go through ReadData and WriteData
 * too, so each call is one bulk transfer. Disposal nulls the inner stream, which
 * _EnsureNotDisposed checks at the start of most members. AddRef and RemoveRef count client
 * references and dispose on the last release, while LifeTime maps onto the remoting lease.
 */
using System;
using System.IO;
using System.Threading;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.ComponentModel;

namespace Dravodor.JalmeZo.ApplicationServer.IO
{
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class StreamExWrapper : StreamEx
	{

		/// <summary>
		/// The wrapped stream; Dispose(bool) sets it to null, and that null is the disposed marker
		/// read by _EnsureNotDisposed.
		/// </summary>
		private Stream _Stream;
		/// <summary>
		/// Non-null when the wrapped stream is a StreamEx, local or remote; the iterator members
		/// forward to it instead of emulating on plain Stream calls.
		/// </summary>
		private StreamEx _StreamEx;
		/// <summary>
		/// Same object as _StreamEx but set only for a transparent proxy; Read and Write use it to
		/// move whole chunks through ReadData and WriteData.
		/// </summary>
		private StreamEx _StreamExFromDataOptimizationView;
		/// <summary>
		/// Capability flags cached on first query; CanSeek and CanWrite keep answering from the
		/// cache after dispose, while CanRead checks disposal first and then reports false.
		/// </summary>
		private bool? _CanRead;
		private bool? _CanSeek;
		private bool? _CanWrite;

		public StreamExWrapper(Stream stream)
		{
            // Parameter verification
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            // Use given stream
			_Stream = stream;

			// Support for remote optimized streams
			_StreamEx = stream as StreamEx;
			// IsTransparentProxy is true only for an object reached through remoting, so a local
			// StreamEx keeps the plain Read and Write path.
			if (_StreamEx != null && RemotingServices.IsTransparentProxy(stream))
			{
				_StreamExFromDataOptimizationView = _StreamEx;
			}
		}

		/// <summary>
		/// Ensures that the stream isn't disposed.
		/// </summary>
		private void _EnsureNotDisposed()
		{
			if (_Stream == null)
				throw new ObjectDisposedException(typeof(StreamExWrapper).Name);
		}

        #region Stream overrides

        public override bool CanRead
        {
            get
            {
                // Any exception, including the ObjectDisposedException raised after dispose,
                // becomes false instead of propagating.
                try
                {
                    _EnsureNotDisposed();
					if (_CanRead == null)
						_CanRead = _Stream.CanRead;
					return (bool)_CanRead;
                }
                catch
                {
                    return false;
                }
            }
        }

        public override bool CanSeek
        {
            get
            {
                // If the flag was never cached before dispose, _Stream is null, the access throws,
                // and the catch turns that into false.
                try
                {
                    // Need to avoid calling _EnsureNotDisposed() here because the property
                    // is queried even after the stream is disposed.
                    if (_CanSeek == null)
						_CanSeek = _Stream.CanSeek;
					return (bool)_CanSeek;
                }
                catch
                {
                    return false;
                }
            }
        }

        public override bool CanWrite
        {
            get
            {
                try
                {
                    // Need to avoid calling _EnsureNotDisposed() here because the property
                    // is queried even after the stream is disposed.
                    if (_CanWrite == null)
						_CanWrite = _Stream.CanWrite;
					return (bool)_CanWrite;
                }
                catch
                {
                    return false;
                }
            }
        }

        public override void Flush()
        {
            _EnsureNotDisposed();
			_Stream.Flush();
        }

        public override long Length
        {
            get
            {
                _EnsureNotDisposed();
				return _Stream.Length;
            }
        }
		
        public override long Position
        {
            get
            {
                _EnsureNotDisposed();
				return _Stream.Position;
            }
            set
            {
                _EnsureNotDisposed();
				_Stream.Position = value;
            }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            _EnsureNotDisposed();
			if (_StreamExFromDataOptimizationView != null)
			{
                // Arguments are checked here because this path never reaches the inner stream's
                // own Read checks.
                _ValidateBufferOffsetCountArguments(buffer, offset, count);
				// Do not read more than available
				byte[] data = _StreamExFromDataOptimizationView.ReadData(count);
				// A null or empty chunk returns 0, the Stream signal for end of data; otherwise
				// the chunk is copied to buffer from offset, e.g. 300 bytes fill buffer[offset]
				// through buffer[offset + 299].
				if (data == null || data.Length == 0)
					return 0;
				Buffer.BlockCopy(data, 0, buffer, offset, data.Length);
				return data.Length;
			}
			return _Stream.Read(buffer, offset, count);
        }

        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            _EnsureNotDisposed();
			return _Stream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            _EnsureNotDisposed();
			_Stream.SetLength(value);
        }

		/// <summary>
		/// Validates the <paramref name="buffer"/>, <paramref name="offset"/> 
		/// arguments.
		/// </summary>
		/// <param name="buffer">The data buffer.</param>
		/// <param name="offset">The offset in the buffer.</param>
		/// <param name="count">The byte count.</param>
		/// <exception cref="ArgumentNullException"><paramref name="buffer"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Invalid <paramref name="offset"/> or <paramref name="count"/>.</exception>
		private static void _ValidateBufferOffsetCountArguments(byte[] buffer, int offset, int count)
		{
			if (buffer == null)
				throw new ArgumentNullException("buffer");
			// Rejects a request running past the end of the buffer, e.g. a 100-byte buffer with
			// offset 90 and count 20.
			if ((buffer.Length - offset) < count)
				throw new ArgumentOutOfRangeException("offset, count");
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			_EnsureNotDisposed();
			if (_StreamExFromDataOptimizationView != null)
			{
                _ValidateBufferOffsetCountArguments(buffer, offset, count);

				// Don't write empty data
				if (count == 0)
					return;

				// Write entire buffer
				if (offset == 0 && count == buffer.Length)
				{
					_StreamExFromDataOptimizationView.WriteData(buffer);
					return;
				}

				// Copy slice of buffer to new buffer
				byte[] new_buffer = new byte[count];
 				// WriteData takes whole arrays only, so a slice is copied into an array of exactly
 				// count bytes; e.g. offset 10 and count 20 copy buffer[10] through buffer[29].
 				Buffer.BlockCopy(buffer, offset, new_buffer, 0, count);
				
				// Write the slice of the buffer
				_StreamExFromDataOptimizationView.WriteData(new_buffer);
				return;
			}

			// Final option: use built-in Write functionality
			_Stream.Write(buffer, offset, count);
		}

        #endregion // #regions Stream overrides

        #region IStreamIterator iface support

        public override float Progress
        {
            get
            {
                _EnsureNotDisposed();
                if (_StreamEx != null)
                {
                    return _StreamEx.Progress;
                }
                // Integer percentage of Position over Size; for example 512 of 2048 bytes gives
                // 25. A zero Size reports 100, as there is nothing left to transfer.
                long size = Size;
                if (size == 0)
                    return 100;
                return Position * 100 / size;
            }
        }

        public override byte[] ReadData(int Size)
        {
            _EnsureNotDisposed();
            if (_StreamEx != null)
            {
                return _StreamEx.ReadData(Size);
            }
            // The fallback path caps one bulk at 268435456 bytes (256 MiB) before allocating the
            // array.
            int MaxBulkSize = 268435456;
            if (Size > MaxBulkSize)
                throw new System.ArgumentOutOfRangeException("Size more than " + MaxBulkSize.ToString() + " bytes.");
            byte[] bytes = new byte[Size];
            int read = _Stream.Read(bytes, 0, Size);
            // A short read shrinks the array to the bytes actually read, e.g. asking 4096 with 100
            // left returns 100 bytes; at end of stream the array is empty.
            System.Array.Resize<byte>(ref bytes, read);
            return bytes;
        }

        public override long Size
        {
            get
            {
                _EnsureNotDisposed();
                return _Stream.Length;
            }
            set
            {
                _EnsureNotDisposed();
                _Stream.SetLength(value);
            }
        }

        public override void WriteData(byte[] Bulk)
        {
            _EnsureNotDisposed();
            if (_StreamEx != null)
            {
                _StreamEx.WriteData(Bulk);
                return;
            }
            _Stream.Write(Bulk, 0, Bulk.Length);
        }

        public override void WriteDataComplete()
        {
            _EnsureNotDisposed();
            if (_StreamEx != null)
            {
                _StreamEx.WriteDataComplete();
                return;
            }

            // Truncates at the current position so a shorter rewrite drops the old tail, e.g.
            // writing 10 bytes from position 0 over a 50-byte stream leaves a length of 10.
            _Stream.SetLength(_Stream.Position);
            _Stream.Flush();
        }

        #endregion // #region IStreamIterator iface support

        #region XInterface iface support

        public override void AddRef()
        {
            // Interlocked keeps concurrent remote calls from losing increments.
            Interlocked.Increment(ref ClientReferencesCount);
        }

        /// <summary>
        /// Starts at 1 for the creator's reference; e.g. one AddRef followed by two RemoveRef calls
        /// reaches 0 and disposes the stream.
        /// </summary>
        private int ClientReferencesCount = 1;

        public override int LifeTime
        {
            // Reports the lease's renew-on-call time in whole seconds, dropping any fraction.
            get
            {
                // Determine how long the lifetime will be
                return (int)((ILease)InitializeLifetimeService()).RenewOnCallTime.TotalSeconds;
            }
            set
            {
                ILease lease = (ILease)InitializeLifetimeService();
                // Once the lease is past its initial state only a positive value has an effect,
                // renewing it by that many seconds. Before that, a negative value zeroes the
                // initial lease time and zero or more sets the renew-on-call time.
                if (lease.CurrentState != LeaseState.Initial)
                {
                    if (value > 0)
                        lease.Renew(TimeSpan.FromSeconds(value));
                }
                else if (value < 0)
                    lease.InitialLeaseTime = TimeSpan.Zero;
                else
                    lease.RenewOnCallTime = TimeSpan.FromSeconds(value);
            }
        }

        public override void Destroy()
        {
            // base.Dispose() ends in the Dispose(bool) override below and closes the inner stream
            // whatever the reference count is.
            base.Dispose();
        }

        public override void RemoveRef()
        {
            if (Interlocked.Decrement(ref ClientReferencesCount) == 0)
            {
                base.Dispose();
            }
        }

        #endregion // #region XInterface iface support

        #region IPingable iface support

        public override void OnewayPing()
        {
        }

        public override void Ping()
        {
        }

        #endregion // #region IPingable iface support

        #region Dispose support

        /// <summary>
        /// Only explicit disposal releases the inner stream; clearing all three references makes
        /// later members that call _EnsureNotDisposed throw ObjectDisposedException.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_Stream != null)
                {
                    _Stream.Dispose();
                    _Stream = null;
                }
				_StreamEx = _StreamExFromDataOptimizationView = null;
            }

            base.Dispose(disposing);
        }
        #endregion // #region Dispose support
    }
}
