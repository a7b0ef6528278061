/*
 * Runs an external program with a given command line, hidden and without the shell, and collects
 * every line it writes to standard output and standard error into OutputAll in arrival order.
 * Start waits for the process to finish and returns its exit code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.OCRHost
{
    internal class Starter
    {
        private String _TessExe;
        private String _Parameters;
        /// <summary>
        /// Filled by both data handlers while the process runs; Program reads it only after Start
        /// has returned.
        /// </summary>
        public List<String> OutputAll = new List<string>();
        public Starter(String tessExe, String parameters)
        {
            _TessExe = tessExe;
            _Parameters = parameters;
        }

        public Int32 Start()
        {
            ProcessStartInfo psi = new ProcessStartInfo(_TessExe, _Parameters);
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.StandardOutputEncoding = System.Text.Encoding.GetEncoding(65001); // UTF-8

            using (Process proc = Process.Start(psi))
            {
            proc.OutputDataReceived += _OutputDataReceived;
            proc.BeginOutputReadLine();
            proc.ErrorDataReceived += _ErrorDataReceived;
            proc.BeginErrorReadLine();

            // The first wait gives up after 10 * 60 * 1000 ms, ten minutes. Once the process has
            // exited, the parameterless wait blocks until both asynchronous readers reach end of
            // stream, so OutputAll is complete before ExitCode is read.
            if (proc.WaitForExit(10 * 60 * 1000))
                proc.WaitForExit();
            return proc.ExitCode;
            }
        }

        private void _ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e.Data == null)
                return; // конец потока
            // Both handlers run on thread-pool threads and add to the same list under a lock.
            lock (OutputAll)
                OutputAll.Add(e.Data);
        }

        private void _OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            if (e.Data == null)
                return; // конец потока
            lock (OutputAll)
                OutputAll.Add(e.Data);
        }

    }
}
