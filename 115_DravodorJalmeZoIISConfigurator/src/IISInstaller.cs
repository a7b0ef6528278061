/*
 * Static helpers that detect, install and force-stop IIS by reading the registry and running
 * Windows command-line tools. Detection only checks that the InetStp VersionString value exists.
 * Installation and stopping both go through Run, which launches the tool hidden and returns its
 * standard output as text.
 */
using System.Diagnostics;
using System.Linq;
using Microsoft.Win32;

namespace Dravodor.JalmeZo.IISConfigurator
{
    public class IISInstaller
    {
        public static bool IsIisInstalled
        {
            get
            {
                object value = Registry.GetValue(
                        @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\InetStp",
                        "VersionString",
                        null);

                return value != null;
            }
        }

        public static string InstallIIS()
        {
            string[] features = new string[] {
                "IIS-ApplicationDevelopment",
                "IIS-CommonHttpFeatures",
                "IIS-DefaultDocument",
                "IIS-ISAPIExtensions",
                "IIS-ISAPIFilter",
                "IIS-ManagementConsole",
                "IIS-NetFxExtensibility",
                "IIS-RequestFiltering",
                "IIS-Security",
                "IIS-StaticContent",
                "IIS-WebServer",
                "IIS-WebServerRole",
                "IIS-HttpCompressionStatic",
                "IIS-HttpCompressionDynamic",};

            // Produces "/NoRestart /Online /Enable-Feature" followed by one "/FeatureName:X" per
            // entry, so every listed feature is enabled on the running system in a single DISM
            // call without a reboot.
            string args = string.Format("/NoRestart /Online /Enable-Feature {0}",
                string.Join(" ", features.Select(name => string.Format("/FeatureName:{0}", name))));

            return Run("dism", args);
        }


        private static string Run(string fileName, string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo
            {
                FileName = fileName,
                Arguments = arguments,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            }))
            {
                // Output is read to the end before waiting, so a full redirected pipe cannot block
                // the child. UseShellExecute must be false for redirection, and only standard
                // output is captured, not standard error.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        public static string ForceStopIIS()
        {
            // /F forces termination of every w3wp.exe worker process, and /T includes their child
            // processes.
            return Run("taskkill", "/F /IM w3wp.exe /T");
        }
    }
}
