/*
 * Opens a daily log file in the folder named by an environment variable and registers a
 * category-filtering listener for it with Trace. The constructor never throws: any failure is
 * stored as text in TracerState, and then no listener is added. The finalizer flushes the listener
 * if one was created.
 */
namespace Dravodor.Logger
{
	// *********************************************
	// * class FCTracer                            *
	// *********************************************

	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Text;

	/// <summary>
	/// Standard Fine Collection tracer. Traces are automatically
	/// redirected to the file with extension .log. 
	/// </summary>
	public class FCTracer
	{
		protected FCTextWriterTraceListener _TextListener;
		protected string _FileName = "";	
		protected string _TracerState = "";	

		public FCTracer(string logDirEnvVariableName, string basicFileName, bool autoFlush)
		{
			try
			{
				string logDirPath = Environment.
					GetEnvironmentVariable(logDirEnvVariableName);
				if (logDirPath == null)
				{
					throw new System.ArgumentException("Env.variable not found!", "logDirEnvVariableName");
				}
				if (logDirPath[logDirPath.Length-1] != '\\')
				{
					logDirPath += '\\';
				}
				// The file name is the day as yyMMdd, an underscore, basicFileName and ".log", so
				// each day gets its own file.
				this._FileName = logDirPath + DateTime.Today.ToString("yyMMdd")+"_"+basicFileName+".log";
				FileStream traceStream = File.Open(
					this._FileName,
					FileMode.Append,
					FileAccess.Write,
					FileShare.ReadWrite);
				StreamWriter traceWriter = new StreamWriter(
					traceStream,
					Encoding.Default);
				traceWriter.AutoFlush = autoFlush;
				// Name and category are both basicFileName, so plain Trace.WriteLine text reaches
				// this file only when it starts with basicFileName and a colon.
				this._TextListener = new FCTextWriterTraceListener(
					traceWriter,
					basicFileName,
					basicFileName);
				Trace.Listeners.Add(this._TextListener);
			}
			catch (Exception mainException)
			{
				// This also catches the missing-variable exception above, so callers must check
				// TracerState.
				this._TracerState = mainException.ToString();
			}
		} // constructor

		~FCTracer()
		{
			if (_TextListener != null)
			{
				try
				{
					_TextListener.Flush();
				}
				catch (Exception)
				{
				}
			}
		} // destructor

		public string TracerState
		{
			get {return this._TracerState;}
		} // TracerState

		public string FileName
		{
			get {return this._FileName;}
		} // FileName

	}; // FcTracer
} // namespace Dravodor.Logger
