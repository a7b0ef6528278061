using System;
using System.IO;
using System.Text;
using System.Security;
using System.Threading;
using System.CodeDom;
using System.Diagnostics;
using System.Security.Policy;
using System.Reflection;
using System.ServiceProcess;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.Scripting;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.DualServiceModel;
using EventLog = System.Diagnostics.EventLog;

namespace Dravodor.JalmeZo.ApplicationServer.Host
{
    #region Класс Program

	/// <summary>
	/// Process entry and controller. It runs the service in a console or under the service manager,
	/// inside a second domain that uses the chosen configuration file.
	/// </summary>
	sealed class Program : Controller
	{
		#region  Конструктор

		/// <summary>
		/// Создает и выполняет инициализацию экземпляра класса <see cref="Program"/>.
		/// </summary>
		/// <param name="arguments"></param>
		private Program(string[] arguments) : base(arguments)
		{
			// The working directory is set to the program folder, so relative paths resolve there
			// whether the program is started by the service manager or from a console.
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

			_StartProgressTick();

			if (!UserInteractive)
			{
				// When running as a service there is no console, so the console trace listener is
				// removed.
				Trace.Listeners.Remove("Console");
			}

			_Logo();
		}

		#endregion

		#region Реализация

		/// <summary>
		/// Выводит в поток консольного вывода информацию о продукте и версии сборки.
		/// </summary>
		private static void _Logo()
		{
			var version = typeof(Program).Assembly.GetName().Version.ToString();
			var message = new[] { Server.ProductName, version, Server.CopyrightName };

			if (UserInteractive)
			{
				var titleBuddy = new StringBuilder(Server.ProductName);
				var existingTitle = Console.Title;
				if (existingTitle.Length != 0)
				{
					titleBuddy.Append(" - ").Append(existingTitle);
				}
				Console.Title = titleBuddy.ToString();
				Console.ForegroundColor = ConsoleColor.Green;

				try
				{
					Console.Write(Environment.NewLine);
					foreach (var line in message)
					{
						Trace.WriteLine(line);
					}
				}
				finally
				{
					Console.ResetColor();
				}
			}
			else
			{
				foreach (var line in message)
				{
					Trace.WriteLine(line);
				}
			}
		}

		#endregion

		#region Переопределяемые методы

		/// <summary>
		/// Формирует описание служб для запуска.
		/// </summary>
		/// <returns></returns>
		protected override ServiceBase[] CreateServices()
		{
			return new ServiceBase[]
			{
				new Service()
			};
		}

		#endregion

		#region Обработчики неперехваченных исключений

		private static void ThreadUnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs arguments)
		{
			var exception = (Exception) arguments.ExceptionObject;
			// Thread aborts are skipped; DebuggerFix.Dispose causes them on purpose.
			if (exception is ThreadAbortException)
			{
				return;
			}
			HandleException(exception);
		}

		private static void ReliableWriteLine(string s)
		{
			try
			{
				Trace.TraceError(s);

				if (UserInteractive)
				{
					var explicitConsoleTraceListenerExists = false;
					for (var i = 0; i < Trace.Listeners.Count; ++i)
					{
						var traceListener = Trace.Listeners[i];
						// Matching the type name also finds console listeners that do not inherit
						// ConsoleTraceListener. Without such a listener, the error goes to stderr
						// so it is not lost.
						if (traceListener is ConsoleTraceListener ||
							traceListener.GetType().FullName.ToUpperInvariant().Contains("CONSOLETRACELISTENER"))
						{
							explicitConsoleTraceListenerExists = true;
							break;
						}
					}
					if (!explicitConsoleTraceListenerExists)
					{
						Console.Error.WriteLine(s);
					}
				}
			}
			catch (Exception exc)
			{
				Console.Error.WriteLine("Error occured:");
				Console.Error.WriteLine(exc);
				Console.Error.WriteLine("Previous error occured while logging message:");
				Console.Error.WriteLine(s);
			}
		}

		internal static void HandleException(Exception exceptionObject)
		{
			var exception = exceptionObject.ToString();
			// License errors log only the message, without the stack trace.
			if (exceptionObject is LicenseViolatedException)
			{
				exception = exceptionObject.Message;
			}

			ReliableWriteLine(Dravodor.JalmeZo.ApplicationServer.Host.Resource.Error + ": " + exception);
			try
			{
				// The event log source is the default service name, even when the service was
				// installed under another /name.
				EventLog.WriteEntry(Service.DefaultName, exception, EventLogEntryType.Error);
			}
			catch
			{
				ReliableWriteLine(string.Format(Dravodor.JalmeZo.ApplicationServer.Host.Resource.SystemLogError, exception));
			}
		}

		#endregion

		#region Точка входа

		/// <summary>
		/// Индикатор состояния операции запуска. Каждая следующая точка будет
		/// означать, что выполняется следующий шаг в подготовке запуска сервиса.
		/// Выводится в консоль только в случае, если программа была запущена
		/// пользователем.
		/// </summary>
		private static void _StartProgressTick()
		{
			if (UserInteractive)
			{
				Console.Write('.');
			}
		}

