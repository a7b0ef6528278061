using System;
using System.IO;

namespace Dravodor.InternetMail.Mime
{
    /// <summary>
    /// Reads a message line by line: header blocks, content up to a boundary, boundaries.
    /// </summary>
    public abstract class BaseReader
    {
        public abstract Stream OriginalStream { get; }

        /// <summary>A new stream that receives the content of a part.</summary>
        public abstract Stream CreateContentStream();

        public abstract void ReadHeaders(HeaderCollection headers, bool decodeHeaders);

        /// <summary>Sets (and registers) the boundary that ends the content being read.</summary>
        public abstract string ContentBoundary { set; }

        public abstract byte[] CurrentContentBoundary { get; }

        public abstract bool CompareContentBoundary(string otherContentBoundary);

        public abstract bool IsCurrentLineContentBoundary { get; }

        public abstract bool IsCurrentLineEndOfContentBoundary { get; }

        public abstract void ReadToBoundary(string boundary);

        /// <summary>
        /// Passes each content line to the callback, then null once the content has ended.
        /// </summary>
        public abstract void ReadContent(Action<BaseReader, byte[]> contentLineReaded);

        public abstract event BaseReaderEventHandler OnLineReaded;
    }
}
