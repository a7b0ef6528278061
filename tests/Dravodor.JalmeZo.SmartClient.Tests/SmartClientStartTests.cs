using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Dravodor.JalmeZo.SmartClient.Tests
{
    /// <summary>
    /// The smart client started as a user starts it (mono Dravodor.JalmeZo.SmartClient.exe from its build folder), with
    /// no registered servers and no connection string, builds its browser window and asks for a server in the login dialog.
    /// </summary>
    public class SmartClientStartTests
    {
        private const string LoginDialogTitle = "Connection to the JalmeZo server";

        [Fact]
        public void FirstStartAsksForAServer()
        {
            string folder = Path.Combine(Path.GetDirectoryName(typeof(SmartClientStartTests).Assembly.Location), "..", "Dravodor.JalmeZo.SmartClient");
            string home = Path.Combine(Path.GetTempPath(), "smartclient-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            var start = new ProcessStartInfo("mono", "Dravodor.JalmeZo.SmartClient.exe") { WorkingDirectory = folder, UseShellExecute = false };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process client = Process.Start(start))
            {
                try
                {
                    bool shown = false;
                    for (int i = 0; i < 90 && !shown && !client.HasExited; i++)
                    {
                        Thread.Sleep(1000);
                        shown = WindowTree().Contains("\"" + LoginDialogTitle + "\"");
                    }
                    Assert.True(shown, "no login dialog; smart client exited: " + client.HasExited);
                }
                finally
                {
                    if (!client.HasExited) client.Kill();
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
