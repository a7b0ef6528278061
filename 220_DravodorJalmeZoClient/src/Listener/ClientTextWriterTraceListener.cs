/*
 * Trace listener that appends timestamped lines to a log file in the temp folder's
 * Dravodor-On-Line log directory. If that directory is missing, or the parameterless constructor
 * is used, there is no writer, and every call does nothing.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Dravodor.JalmeZo.Client.Listener
{
    public class ClientTextWriterTraceListener : TraceListener
    {
        private StreamWriter _Writer;
        public ClientTextWriterTraceListener() : base()
        {
        }
        public ClientTextWriterTraceListener(string fileName) : base()
        {
            var dir = Path.Combine(Path.GetTempPath(), @"Dravodor-On-Line\JalmeZo_Client\Log");
            if (!Directory.Exists(dir)) return;

            var fullname = Path.Combine(dir, fileName);
            var parts = fileName.Split('.');
            // A name with exactly one dot gets the date inserted, so "name.ext" becomes
            // "name.<year>.<MM>.<dd>.ext". Other names are used as given.
            if (parts != null && parts.Length == 2)
                fullname = Path.Combine(dir, String.Format("{0}.{1}.{2:00}.{3:00}.{4}", parts[0], DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, parts[1]));

            // CreateText overwrites a file of the same name, so a second run on the same day
            // replaces that day's log.
            _Writer = File.CreateText(fullname);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _Writer != null)
            {
                _Writer.Dispose();
                _Writer = null;
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The base class folds the category into one string and calls WriteLine(string), which
        /// reaches _Log.
        /// </summary>
        public override void WriteLine(string message, string category)
        {
            base.WriteLine(message, category);
        }
        private void _Log(string msg, params object[] args)
        {
            if (_Writer == null) return;
            string formatted;
            if (args != null && args.Length > 0)
            {
                try
                {
                    formatted = String.Format(msg, args);
                }
                catch (FormatException)
                {
                    // A bad pattern is logged with a warning prefix instead of throwing.
                    formatted = "WARNING: incorrect format pattern:" + msg;
                }
            }
            else
            {
                formatted = msg;
            }
            var output = string.Format("[{0:yyyy.MM.dd HH:mm:ss}]\t{1}", DateTime.Now, formatted);
            _Writer.WriteLine(output);
            // Flushing each line keeps the file current even if the listener is never disposed.
            _Writer.Flush();
        }
        public override void WriteLine(object o)
        {
            _Log(o.ToString());
        }
        public override void WriteLine(object o, string category)
        {
            _Log(o.ToString());
        }
        public override void WriteLine(string message)
        {
            _Log(message);
        }
        public override void Write(string message)
        {
        }
    }
}
