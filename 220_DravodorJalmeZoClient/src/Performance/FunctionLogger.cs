using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Dravodor.JalmeZo.Client.Performance {

    /// <summary>
    /// Класс для записи логов отдельных вызовов функции.
    /// </summary>
    internal class FunctionLogger : IFunctionLogger {

        /// <summary>
        /// Папка для сохраниения логов.
        /// </summary>
        private string _Folder;

        /// <summary>
        /// Словарик для ускорения записи лога (чтобы не надо было выполнять Directory.CreateDirectory)
        /// </summary>
        private Dictionary<string, string> _FunctionNameToLogFolder = new Dictionary<string, string>();

        /// <summary>
        /// Объект для сихнронизации потоков
        /// </summary>
        private object _LockRoot = new object();

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="logFolder">Папка для сохранения данных</param>
        public FunctionLogger(string logFolder) {
            // Subfolders for each function are created under this folder on first use.
            this._Folder = logFolder;            
        }

        /// <summary>
        /// Получить путь для сохранения папки лога.
        /// </summary>
        /// <param name="funcName"></param>
        /// <returns>Путь к папке журнала</returns>
        private string _GetFolderPath(string funcName) {
            //Папки могут создаваться в многопоточном приложении, значит должен быть lock
            lock (this._LockRoot) {
                string targetFolder;
                // Caching the path means CreateDirectory runs once per function name rather than
                // on every call.
                if (!this._FunctionNameToLogFolder.TryGetValue(funcName, out targetFolder)) {
                    targetFolder = Path.Combine(this._Folder, funcName);

                    //Создаем риректорию для записи журнала (если папка уже существует - ничего не затрет
                    Directory.CreateDirectory(targetFolder);
                    this._FunctionNameToLogFolder[funcName] = targetFolder;
                }
                return targetFolder;
            }
        }
        
        /// <summary>
        /// Записать лог функции
        /// </summary>
        /// <param name="functionName">Имя функции</param>
        /// <param name="workTime">Временя выполнения функции</param>
        /// <param name="logLines">Список строк записи журнала</param>
        public void Log(string functionName, int workTime, List<string> logLines) {
            string folderPath = this._GetFolderPath(functionName);
            // For "A.B.Load" the file starts with "Load"; with no dot, the whole name is used.
            string lastName = functionName.Split('.').Last();
            // Calls with the same name and time would otherwise write to the same file; this adds
            // 32 uppercase hex characters.
            string uniqueName = Guid.NewGuid().ToString().ToUpper().Replace("-", String.Empty);
            string fileName = String.Format("{0}_{1}_{2}.log", lastName, workTime, uniqueName);
            // Writing happens outside the lock, and each call writes its own file.
            File.WriteAllLines(Path.Combine(folderPath, fileName), logLines);
        }
    }
}
