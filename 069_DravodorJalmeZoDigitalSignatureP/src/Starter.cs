/*
 * Runs the processor executable from a given folder with an argument string and gathers what it
 * prints. Start launches it hidden with standard output and error redirected as UTF-8, and
 * asynchronous handlers add each line to Output or Errors. It waits a bounded time, kills the
 * process if it overruns, and then returns the exit code.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Dravodor.JalmeZo.DigitalSignature.Processor
{
	public class Starter
	{
		public const string EXE_FILE_NAME = "Dravodor.JalmeZo.DigitalSignature.Processor.exe";

		private string _ExeFile;

		private string _Parameters;

		public List<string> Output = new List<string>();

		public List<string> Errors = new List<string>();

		public Starter(string folderWithExeFile, string parameters)
		{
			this._ExeFile = Path.Combine(folderWithExeFile, "Dravodor.JalmeZo.DigitalSignature.Processor.exe");
			this._Parameters = parameters;
		}

		private void _ErrorDataReceived(object sender, DataReceivedEventArgs e)
		{
			// A null Data marks the end of the stream, so it is skipped instead of being stored as
			// a line.
			if (e.Data == null)
			{
				return;
			}
			this.Errors.Add(e.Data);
		}

		private void _OutputDataReceived(object sender, DataReceivedEventArgs e)
		{
			if (e.Data == null)
			{
				return;
			}
			this.Output.Add(e.Data);
		}

		public int Start()
		{
			ProcessStartInfo processStartInfo = new ProcessStartInfo(this._ExeFile, this._Parameters)
			{
				WindowStyle = ProcessWindowStyle.Hidden,
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				StandardOutputEncoding = Encoding.GetEncoding(65001),
				StandardErrorEncoding = Encoding.GetEncoding(65001)
			};
			Process process = Process.Start(processStartInfo);
			// Each handler is attached before its reading begins, so no line arrives without a
			// handler to store it.
			process.OutputDataReceived += new DataReceivedEventHandler(this._OutputDataReceived);
			process.BeginOutputReadLine();
			process.ErrorDataReceived += new DataReceivedEventHandler(this._ErrorDataReceived);
			process.BeginErrorReadLine();
			// Waits at most 300000 ms, which is five minutes, then stops the helper.
			if (!process.WaitForExit(300000))
			{
				process.Kill();
			}
			// The parameterless wait also lets the asynchronous readers finish.
			process.WaitForExit();
			int exitCode = process.ExitCode;
			process.Dispose();
			return exitCode;
		}
	}
}
