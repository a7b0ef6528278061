/*
 * Writes plain-text messages to a log file whose name is picked once, in the constructor. Trace
 * opens the file in append mode, writes one line and closes it again on every call. If the folder
 * cannot be prepared or every candidate name is taken, the name stays null and Trace drops all
 * messages without error.
 */
using System;
using System.IO;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
    {
    /// <summary>
    /// Picks a log file name that is not yet taken under CommonApplicationData\DRAVODOR-On-Line.
    /// </summary>
    class LogFile
        {
        private string _LogFileName;

        private const string LOG_PREFIX = "jalmezo.demo.configuration";

        public LogFile()
            {
            // Failures here, such as missing rights to create the folder, are swallowed, and the
            // instance then stays without a file.
            try
                {
                string pathCommonApplicationData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                string logPath = Path.Combine(pathCommonApplicationData, "DRAVODOR-On-Line");

                if (!Directory.Exists(logPath))
                    {
                    Directory.CreateDirectory(logPath);
                    }

                _LogFileName = _GetLogFileName(logPath);
                }
            catch (Exception)
                {
                }
            }

        /// <summary>
        /// Tries jalmezo.demo.configuration.log, then (1).log, (2).log and so on up to (1000).log.
        /// If all of these exist, it returns null.
        /// </summary>
        private string _GetLogFileName(string logPath)
            {
            // Example: if the .log file and (1).log both exist, the loop tries (1).log with i=1,
            // then (2).log with i=2, which is free, so (2).log is returned. If the loop reaches
            // i=1001, null is returned.
            int i = 0;
            string fileName = LOG_PREFIX + ".log";
            string fullFileName = Path.Combine(logPath, fileName);
            while (File.Exists(fullFileName))
                {
                i++;
                if (i > 1000)
                    return null;

                fileName = string.Format("{0}({1}).log", LOG_PREFIX, i);
                fullFileName = Path.Combine(logPath, fileName);
                }

            return fullFileName;
            }

        string LogFileName
            {
            get
                {
                return _LogFileName;
                }
            }

        public void Trace(string msg, params object[] args)
            {
            string result = msg;

            // Formatting happens only when arguments are given. Without them, braces in msg are
            // written as they are. With them, unbalanced braces make string.Format throw, and that
            // exception reaches the caller.
            if (args != null && args.Length > 0)
                {
                result = string.Format(msg, args);
                }

            if (LogFileName != null)
                {
                // Append mode creates the file on the first write and adds to it afterwards. Write
                // errors are not caught here.
                using (StreamWriter sw = new StreamWriter(LogFileName, true))
                    {
                    sw.WriteLine(result);
                    sw.Flush();
                    }
                }
            }
        }
    }
