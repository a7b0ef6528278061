using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Dravodor.JalmeZo.Client.Performance {

    /// <summary>
    /// Класс ведения статистики вызовов методов ApplicationServerClientStub, записи отчета о выполнении (в файл и ввиде лога отдельных операций).
    /// </summary>
    /// <remarks>
    /// Методы используются для сборки статистики о затратах на вызов методов ApplicationServerClientStub.
    /// Ведется подсчет статистики вызова методов, подсчет времени выполнения метода, запись лога отдельных вызовов метода.
    /// В случае необходимости можно сбрасывать статистику по методам по имени файла в папке сохранения логов.
    /// </remarks>
    public class FunctionStats : IFunctionStats {

        /// <summary>
        /// Папка в AppData\Roaming для сбора журналов работы клиента.
        /// </summary>
        private string _LogDir;

        /// <summary>
        /// Если файл существует с этим именем, то удаляем его и сбрасываем статистику
        /// </summary>
        private string _ResetFileName;

        /// <summary>
        /// Класс для записи логов вызова функций
        /// </summary>
        private IFunctionLogger _FunctionLogger;

        /// <summary>
        /// Объект для синхронизации потоков
        /// </summary>
        private object _LockRoot = new Object();

        /// <summary>
        /// Статистика функций
        /// </summary>
        private Dictionary<string, int> _Stats = new Dictionary<string,int>();

        /// <summary>
        /// Конструктор статистики вызова функций.
        /// </summary>
        /// <param name="perfFolderName">Папка в AppData\Roaming, в которой собирать статистику</param>
        public FunctionStats(string perfFolderName) {
            string appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // For perfFolderName "Perf" this is "%AppData%\Dravodor-On-Line\Perf"; CreateDirectory
            // leaves an existing folder as is.
            this._LogDir = Path.Combine(appDataDir, "Dravodor-On-Line", perfFolderName);
            Directory.CreateDirectory(this._LogDir);
            this._FunctionLogger = new FunctionLogger(this._LogDir);
            // The reset marker sits beside the logs and the report.
            this._ResetFileName = Path.Combine(this._LogDir, "session_stub_reset.txt");
        }

        /// <summary>
        /// Обертка выполнения функции с ведением статистики.
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="action"></param>
        public void DoStat(string methodName, Action action) {
            // An empty list, not null, so every call through this overload writes a log file.
            this.DoStat(methodName, new List<string>(), action);
        }

        /// <summary>
        /// Обертка выполнения функции с ведением статистики.
        /// </summary>
        /// <param name="methodName"></param>
        public void DoStat(string methodName) {
            // Counts the name and writes a file holding only the time line, without running any
            // work.
            this.DoStat(methodName, new List<string>(), () => { });
        }

        /// <summary>
        /// Обертка выполнения функции с ведением статистики при записи журнала.
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="logLines"></param>
        public void DoStat(string methodName, List<string> logLines) {
            this.DoStat(methodName, logLines, () => { });
        }
        
        /// <summary>
        /// Обертка выполнения функции с ведением статистики при записи журнала.
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="logLines"></param>
        /// <param name="action"></param>
        public void DoStat(string methodName, List<string> logLines, Action action) {
            // TickCount is in milliseconds and wraps around; int subtraction still gives the right
            // elapsed time across one wrap.
            int start = Environment.TickCount;

            // If the action throws, the time line is still added, but the exception propagates and
            // the call is neither counted nor written.
            try {
                // Выполняем метод
                action();
            } finally {
                // From here on start holds the elapsed milliseconds.
                start = Environment.TickCount - start;
                // Taken after the action, so the logged date is the end time.
                var now = DateTime.Now;
                // Сообщение лога, о времени выполнения
                if (logLines != null) {
                    // Inserted at index 0 so the time line is first; this changes the caller's
                    // list.
                    logLines.Insert(0, String.Format("Time: {0}, Date: {1:dd.MM.yyyy HH:mm:ss}", start, now));
                }
            }
		
            // Подсчитываем количество вызовов функции
            lock (this._LockRoot) {
                var stats = this._Stats;
				// Checked on each call under the lock; the marker is deleted, so one file causes
				// one reset.
				if (this._NeedResetCounter) {
					stats.Clear();
				}

                int count = 0;
                stats.TryGetValue(methodName, out count);
                count++;
                stats[methodName] = count;

                // File writing stays inside the lock, so concurrent calls wait for each other's
                // disk writes.
                this._LogToFile(methodName, start, logLines);
            }
        }

        /// <summary>
        /// Запись лога отдельных вызовов функций.
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="workTime"></param>
        /// <param name="logLines"></param>
        private void _LogToFile(string methodName, int workTime, List<string> logLines) {
            // With null lines the call is counted but no file is written.
            if (logLines == null) return;

            this._FunctionLogger.Log(methodName, workTime, logLines);
        }

        /// <summary>
        /// Если файл существует с этим именем, то удаляем его и сбрасываем статистику.
        /// </summary>
        private bool _NeedResetCounter {
            get {
                try {
                    // If deletion fails, the error is swallowed and no reset happens; the file is
                    // checked again on the next call.
                    if (File.Exists(this._ResetFileName)) {
                        File.Delete(this._ResetFileName);
                        return true;
                    }
                } catch (Exception){}

                return false;
            }
        }

        /// <summary>
        /// Вывод отчета о вызове функций.
        /// </summary>
        public void Report() {
            var finalFileName = Path.Combine(this._LogDir, "FunctionsCalls.log");

            List<KeyValuePair<string, int>> tempStats;
            lock(this._LockRoot) {
                // Copying under the lock lets the file be written without blocking DoStat.
                tempStats = this._Stats.ToList();
            }

            // Сортируем по убыванию
            tempStats.Sort((pair1, pair2) => pair2.Value.CompareTo(pair1.Value));

            // Выводим статистику в файл
            var total = 0;
            // Write errors are swallowed so Report never throws.
            try {
                // CreateText overwrites the previous report.
                using (var sw = File.CreateText(finalFileName)) {
                    sw.WriteLine(DateTime.Now);
                    sw.WriteLine();
                    foreach (var pair in tempStats) {
                        sw.WriteLine(String.Format("{0} - {1}", pair.Key, pair.Value));
                        total += pair.Value;
                    }
                    sw.WriteLine();
                    sw.WriteLine("Total: {0} calls to server", total);
                    sw.Flush();
                }
            } catch (Exception) {}            
        }
    }

}
