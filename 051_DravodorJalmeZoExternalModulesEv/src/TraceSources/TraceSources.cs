/*
 * Defines trace sources named under one module prefix: a general "Main" source and the "Events"
 * and "EventsImportant" sources derived from it, each exposed as one static instance. All are
 * created at Information level, so their verbose and error helpers apply only where the source
 * switch allows them.
 */
using System.Diagnostics;

namespace Dravodor.JalmeZo.ExternalModules.EventLogger.TraceSources
{
	/// <summary>Источник трассировки событий всех уровней</summary>
	internal class Main : TraceSource
	{
		/// <summary>Экземпляр источника (Singleton)</summary>
		public static readonly Main Instance = new Main();

		/// <summary>Конструктор</summary>
		public Main()
			: base("Dravodor.JalmeZo.ExternalModules.EventLogger.Main", SourceLevels.Information)
		{
		}

		/// <summary>
		/// Derived sources pass a suffix, so "Events" becomes the source named with the module
		/// prefix plus ".Events".
		/// </summary>
		protected Main(string name)
			: base("Dravodor.JalmeZo.ExternalModules.EventLogger." + name, SourceLevels.Information)
		{
		}

		/// <summary>
		/// With [Conditional("TRACE")], calls are removed from callers built without the TRACE
		/// symbol; at the default Information level, verbose messages are also filtered out.
		/// </summary>
		[Conditional("TRACE")]
		public void TraceVerbose(string message) { TraceEvent(TraceEventType.Verbose, 0, message); }

		[Conditional("TRACE")]
		public void TraceVerbose(string message, params object[] args) { TraceEvent(TraceEventType.Verbose, 0, message, args); }

		[Conditional("TRACE")]
		public void TraceError(string message) { TraceEvent(TraceEventType.Error, 0, message); }

		[Conditional("TRACE")]
		public void TraceError(string message, params object[] args) { TraceEvent(TraceEventType.Error, 0, message, args); }
	}

	/// <summary>Источник трассировки событий</summary>
	internal class Events : Main
	{
		/// <summary>Экземпляр источника (Singleton)</summary>
		public static readonly Events Instance = new Events();

		/// <summary>Конструктор</summary>
		private Events()
			: base("Events")
		{
		}
	}

	/// <summary>Источник трассировки важных событий</summary>
	internal class EventsImportant : Main
	{
		/// <summary>Экземпляр источника (Singleton)</summary>
		public static readonly EventsImportant Instance = new EventsImportant();

		/// <summary>Конструктор</summary>
		private EventsImportant()
			: base("EventsImportant")
		{
		}
	}
}
