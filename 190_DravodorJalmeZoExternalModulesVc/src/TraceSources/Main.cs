using System.Diagnostics;
using Dravodor.TemplateLibrary.Queue;

namespace Dravodor.JalmeZo.ExternalModules.Vchasno.TraceSources
{
	/// <summary>
	/// Трассировщик модуля Vchasno.
	/// </summary>
	internal class Main : TraceSource, ITrace
	{
		/// <summary>
		/// Синглтон трассировщика модуля Vchasno.
		/// </summary>
		public static readonly Main Instance = new Main();

		/// <summary>
		/// Конструктор трассировщика модуля Vchasno.
		/// </summary>
		public Main() : base("Vchasno", SourceLevels.Information)
		{

		}

		/// <summary>
		/// Конструктор трассировщика модуля Vchasno.
		/// </summary>
		/// <param name="name">Имя трассировщика.</param>
		protected Main(string name)
			: base("Vchasno" + name, SourceLevels.Information)
		{ 
		}

		/// <summary>
		/// Вывод подробной трассировочной информации.
		/// </summary>
		/// <param name="message">Сообщение.</param>
		[Conditional("TRACE")]
		public void TraceVerbose(string message)
		{
			// Event id 0 is used for every message, so listeners can tell entries apart only by
			// level and text.
			TraceEvent(TraceEventType.Verbose, 0, message);
		}

		/// <summary>
		/// Вывод подробной трассировочной информации.
		/// </summary>
		/// <param name="message">Сообщение.</param>
		[Conditional("TRACE")]
		public void TraceVerbose(string message, params object[] args)
		{
			TraceEvent(TraceEventType.Verbose, 0, message, args);
		}

		/// <summary>
		/// Вывод трассировочной информации об ошибках.
		/// </summary>
		/// <param name="message">Сообщение.</param>
		[Conditional("TRACE")]
		public void TraceError(string message)
		{
			TraceEvent(TraceEventType.Error, 0, message);
		}

		/// <summary>
		/// Вывод трассировочной информации об ошибках.
		/// </summary>
		/// <param name="message">Сообщение.</param>
		[Conditional("TRACE")]
		public void TraceError(string message, params object[] args)
		{
			TraceEvent(TraceEventType.Error, 0, message, args);
		}

		/// <summary>
		/// The ITrace members forward to the conditional methods, so their calls vanish as well
		/// when TRACE is not defined at build time.
		/// </summary>
		public void Verbose(string message)
		{
			TraceVerbose(message);
		}

		public void Verbose(string message, params object[] args)
		{
			TraceVerbose(message, args);
		}

		public void Error(string message)
		{
			TraceError(message);
		}

		public void Error(string message, params object[] args)
		{
			TraceError(message, args);
		}
	}
}
