using System;
using System.Diagnostics;
using System.IO;
using Dravodor.Logger;
using Xunit;

public class FCTracerTests
{
    [Fact]
    public void TraceLinesOfItsCategoryGoToTheLogFile()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("FCTRACER_TEST_LOGDIR", dir + Path.DirectorySeparatorChar);
        var tracer = new FCTracer("FCTRACER_TEST_LOGDIR", "LoggerTest", true);
        Assert.Equal("", tracer.TracerState);
        try
        {
            using (var block = new TraceTimeStamp("ImportBlock", "LoggerTest"))
            {
                block.CheckPoint("half done");
            }
            Trace.WriteLine("LoggerTest: plain line");
            Trace.WriteLine("Other: foreign line");
        }
        finally
        {
            Trace.Listeners["LoggerTest"].Close();
            Trace.Listeners.Remove("LoggerTest");
        }

        string text = File.ReadAllText(tracer.FileName);
        Assert.EndsWith(DateTime.Today.ToString("yyMMdd") + "_LoggerTest.log", tracer.FileName);
        Assert.Contains("| ImportBlock", text);
        Assert.Contains("| half done", text);
        Assert.Contains("| ImportBlock - END", text);
        Assert.Contains("plain line", text);
        Assert.DoesNotContain("foreign line", text);
        Directory.Delete(dir, true);
    }

    [Fact]
    public void ASecondStartOnTheSameDayKeepsTheEarlierLines()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("FCTRACER_TEST_LOGDIR", dir + Path.DirectorySeparatorChar);
        File.WriteAllText(Path.Combine(dir, DateTime.Today.ToString("yyMMdd") + "_LoggerAgain.log"), "earlier run" + Environment.NewLine);
        var tracer = new FCTracer("FCTRACER_TEST_LOGDIR", "LoggerAgain", true);
        try
        {
            Trace.WriteLine("LoggerAgain: a line of the second start");
        }
        finally
        {
            Trace.Listeners["LoggerAgain"].Close();
            Trace.Listeners.Remove("LoggerAgain");
        }

        string text = File.ReadAllText(tracer.FileName);
        Assert.StartsWith("earlier run", text);
        Assert.Contains("a line of the second start", text);
        Directory.Delete(dir, true);
    }
}
