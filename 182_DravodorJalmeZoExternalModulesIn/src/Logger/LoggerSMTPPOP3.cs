/*
 * Forwards SMTP and POP3 protocol log writes to one inner logger chosen by the mode flags, and
 * registers itself as LoggerFactory.Logger. Initialize must run first; until then, or after Close,
 * every write is silently dropped.
 */
using System;
using System.IO;

using Dravodor.InternetMail.Logging;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger
{
	/// <summary>
	/// Представляет логгер, ведёт логирование SMTP и POP3 протоколов.
	/// </summary>
	public class LoggerSMTPPOP3 : ILogger2, System.IDisposable
	{
		public void Initialize(LoggerModeEnum loggerMode, string path
			)
		{
			// Any previous inner logger is disposed first, so calling Initialize again releases
			// the old logger before a new one is chosen.
			this.Close();

			this.IncludeMessegeData = (loggerMode & LoggerModeEnum.IncludeMessegeData) != 0;
			
			// FilePerSession is tested first, so it wins when both flags are set; with neither
			// flag _Logger stays null and writes are ignored.
			if ((loggerMode & LoggerModeEnum.FilePerSession) != 0)
			{
				this._Logger = new MultiFileLogger(path);
			}
			else if ((loggerMode & LoggerModeEnum.SingleFile) != 0)
			{
				this._Logger = new SingleFileLogger(Path.Combine(path, "protocols.log"));
			}
			// Registering this instance globally makes protocol code log through it.
			if (LoggerFactory.Logger != this)
			{
				LoggerFactory.Logger = this;
			}
		}

		public void Close()
		{
			IDisposable disposable = this._Logger as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			this._Logger = null;
		}

		public void WriteError(ILoggerSite site, string message, params object[] args)
		{
			if (this._Logger == null)
			{
				return;
			}
			this._Logger.WriteError(site, message, args);
		}

		public void WriteWarning(ILoggerSite site, string message, params object[] args)
		{
			if (this._Logger == null)
			{
				return;
			}
			this._Logger.WriteWarning(site, message, args);
		}

		public void WriteInformation(ILoggerSite site, string message, params object[] args)
		{
			if (this._Logger == null)
			{
				return;
			}
			this._Logger.WriteInformation(site, message, args);
		}

		public void Dispose()
		{
			this.Close();
		}

		ILogger _Logger;

		public bool IncludeMessegeData { get; private set; }
	}

}
