using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace JalmeZo.Client.Tests
{
    /// <summary>
    /// The client started as a user starts it (mono JalmeZo.Client.exe from its build folder, on the X display the
    /// test runs on) opens its server login dialog.
    /// </summary>
    public class ClientStartTests
    {
        private const string LoginDialogTitle = "Connection to the JalmeZo server";

        [Fact]
        public void StartShowsTheLoginDialog()
        {
            string clientFolder = Path.Combine(Path.GetDirectoryName(typeof(ClientStartTests).Assembly.Location), "..", "JalmeZo.Client");
            string home = Path.Combine(Path.GetTempPath(), "client-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            var start = new ProcessStartInfo("mono", "JalmeZo.Client.exe") { WorkingDirectory = clientFolder, UseShellExecute = false };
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
                    Assert.True(shown, "no login dialog; client exited: " + client.HasExited);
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
