using System;
using System.Configuration;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide
{
    /// <summary>
    /// Scoped timing trace: the constructor writes an indented start line and Dispose writes a
    /// matching "- END" line, so it is meant to be used in a using block.
    /// </summary>
    class ScriptingExecutionTimeTrace : IDisposable
    {
        /// <summary>
        /// Set from app settings in the static constructor and checked first by every member, so
        /// when off a trace costs only this check.
        /// </summary>
        private static bool _Active;

        /// <summary>
        /// Pokazuje da li je ovaj trejs aktivan.
        /// </summary>
        public static bool Active
        {
            get { return _Active; }
            set
            {
                _Active = value;
            }
        }

        /// <summary>
        /// Nesting depth is per thread, so indentation follows each thread's own call chain.
        /// </summary>
        [ThreadStatic]
        private static int _DeepLevel = 0;

        /// <summary>
        /// Shared across threads and incremented atomically, so every written line gets a unique,
        /// increasing sequence number.
        /// </summary>
        private static int _TracePosition = 0;
        /// <summary>
        /// Negative means unlimited depth; it is also the value used when the setting is missing or
        /// not an integer.
        /// </summary>
        static int _MaxDeepLevel = -1;

        private int _StartTicks = 0;
        private string _Message = null; // Ako je <c>null</c>, znači da je bila prevazišena dozvoljena dubina prikaza hijerarhijski.
        private TraceSource _TraceSource;

        static ScriptingExecutionTimeTrace()
        {
            // Default vrednost "AppSettings" oznake.
            ConfigurationAppSettingName = "Dravodor.JalmeZo.ApplicationServer.Scripting.ServerSide.ScriptingExecutionTimeTrace";
        }

        /// <summary>
        /// Učitava vrednosti iz konfiguracionog podešavanja po datom (pod)ključu.
        /// </summary>
        public static string ConfigurationAppSettingName
        {
            // Setting this name reads "<name>" (only "1" enables tracing) and
            // "<name>.MaxDeepLevel"; any configuration error is swallowed and the earlier values
            // stay.
            set
            {
                try
                {
                    var activeStr = ConfigurationManager.AppSettings[value];
                    _Active = activeStr != null && activeStr == "1";

                    if (!int.TryParse(ConfigurationManager.AppSettings[value + ".MaxDeepLevel"], out _MaxDeepLevel))
                        _MaxDeepLevel = -1;
                }
                catch { }
            }
        }

        /// <summary>
        /// Upisuje liniju u <see cref="MainTraceSource"/>.
        /// </summary>
        [Conditional("TRACE")]
        public void WriteLine(string message)
        {
            if (!_Active)
                return;

            int l = Environment.TickCount;
            // Columns are sequence number, tick count, thread id, milliseconds since this trace
            // started, and the message.
            var msgToWrite = string.Format("{0,-11}|{1,-11}|{2,-4}|{3,-7}|{4}",
                                                          Interlocked.Increment(ref _TracePosition),
                                                          l,
                                                          Thread.CurrentThread.ManagedThreadId,
                                                          l - _StartTicks,
                                                          message);
            if (_TraceSource != null)
                _TraceSource.TraceEvent(TraceEventType.Verbose, 0, msgToWrite);
            else
                System.Diagnostics.Trace.WriteLine(msgToWrite);
        }

        public ScriptingExecutionTimeTrace(string message)
        {
            if (!_Active)
                return;

            // With depth at or above the limit the trace stays inert: _Message remains null, so
            // Dispose will not decrement the depth either. For example, with a limit of 2 only the
            // outer two levels are traced.
            if (_MaxDeepLevel >= 0 && Interlocked.CompareExchange(ref _DeepLevel, _DeepLevel, _MaxDeepLevel) >= _MaxDeepLevel)
                return;

            _TraceSource = TraceSource.Instance;
            _StartTicks = Environment.TickCount;
            _Message = message;

            // Indentation uses the depth before this trace: the outermost trace has depth 0 and no
            // indent, and a trace nested inside it gets two spaces.
            int nextValue = Interlocked.Increment(ref _DeepLevel);
            nextValue--;
            var indentation = new StringBuilder(nextValue * 2);
            for (var i = 0; i < nextValue; i++)
            {
                indentation.Append("  ");
            }
            indentation.Append(message);
            _CheckPoint(indentation.ToString());
        }

        /// <summary>
        /// Ovaj metod je konditional, te, ako ga prevedete u EXE sa isključenom upotrebom TRACE simbola, neće se ni pozivati.
        /// </summary>
        [Conditional("TRACE")]
        private void _CheckPoint(string checkPointMessage)
        {
            if (!_Active)
                return;
            
            WriteLine(checkPointMessage);
        }

        /// <summary>
        /// Upisuje kontrolnu tačku sa datom porukom.
        /// </summary>
        [Conditional("TRACE")]
        public void CheckPoint(string checkPointMessage)
        {
            if (!_Active)
                return;

            if (_MaxDeepLevel >= 0 && Interlocked.CompareExchange(ref _DeepLevel, _DeepLevel, _MaxDeepLevel) >= _MaxDeepLevel)
                return;

            // Checkpoints are indented one level deeper than the enclosing trace's start line.
            int deepLevel = 0;
            Interlocked.Exchange(ref deepLevel, _DeepLevel);

            var indentation = new StringBuilder(deepLevel * 2);
            for (var i = 0; i < deepLevel; i++)
            {
                indentation.Append("  ");
            }
            indentation.Append(checkPointMessage);
            WriteLine(indentation.ToString());
        }

        /// <summary>
        /// Upisuje kontrolnu tačku sa porukom ovog trejsa.
        /// </summary>
        [Conditional("TRACE")]
        public void CheckPoint()
        {
            if (!_Active)
                return;
            CheckPoint(_Message);
        }

        /// <summary>
        /// Vreme proteklo od kreiranja ovog trejsa do ovog trenutka.
        /// </summary>
        public TimeSpan ElapsedTime
        {
            // Environment.TickCount wraps around about every 24.9 days, so a subtraction across
            // the wrap is still correct as long as the interval is shorter than that.
            get { return TimeSpan.FromMilliseconds(Environment.TickCount - _StartTicks); }
        }

        /// <summary>
        /// Završava trejs i upisuje završnu poruku.
        /// </summary>
        public void Dispose()
        {
            if (!_Active && _Message == null)
                return;
            // Decrementing here balances the increment in the constructor, and only for traces
            // that actually started.
            if (_Message != null)   // Ako je null, trejs je prekinut pri prekoračenju maksimalne hijerarhijske dubine, te se ne poziva ni "CheckPoint".
            {
                // Ovde se dekrementuje dubinski nivo!
                int nextLevel = Interlocked.Decrement(ref _DeepLevel);
                var indentation = new StringBuilder(nextLevel * 2);
                for (int i = 0; i < nextLevel; i++)
                {
                    indentation.Append("  ");
                }
                indentation.AppendFormat("{0} - END", _Message);

                _CheckPoint(indentation.ToString());
            }
        }
    }
}
