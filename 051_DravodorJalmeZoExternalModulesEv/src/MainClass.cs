using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

using Dravodor.JalmeZo.ExternalModules.EventLogger.TraceSources;
using Dravodor.JalmeZo.ExternalModules.EventLogger.Properties;

namespace Dravodor.JalmeZo.ExternalModules.EventLogger
{
	/// <summary>
	/// Главный класс приложения
	/// </summary>
	class MainClass : Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation.MainClass
	{
		/// <summary>
		/// Конструктор. Загружает ресурсы, регистрирует обработчик события Unhandled exception, завершения приложения 
		/// </summary>
		private MainClass()
			: base()
		{
			// Base-class tracing goes to the module's Main source.
			this.TraceSource = TraceSources.Main.Instance;
		}

		/// <see cref="IMainClass"/>
		protected override EXT.IExternalModule CreateExternalModule()
		{
			return new ExternalModule();
		}

		/// <summary>
		/// Точка входа в программу
		/// </summary>
		/// <param name="args">Аргументы командной строки</param>
		/// <returns>Код возврата</returns>
		static private int Main(string[] args)
		{
			// The base EntryPoint hosts the module and returns the process exit code.
			return new MainClass().EntryPoint(args);
		}	
	} // class MainClass
}
