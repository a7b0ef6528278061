using System.Diagnostics;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EDMS.RecurrentTasks.TraceSources
{
	/// <summary>
	/// Собственный "врменный" класс события трассировки
	/// </summary>
	class Main : TraceSource
	{
		/// <summary>
		/// Объект события трассировки
		/// </summary>
		public static readonly Main Instance = new Main();

		/// <summary>
		/// Конструктор
		/// </summary>
		public Main()
			: base("EDMS.Recurrent tasks", SourceLevels.Information)
		{

		}


		/// <summary>
		/// The given name is appended with no separator.
		/// </summary>
		protected Main(string name)
			: base("EDMS.Recurrent tasks" + name, SourceLevels.Information)
		{

		}


		/// <summary>
		/// Вывести сообщение в трассир.
		/// </summary>
		/// <param name="message">Текст сообщения</param>
		[Conditional("TRACE")]
		public void TraceVerbose(string message)
		{
			this.TraceEvent(TraceEventType.Verbose, 0, message);
		}

		/// <summary>
		/// Вывести сообщение в трассир.
		/// </summary>
		/// <param name="message">сообщение без плейсхолдеров</param>
		/// <param name="args">аргументы для плейсхолдеров</param>
		[Conditional("TRACE")]
		public void TraceVerbose(string message, params object[] args)
		{
			this.TraceEvent(TraceEventType.Verbose, 0, message, args);
		}


		/// <summary>
		/// Вывести сообщение в трассир.
		/// </summary>
		/// <param name="message">сообщение без плейсхолдеров</param>
		[Conditional("TRACE")]
		public void TraceError(string message)
		{
			this.TraceEvent(TraceEventType.Error, 0, message);
		}

		/// <summary>
		/// Вывести сообщение в трассир.
		/// </summary>
		/// <param name="message">сообщение без плейсхолдеров</param>
		/// <param name="args">аргументы для плейсхолдеров</param>
		[Conditional("TRACE")]
		public void TraceError(string message, params object[] args)
		{
			this.TraceEvent(TraceEventType.Error, 0, message, args);
		}
	}
}
