using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Dravodor.JalmeZo.Updater.Tests
{
    /// <summary>
    /// The updater started as a user starts it (mono Dravodor.JalmeZo.Updater.exe from its build folder) first checks
    /// the strong names of the libraries beside it. The libraries built here are not signed, so it shows its error form
    /// naming them and goes no further than that.
    /// </summary>
    public class UpdaterStartTests
    {
        [Fact]
        public void StartWithUnsignedLibrariesShowsTheSignatureError()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "Dravodor.JalmeZo.Updater");
            string home = Path.Combine(Path.GetTempPath(), "updater-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            var start = new ProcessStartInfo("mono", "Dravodor.JalmeZo.Updater.exe client") { WorkingDirectory = folder, UseShellExecute = false };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process updater = Process.Start(start))
            {
                try
                {
                    string tree = string.Empty;
                    for (int i = 0; i < 60 && !tree.Contains("The signature check failed for these modules") && !updater.HasExited; i++)
                    {
                        Thread.Sleep(1000);
                        tree = WindowTree();
                    }
                    Assert.Contains("The signature check failed for these modules", tree);
                    Assert.Contains("Dravodor.JalmeZo.ApplicationServer.Connection.UI.dll", tree);
                    Assert.DoesNotContain("Connection to the JalmeZo server", tree);
                }
                finally
                {
                    if (!updater.HasExited) updater.Kill();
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
