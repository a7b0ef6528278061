using System.Diagnostics;

namespace RalteVan.ExternalModule.TraceSources
{
  /// <summary>
  /// Источник диагностических сообщений по умолчанию.
  /// </summary>
  class Main : TraceSource
  {
    #region Methods
    /// <summary>
    /// Создает экземпляр источника диагностических сообщений по умолчанию.
    /// Десериализует его состояния из конфигурационного файла.
    /// </summary>
    public Main()
      : base("RalteVan",
              SourceLevels.Information)
    {
    }

    /// <summary>
    /// Создает экземпляр источника диагностических сообщений с именем, дополненным указанным суффиксом.
    /// </summary>
    /// <param name="name">Суффикс имени источника.</param>
    protected Main(string name)
      : base("RalteVan" + name,
              SourceLevels.Information)
    {
    }

    /// <summary>
    /// Добавляет сообщение в журнал как подробное.
    /// </summary>
    /// <param name="message">Добавляемое в журнал сообщение.</param>
    [Conditional("TRACE")]
    public void TraceVerbose(string message)
    {
      // Event id 0 is used for every message from this source.
      TraceEvent(TraceEventType.Verbose,
                  0,
                  message);
    }

    /// <summary>
    /// Добавляет сообщение в журнал как подробное.
    /// </summary>
    /// <param name="message">Форматированное сообщение для вывода.</param>
    /// <param name="args">Массив объектов, содержащий выводимые в журнал объекты. Параметр может иметь значение null.</param>
    [Conditional("TRACE")]
    public void TraceVerbose(string message,
                              params object[] args)
    {
      // The arguments are formatted only if a listener accepts the Verbose level. The source is
      // created at Information level, so by default these calls produce nothing.
      TraceEvent(TraceEventType.Verbose,
                  0,
                  message,
                  args);
    }
    /// <summary>
    /// Добавляет сообщение в журнал как ошибку.
    /// </summary>
    /// <param name="message">Добавляемое в журнал сообщение.</param>
    [Conditional("TRACE")]
    public void TraceError(string message)
    {
      // Because of the Conditional attribute, calls to these methods are removed unless TRACE is
      // defined when the calling code is compiled.
      TraceEvent(TraceEventType.Error,
                  0,
                  message);
    }

    /// <summary>
    /// Добавляет сообщение в журнал как ошибку.
    /// </summary>
    /// <param name="message">Добавляемое в журнал сообщение.</param>
    /// <param name="args">Массив объектов, содержащий выводимые в журнал объекты. Параметр может иметь значение null.</param>
    [Conditional("TRACE")]
    public void TraceError(string message,
                              params object[] args)
    {
      // A null args array is passed through to TraceEvent unchanged.
      TraceEvent(TraceEventType.Error,
                  0,
                  message,
                  args);
    }

    #endregion Methods

    #region Fields
    /// <summary>
    /// Статический экземпляр источника диагностических сообщений по умолчанию.
    /// </summary>
    public static readonly Main Instance = new Main();
    #endregion Fields
  }
}
