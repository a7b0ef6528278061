using System;
using System.IO;
using Dravodor.TemplateLibrary.IO;

namespace Dravodor.InternetMail
{
    /// <summary>
    /// Hands out independent copies of a stream's content, so that several senders can read one
    /// message each from its start. The copies stay usable after this object is disposed.
    /// </summary>
    public class CloneableStream : IDisposable
    {
        private Stream _Source;

        public CloneableStream(Stream source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            _Source = source;
        }

        /// <summary>A new stream with the whole content of the source, positioned at its start.</summary>
        public Stream Clone()
        {
            if (_Source == null)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
            Stream copy = MemoryOrFileTemporaryStorageService.CreateStream();
            _Source.Position = 0;
            _Source.CopyTo(copy);
            copy.Position = 0;
            return copy;
        }

        /// <summary>Leaves the source stream to its owner.</summary>
        public void Dispose()
        {
            _Source = null;
        }
    }
}
