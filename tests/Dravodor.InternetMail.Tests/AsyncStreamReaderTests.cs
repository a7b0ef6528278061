using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Dravodor.InternetMail.IO;
using Xunit;

namespace Dravodor.InternetMail.Tests
{
    public class AsyncStreamReaderTests
    {
        [Fact]
        public void LinesEndOnlyAtCrLf()
        {
            var lines = new List<string>();
            var done = new ManualResetEvent(false);
            var reader = new AsyncStreamReader(new MemoryStream(Encoding.ASCII.GetBytes("a\rb\nc\r\nd\r\n")), data =>
            {
                if (data == null) done.Set();
                else lock (lines) lines.Add(Encoding.ASCII.GetString(data));
            });
            reader.BeginRead();
            Assert.True(done.WaitOne(10000));
            Assert.Equal(new[] { "a\rb\nc\r\n", "d\r\n" }, lines.ToArray());
        }
    }
}
