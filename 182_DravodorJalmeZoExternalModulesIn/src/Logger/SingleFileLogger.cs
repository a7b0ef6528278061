/*
 * Writes every log level to one file through a RotationTraceListener, prefixing each line with a
 * timestamp header and, when a site is given, with its session name. Header is virtual, so
 * subclasses change only the timestamp format; write failures are swallowed.
 */
using System;
using System.Diagnostics;

using Dravodor.Diagnostics.Loggers;

using Dravodor.InternetMail.Logging;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger
{
	public class SingleFileLogger : ILogger
	{
		#region Constructor
		
		public SingleFileLogger(string filePath)
		{
			this.FilePath = filePath;
			// The listener is built from one string that names the TextWriterTraceListener type
			// and the file path, separated by a semicolon.
			_RotationTraceListener = new RotationTraceListener("System.Diagnostics.TextWriterTraceListener;" + filePath);
		}

		#endregion

		#region Overrides for ILogger Implementation

		public void WriteError(ILoggerSite site, string message, params object[] args)
		{
			_WriteMessage(site, message, args);
		}

		virtual protected void _WriteMessage(ILoggerSite site, string message, object[] args)
		{
			try
			{
				string msg = string.Empty;
				if (args == null || args.Length == 0)
				{
					msg = message;
				}
				else
				{
					msg = String.Format(message, args);
				}
				if (site == null)
				{
					_RotationTraceListener.Write(this.Header + msg + Environment.NewLine);
					// The listener is flushed after every message rather than only at Dispose.
					_RotationTraceListener.Flush();
				}
				else
				{
					_RotationTraceListener.Write(this.Header + site.SessionName + " " + msg + Environment.NewLine);
					_RotationTraceListener.Flush();
				}
			}
			catch
			{
			}
		}

		virtual public string Header
		{
			// DateTime.ToString with the invariant format info uses its general pattern, so the
			// stamp does not depend on the server culture.
			get { return string.Format("[{0}] ", DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat)); }
		}
		
		public void WriteWarning(ILoggerSite site, string message, params object[] args)
		{
			this._WriteMessage(site, message, args);
		}

		public void WriteInformation(ILoggerSite site, string message, params object[] args)
		{
			this._WriteMessage(site, message, args);
		}

		public void Dispose()
		{
			if (_RotationTraceListener != null)
			{
				// Nulling the listener makes a second Dispose a no-op; later writes fail inside
				// _WriteMessage and are caught and dropped.
				_RotationTraceListener.Dispose(); _RotationTraceListener = null;
			}
		}

		#endregion

		RotationTraceListener _RotationTraceListener;

		public string FilePath { get; private set; }
	}
}
