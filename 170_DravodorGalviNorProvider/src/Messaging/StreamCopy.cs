/*
 * Copies bytes between streams through one buffer. Perform rewinds seekable streams, copies the
 * whole source and trims the destination to what was written. PerformPartialCopy copies an exact
 * count from the current positions and throws if the source ends first.
 */
using System;
using System.IO;

namespace Dravodor.GalviNor.Provider.Messaging
{
  internal static class StreamCopy
  {
    public static void Perform(Stream sourceStream, Stream destinationStream, int bufferSize)
    {
      // Caps the buffer at the source size to avoid large allocations. Non-seekable streams throw
      // on Length, so the requested size is kept.
      try { bufferSize = (int)Math.Min(bufferSize, sourceStream.Length); }
      catch (NotSupportedException) { }
      if (sourceStream.CanSeek)
        sourceStream.Position = 0;
      if (destinationStream.CanSeek)
        destinationStream.Position = 0;
      byte[] buffer = new byte[bufferSize];
      while (true)
      {
        int bytesRead = sourceStream.Read(buffer, 0, bufferSize);
        if (bytesRead == 0)
          break;
        destinationStream.Write(buffer, 0, bytesRead);
      }
      // Truncates old trailing bytes when the destination was longer than the source.
      if (destinationStream.CanSeek)
        destinationStream.SetLength(destinationStream.Position);
    }

    public static void PerformPartialCopy(Stream sourceStream, Stream destinationStream, long length, int bufferSize)
    {
      // A zero length gives an empty buffer and skips the loop.
      bufferSize = (int)Math.Min(bufferSize, length);
      byte[] buffer = new byte[bufferSize];
      while (length > 0)
      {
        int bytesRead = sourceStream.Read(buffer, 0, (int)Math.Min(bufferSize, length));
        if(bytesRead == 0)
        {
          if (length == 0)
            break;
          // The source ended with bytes still owed. Bytes already written stay in the destination.
          throw new ApplicationException("not enough data");
        }
        length -= bytesRead;
        destinationStream.Write(buffer, 0, bytesRead);
      }
    }
  }
}
