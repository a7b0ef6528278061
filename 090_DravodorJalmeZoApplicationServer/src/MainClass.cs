namespace Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation {
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Threading;

    using omg.org.CORBA;
    using Ch.Elca.Iiop.Services;
    using Dravodor.TemplateLibrary;

    /// <summary>
    /// <para>Представляет главный класс модуля расширения интерфейса JalmeZo.</para>
    /// </summary>
    public abstract class MainClass {
        private TraceSource _TraceSource;

        /// <summary>
        /// <para>Создает сам модуль расширения.</para>
        /// </summary>
        /// <returns>Модуль расширения интерфейса JalmeZo.</returns>
        protected abstract EXT.IExternalModule CreateExternalModule();

        /// <summary>
        /// <para>Ведущий журнал.</para>
        /// </summary>
        public TraceSource TraceSource {
            get { return _TraceSource; }
            set { _TraceSource = value; }
        }

        /// <summary>
        /// Any unhandled exception other than ThreadAbortException is logged and ends the process
        /// with exit code 1.
        /// </summary>
        private void ThreadUnhandledExceptionHandler(Object sender, UnhandledExceptionEventArgs arguments) {
            // Если завершается сопрограмма. Обычный процесс завершения spawned-сервиса.
            if (arguments.ExceptionObject is ThreadAbortException) return;

            HandleException(arguments.ExceptionObject);
        }

        private void HandleException(object exceptionObject) {
            String traceString = exceptionObject.ToString();

            if (_TraceSource == null) {
                Trace.WriteLine(traceString);
            } else {
                _TraceSource.TraceData(TraceEventType.Error, 0, traceString);
            }

            // Environment.Exit does not return, so after a logged failure the process exit code is
            // always 1.
            Environment.Exit(1);
        }


        /// <summary>
        /// <para>Дополнительные действия для инициализации главного класса.</para>
        /// </summary>
        protected virtual void Initialize() {
        }

        /// <summary>
        /// <para>Точка входа для главного класса.</para>
        /// </summary>
        /// <param name="args">Аргументы.</param>
        /// <returns>Код завершения.</returns>
        public int EntryPoint(string[] args) {
            // Subscribed first so that failures on other threads during startup are also logged.
            System.Threading.Thread.GetDomain().UnhandledException += new UnhandledExceptionEventHandler(ThreadUnhandledExceptionHandler);
            try {
                // Without an interactive session, output meant for the console is not written
                // through the "Console" trace listener.
                if (!Environment.UserInteractive) // Если не запущены в интерактрвном режиме
                    Trace.Listeners.Remove("Console");

                // Устанавливаем рабочий каталог в базовый каталог домена приложения
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

                // Runs after the working directory is set and before ORB and remoting
                // configuration, so an override can set TraceSource for later error logging.
                Initialize();

                // Переопределяем для ORB кодировки символов по умолчанию.
                OrbServices.GetSingleton().OverrideDefaultCharSets(CharSet.UTF8, WCharSet.UTF16);

                // Проверяем на наличие конфигурационного файла
                String configfilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                // В зависимости от существования конфигурационного файла загружаем его и выполняем процедуру инициализации
                if (File.Exists(configfilename))
                    System.Runtime.Remoting.RemotingConfiguration.Configure(configfilename, false);
                // The module lives until Console.ReadLine returns and is then disposed. If
                // standard input is closed, ReadLine returns null at once.
                using (CreateExternalModule() as IDisposable) {
                    // Server runs until a line is read from the console (e.g. press Enter at the command line)
                    Console.ReadLine();
                } // using
                // The channels stop listening before the process ends: under Mono a call that comes in as the runtime shuts down
                // starts a thread it cannot start (assertion in exception.c, SIGABRT: exit code 134).
                foreach (System.Runtime.Remoting.Channels.IChannel channel in System.Runtime.Remoting.Channels.ChannelServices.RegisteredChannels)
                    System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(channel);
            } catch (Exception exception) {
                HandleException(exception);
                return 1;
            } // try
            return 0;
        }
    }
}
