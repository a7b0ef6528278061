using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Tests
{
    /// <summary>
    /// The host configurator started as a user starts it (mono Dravodor.JalmeZo.ApplicationServer.Host.Configurator.exe
    /// from its build folder, on the X display the test runs on) opens its installation wizard.
    /// </summary>
    public class ConfiguratorStartTests
    {
        private const string WizardTitle = "Мастер установки JalmeZo";

        [Fact]
        public void StartShowsTheWizard()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "Dravodor.JalmeZo.ApplicationServer.Host.Configurator");
            string home = Path.Combine(Path.GetTempPath(), "configurator-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            var start = new ProcessStartInfo("mono", "Dravodor.JalmeZo.ApplicationServer.Host.Configurator.exe") { WorkingDirectory = folder, UseShellExecute = false };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process configurator = Process.Start(start))
            {
                try
                {
                    bool shown = false;
                    for (int i = 0; i < 60 && !shown && !configurator.HasExited; i++)
                    {
                        Thread.Sleep(1000);
                        shown = WindowTree().Contains("\"" + WizardTitle);
                    }
                    Assert.True(shown, "no wizard; configurator exited: " + configurator.HasExited);
                }
                finally
                {
                    if (!configurator.HasExited) configurator.Kill();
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
