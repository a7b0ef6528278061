using System;
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MSSQL
{
	/// <summary>
	/// Wraps the stream of a binary property and keeps it from being read when the
	/// UpdateBinaryProperties row said reading is not allowed; writing and seeking pass through.
	/// </summary>
	internal class StreamReadAccessControl : Stream
	{
		private readonly Stream _Stream;
		private readonly bool _ReadAllowed;

		public StreamReadAccessControl(Stream stream, bool readAllowed)
		{
			_Stream = stream;
			_ReadAllowed = readAllowed;
		}

		public override bool CanRead { get { return _ReadAllowed && _Stream.CanRead; } }
		public override bool CanSeek { get { return _Stream.CanSeek; } }
		public override bool CanWrite { get { return _Stream.CanWrite; } }
		public override long Length { get { return _Stream.Length; } }

		public override long Position
		{
			get { return _Stream.Position; }
			set { _Stream.Position = value; }
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			if (!_ReadAllowed)
				throw new NotSupportedException();
			return _Stream.Read(buffer, offset, count);
		}

		public override void Write(byte[] buffer, int offset, int count) { _Stream.Write(buffer, offset, count); }
		public override long Seek(long offset, SeekOrigin origin) { return _Stream.Seek(offset, origin); }
		public override void SetLength(long value) { _Stream.SetLength(value); }
		public override void Flush() { _Stream.Flush(); }

		public override void Close()
		{
			_Stream.Close();
			base.Close();
		}
	}
}
