using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace ClickOnceSetupManager.Tests
{
    /// <summary>
    /// The program started as a user starts it (mono ClickOnceSetupManager.exe from its build folder, on the X display the
    /// test runs on) opens its setup form.
    /// </summary>
    public class StartTests
    {
        private const string FormTitle = "ClickOnce setup manager";

        [Fact]
        public void StartShowsTheSetupForm()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "ClickOnceSetupManager");
            string home = Path.Combine(Path.GetTempPath(), "clickonce-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            var start = new ProcessStartInfo("mono", "ClickOnceSetupManager.exe") { WorkingDirectory = folder, UseShellExecute = false };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process program = Process.Start(start))
            {
                try
                {
                    bool shown = false;
                    for (int i = 0; i < 60 && !shown && !program.HasExited; i++)
                    {
                        Thread.Sleep(1000);
                        shown = WindowTree().Contains("\"" + FormTitle + "\"");
                    }
                    Assert.True(shown, "no setup form; program exited: " + program.HasExited);
                }
                finally
                {
                    if (!program.HasExited) program.Kill();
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