		/// <summary>
		/// Выводит на консоль информацию о порядке использования программы.
		/// </summary>
		private static void _ShowHelp()
		{
			_Logo();

			Console.WriteLine();
			Console.WriteLine(Dravodor.JalmeZo.ApplicationServer.Host.Resource.InstructionForUsing, "\"JalmeZo Application Server.exe\"",
				Dravodor.JalmeZo.ApplicationServer.Host.Resource.ConfigurationFilePath);
			Console.WriteLine();

			Console.WriteLine(Dravodor.JalmeZo.ApplicationServer.Host.Resource.UnnecessaryParameters);
			Console.WriteLine("\t1. [{0}]",
				Dravodor.JalmeZo.ApplicationServer.Host.Resource.ConfigurationFilePath);
			Console.WriteLine();

			Console.WriteLine(Dravodor.JalmeZo.ApplicationServer.Host.Resource.ServerAsService);
			string InstallUtilPath = string.Format(@"%SystemRoot%\Microsoft.NET\Framework\v{0}\InstallUtil.exe",
				Environment.Version.ToString(3));
			Console.WriteLine(Dravodor.JalmeZo.ApplicationServer.Host.Resource.InstructionForServerInstallation1, InstallUtilPath);
			Console.WriteLine(Dravodor.JalmeZo.ApplicationServer.Host.Resource.InstructionForServerInstallation2);
			Console.WriteLine("    {0} /? {1}",
				InstallUtilPath, "\"JalmeZo Application Server.exe\"");
			Console.WriteLine(Dravodor.JalmeZo.ApplicationServer.Host.Resource.SystemRootValue,
				Environment.GetEnvironmentVariable("SystemRoot"));
		}

        [DebuggerHidden]
		internal static void WriteLowLevelDebugMessage(string message, params object[] p)
		{
            // File logging happens only when the folder C:\! exists; otherwise nothing is written.
            if (!Directory.Exists(@"C:\!"))
            {
                return; // no need
            }

			try
			{
				File.AppendAllText(@"C:\!\JalmeZo server.log", String.Format("[{0}] {1}", DateTime.Now, message) + Environment.NewLine);
			}
			catch { 
                // Ignoring ...
            }
		}

#pragma warning disable CA1303
		[MTAThread, LoaderOptimization(LoaderOptimization.MultiDomainHost)]
		private static int Main(string[] arguments)
		{
			MonitoredThreadPoolLocalized.Enabled = true;

			WriteLowLevelDebugMessage("-------------- Host entry point entered --------------");

			if (arguments.Length != 0)
			{
				switch (arguments[0].ToLower())
				{
					case "?":
					case "/?":
					case "help":
					case "/help":
					case @"-help":
					case @"--help":
						_ShowHelp();
						// Showing help returns 1, the same code as a failure.
						return 1;
				}
			}

			// The starting message is printed only in the outer domain, so it does not appear
			// twice when the inner domain runs Main again.
			if (UserInteractive && AppDomain.CurrentDomain.FriendlyName != "Configured JalmeZo Application Server Domain")
			{
				Console.OutputEncoding = Encoding.UTF8;
				Console.Write(Dravodor.JalmeZo.ApplicationServer.Host.Resource.Starting);
			}

			Thread.GetDomain().UnhandledException += ThreadUnhandledExceptionHandler;

			try
			{
				var configurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;

				// The first argument, if present, replaces the configuration file. It is read once
				// here, so a missing or unreadable file fails early with its full path in the
				// error.
				if (arguments.Length >= 1)
				{
					configurationFile = arguments[0];

					configurationFile = Path.GetFullPath(configurationFile);

					try
					{
						File.ReadAllText(configurationFile);
					}
					catch (Exception exc)
					{
						throw new ApplicationException(
							string.Format(Dravodor.JalmeZo.ApplicationServer.Host.Resource.UnavaliableConfigurationFile, configurationFile), exc);
					}

					_StartProgressTick();
				}

				_StartProgressTick();

				// Если домен хоста запущен не в режиме конфигурирования,
				// то необходимо создать домен, предназначенный для выполнения компиляции и
				// запуска runtime-кода сервера.
				if (AppDomain.CurrentDomain.SetupInformation.PrivateBinPath == null)
				{
					var domainSetupInfo = AppDomain.CurrentDomain.SetupInformation;
					domainSetupInfo.ConfigurationFile = configurationFile;

					DomainSetup.SetupDomain(domainSetupInfo, 
						new string[]{ "EM", "ru", "uk" });

					var domain = AppDomain.CreateDomain("Configured JalmeZo Application Server Domain",
						new Evidence(AppDomain.CurrentDomain.Evidence),
						domainSetupInfo);
					_StartProgressTick();

					return domain.ExecuteAssembly(Assembly.GetEntryAssembly().Location, new string[0]);
				}
				_StartProgressTick();
				WriteLowLevelDebugMessage("Before program run.");
				new Program(arguments).Run();
			}
			catch (Exception exc)
			{
				HandleException(exc);
				return 1;
			}
			return 0;
		}
#pragma warning restore CA1303

