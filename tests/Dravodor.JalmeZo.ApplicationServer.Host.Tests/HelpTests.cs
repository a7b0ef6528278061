using System.Diagnostics;
using System.IO;
using Xunit;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Tests
{
    public class HelpTests
    {
        [Fact]
        public void HelpShowsTheUsageInTheHostsTexts()
        {
            // "/?" is answered before the server's checks: the host (run from its build folder) prints its usage from its resources
            // and ends with 1.
            string folder = Path.Combine(Path.GetDirectoryName(new System.Uri(typeof(HelpTests).Assembly.CodeBase).LocalPath), "..", "JalmeZo Application Server");
            var start = new ProcessStartInfo("mono", "\"JalmeZo Application Server.exe\" /?")
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = folder
            };
            using (var host = Process.Start(start))
            {
                var error = host.StandardError.ReadToEndAsync();
                string output = host.StandardOutput.ReadToEnd();
                Assert.True(host.WaitForExit(60000));
                Assert.True(host.ExitCode == 1, host.ExitCode + ": " + output + error.Result);
                Assert.Contains("Справочник по параметрам запуска приложения:", output);
                Assert.Contains("\"JalmeZo Application Server.exe\" [Путь к конфигурационному файлу]", output);
                Assert.DoesNotContain("InstructionForUsing", output);
            }
        }
    }
}
