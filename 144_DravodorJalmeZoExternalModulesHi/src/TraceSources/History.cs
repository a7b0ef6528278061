using System.Diagnostics;

namespace Dravodor.JalmeZo.ExternalModules.History.TraceSources
{
	/// <summary>
	/// Источник трассировки History.
	/// </summary>
	internal class History : TraceSource
	{
		/// <summary>
		/// Default level Information, so Verbose messages are filtered unless configuration lowers
		/// the level.
		/// </summary>
		public History()
			: base("Dravodor.JalmeZo.ExternalModules.History", SourceLevels.Information)
		{

		}

		/// <summary>
		/// The given name is appended with no separator, so it should start with its own delimiter.
		/// </summary>
		protected History( string name )
			: base("Dravodor.JalmeZo.ExternalModules.History" + name, SourceLevels.Information)
		{

		}

		/// <summary>
		/// Отладочное полезное сообщение.
		/// </summary>
		/// <param name="message">Сообщение.</param>
		[Conditional("TRACE")]
		public void TraceVerbose(string message)
		{
			this.TraceEvent(TraceEventType.Verbose,0,message);
		}

		/// <summary>
		/// Отладочное полезное сообщение.
		/// </summary>
		/// <param name="message">Сообщение.</param>
		/// <param name="args">Dynamic list of arguments.</param>
		[Conditional("TRACE")]
		public void TraceVerbose(string message, params object[] args)
		{
			this.TraceEvent(TraceEventType.Verbose,0,message, args);
		}

		/// <summary>
		/// Отладочное сообщение об ошибке.
		/// </summary>
		/// <param name="message">Сообщение.</param>
		[Conditional("TRACE")]
		public void TraceError(string message)
		{
			this.TraceEvent(TraceEventType.Error,0,message);
		}

		/// <summary>
		/// Отладочное сообщение об ошибке.
		/// </summary>
		/// <param name="message">Сообщение.</param>
		/// <param name="args">Dynamic list of arguments.</param>
		[Conditional("TRACE")]
		public void TraceError(string message, params object[] args)
		{
			this.TraceEvent(TraceEventType.Error,0,message, args);
		}

		/// <summary>
		/// Отладочное сообщение об предупреждении.
		/// </summary>
		/// <param name="message">Сообщение.</param>
		[Conditional("TRACE")]
		public void TraceWarning(string message)
		{
			this.TraceEvent(TraceEventType.Warning,0,message);
		}

		/// <summary>
		/// Отладочное сообщение об предупреждении.
		/// </summary>
		/// <param name="message">Сообщение.</param>
		/// <param name="args">Dynamic list of arguments.</param>
		[Conditional("TRACE")]
		public void TraceWarning(string message, params object[] args)
		{
			this.TraceEvent(TraceEventType.Warning,0,message, args);
		}

		/// <summary>
		/// Single shared instance used by all History code.
		/// </summary>
		public static readonly History Instance = new History();
	}
}
