using System;
using System.IO;
using Dravodor.JalmeZo.Client.Performance;
using Xunit;

namespace JalmeZo.Client.Tests
{
    /// <summary>
    /// The call statistics the client keeps when JALMEZO_CLIENT_PERFORMANCE_LOGGING is set
    /// (Program wraps the server session in SessionStub with a FunctionStats).
    /// </summary>
    public class FunctionStatsTests : IDisposable
    {
        private readonly string _Name = "Client.Perf.Test." + Guid.NewGuid().ToString("N");

        private string Folder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dravodor-On-Line", _Name); }
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }

        [Fact]
        public void ReportListsCallsMostFrequentFirst()
        {
            var stats = new FunctionStats(_Name);
            int runs = 0;
            stats.DoStat("Obj.GetProperties", () => runs++);
            stats.DoStat("IUserSession.OpenCategory");
            stats.DoStat("Obj.GetProperties", () => runs++);

            stats.Report();

            Assert.Equal(2, runs);
            string[] report = File.ReadAllLines(Path.Combine(Folder, "FunctionsCalls.log"));
            Assert.Equal("Obj.GetProperties - 2", report[2]);
            Assert.Equal("IUserSession.OpenCategory - 1", report[3]);
            Assert.Equal("Total: 3 calls to server", report[5]);
            // Each call also leaves its own log under a folder named after the function.
            Assert.Equal(2, Directory.GetFiles(Path.Combine(Folder, "Obj.GetProperties"), "GetProperties_*.log").Length);
        }

        [Fact]
        public void ResetMarkerClearsTheCountsOnce()
        {
            var stats = new FunctionStats(_Name);
            stats.DoStat("Obj.GetChildren");
            File.WriteAllText(Path.Combine(Folder, "session_stub_reset.txt"), string.Empty);

            stats.DoStat("Obj.GetParent");
            stats.Report();

            Assert.False(File.Exists(Path.Combine(Folder, "session_stub_reset.txt")));
            string report = File.ReadAllText(Path.Combine(Folder, "FunctionsCalls.log"));
            Assert.DoesNotContain("Obj.GetChildren", report);
            Assert.Contains("Total: 1 calls to server", report);
        }

        [Fact]
        public void FailedCallIsNotCounted()
        {
            var stats = new FunctionStats(_Name);

            Assert.Throws<InvalidOperationException>(() => stats.DoStat("Obj.SetProperties", () => { throw new InvalidOperationException(); }));
            stats.Report();

            Assert.Contains("Total: 0 calls to server", File.ReadAllText(Path.Combine(Folder, "FunctionsCalls.log")));
        }
    }
}
