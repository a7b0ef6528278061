/*
 * Writes nested, timestamped trace lines. Constructing an instance logs its message, indented by
 * the calling thread's nesting depth, and raises that depth. CheckPoint logs further lines one
 * level deeper, and Dispose lowers the depth and logs the message followed by " - END". The depth
 * is kept per thread, while the on/off switch, the depth limit and the line sequence counter are
 * shared by all threads and loaded from app settings by the static constructor. Each constructor
 * that raised the depth needs a matching Dispose, as in a using block, or later lines on that
 * thread stay over-indented.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace Dravodor.JalmeZo.ApplicationServer
{
	public class ExecutionTimeTrace : IDisposable
	{
		/// <summary>
		/// Shared by all threads and instances; when it is off, every constructor, CheckPoint and
		/// WriteLine returns at once, while Dispose still rebalances the depth.
		/// </summary>
		public static bool Active
		{
			get { return _Active; }
			set { _Active = value; }
		}

		public static string ConfigurationAppSettingName
		{
			set
			{
				// For a name "X" this reads "X" and "X.MaxDeepLevel": tracing turns on only when
				// "X" is exactly "1", and a missing or non-integer limit becomes -1, meaning no
				// limit. Any exception from the configuration system is swallowed, keeping
				// whatever values were already assigned.
				try
				{
					string appSetting = System.Configuration.ConfigurationManager.AppSettings[value];
					_Active = appSetting != null && appSetting == "1";

					if (!Int32.TryParse(System.Configuration.ConfigurationManager.AppSettings[value + ".MaxDeepLevel"], out _MaxDeepLevel))
					{
						_MaxDeepLevel = -1;
					}
				}
				catch
				{}
			}
		}

		/// <summary>
		/// Conditional on TRACE, so calls are dropped from callers compiled without that symbol.
		/// Each line has five pipe-separated columns: sequence number, raw tick count, managed
		/// thread id, milliseconds since this instance started, and the message.
		/// </summary>
		[Conditional("TRACE")]
		public void WriteLine(string message)
		{
			if (!_Active)
			{
				return;
			}

			int currentTicks = Environment.TickCount;

			string fullMessage = string.Format("{0,-11}|{1,-11}|{2,-4}|{3,-7}|{4}",
			                                   Interlocked.Increment(ref _TracePosition), //TracePosition
			                                   currentTicks, //currentTicks
			                                   Thread.CurrentThread.ManagedThreadId, //ThreadId
			                                   currentTicks - _StartTicks, //ElapsedMilliseconds
			                                   message);

			// A TraceSource given to the constructor wins and receives a Verbose event; otherwise
			// the category, if any, goes to Trace.WriteLine.
			if (_TraceSource != null)
			{
				_TraceSource.TraceEvent(TraceEventType.Verbose, 0, fullMessage);
			}
			else if (_Category != null)
			{
				Trace.WriteLine(fullMessage, _Category);
			}
			else
			{
				Trace.WriteLine(fullMessage);
			}
		}

		public ExecutionTimeTrace(TraceSource traceSource, string message) : this(traceSource, message, null) {}

		public ExecutionTimeTrace(TraceSource traceSource, string message, string category)
		{
			if (!_Active)
			{
				return;
			}

			// This CompareExchange only reads the current depth, since on a match it stores the
			// same value back. At or past the limit nothing is recorded and _Message stays null,
			// so Dispose will not decrement a depth this instance never raised.
			if (_MaxDeepLevel >= 0)
			{
				if (Interlocked.CompareExchange(ref _DeepLevel, _DeepLevel, _MaxDeepLevel) >= _MaxDeepLevel)
				{
					// Ignore trace for this case.
					return;
				}
			}

			_TraceSource = traceSource;
			_StartTicks = Environment.TickCount;
			_Message = message;
			_Category = category;

			// The opening line is indented by the depth before entry: the outermost trace on a
			// thread raises 0 to 1 and gets no indent, with two spaces for each level below it.
			int deepLevel = Interlocked.Increment(ref _DeepLevel);

			// Поскольку в этот момент мы еще не можем начать вывод, то для CheckPoint отнимаем 1
			deepLevel--;

			var checkpointMessage = new StringBuilder(deepLevel*2);
			for (int i = 0; i < deepLevel; i++)
			{
				checkpointMessage.Append("  ");
			}
			checkpointMessage.Append(message);

			_CheckPoint(checkpointMessage.ToString());
		}

		public ExecutionTimeTrace(string message) : this((TraceSource)null, message) {}

		public ExecutionTimeTrace(string message, string description) : this(message, description, null) {}

		public ExecutionTimeTrace(string message, string description, string category) : this((TraceSource)null, message, category)
		{
			// _Message is null when tracing is off or the depth limit skipped this trace. The
			// description goes through _CheckPoint directly, so it is not indented.
			if (!_Active || _Message == null)
			{
				return;
			}

			if (description != null)
			{
				_CheckPoint(description);
			}
		}

		/// <summary>
		/// Uses the Resource.String1 text as the message.
		/// </summary>
		public ExecutionTimeTrace() : this(Resource.String1) {}

		#region CheckPoint

		/// <summary>
		/// Writes a line that is already indented; the constructors and Dispose build their own
		/// indentation before calling it.
		/// </summary>
		[Conditional("TRACE")]
		private void _CheckPoint(string checkPointMessage)
		{
			if (!_Active)
			{
				return;
			}

			WriteLine(checkPointMessage);
		}

		[Conditional("TRACE")]
		public void CheckPoint(string checkPointMessage)
		{
			if (!_Active)
			{
				return;
			}

			// Same depth-limit test as the constructor. With a limit of 2, two nested traces are
			// written, but a checkpoint made while both are open sees depth 2 and is dropped.
			if (_MaxDeepLevel >= 0)
			{
				if (Interlocked.CompareExchange(ref _DeepLevel, _DeepLevel, _MaxDeepLevel) >= _MaxDeepLevel)
				{
					// Ignore trace for this case.
					return;
				}
			}

			// Indents by the current depth, one level more than the enclosing trace's opening
			// line, so checkpoints appear nested beneath it.
			int deepLevel = 0;
			Interlocked.Exchange(ref deepLevel, _DeepLevel);
			var resultMessage = new StringBuilder(deepLevel*2);
			for (int i = 0; i < deepLevel; i++)
			{
				resultMessage.Append("  ");
			}
			resultMessage.Append(checkPointMessage);

			WriteLine(resultMessage.ToString());
		}

		[Conditional("TRACE")]
		public void CheckPoint()
		{
			if (!_Active)
			{
				return;
			}

			// Repeats the constructor's message as a checkpoint.
			CheckPoint(_Message);
		}

		#endregion

		/// <summary>
		/// Milliseconds from Environment.TickCount since the constructor recorded its start tick.
		/// </summary>
		public TimeSpan ElapsedTime
		{
			get { return TimeSpan.FromMilliseconds(Environment.TickCount - _StartTicks); }
		}

		public void Dispose()
		{
			if (!_Active)
			{
				if (_Message != null) Interlocked.Decrement(ref _DeepLevel);
				return;
			}

			// Only an instance whose constructor raised the depth has a non-null _Message, so the
			// decrement runs once per counted entry, even if tracing was switched off in between.
			// After the decrement, the END line gets the same indent as the opening line.
			if (_Message != null)
			{
				int deepLevel = Interlocked.Decrement(ref _DeepLevel);

				var resultMessage = new StringBuilder(deepLevel*2);

				for (int i = 0; i < deepLevel; i++)
				{
					resultMessage.Append("  ");
				}
				resultMessage.AppendFormat("{0} - END", _Message);
				_CheckPoint(resultMessage.ToString());
			}
		}

		#region Fields

		/// <summary>
		/// Runs before the type is first used and loads Active and the depth limit from the setting
		/// named below.
		/// </summary>
		static ExecutionTimeTrace()
		{
			// Гарантируем значение по-умолчанию.
			_DeepLevel = 0;

			// Читаем настройки из конфигурации приложения.
			ConfigurationAppSettingName = @"Dravodor.JalmeZo.ApplicationServer.ExecutionTimeTrace";
		}

		private static bool _Active;
		/// <summary>
		/// ThreadStatic gives each thread its own depth; the initializer affects only the thread
		/// that runs the static constructor, and other threads start at the default 0.
		/// </summary>
		[ThreadStatic]
		private static int _DeepLevel = 0;
		/// <summary>
		/// Shared by all threads and incremented atomically, so the sequence numbers give a single
		/// order across threads.
		/// </summary>
		private static int _TracePosition = 0;

		/// <summary>
		/// Уровень в трассе, начиная с которого не записывать.
		/// Если меньше 0, то это означает (по умолчанию) что ограничений нет.
		/// </summary>
		private static int _MaxDeepLevel = -1;

		/// <summary>
		/// Per-instance state set by the constructor: the start tick, the message reused by
		/// CheckPoint and Dispose, and the output target chosen in WriteLine.
		/// </summary>
		private int _StartTicks;
		private string _Message;
		private TraceSource _TraceSource;
		private string _Category;

		#endregion
	}
}
