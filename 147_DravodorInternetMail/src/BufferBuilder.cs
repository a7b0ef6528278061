/*
 * Collects bytes, and characters up to 255, into one growing array, with _Offset counting the
 * bytes in use. Every Append first calls EnsureBuffer, which reallocates the array and copies the
 * used part when the free space is too small.
 */
using System;
using System.Linq;

namespace Dravodor.InternetMail
{
    internal class BufferBuilder
    {
        private byte[] _Buffer;
        private int _Offset;

        internal BufferBuilder()
            : this(256)
        {
        }
        internal BufferBuilder(int initialSize)
        {
            this._Buffer = new byte[initialSize];
        }


        internal void Append(byte[] value)
        {
            this.Append(value, 0, value.Length);
        }
        internal void Append(byte value)
        {
            this.EnsureBuffer(1);
            this._Buffer[this._Offset++] = value;
        }
        internal void Append(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            this.Append(value, 0, value.Length);
        }
        internal void Append(byte[] value, int offset, int count)
        {
            this.EnsureBuffer(count);
            Buffer.BlockCopy(value, offset, this._Buffer, _Offset, count);

            _Offset += count;
        }
        internal void Append(string value, int offset, int count)
        {
            this.EnsureBuffer(count);

            for (int i = 0; i < count; i++)
            {
                char character= value[offset + i];
                // A character above 255 cannot be narrowed to one byte; bytes this call has
                // already written stay in the array but are not counted, because _Offset is
                // advanced only at the end.
                if (character > 255)
                {
                    throw new FormatException(string.Format("MailHeaderFieldInvalidCharacter {0}", character));
                }
                this._Buffer[this._Offset + i] = (byte)character;
            }


            _Offset += count;
        }
        private void EnsureBuffer(int count)
        {
            if (count > (this._Buffer.Length - _Offset))
            {
                // The new size is the larger of double the current size and exactly enough space;
                // with 256 bytes, 250 used and 300 requested, 512 is less than 556, so 556 is
                // chosen.
                byte[] newBuffer = new byte[(_Buffer.Length * 2) > (_Buffer.Length + count) ? (_Buffer.Length * 2) : (_Buffer.Length + count)];
                Buffer.BlockCopy(this._Buffer, 0, newBuffer, 0, this._Offset);

                this._Buffer = newBuffer;
            }
        }
        /// <summary>
        /// Returns the internal array itself, usually longer than Length; only the first Length
        /// bytes are valid.
        /// </summary>
        internal byte[] GetBuffer()
        {
            return _Buffer;
        }
        internal void Reset()
        {
            // Keeps the array, so later appends overwrite the old bytes in place.
            _Offset = 0;
        }

        internal int Length
        {
            get { return this._Offset; }
        }
    }
}
