/*
 * Reads a stream asynchronously in 32 KB chunks and splits the bytes into CRLF-terminated lines
 * for a callback. BeginRead issues the first read, and each completion appends its bytes to a
 * growing combined buffer, delivers every complete line, then starts the next read unless the
 * reader was cancelled or disposed. At end of stream or on a read error, any leftover bytes are
 * delivered as one final array, followed by null. CancelOperation stops the read chain and
 * discards queued lines; a later BeginRead restarts reading.
 */
using System;
using System.Collections;
using System.IO;

namespace Dravodor.InternetMail.IO
{
    public class AsyncStreamReader : IDisposable
    {
        private Stream _Stream;
        /// <summary>
        /// Holds the bytes of a line that is still incomplete between reads; it is allocated at 64
        /// KB when the first data arrives.
        /// </summary>
        private byte[] _ReceivedBuffer = null;
        private int _ReceivedLength = 0;
        private byte[] _ReadBuffer = null;

        private UserCallBack _UserCallBack = null;

        /// <summary>
        /// Volatile because read completions test this flag on other threads without taking the
        /// lock.
        /// </summary>
        private volatile bool _CancelOperation = false;

        /// <summary>
        /// Holds byte arrays waiting for delivery; a null entry marks the end of the stream.
        /// </summary>
        private readonly Queue _MessageQueue = null;

        private const int DefaultBufferSize = (0x8 * 0x1000); // 32 KB

        private const int ReceivedBufferSize = 0x10000; // 64 KB

        /// <summary>
        /// This index is reset to 0 after each scan, so a retained partial line is scanned again
        /// from its start when more data arrives.
        /// </summary>
        private int _ReadPosition = 0;
        /// <summary>
        /// Persists across reads, so a CR at the end of one chunk followed by an LF at the start of
        /// the next still ends a line.
        /// </summary>
        private bool _WasCR = false;

        public AsyncStreamReader(Stream stream, UserCallBack callback)
        {
            this._ReadBuffer = new byte[DefaultBufferSize];
            this._Stream = stream;
            this._UserCallBack = callback;
            this._CancelOperation = false;
            this._MessageQueue = new Queue();
        }

        /// <summary>
        /// Closes the resource.
        /// </summary>
        public virtual void Close()
        {
            this.Dispose(true);
        }

        void IDisposable.Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Closes the resource.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected virtual void Dispose(Boolean disposing)
        {
            // Only the references are dropped and the stream is not closed here; a pending
            // completion then sees a null stream and returns without calling back.
            lock (this)
            {
                this._Stream = null;
                this._ReadBuffer = null;
            }
        }

        #region AsyncRead

        public void BeginRead()
        {
            lock (this)
            {
                if (this._Stream == null)
                {
                    throw new ObjectDisposedException(this.GetType().FullName);
                }

                // Clearing the flag lets reading restart after a cancellation.
                if (this._CancelOperation)
                {
                    this._CancelOperation = false;
                }

                // Only one read is issued here; ReadBufferCompleted chains every later read.
                this._Stream.BeginRead(
                    this._ReadBuffer,
                    0,
                    this._ReadBuffer.Length,
                    new AsyncCallback(this.ReadBufferCompleted),
                    null);
            }
        }

        public void CancelOperation()
        {
            lock (this)
            {
                this._CancelOperation = true;
            }
        }

        /// <summary>
        /// CallBack which is called when any buffer has been received.
        /// </summary>
        /// <param name="ar"></param>
        void ReadBufferCompleted(IAsyncResult ar)
        {
            int receivedBytes;
            byte[] readBuffer;

            lock (this)
            {
                if (this._Stream == null)
                {
                    return;
                }

                // The buffer is captured under the lock because Dispose can set the field to null.
                readBuffer = this._ReadBuffer;

                try
                {
                    // A failed EndRead is treated like zero bytes, which is the end of stream.
                    receivedBytes = this._Stream.EndRead(ar);
                }
                catch(Exception)
                {
                    receivedBytes = 0;
                }
            }

            if (receivedBytes == 0)
            {
                // connection is closed...
                this._DoFlushEOF();
                return;
            }

            if (this._ReceivedBuffer == null)
            {
                // combined buffer does not exist yet...
                this._ReceivedBuffer = new byte[ReceivedBufferSize];
                this._ReceivedLength = receivedBytes;
                Array.Copy(readBuffer, this._ReceivedBuffer, receivedBytes);
            }
            else
            {
                // The buffer grows by exactly the bytes received, e.g. 60000 held plus 32768
                // received exceeds 65536, so it grows to 98304.
                if (this._ReceivedLength + receivedBytes > this._ReceivedBuffer.Length)
                {
                    // need to resize the combined buffer
                    Array.Resize(ref this._ReceivedBuffer, this._ReceivedBuffer.Length + receivedBytes);
                }

                Array.Copy(readBuffer, 0, this._ReceivedBuffer, this._ReceivedLength, receivedBytes);

                this._ReceivedLength += receivedBytes;
            }

            // Complete lines are delivered before the next read is requested, which keeps
            // callbacks in stream order.
            this._DoFlush();

            try
            {
                if (this._CancelOperation == false && this._Stream != null)
                {
                    // start another read request...
                    this._Stream.BeginRead(this._ReadBuffer, 0, this._ReadBuffer.Length, new AsyncCallback(this.ReadBufferCompleted), null);
                }
            }
            catch
            {
                // If starting the next read throws, the pending bytes and the end marker are still
                // delivered.
                this._DoFlushEOF();
            }
        }

