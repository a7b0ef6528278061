/*
 * Writes indented, timestamped trace lines around a block of code used in a using statement: the
 * constructor logs a start line, CheckPoint logs lines in between, and Dispose logs a matching END
 * line. The static constructor reads app settings once to decide whether anything is written, and
 * Active or ConfigurationAppSettingName can change that later. A per-thread depth counter sets the
 * indentation. When a maximum depth is configured, the same counter also suppresses scopes nested
 * deeper than the limit. Each line goes to the Registration trace source when one was taken,
 * otherwise to System.Diagnostics.Trace.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Configuration;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.TraceSources;
using System.Text;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    public class ExecutionTimeTraceEx : IDisposable
    {
        #region private fields
        /// <summary>
        /// Shared by all threads; when false, every public method returns at once and the
        /// constructor leaves the instance with no message.
        /// </summary>
        private static bool				_Active;
        /// <summary>
        /// ThreadStatic, so nesting depth is counted separately for each thread, each starting from
        /// zero.
        /// </summary>
        [ThreadStatic]
        private static int				_DeepLevel					= 0;
        /// <summary>
        /// Sequence number shared by all threads, incremented atomically for each written line so
        /// lines can be ordered across threads.
        /// </summary>
        private static int				_TracePosition				= 0;
        /// <summary>
        /// Depth limit from configuration; -1 means no limit.
        /// </summary>
        private static int				_MaxDeepLevel				= -1;
        private          int				_StartTicks;
        /// <summary>
        /// Stays null when the scope was skipped, which makes Dispose write nothing and leave the
        /// depth counter unchanged.
        /// </summary>
        private          string			_Message;
        TraceSources.Registration		_TraceSource				= null;
        #endregion

        public static bool Active
        {
            get
            {
                return _Active;
            }
            set
            {
                _Active = value;
            }
        }

        /// <summary>
        /// Writes a line in trace.
        /// </summary>
        /// <param name="message">The message.</param>
        [Conditional("TRACE")]
        public void WriteLine(string message)
        {
            if( ! _Active )
                return;

            int x = Environment.TickCount;
            // Columns, left-aligned to widths 11, 11, 4 and 7: line sequence number, current tick
            // count, managed thread id, milliseconds since this scope started, then the message.
            string m = string.Format("{0,-11}|{1,-11}|{2,-4}|{3,-7}|{4}",
                Interlocked.Increment(ref _TracePosition),
                x,
                Thread.CurrentThread.ManagedThreadId,
                x - _StartTicks,
                message);
            if (_TraceSource != null)
                _TraceSource.TraceEvent(TraceEventType.Verbose, 0, m);
            else
                Trace.WriteLine(m);
        }

        /// <summary>
        /// Sets the name of the configuration application setting. Need to set and activate tracing.
        /// </summary>
        /// <value>The name of the configuration application setting.</value>
        public static string ConfigurationAppSettingName
        {
            set
            {
                // Any exception from the configuration system is swallowed, leaving whatever
                // values were already assigned.
                try
                {
                    string v = ConfigurationManager.AppSettings[value];
                    // Tracing is on only when the setting is exactly "1"; a missing setting or any
                    // other value turns it off.
                    _Active = v != null && v == "1";
                    // The limit is read from the same key with ".MaxDeepLevel" appended; TryParse
                    // writes 0 on failure, so -1 is set explicitly to mean unlimited.
                    if (!int.TryParse(ConfigurationManager.AppSettings[value + ".MaxDeepLevel"], out _MaxDeepLevel))
                    {
                        _MaxDeepLevel = -1;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Initializes the <see cref="ExecutionTimeTraceEx"/> class.
        /// </summary>
        static ExecutionTimeTraceEx()
        {
            ConfigurationAppSettingName = "Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.ExecutionTimeTraceEx";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExecutionTimeTraceEx"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ExecutionTimeTraceEx(string message)
        {
            if( !_Active )
                return;

            // CompareExchange with the current value as replacement never changes _DeepLevel and
            // only returns it. At or past the limit the scope returns before setting _Message, so
            // it neither logs nor counts. Example: with limit 2, scopes at depths 0 and 1 trace
            // and a third nested one is skipped.
            if (_MaxDeepLevel >= 0 && Interlocked.CompareExchange(ref _DeepLevel, _DeepLevel, _MaxDeepLevel) >= _MaxDeepLevel)
            {
                return;
            }

            _TraceSource = TraceSources.Registration.Instance;
            _StartTicks = Environment.TickCount;
            _Message = message;

            // The depth before the increment is the indentation: the outermost scope logs with no
            // indent, one nested inside it with two spaces.
            int iDeepLevel = Interlocked.Increment(ref _DeepLevel);
            --iDeepLevel;

            StringBuilder message2 = new StringBuilder(iDeepLevel*2);
            for (int x = 0; x < iDeepLevel; x++)
                message2.Append("  ");
            message2.Append(message);

            _CheckPoint(message2.ToString());
        }

        /// <summary>
        /// Conditional("TRACE") removes calls to this method when the calling code is compiled
        /// without TRACE.
        /// </summary>
        [Conditional("TRACE")]
        private void _CheckPoint(string checkPointMessage)
        {
            if (!_Active)
                return;
            
            WriteLine(checkPointMessage);
        }

        /// <summary>
        /// Check point in trace
        /// </summary>
        /// <param name="checkPointMessage">The check point message.</param>
        [Conditional("TRACE")]
        public void CheckPoint(string checkPointMessage)
        {
            if( ! _Active )
                return;

            // With a depth limit set, a null message marks a skipped scope, so its checkpoints are
            // suppressed too.
            if (_MaxDeepLevel >= 0 && _Message == null)
            {
                return;
            }

            // Uses the depth after this scope's increment, so checkpoints are indented one level
            // deeper than the start line.
            int iDeepLevel = 0;
            Interlocked.Exchange(ref iDeepLevel, _DeepLevel);

            StringBuilder message2 = new StringBuilder(iDeepLevel*2);
            for ( int x = 0; x < iDeepLevel; x++)
                message2.Append("  ");
            message2.Append(checkPointMessage);
        
            WriteLine(message2.ToString());
        }
        [Conditional("TRACE")]
        public void CheckPoint()
        {
            if (!_Active)
                return;

            // Repeats the start message at checkpoint indentation.
            CheckPoint(_Message);
        }

        public TimeSpan ElapsedTime
        {
            get
            {
                // Milliseconds from TickCount since the constructor stored _StartTicks.
                return TimeSpan.FromMilliseconds(Environment.TickCount - _StartTicks);
            }
        }

        public void Dispose()
        {
            if( ! _Active )
                return;
            
            // Only scopes that incremented the depth decrement it here; the decremented value
            // equals the indent used for the start line, so the END line lines up with it.
            if (_Message != null)
            {
                int iDeepLevel = Interlocked.Decrement(ref _DeepLevel);
                StringBuilder message2 = new StringBuilder(iDeepLevel * 2);
                for (int x = 0; x < iDeepLevel; x++)
                    message2.Append("  ");
                message2.AppendFormat("{0} - END", _Message);
                _CheckPoint(message2.ToString());
            }
        }
    }
}
