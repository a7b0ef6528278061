using Dravodor.JalmeZo.ApplicationServer.Events;

namespace Dravodor.JalmeZo.ApplicationServer.VersionsManagement
{
    /// <summary>
    /// Класс для работы с журналом событий.
    /// </summary>
    internal class TraceSource: MainTraceSource
    {
        #region Prefix

        /// <summary>
        /// All sources in this module use this prefix; named sources become
        /// "VersionsManagement.&lt;name&gt;".
        /// </summary>
        private const string _Prefix = "VersionsManagement";

        #endregion Prefix

        #region Создание

        /// <summary>
        /// Создаёт экземпляр с подсистемой в качестве источника событий
        /// </summary>
        private TraceSource() : base(_Prefix)
        { }

        /// <summary>
        /// Создаёт экземпляр с указанием имени источника событий.
        /// </summary>
        /// <param name="name">Имя источника событий.</param>
        protected TraceSource(string name) : base("VersionsManagement." + name) { }

        /// <summary>
        /// Обеспечивает доступ к единственному в процессе экземпляру объекта, ответственного за работу с журналом событий.
        /// </summary>
        public static readonly TraceSource Instance = new TraceSource();

        #endregion Создание
    }
}
