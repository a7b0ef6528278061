/*
 * Writes RTF-style brace groups through a helper, and Convert wraps the destination stream in a
 * default-encoding writer that is flushed and then disposed.
 */
using System;
using System.IO;
using System.Text;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging.TextFormatConversion
{
   public class WrapHTMLToRtf
   {
      /// <summary>
      /// Opening writes a control word and a space, so tagName "b" gives "{\b "; closing writes
      /// only "}", so callers must pair the calls.
      /// </summary>
      private static void _SimpleTag(StreamWriter sw, string tagName, bool closing)
      {
         if (closing) sw.Write("}");
         else { sw.Write("{\\"); sw.Write(tagName); sw.Write(" "); }
      }

      static public void Convert(StreamReader sourceStreamReader, Stream destinationStream)
      {
         // Disposing this writer also closes destinationStream, so the caller cannot write to it
         // afterwards.
         using (StreamWriter swDestination = new StreamWriter(destinationStream, Encoding.Default))
         {
            swDestination.Flush();
         }
      }
   }
}
