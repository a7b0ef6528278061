// Gap: the module's SMTP client callbacks (SmtpClientCallback, SmtpExternalAccountClientCallback)
// copy a message saved with MailMessage.SaveTo into the DATA of an SMTP session. The mail library
// (147/053) neither stuffs dots when it saves a message nor when its SMTP client sends the data,
// while its reader (MailReader) undoes the stuffing and ends the text at a "." line. Without the
// stuffing a body line "." ends the DATA early (the rest of the message is then read as commands)
// and the receiver drops the first dot of every line starting with one.
using System.IO;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
    internal static class DotStuffing
    {
        /// <summary>
        /// Copies the source from its current position to the target, doubling the dot at the
        /// start of every line (RFC 5321, 4.5.2). The terminating "." line is not written.
        /// </summary>
        public static void CopyStuffed(Stream source, Stream target, int bufferSize)
        {
            var buffer = new byte[bufferSize];
            var dot = new[] { (byte)'.' };
            bool lineStart = true;
            while (true)
            {
                int count = source.Read(buffer, 0, buffer.Length);
                if (count == 0)
                    break;
                int from = 0;
                for (int i = 0; i < count; i++)
                {
                    if (lineStart && buffer[i] == (byte)'.')
                    {
                        // The bytes before the dot, then one more dot; the dot itself goes with
                        // the next segment.
                        target.Write(buffer, from, i - from);
                        target.Write(dot, 0, 1);
                        from = i;
                    }
                    lineStart = buffer[i] == (byte)'\n';
                }
                target.Write(buffer, from, count - from);
            }
        }
    }
}