        private void _DoFlush()
        {
            // lastPos marks the start of the line not yet emitted.
            int lastPos = 0;

            while (true)
            {
                if (this._ReadPosition == this._ReceivedLength)
                {
                    // we have read until end of combined buffer...
                    if (this._ReadPosition - lastPos != 0)
                    {
                        // copy back unread data...
                        this._ReceivedLength = this._ReadPosition - lastPos;
                        Array.Copy(this._ReceivedBuffer, lastPos, this._ReceivedBuffer, 0, this._ReceivedLength);
                    }
                    else
                    {
                        // we have read until end of combined buffer...
                        this._ReceivedLength = 0;
                    }
                    this._ReadPosition = 0;
                    break;
                }

                // A line ends only where a CR is directly followed by an LF; a lone CR or a lone
                // LF does not split.
                if (this._WasCR && this._ReceivedBuffer[this._ReadPosition] == '\n')
                {
                    // end of line discovered...
                    this._ReadPosition++;

                    // extract the line...
                    lock (this._MessageQueue)
                    {
                        // The emitted array includes its trailing CRLF.
                        byte[] response = new byte[this._ReadPosition - lastPos];
                        Array.Copy(this._ReceivedBuffer, lastPos, response, 0, this._ReadPosition - lastPos);

                        lastPos = this._ReadPosition;

                        this._MessageQueue.Enqueue(response);
                    }

                    // raise notification for line...
                    this.FlushMessageQueue();

                    this._WasCR = false;
                }

                // This repeats the end check because the LF just consumed may have been the last
                // byte held.
                if (this._ReadPosition == this._ReceivedLength)
                {
                    // we have read until end of combined buffer...
                    if (this._ReadPosition - lastPos != 0)
                    {
                        // copy back unread data...
                        this._ReceivedLength = this._ReadPosition - lastPos;
                        Array.Copy(this._ReceivedBuffer, lastPos, this._ReceivedBuffer, 0, this._ReceivedLength);
                    }
                    else
                    {
                        // we have read until end of combined buffer...
                        this._ReceivedLength = 0;
                    }
                    this._ReadPosition = 0;
                    break;
                }

                // This records whether the byte just scanned is a CR, so an LF at the next
                // position completes the line.
                this._WasCR = this._ReceivedBuffer[this._ReadPosition] == '\r';

                this._ReadPosition++;
            }

            this.FlushMessageQueue();
        }

        private void _DoFlushEOF()
        {
            lock (this._MessageQueue)
            {
                // Bytes with no CRLF after them are delivered as a final partial line.
                if (this._ReceivedBuffer != null)
                {
                    if (this._ReceivedLength != 0)
                    {
                        // copy these lines in message buffer...
                        byte[] response = new byte[this._ReceivedLength];
                        Array.Copy(this._ReceivedBuffer, 0, response, 0, this._ReceivedLength);
                        this._MessageQueue.Enqueue(response);

                        this._ReceivedLength = 0;
                    }
                }

                this._MessageQueue.Enqueue(null);
            }

            this.FlushMessageQueue();
        }

        private void FlushMessageQueue()
        {
            while (true)
            {
                Byte[] messageFromQueue;

                lock (this._MessageQueue)
                {
                    if (this._MessageQueue.Count <= 0)
                    {
                        break;
                    }

                    messageFromQueue = (Byte[])this._MessageQueue.Dequeue();
                }

                if (this._CancelOperation == false)
                {
                    // The callback runs outside the queue lock; lines dequeued while cancelled are
                    // dropped, not kept.
                    this._UserCallBack(messageFromQueue);
                }
            }
        }
        #endregion
    }
}
