using System;

namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// A raw line read by a BaseReader.
    /// </summary>
    public class BaseReaderEventArgs : EventArgs
    {
        public BaseReaderEventArgs(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; private set; }
    }
}
