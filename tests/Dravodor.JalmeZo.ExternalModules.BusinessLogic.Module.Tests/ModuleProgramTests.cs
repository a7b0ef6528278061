using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module.Tests
{
    public class ModuleProgramTests
    {
        // The module program builds its external module and serves until a line is read from its
        // console; with the console closed it disposes the module and ends normally.
        [Fact]
        public void TheProgramStartsAndStopsWhenItsConsoleCloses()
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Module.exe");
            var info = new ProcessStartInfo("mono", "\"" + exe + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(info))
            {
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                Assert.True(process.WaitForExit(60000), "the module did not stop");
                Assert.True(process.ExitCode == 0, output);
            }
        }
    }
}
