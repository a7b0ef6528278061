using System;
using System.Diagnostics;
using System.Text;
using Dravodor.TemplateLibrary.IO;
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.СерверSQL
{
	public static class MSSQL2008CommandlineInstaller
    {
        /// <summary>
        /// Specifies the vendor's product and should not be seen by the user.
        /// </summary>
        private const string MSSQL_SERVER_VERSION = "SQLSERVER2008";

        /// <summary>
        /// Specifies the vendor's installation application.
        /// </summary>
        private const string MSSQL_INSTALLER_APP = "setup.exe";

        /// <summary>
        /// Install the MSSQLServer 2008 in silent mode.
        /// 
        /// @pre Installer setup.exe is in the local path.
        /// </summary>
        /// <param name="saPassword">Password to be provisioned to the SA account on the database.</param>
        /// <param name="instanceName">Name of MSSQLServer's instance.</param>
        /// <returns>0 upon successful execution, non zero otherwise</returns>
        public static int Install(string saPassword, string instanceName)
        {
            // Relies on the working directory or PATH to locate setup.exe.
            return Install(MSSQL_INSTALLER_APP, saPassword, instanceName);
        }

        /// <summary>
        /// Install the MSSQLServer 2008 in silent mode.
        /// </summary>
        /// <param name="sqlServerPath">absolute path to MSSQLServer2008 installer</param>
        /// <param name="saPassword">Password to be provisioned to the SA account on the database.</param>
        /// <param name="instanceName">Name of MSSQLServer's instance.</param>
        /// <returns>0 upon successful execution, non zero otherwise</returns>
        public static int Install(string sqlServerPath, string saPassword, string instanceName)
        {
            // The configuration file is left in the temporary folder after installation.
            string tempFolderName = TempFolder.CreateTempFolder("Dravodor-On-Line", "SQLConfig");
            string sqlConfigurationFilename = Path.Combine(tempFolderName, "MSSQLInstallationConfig.ini");
            CreateMsSQLConfigurationFile(sqlConfigurationFilename, instanceName);

            return StartInstallation(sqlServerPath, saPassword, sqlConfigurationFilename);
        }

        /// <summary>
        /// Actually invokes the installer
        /// </summary>
        /// <param name="installerApplication">The path to the installation application</param>
        /// <param name="saPassword"> password for sa account</param>
        /// <param name="configFileName">file with confiuration</param>
        private static int StartInstallation(string installerApplication, string saPassword, string configFileName)
        {
            // Blocks until the installer exits. It returns setup's exit code, where 0 means
            // success.
            using (Process proc = new Process())
            {
                proc.StartInfo = new ProcessStartInfo(installerApplication);
                // Each value is quoted so that spaces or quotes in the password or path stay
                // inside a single argument.
                proc.StartInfo.Arguments = "/SAPWD=" + QuoteArgument(saPassword) + " /CONFIGURATIONFILE=" + QuoteArgument(configFileName);

                // Redirecting output requires UseShellExecute to be false.
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.RedirectStandardError = true;

                proc.OutputDataReceived += new DataReceivedEventHandler(OnOutputDataReceived);
                proc.ErrorDataReceived += new DataReceivedEventHandler(OnErrorDataReceived);

                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                proc.Start();
                // Output is read asynchronously on both streams, so the child does not block on a
                // full pipe while WaitForExit runs.
                proc.BeginOutputReadLine();
                proc.BeginErrorReadLine();
                proc.WaitForExit();

                int exitCode = proc.ExitCode;
                proc.Close();

                return exitCode;
            }
        }

        /// <summary>
        /// Quotes a command line argument so that the installer receives it unchanged.
        /// </summary>
        /// <param name="value">the argument value</param>
        private static string QuoteArgument(string value)
        {
            // Follows the Windows command-line parsing rules. Backslashes are doubled only before
            // a quote or the closing quote. For example, a\"b becomes "a\\\"b" and C:\dir\ becomes
            // "C:\dir\\". Null becomes "".
            StringBuilder builder = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in value ?? string.Empty)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }

                if (c == '"')
                    builder.Append('\\', backslashes * 2 + 1);
                else
                    builder.Append('\\', backslashes);

                builder.Append(c);
                backslashes = 0;
            }
            builder.Append('\\', backslashes * 2);
            builder.Append('"');
            return builder.ToString();
        }

        /// <summary>
        /// Callback handler for Process.StartInfo.OutputDataReceived event.
        /// It is imperative to have a callback implemented if RedirectStandardOutput  is true.
        /// </summary>
        public static void OnOutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (! string.IsNullOrEmpty(e.Data))
            {
                Console.WriteLine("Output: " + e.Data);
            }
        }

        /// <summary>
        /// Callback handler for Process.StartInfo.ErrorDataReceived event.
        /// It is imperative to have a callback implemented if RedirectStandardError  is true.
        /// </summary>
        public static void OnErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Data))
            {
                Console.WriteLine("Error: " + e.Data);
            }
        }

        /// <summary>
        /// Write the configuration file with the installer configuration.
        /// </summary>
        /// <param name="fileName">the name of the file to write</param>
        /// <param name="instanceName">the name of the MSSQL instance</param>
        private static void CreateMsSQLConfigurationFile(string fileName, string instanceName)
        {
            using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // The writer is flushed explicitly because it is not disposed. The stream is
                // closed by the using block.
                StreamWriter writer = new StreamWriter(fileStream);

                writer.WriteLine("[" + MSSQL_SERVER_VERSION + "]");
                writer.WriteLine("IACCEPTSQLSERVERLICENSETERMS=\"True\"");

                // Key setters from user input or from args
                writer.WriteLine("INSTANCEID=\"" + instanceName + "\"");
                writer.WriteLine("INSTANCENAME=\"" + instanceName + "\"");
                writer.WriteLine("ACTION=\"Install\"");
                writer.WriteLine("FEATURES=SQLENGINE");

                // Control Parameters
                writer.WriteLine("HIDECONSOLE=\"True\"");
                writer.WriteLine("QUIET=\"True\"");
                writer.WriteLine("QUIETSIMPLE=\"False\"");
                writer.WriteLine("HELP=\"False\"");
                writer.WriteLine("INDICATEPROGRESS=\"False\"");
                writer.WriteLine("X86=\"False\"");

                // Install all defaults
                writer.WriteLine("ROLE=\"AllFeatures_WithDefaults\"");

                writer.WriteLine("ENU=\"True\"");
                writer.WriteLine("ERRORREPORTING=\"False\"");
                writer.WriteLine("SQMREPORTING=\"False\"");

                writer.WriteLine("AGTSVCACCOUNT=\"NT AUTHORITY\\NETWORK SERVICE\"");
                writer.WriteLine("AGTSVCSTARTUPTYPE=\"Automatic\"");

                writer.WriteLine("SQLSVCACCOUNT=\"NT AUTHORITY\\NETWORK SERVICE\"");
                writer.WriteLine("SQLSVCSTARTUPTYPE=\"Automatic\"");
                // Mixed-mode authentication is what makes the /SAPWD password take effect.
                writer.WriteLine("SECURITYMODE=\"SQL\"");
                writer.WriteLine("ADDCURRENTUSERASSQLADMIN=\"True\"");

                writer.WriteLine("FILESTREAMLEVEL=\"0\"");

                writer.WriteLine("ENABLERANU=\"True\"");
                writer.WriteLine("SQLCOLLATION=\"Cyrillic_General_CI_AS\"");
                writer.WriteLine("TCPENABLED=\"1\"");
                writer.WriteLine("NPENABLED=\"1\"");
                writer.WriteLine("BROWSERSVCSTARTUPTYPE=\"Automatic\"");
                writer.Flush();
            }
        }
    }
}
