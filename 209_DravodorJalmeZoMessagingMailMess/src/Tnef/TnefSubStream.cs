using System;
using System.IO;

namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tnef
{
	/// <summary>
	/// A read-only window on part of a seekable stream; it seeks the shared stream on every read,
	/// and disposing it leaves that stream open.
	/// </summary>
	internal class TnefSubStream : Stream
	{
		private readonly Stream _Base;
		private readonly long _Start;
		private readonly long _Length;
		private long _Position;

		public TnefSubStream(Stream baseStream, long start, long length)
		{
			_Base = baseStream;
			_Start = start;
			_Length = Math.Max(0, length);
		}

		public override bool CanRead { get { return true; } }
		public override bool CanSeek { get { return true; } }
		public override bool CanWrite { get { return false; } }
		public override long Length { get { return _Length; } }

		public override long Position
		{
			get { return _Position; }
			set { _Position = value; }
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			long left = _Length - _Position;
			if (left <= 0)
			{
				return 0;
			}
			if (count > left)
			{
				count = (int)left;
			}
			_Base.Position = _Start + _Position;
			int read = _Base.Read(buffer, offset, count);
			_Position += read;
			return read;
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			switch (origin)
			{
				case SeekOrigin.Begin: _Position = offset; break;
				case SeekOrigin.Current: _Position += offset; break;
				default: _Position = _Length + offset; break;
			}
			return _Position;
		}

		public override void Flush()
		{
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}
	}
}
