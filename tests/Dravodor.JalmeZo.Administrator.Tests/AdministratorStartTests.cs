using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Dravodor.JalmeZo.Administrator.Tests
{
    /// <summary>
    /// The administration console started as a user starts it (mono Dravodor.JalmeZo.Administrator.exe from its build
    /// folder, on the X display the test runs on, without a connection string) asks for the server in its login dialog.
    /// </summary>
    public class AdministratorStartTests
    {
        private const string LoginDialogTitle = "Connection to the JalmeZo server";

        [Fact]
        public void StartShowsTheLoginDialog()
        {
            string folder = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "..", "Dravodor.JalmeZo.Administrator");
            string home = Path.Combine(Path.GetTempPath(), "administrator-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            var start = new ProcessStartInfo("mono", "Dravodor.JalmeZo.Administrator.exe") { WorkingDirectory = folder, UseShellExecute = false };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process console = Process.Start(start))
            {
                try
                {
                    bool shown = false;
                    for (int i = 0; i < 90 && !shown && !console.HasExited; i++)
                    {
                        Thread.Sleep(1000);
                        shown = WindowTree().Contains("\"" + LoginDialogTitle + "\"");
                    }
                    Assert.True(shown, "no login dialog; console exited: " + console.HasExited);
                }
                finally
                {
                    if (!console.HasExited) console.Kill();
                    Directory.Delete(home, true);
                }
            }
        }

        private static string WindowTree()
        {
            var info = new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process xwininfo = Process.Start(info))
            {
                string tree = xwininfo.StandardOutput.ReadToEnd();
                xwininfo.WaitForExit();
                return tree;
            }
        }
    }
}
