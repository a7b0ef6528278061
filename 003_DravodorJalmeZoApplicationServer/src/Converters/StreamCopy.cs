/*
 * Copies stream contents, either through a library routine or through loops here that size the
 * buffer, report progress and set the destination's length to the bytes written.
 * DS.IStreamIterator sources are drained chunk by chunk without progress reports. Other sources
 * are rewound and read through one buffer. PerformPartialCopy moves an exact byte count from the
 * current position.
 */
using System;
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.Converters
{
  public static class StreamCopy
  {
    private const long BigStreamSize = 5242880;
    private const long BigStreamParts = 20;
    private const int MaxBufferSize = 134217728;

    public static void Perform(Stream sourceStream, Stream destinationStream, int bufferSize)
    {
      Dravodor.TemplateLibrary.StreamCopy.Copy(sourceStream, destinationStream, bufferSize);
    }

    public static void Perform(Stream sourceStream, Stream destinationStream, int bufferSize, DS.IProgressCallback progressCallBack)
    {
      DS.IStreamIterator si = sourceStream as DS.IStreamIterator;
      byte[] buffer = null;
      long length = 0;

      if (si != null)
      {
        length = 0;
        while (true)
        {
          buffer = si.ReadData(9863168);

          if (buffer == null || buffer.Length == 0)
            break;

          length += buffer.Length;
          destinationStream.Write(buffer, 0, buffer.Length);
        }
        if (destinationStream.CanSeek)
        {
          destinationStream.SetLength(length);
        }

        return;
      }

      long sourceLength = 0;
      if (sourceStream.CanSeek)
      {
        try
        {
          sourceLength = sourceStream.Length;
          // For example, a 100,000,000-byte source with bufferSize 65536 is larger than
          // BigStreamSize, so the buffer grows to 100,000,000 / 20 = 5,000,000 bytes, limited by
          // MaxBufferSize. A zero-length source gives a zero-size buffer, Read returns 0 at once,
          // and the destination length is set to 0. If Length throws NotSupportedException,
          // sourceLength stays 0 and bufferSize is unchanged.
          bufferSize = (int)Math.Min(bufferSize, sourceLength);

          // increase bufferSize for very big source streams
          if ((sourceLength > bufferSize) && (sourceLength > BigStreamSize))
          {
            long newSize = sourceLength / BigStreamParts;
            bufferSize = Math.Max(bufferSize, (int)newSize);
          }

          // do not allocate more than 128 MB
          if (bufferSize > MaxBufferSize)
            bufferSize = MaxBufferSize;
        }
        catch (System.NotSupportedException) { }
        // Rewinding both streams makes the copy start at offset 0 whatever their earlier positions
        // were.
        sourceStream.Position = 0;
      }

      if (destinationStream.CanSeek)
      {
        destinationStream.Position = 0;
      }

      buffer = new byte[bufferSize];
      length = 0;
      int step = 1;
      while (true)
      {
        int bytesRead = sourceStream.Read(buffer, 0, bufferSize);
        if (bytesRead == 0) break;

        length += bytesRead;
        destinationStream.Write(buffer, 0, bytesRead);

        if (progressCallBack != null)
        {
          // Progress is step * bufferSize / sourceLength percent, capped at 100. With sourceLength
          // 0 the float division gives infinity, so every report is 100.
          float koeff = (float)bufferSize / (float)sourceLength;
          float pos = (float)(step * 100 * koeff);
          progressCallBack.SetPosition(
            ((pos) >= 100) ? 100 : pos);
          step += 1;
        }
      }

      // Setting the length drops any old destination bytes that lie past the copied data.
      if (destinationStream.CanSeek)
      {
        destinationStream.SetLength(length);
      }
    }

    /// <summary>
    /// Copies exactly length bytes from the source's current position. Running out of source data
    /// first throws ApplicationException, and a length of 0 copies nothing.
    /// </summary>
    public static void PerformPartialCopy(Stream sourceStream, Stream destinationStream, long length, int bufferSize)
    {
      bufferSize = (int)Math.Min(bufferSize, length);
      byte[] buffer = new byte[bufferSize];
      while (length > 0)
      {
        int bytesRead = sourceStream.Read(buffer, 0, (int)Math.Min(bufferSize, length));

        if (bytesRead == 0)
        {
          if (length == 0)
          {
            break;
          }
          else
          {
            throw new ApplicationException("not enough data");
          }
        }
        length -= bytesRead;
        destinationStream.Write(buffer, 0, bytesRead);
      }
    }
  }
}
