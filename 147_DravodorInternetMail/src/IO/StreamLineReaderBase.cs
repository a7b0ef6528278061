namespace Dravodor.InternetMail.IO
{
    using System;

    /// <summary>
    /// StreamReader like base class.
    /// </summary>
    public abstract class StreamLineReaderBase : IDisposable
    {
        protected const int _BufferSize = 1048576;
        protected byte[] _Buffer = null;
        protected int _ReadLength = 0;
        protected int _ReadPosition = 0;
        /// <summary>
        /// Read to next buffer. Return false if no more data.
        /// </summary>
        /// <returns>return false if no more buffer to read.</returns>
        protected abstract bool _ReadBuffer();

        /// <summary>
        /// Read byte array ended by/with char(10) from the buffer.
        /// </summary>
        /// <returns>Line of byte array data.</returns>
        public byte[] ReadLine()
        {
            _ResetBuffer();

            // _ReadBuffer is called even when unread bytes remain, so an override must then keep
            // them and return true. Null means no data at all.
            if (!_ReadBuffer())
            {
                return null;
            }

            byte[] result = null;
            int offset = this._ReadPosition;

            while (true)
            {
                if (this._ReadPosition >= this._ReadLength)
                {
                    // The buffer is used up, so keep the partial line before it is cleared and
                    // continue from index 0 of the next fill.
                    result = _FlushBuffer(result, offset, this._ReadPosition - offset);
                    offset = 0;
                    _ResetBuffer();

                    if (!_ReadBuffer())
                    {
                        // At the end of data, the bytes gathered so far are returned without a
                        // line feed.
                        break;
                    }
                }

                if (this._Buffer[this._ReadPosition] == 10)
                {
                    this._ReadPosition++;
                    result = _FlushBuffer(result, offset, this._ReadPosition - offset);
                    break;
                }
                this._ReadPosition++;
            }

            return result;
        }

        /// <summary>
        /// Appends length bytes from offset. For example, a 5-byte result plus 3 bytes grows to 8,
        /// with the new bytes copied in at index 5.
        /// </summary>
        private byte[] _FlushBuffer(byte[] result, int offset, int length)
        {
            int l = 0;

            if (result == null)
            {
                result = new byte[length];
            }
            else
            {
                l = result.Length;
                Array.Resize(ref result, l + length);
            }

            Array.Copy(this._Buffer, offset, result, l, length);

            return result;
        }

        /// <summary>
        /// Reset position, reset buffer size and return false if no more data can read .
        /// </summary>
        /// <returns></returns>
        protected virtual bool _ResetBuffer()
        {
            // Clears only after the whole buffer has been consumed, so unread bytes are never
            // dropped.
            if (this._ReadPosition == 0 || this._ReadPosition < this._ReadLength)
            {
                return false;
            }

            this._Buffer = null;
            this._ReadLength = 0;
            this._ReadPosition = 0;

            return true;
        }

        /// <summary>
        /// Returns the next byte without moving the position, or -1 when no data is left.
        /// </summary>
        internal int Peek()
        {
            _ResetBuffer();
            if (!_ReadBuffer())
            {
                return -1;
            }

            if (this._ReadLength > 0)
            {
                return this._Buffer[this._ReadPosition];
            }
            return -1;
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposing) { }
        #endregion
    }
}
