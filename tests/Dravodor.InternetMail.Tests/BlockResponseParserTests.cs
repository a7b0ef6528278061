using System;
using System.Text;
using Dravodor.InternetMail.POP3.Client;
using Dravodor.InternetMail.Protocols;
using Dravodor.TemplateLibrary.Collections;
using Xunit;

namespace Dravodor.InternetMail.Tests
{
    public class BlockResponseParserTests
    {
        sealed class Block : IResponseParserBlock
        {
            readonly ListEx<byte> _Buffer;

            public Block(string received, int offset)
            {
                byte[] bytes = Encoding.ASCII.GetBytes(received);
                _Buffer = new ListEx<byte>(bytes.Length);
                _Buffer.Count = bytes.Length;
                Array.Copy(bytes, _Buffer.DangerousGetArray(), bytes.Length);
                ReceiveOffset = offset;
            }

            public ListEx<byte> ReceiveBuffer { get { return _Buffer; } }
            public int ReceiveOffset { get; set; }
            public int ReceiveSize { get { return _Buffer.Count - ReceiveOffset; } }
        }

        static string Parse(string received, int offset)
        {
            var parser = new BlockResponseParser(null);
            parser.Parse(new Block(received, offset));
            Assert.True(parser.IsComplete);
            return Encoding.ASCII.GetString(parser.Data);
        }

        [Fact]
        public void MessageEndingWithPeriodKeepsItsLastLine()
        {
            Assert.Equal("Hello.\r\n", Parse("+OK 8 octets\r\nHello.\r\n.\r\n", 0));
        }

        [Fact]
        public void DataIsTakenFromTheReceiveOffset()
        {
            Assert.Equal("Hello\r\n", Parse("+OK\r\n+OK 7 octets\r\nHello\r\n.\r\n", 5));
        }
    }
}
