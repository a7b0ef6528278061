using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace Dravodor.FUIS.Shell.Interfaces
{
    /// <summary>
    /// Presents a .NET stream as a COM IStream, e.g. for IInitializeWithStream of shell preview
    /// handlers. The stream stays owned by the caller.
    /// </summary>
    public class IStreamWrapper : IStream
    {
        private const int STGTY_STREAM = 2;

        private readonly Stream _Stream;

        public IStreamWrapper(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            _Stream = stream;
        }

        public void Read(byte[] pv, int cb, IntPtr pcbRead)
        {
            int read = _Stream.Read(pv, 0, cb);
            if (pcbRead != IntPtr.Zero)
                Marshal.WriteInt32(pcbRead, read);
        }

        public void Write(byte[] pv, int cb, IntPtr pcbWritten)
        {
            _Stream.Write(pv, 0, cb);
            if (pcbWritten != IntPtr.Zero)
                Marshal.WriteInt32(pcbWritten, cb);
        }

        public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
        {
            long position = _Stream.Seek(dlibMove, (SeekOrigin)dwOrigin);
            if (plibNewPosition != IntPtr.Zero)
                Marshal.WriteInt64(plibNewPosition, position);
        }

        public void SetSize(long libNewSize)
        {
            _Stream.SetLength(libNewSize);
        }

        public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
        {
            byte[] buffer = new byte[4096];
            long total = 0;
            while (total < cb)
            {
                int read = _Stream.Read(buffer, 0, (int)Math.Min(buffer.Length, cb - total));
                if (read == 0)
                    break;
                pstm.Write(buffer, read, IntPtr.Zero);
                total += read;
            }
            if (pcbRead != IntPtr.Zero)
                Marshal.WriteInt64(pcbRead, total);
            if (pcbWritten != IntPtr.Zero)
                Marshal.WriteInt64(pcbWritten, total);
        }

        public void Commit(int grfCommitFlags)
        {
            _Stream.Flush();
        }

        public void Revert()
        {
            throw new NotSupportedException();
        }

        public void LockRegion(long libOffset, long cb, int dwLockType)
        {
            throw new NotSupportedException();
        }

        public void UnlockRegion(long libOffset, long cb, int dwLockType)
        {
            throw new NotSupportedException();
        }

        public void Stat(out STATSTG pstatstg, int grfStatFlag)
        {
            pstatstg = new STATSTG();
            pstatstg.type = STGTY_STREAM;
            pstatstg.cbSize = _Stream.Length;
        }

        public void Clone(out IStream ppstm)
        {
            throw new NotSupportedException();
        }
    }
}
