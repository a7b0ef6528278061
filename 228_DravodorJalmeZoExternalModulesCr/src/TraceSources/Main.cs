using System.Diagnostics;

namespace Dravodor.JalmeZo.ExternalModules.CryptoCertificatesCenter.TraceSources
{
    /// <summary>
    /// Основной класс отладчика
    /// </summary>
    class Main : System.Diagnostics.TraceSource
    {
        /// <summary>
        /// Основной (динамический) уровень отладки
        /// </summary>
        public static readonly Main Instance = new Main();

        /// <summary>
        /// Конструктор основного класса отладчика (динамический уровень)
        /// </summary>
        public Main() : base("CryptoCertificatesCenter", System.Diagnostics.SourceLevels.Information) { }

        /// <summary>
        /// Конструктор основного класса отладчика
        /// </summary>
        /// <param name="name">Имья суфикса для основного</param>
        protected Main(string name) : base("CryptoCertificatesCenter" + name, System.Diagnostics.SourceLevels.Information) { }

        /// <summary>
        /// Выдает сообщения с категорией "verbose" (расширенные сообщения отладчика)
        /// </summary>
        /// <param name="message"></param>
        [System.Diagnostics.Conditional("TRACE")]
        public void TraceVerbose(string message)
        {
            this.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, message);
        }

        /// <summary>
        /// Выдает сообщения с категорией "verbose" (расширенные сообщения отладчика)
        /// </summary>
        /// <param name="message"></param>
        /// <param name="args"></param>
        [System.Diagnostics.Conditional("TRACE")]
        public void TraceVerbose(string message, params object[] args)
        {
            this.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, message, args);
        }

        [System.Diagnostics.Conditional("TRACE")]
        public void TraceError(string message)
        {
            this.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, message);
        }

        [System.Diagnostics.Conditional("TRACE")]
        public void TraceError(string message, params object[] args)
        {
            this.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, message, args);
        }
    }
}
