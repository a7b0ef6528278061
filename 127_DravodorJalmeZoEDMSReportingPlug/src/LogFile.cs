/*
 * Text log file that flushes after every line, with optional timing. Writes and disposal share one
 * lock, so lines from different threads do not interleave. After disposal, further Log calls are
 * silently ignored. LogWithTime needs the Stopwatch constructor and appends the milliseconds since
 * the previous timed entry.
 */
using System;
using System.Diagnostics.Contracts;
using System.IO;
using Dravodor.TemplateLibrary;
using System.Diagnostics;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
    public class LogFile : Disposable
    {
        private StreamWriter _Log;
        private object       _LockRoot = new object();
        private Stopwatch    _Watch;

        /// <summary>
        /// File.CreateText creates the file or overwrites an existing one.
        /// </summary>
        public LogFile(string fileName)
        {
            _Log = File.CreateText(fileName);
        }

        public LogFile(string fileName, Stopwatch watch)
        {
            _Watch = watch;
            _Log = File.CreateText(fileName);
        }

        public void Log(string format, params object[] args)
        {
            // Formatting happens outside the lock, so a bad format string throws before the lock
            // is taken.
            string message = string.Format(format, args);
            lock (_LockRoot)
            {
                if (_Log == null)
                    return;

                _Log.WriteLine(message);
                _Log.Flush();
            }
        }

        public void LogWithTime(string format, params object[] args)
        {
            if (_Watch == null)
            {
                // Timing needs a Stopwatch, so a log created without one rejects this call.
                throw new ApplicationException("Використовуйте конструктор з Stopwatch якщо вам потрібен цей метод");
            }
            
             string message = string.Format(format, args) 
                            + string.Format(" {0} мс", _Watch.ElapsedMilliseconds);
            // Restarting after each entry makes every timed line measure the time since the
            // previous one, for example 120 ms, then 35 ms.
            _Watch.Restart();
            // The finished text is passed as an argument to "{0}", so braces inside it are not
            // read as format items again.
            Log("{0}", message);
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (_LockRoot)
                {
                    if (_Log != null)
                    {
                        _Log.Flush();
                        _Log.Dispose();
                        // Clearing the writer is what makes later Log calls return without
                        // writing.
                        _Log = null;
                    }
                }
            }
            base.Dispose(disposing);
        }
    }
}