		#endregion
    }

    #endregion

    #region Класс Service

    /// <summary>
	/// Представляет системную службу.
	/// </summary>
	public class Service : ControllableService, ICommandSupplier
	{
		#region Конструктор

		/// <summary>
		/// Создает и выполняет инициализацию нового экземпляра реализации системной службы JalmeZo Server.
		/// </summary>
		public Service()
		{
			InitializeComponent();

			// Задаем здесь, потому что в конструкторе базового класса ServiceBase
			// это не работает из-за таргетинга на рантайм .NET 2.0 SP1.
			ServiceName = DefaultName;

			try
			{
				var LogName = EventLog.LogNameFromSourceName(ServiceName, ".");
				if (!string.IsNullOrEmpty(LogName))
				{
					_Server.EventLog = new EventLog(LogName, ".", ServiceName);
				}
			}
			catch (Exception exc)
			{
				// Проверка наличия журнала может быть запрещена.
				Trace.TraceWarning(exc.Message);
			}
		}

		#endregion

		#region Поля

		/// <summary>
		/// Определяет имя службы.
		/// </summary>
		internal static readonly string DefaultName = "JalmeZoApplicationServer";

		/// <summary>
		/// Необходимый компонент конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Представляет <see cref="Server">JalmeZo Server</see>.
		/// </summary>
		private Server _Server;

		#endregion

		#region Реализация

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();

			_Server = new Server(components);

			AutoLog = false;
		}

		/// <summary>
		/// Очищает используемые ресурсы.
		/// </summary>
		/// <param name="disposing"><c>true</c> если управляемый ресурс должен быть освобожден; иначе <c>false</c>.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		void _ServerStart(string[] arguments)
		{
            // The debugger workaround covers only the server start and is disposed once Start
            // returns.
            using(DebuggerFix.TryCreate())
            {
                _Server.CommandLineArguments = arguments;
                _Server.Start();
            }
        }

        #endregion



        #region Переопределяемые служебные методы

        /// <summary>
        /// Устанавливает действия, выполняемые при вызове метода OnStart объекта ServiceBase.
        /// </summary>
        /// <param name="arguments">Данные, передаваемые оператором <code lang="cs">Start</code> для запускаемой службы или данные, заданные сервером компонентов, вызывающим не OnStart.</param>
        protected override void OnStart(string[] arguments)
        {
			Program.WriteLowLevelDebugMessage("Service OnStart.");

			try
			{
				if (WasStartedAsSystemService)
				{
					// Запрашиваем дополнительное время запуска, так как при запуске
					// могут выполняться длительные операции инициализации.
					RequestAdditionalTime(240000); // 4 мин.
                    Program.WriteLowLevelDebugMessage("Service additional time request has been done.");

                    Trace.TraceInformation("Service.RequestAdditionalTime");
				}
				else
				{
                    Program.WriteLowLevelDebugMessage("Service additional time request has not been done.");
                }

				// A start failure is logged and rethrown, so the service start fails.
				_ServerStart(arguments);
			}
			catch (Exception exc)
			{
				Program.HandleException(exc);
				throw;
			}

            Program.WriteLowLevelDebugMessage("Service OnStart finished.");
        }

        System.Threading.Timer _StopTimer;

		/// <summary>
		/// Выполняет действия, заданные при вызове метода OnStop объекта ServiceBase.
		/// </summary>
		protected override void OnStop()
		{
			if (WasStartedAsSystemService)
			{
				// Запрашиваем дополнительное время, потенциально может занять
				// достаточно продолжительное время
				RequestAdditionalTime(600000); // 10 min
			}

			bool IsToDisposeStopTimer;
			// Only the outermost call creates the 60 s watchdog; a nested call reuses it and
			// leaves disposal to the caller that made it. If Stop takes longer than 60 s, the
			// process exits with code 10 even though 10 min was requested.
			if (_StopTimer == null)
			{
				_StopTimer = new Timer(o =>
				{
					Trace.TraceWarning(Dravodor.JalmeZo.ApplicationServer.Host.Resource.ServiceStopTimeoutForceExit);
					// Сервер перестает отвечать, ждем таймаута не получаем ответа - увы.
					Environment.Exit(10);
				}, null, 60000, Timeout.Infinite);
				IsToDisposeStopTimer = true;
			}
			else
			{
				IsToDisposeStopTimer = false;
			}
			try
			{
				_Server.Stop();
			}
			catch (Exception exc)
			{
				Program.HandleException(exc);
			}
			finally
			{
				if (IsToDisposeStopTimer)
				{
					_StopTimer.Dispose();
					_StopTimer = null;
				}
			}
		}

		#endregion

		#region ICommandSupplier Members

		public ICommand[] Commands
		{
			get
			{
				return _Server.Commands;
			}
		}

		#endregion
	}

	#endregion
}
