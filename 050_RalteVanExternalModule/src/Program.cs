using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

namespace RalteVan.ExternalModule
{
  /// <summary>
  /// Главный класс.
  /// 
  /// Важные замечания:
  /// 1) В случае наследования данного класса необходимо переопределить следующие свойства:
  ///   * TraceSource;
  /// 2) Необходимо указать правильные Manifest, с помощью задания application в файле проекта (см. файл проекта).
  /// </summary>
  internal class Program : MainClass
  {
    /// <summary>
    /// Главная функция, которая создает Генератор независимых модулей,
    /// </summary>
    /// <param name="args"></param>
    /// <returns>Код завершения приложения: 0 - если нет ошибок, 1 - в противном случае.</returns>
    private static int Main(string[] args)
    {
      // The base class's EntryPoint does the real work and returns the process exit code: 0 on
      // success, 1 on error.
      var program = new Program();
      return program.EntryPoint(args);
    }

    /// <summary>
    /// Создает экземпляр класса <see cref="Program"/>.
    /// </summary>
    private Program()
    {
      // The comment on the class requires TraceSource to be set. It must be assigned here, before
      // EntryPoint runs, so that startup messages go to the module's own trace source.
      TraceSource = TraceSources.Main.Instance;
    }

    /// <summary>
    /// Создает экземпляр класса <see cref="EXT.IExternalModule"/>.
    /// </summary>
    /// <returns>Экземпляр класса <see cref="EXT.IExternalModule"/>.</returns>
    protected override EXT.IExternalModule CreateExternalModule()
    {
      // A new module instance is built each time the base class asks. The license check and
      // startup trace therefore run in the ExternalModule constructor, not here.
      return new ExternalModule();
    }
  }
}
