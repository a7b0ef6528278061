using System;
using System.IO;
using Dravodor.Logger;
using Xunit;

public class CategorialTraceListenerTests
{
    [Fact]
    public void TwoCategoriesWrittenThroughOneListenerKeepEachOthersLines()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("CATEGORIAL_TEST_LOGDIR", dir);
        var listener = new CategorialTraceListener("CATEGORIAL_TEST_LOGDIR", "Import");
        string path = listener.LogFileNamePath;
        listener.WriteLine("first import line", "Import");
        listener.WriteLine("an export line", "Export");
        listener.WriteLine("second import line", "Import");
        listener.Close();

        string text = File.ReadAllText(path);
        Assert.Contains("first import line", text);
        Assert.Contains("an export line", text);
        Assert.Contains("second import line", text);
        Directory.Delete(dir, true);
    }
}
