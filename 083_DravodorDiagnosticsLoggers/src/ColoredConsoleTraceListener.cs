/*
 * Writes trace output to the console's standard output or error stream and colors it by event
 * severity. Each TraceEvent and TraceData override wraps its base implementation in a callback and
 * hands it to _WriteMessage. _WriteMessage sets Console.ForegroundColor for severe events, runs
 * the callback and then restores the color. The base code formats the event and emits it through
 * this class's Write and WriteLine, which go to the chosen writer. Exceptions raised while writing
 * are swallowed.
 */
using System.Diagnostics;

namespace Dravodor.Diagnostics.Loggers {
	public sealed class ColoredConsoleTraceListener : TraceListener {
		/// <summary>
		/// Parameterless callback holding one base formatting call, so every overload gets the same
		/// color handling.
		/// </summary>
		private delegate void MessageWriter();

		#region Поля

		/// <summary>
		/// Chosen once in the constructor; Write, WriteLine and Flush all use it.
		/// </summary>
		private System.IO.TextWriter _TextWriter;

		#endregion

		#region Конструкторы

		public ColoredConsoleTraceListener() {
			_TextWriter = System.Console.Out;
		}

		public ColoredConsoleTraceListener(bool useErrorOutput) {
			_TextWriter = useErrorOutput ? System.Console.Error : System.Console.Out;
		}

		#endregion

		#region Методы

		/// <summary>
		/// TraceEventType values rise as severity falls (Critical 1, Error 2, Warning 4,
		/// Information 8), so this test takes only the three most severe kinds: for example Error
		/// prints red, and Information is left uncolored.
		/// </summary>
		private void _WriteMessage(TraceEventType eventType, MessageWriter writer) {
			if (eventType <= TraceEventType.Warning) {
				// Saved so that the finally block restores the previous color even when the write
				// throws.
				var tmpConsoleColor = System.Console.ForegroundColor;
				if (eventType == TraceEventType.Warning) {
					System.Console.ForegroundColor = System.ConsoleColor.White;
				} else {
					System.Console.ForegroundColor = System.ConsoleColor.Red;
				}
				try {
					writer.Invoke();
				} catch (System.Exception) {
				} finally {
					System.Console.ForegroundColor = tmpConsoleColor;
				}
			} else {
				try {
					writer.Invoke();
				} catch (System.Exception) {
				}
			}
		}

		public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id) {
			_WriteMessage(eventType, () => base.TraceEvent(eventCache, source, eventType, id));
		}

		public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message) {
			_WriteMessage(eventType, () => base.TraceEvent(eventCache, source, eventType, id, message));
		}

		public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data) {
			_WriteMessage(eventType, () => base.TraceData(eventCache, source, eventType, id, data));
		}

		public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, params object[] data) {
			_WriteMessage(eventType, () => base.TraceData(eventCache, source, eventType, id, data));
		}

		public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args) {
			_WriteMessage(eventType, () => base.TraceEvent(eventCache, source, eventType, id, format, args));
		}

		public override void Flush() {
			_TextWriter.Flush();
		}

		public override void Write(string message) {
			_TextWriter.Write(message);
		}

		public override void WriteLine(string message) {
			_TextWriter.WriteLine(message);
		}

		#endregion
	}
}
