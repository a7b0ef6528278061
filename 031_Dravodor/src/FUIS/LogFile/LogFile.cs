using System;
using System.Collections.Generic;
using System.IO;

namespace Dravodor.FUIS.LogFile
{
    /// <summary>
    /// Представляет журнал работы программы.
    /// </summary>
    public class LogFile
    {
        /// <summary>
        /// Представляет журнал работы программы, который не фиксирует информацию.
        /// </summary>
        public class EmptyLogFile : LogFile
        {
            /// <summary>
            /// Конструктор <see cref="EmptyLogFile"/>.
            /// </summary>
            public EmptyLogFile()
                : base(string.Empty)
            {
            }

            /// <summary>
            /// Пустой метод, не выполняющий какие-либо действия.
            /// </summary>
            /// <param name="message">Сообщение.</param>
            /// <param name="args">Создержит список аргументов для форматирования сообщения.</param>
            public override void WriteLine(string message, params object[] args)
            {
            }
            /// <summary>
            /// Пустой метод, не выполняющий какие-либо действия.
            /// </summary>
            /// <param name="messages">Сообщения.</param>
            public override void WriteLines(params string[] messages)
            {
            }

            /// <summary>
            /// Пустой метод, не выполняющий какие-либо действия.
            /// </summary>
            /// <param name="message">Сообщение.</param>
            /// <param name="args">Создержит список аргументов для форматирования сообщения.</param>
            public override void Write(string message, params object[] args)
            {
            }
        }


        /// <summary>
        /// One shared non-recording instance, returned for any path.
        /// </summary>
        private static EmptyLogFile _EmptyLogFile;
        private static Dictionary<string, LogFile> _LogFiles;
        private static Dictionary<string, string> _LogNames;

        /// <summary>
        /// Статический конструктор класса <see cref="LogFile"/>.
        /// </summary>
        static LogFile()
        {
            _LogFiles = new Dictionary<string, LogFile>();
            _LogNames = new Dictionary<string, string>();

            _EmptyLogFile = new EmptyLogFile();
        }

        /// <summary>
        /// Возвращает экземпляр <see cref="LogFile"/>, не фиксирующий информацию.
        /// </summary>
        /// <param name="path">Путь к файлу.</param>
        /// <returns>Возвращает экземпляр <see cref="EmptyLogFile"/>.</returns>
        public static LogFile Instance(string path)
        {
            // The path is ignored; the result never writes anything.
            return _EmptyLogFile;
        }

        /// <summary>
        /// Регистрирует наименование журнала работы программы.
        /// </summary>
        /// <param name="name">Наименование журнала.</param>
        /// <param name="path">Путь к файлу журнала.</param>
        public static void RegisterLogName(string name, string path)
        {
            // A repeated name replaces the earlier path instead of throwing.
            _LogNames[name] = path;
        }

        private string _Path;

        /// <summary>
        /// Конструктор экземпляра <see cref="LogFile"/> для указанного пути.
        /// </summary>
        /// <param name="path">Путь в файловой системе.</param>
        public LogFile(string path)
        {
            // The path is not checked here; a bad path fails only when writing.
            _Path = path;
        }

        /// <summary>
        /// Получает или значение, указывающее, что перехватываются исключения
        /// возникшие во время работы методов <see cref="Write(string, object[])" />, <see cref="WriteLine(string, object[])" /> и <see cref="WriteLines(string[])" />.
        /// </summary>
        public bool HandleExceptions { get; set; }

        /// <summary>
        /// Записывает в журнал строки.
        /// </summary>
        /// <param name="messages">Сообщения.</param>
        public virtual void WriteLines(params string[] messages)
        {
            // HandleExceptions defaults to false, so IO and format errors reach the caller unless
            // it is set to true.
            try
            {
                // Binds to the static overload taking the path, whose normal form fits better than
                // this method's params form; changing that signature could make this call recurse.
                WriteLines(_Path, messages);
            }
            catch
            {
                if (HandleExceptions == false)
                    throw;
            }
        }

        /// <summary>
        /// Записывает в журнал строку.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        /// <param name="args">Создержит список аргументов для форматирования сообщения.</param>
        public virtual void WriteLine(string message, params object[] args)
        {
            try
            {
                WriteLine(_Path, message, args);
            }
            catch
            {
                if (HandleExceptions == false)
                    throw;
            }
        }

        /// <summary>
        /// Записывает в журнал строку.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        /// <param name="args">Создержит список аргументов для форматирования сообщения.</param>
        public virtual void Write(string message, params object[] args)
        {
            try
            {
                Write(_Path, message, args);
            }
            catch
            {
                if (HandleExceptions == false)
                    throw;
            }
        }

        /// <summary>
        /// Создает файл <see cref="StreamWriter"/>, дописывает в нем указанный текст.
        /// </summary>
        /// <param name="path">Путь к файлу журнала.</param>
        /// <param name="message">Сообщение.</param>
        /// <param name="args">Создержит список аргументов для форматирования сообщения.</param>
        public static void Write(string path, string message, object[] args)
        {
            // No line break is added. The message is a format string even without args: "x {0}"
            // with no args throws FormatException, so literal braces must be doubled.
            File.AppendAllText(path, string.Format(message, args));
        }

        /// <summary>
        /// Создает файл <see cref="StreamWriter"/>, дописывает в нем сообщения.
        /// </summary>
        /// <param name="path">Путь к файлу журнала.</param>
        /// <param name="messages">Сообщения.</param>
        public static void WriteLines(string path, params string[] messages)
        {
            // The file is opened and closed on each call and created if missing; an empty array
            // still creates it.
            using (var writter = File.AppendText(path))
            {
                foreach (var message in messages)
                    writter.WriteLine(message);
            }
        }
        /// <summary>
        /// Создает файл <see cref="StreamWriter"/>, дописывает в нем сообщение.
        /// </summary>
        /// <param name="path">Путь к файлу журнала.</param>
        /// <param name="message">Сообщение.</param>
        /// <param name="args">Создержит список аргументов для форматирования сообщения.</param>
        public static void WriteLine(string path, string message, params object[] args)
        {
            // Same as Write, followed by Environment.NewLine.
            File.AppendAllText(path, string.Format(message, args) + Environment.NewLine);
        }
    }
}
