/*
 * Holds the process-wide transport logger. Initialize closes any current logger and opens a
 * TransportLogger on InternetMail.log under the given folder; Close disposes it and leaves Logger
 * null.
 */
using System;
using System.IO;

using Dravodor.InternetMail.Logging;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger
{
	/// <summary>
	/// Открывает один из потокобезопасных логов Dravodor.InternetMail.Logging.ILogger. 
	/// Текущий лог вызывает механизм сквозного логирования.
	/// </summary>
	public static class TransportLoggerFactory
	{
		public static ILogger Logger { get; private set; }

		public static void Initialize(string path)
		{
			Close();

			string filePath = Path.Combine(path, "InternetMail.log");
			var logger = Logger as TransportLogger;
			if (logger == null || String.Compare(logger.FilePath, filePath) != 0)
			{
                Logger = new TransportLogger(filePath);
			}
		}

		public static void Close()
		{
			IDisposable disposable = Logger as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
			// Code that reads Logger after Close gets null and must check for it, as
			// POP3Channel.WriteToLog does.
			Logger = null;
		}
	}
}
