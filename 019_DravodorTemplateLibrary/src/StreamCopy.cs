using System.IO;

namespace Dravodor.TemplateLibrary
{
    /// <summary>
    /// Copies a stream from its current position to its end into another stream at that
    /// stream's current position.
    /// </summary>
    public static class StreamCopy
    {
        private const int DefaultBufferSize = 131072;

        public static void Copy(Stream source, Stream destination)
        {
            Copy(source, destination, DefaultBufferSize);
        }

        public static void Copy(Stream source, Stream destination, int bufferSize)
        {
            byte[] buffer = new byte[bufferSize];
            int read;
            while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                destination.Write(buffer, 0, read);
        }
    }
}
