using System;
using System.IO;
using System.Text;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting.Convertion;
using Xunit;

namespace Dravodor.JalmeZo.Messaging.MailMessageAdapting.Tests
{
    public class BodyConversionTests
    {
        private static string Convert(TextConverter converter, byte[] input, Encoding outputEncoding)
        {
            var output = new MemoryStream();
            converter.Convert(new MemoryStream(input), output);
            return outputEncoding.GetString(output.ToArray());
        }

        [Fact]
        public void CompressedRtfBodyBecomesHtmlOfItsText()
        {
            // The compressed form of "{\rtf1\ansi\ansicpg1252\pard hello world}\r\n" (MS-OXRTFCP).
            byte[] compressed =
            {
                0x2d, 0x00, 0x00, 0x00, 0x2b, 0x00, 0x00, 0x00, 0x4c, 0x5a, 0x46, 0x75, 0xf1, 0xc5, 0xc7, 0xa7,
                0x03, 0x00, 0x0a, 0x00, 0x72, 0x63, 0x70, 0x67, 0x31, 0x32, 0x35, 0x42, 0x32, 0x0a, 0xf3, 0x20,
                0x68, 0x65, 0x6c, 0x09, 0x00, 0x20, 0x62, 0x77, 0x05, 0xb0, 0x6c, 0x64, 0x7d, 0x0a, 0x80, 0x0f, 0xa0
            };
            var converter = new RtfToHtml();

            Assert.Equal("<html><body>hello world</body></html>", Convert(converter, compressed, Encoding.ASCII));
            Assert.Equal(1252, converter.OutputEncoding.CodePage);
        }

        [Fact]
        public void RtfBytesAreReadInTheDocumentCodePageAndTablesAreLeftOut()
        {
            byte[] rtf = Encoding.ASCII.GetBytes(@"{\rtf1\ansi\ansicpg1251{\fonttbl{\f0 Arial;}}\f0 \'cf\'f0\'e8 a<b\par \u20013?x}");
            // The uncompressed form: sizes, the "MELA" type and a CRC ahead of the raw RTF.
            var body = new MemoryStream();
            var writer = new BinaryWriter(body);
            writer.Write(rtf.Length + 12);
            writer.Write(rtf.Length);
            writer.Write(0x414C454D);
            writer.Write(0);
            writer.Write(rtf);
            var converter = new RtfToHtml();

            Assert.Equal("<html><body>\u041f\u0440\u0438 a&lt;b<br>\r\n&#20013;x</body></html>", Convert(converter, body.ToArray(), Encoding.GetEncoding(1251)));
            Assert.Equal(1251, converter.OutputEncoding.CodePage);
        }

        [Fact]
        public void PlainTextIsEscapedAndKeepsItsLinesAndSpaces()
        {
            var converter = new TextToHtml { InputEncoding = Encoding.GetEncoding(1251), OutputEncoding = Encoding.UTF8 };

            Assert.Equal("<html><body>\u0426\u0435\u043d\u0430 &lt; 5<br>\r\na &nbsp;b</body></html>",
                Convert(converter, Encoding.GetEncoding(1251).GetBytes("\u0426\u0435\u043d\u0430 < 5\r\na  b"), Encoding.UTF8));
        }

        [Fact]
        public void HtmlChangesEncodingAndItsDeclaredCharset()
        {
            var converter = new HtmlToHtml { InputEncoding = Encoding.GetEncoding(1251), OutputEncoding = Encoding.UTF8 };

            Assert.Equal("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"><p>\u041f\u0440\u0438</p>",
                Convert(converter, Encoding.GetEncoding(1251).GetBytes("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=windows-1251\"><p>\u041f\u0440\u0438</p>"), Encoding.UTF8));
        }

        [Fact]
        public void HtmlBecomesPlainTextThroughTheServersConverter()
        {
            var converter = new HtmlToText { InputEncoding = Encoding.UTF8 };

            Assert.Equal("Hello world", Convert(converter, Encoding.UTF8.GetBytes("<p>Hello <b>world</b></p>"), Encoding.UTF8).Trim('\uFEFF', '\r', '\n'));
        }
    }
}
