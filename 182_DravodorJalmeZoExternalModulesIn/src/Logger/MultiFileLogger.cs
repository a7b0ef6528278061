/*
 * Appends each log line to a file chosen from the site: one file per logger when there is no
 * session name, otherwise one file per session inside a folder named after the logger. Warnings
 * and information take the same path as errors, and failures while writing are swallowed.
 */
using System;
using System.IO;

using Dravodor.InternetMail.Logging;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger
{
	internal class MultiFileLogger : ILogger
	{
		#region Constructor
		
		public MultiFileLogger(string path)
		{
			_Path = path;
		}
		
		#endregion

		#region ILogger Members

		public void WriteError(ILoggerSite site, string message, params object[] args)
		{
            // Without a site there is no file name to build, so the message is dropped.
            if (site == null)
            {
                return;
            }
			// Вывести в MultiFile логе
			string filePath = String.Empty;
            if (string.IsNullOrEmpty(site.SessionName))
            {
                // Example: LoggerName "POP3[S][Main]" with an empty session name gives
                // path/POP3[S][Main].log.
                filePath = Path.Combine(_Path, String.Format("{0}.log", site.LoggerName));
            }
            else
            {
                string folderPath = Path.Combine(_Path, site.LoggerName);
				// Сессия. Для множества логеров создадим директорию 
				if (!Directory.Exists(folderPath))
				{
					try
					{
						Directory.CreateDirectory(folderPath);
					}
					catch
					{
						// На случай, что невозможно создать директорию, запишем в основной файл с указанием сессии и её hashcode
						folderPath = String.Empty;
						// Fallback example: session "S1" is written to path/S1<hashcode>.log
						// instead of path/<LoggerName>/S1.log; the hash code helps tell apart
						// sites that share a session name.
						filePath = Path.Combine(_Path, String.Format("{0}{1}.log", site.SessionName, site.GetHashCode()));
					}
				}
				if (!String.IsNullOrEmpty(folderPath))
				{
					filePath = Path.Combine(folderPath, String.Format("{0}.log", site.SessionName));
				}
            }
			try
			{
				// The lock is per file path, so different files can be appended to in
				// parallel.
				lock (String.Intern(filePath))
				{
					// Without arguments the message is written verbatim and never passed to
					// String.Format, so braces in it need no escaping.
					if (args == null || args.Length == 0)
					{
						File.AppendAllText(filePath, "[" + CurrentDateTime + "]" + message + Environment.NewLine);
					}
					else
					{
						File.AppendAllText(filePath, "[" + CurrentDateTime + "]" + String.Format(message, args) + Environment.NewLine);
					}
				}
			}
			catch
			{
			}
		}

		string CurrentDateTime
		{
			get { return DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat); }
		}


		public void WriteWarning(ILoggerSite site, string message, params object[] args)
		{
			this.WriteError(site, message, args);
		}

		public void WriteInformation(ILoggerSite site, string message, params object[] args)
		{
			this.WriteError(site, message, args);
		}

		#endregion

		string _Path;
	}
}
