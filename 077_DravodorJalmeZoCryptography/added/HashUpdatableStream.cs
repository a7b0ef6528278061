using System;
using System.IO;

namespace Dravodor.JalmeZo.Cryptography
{
	/// <summary>
	/// A write-only stream that hands every block written to it to a signing or verifying context.
	/// </summary>
	public class HashUpdatableStream : Stream
	{
		private readonly IHashUpdatable _HashUpdatable;

		public HashUpdatableStream(IHashUpdatable hashUpdatable)
		{
			if (hashUpdatable == null)
			{
				throw new ArgumentNullException("hashUpdatable");
			}
			_HashUpdatable = hashUpdatable;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			// The writer reuses its buffer, so each block is passed on as a copy of its own.
			byte[] data = new byte[count];
			Buffer.BlockCopy(buffer, offset, data, 0, count);
			_HashUpdatable.UpdateHash(data);
		}

		public override bool CanRead { get { return false; } }

		public override bool CanSeek { get { return false; } }

		public override bool CanWrite { get { return true; } }

		public override void Flush()
		{
		}

		public override long Length { get { throw new NotSupportedException(); } }

		public override long Position
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}
	}
}
