/*
 * Turns on trace logging for the configurator once per process. The first call adds a file
 * listener in the configurator folder, turns Trace.AutoFlush on so entries reach disk immediately,
 * and subscribes to unhandled exceptions in the AppDomain. Later calls return at once.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
    {
    internal static class Журналирование
        {
        #region Поля

        private static bool _Включено;

        #endregion

        #region Методы

        /// <summary>
        /// Synchronized on a static method locks on the type, so two threads cannot both pass the
        /// flag check.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.Synchronized)]
        public static void УбедитьсяЧтоВключено()
            {
            if (_Включено)
                {
                return;
                }

            // The flag is set before the listener check. If a listener with this name is already
            // registered, the method returns early, so AutoFlush, the new listener and the
            // subscription are skipped, and later calls do not retry them.
            _Включено = true;

            // Есть ли в списке наш listener
            string listenerName = "Log " + Assembly.GetExecutingAssembly().GetName().Name;
            // A match requires both the TextWriterTraceListener type and the exact name, which is
            // "Log " followed by the assembly name.
            foreach (TraceListener tl in Trace.Listeners)
                {
                TextWriterTraceListener twtl = tl as TextWriterTraceListener;
                if (twtl != null)
                    {
                    if (twtl.Name == listenerName)
                        {
                        return;
                        }
                    }
                }

            // Если его нет, то добавляем
            Trace.AutoFlush = true;
            string CONFIGURATOR_FOLDER = СборИнформации.ЛокаторПапкиКонфигуратора.Найти();
            string logFile = System.IO.Path.Combine(CONFIGURATOR_FOLDER, "JalmeZo Application Server Configurator.log");
            var listener = new TextWriterTraceListener(logFile);
            listener.Name = listenerName;
            Trace.Listeners.Add(listener);

            // Подписка на события необработанных исключений
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            }

        /// <summary>
        /// Обработчик события "нeобработанного исключения"
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
            {
            // TraceError writes to every registered listener, including the file listener added
            // above.
            System.Diagnostics.Trace.TraceError("AppDomain Unhandled Exception: {0}", e.ExceptionObject);
            Exception ex = e.ExceptionObject as Exception;
            // ExceptionObject can be any object. A real Exception is thrown again; anything else
            // is replaced by an ApplicationException.
            if (ex != null)
                {
                throw ex;
                }

            throw new ApplicationException("Unknown exception object.");
            }

        #endregion
        }
    }
