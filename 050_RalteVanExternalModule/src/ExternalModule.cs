using System.Threading;

using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;


namespace RalteVan.ExternalModule
{
  /// <summary>
  /// Класс независимого модуля.
  /// </summary>
  public class ExternalModule : ExternalModuleBase
  {
    /// <summary>
    /// Создает экземпляр класса независимого модуля.
    /// </summary>
    public ExternalModule()
      : base(TraceSources.Main.Instance, "JalmeZo/RalteVan")
    {
      // The UI culture is made to match the current culture, so resource strings come out in the
      // same language as the formatting.
      Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
      // This is called before any other server type is used in the module.
      Dravodor.JalmeZo.ApplicationServer.AssembliesVersionInheritance.Activate();

      TraceSources.Main.Instance.TraceInformation("Запуск модуля RalteVan.");

      // The block is empty, so this only records the time taken to enter and leave it under this
      // label.
      using (new Dravodor.JalmeZo.ApplicationServer.ExecutionTimeTrace("Запуск модуля RalteVan"))
      {
      }
    }

    /// <summary>
    /// Создает экземпляр класса <see cref="ServerSession"/>.
    /// </summary>
    /// <param name="internalSession">Серверная Сессия.</param>
    /// <param name="locationString">Параметры запуска модуля.</param>
    /// <returns>Экземпляр класса <see cref="ServerSession"/>.</returns>
    protected override ServerSessionBase CreateServerSession(FD.IUserSession internalSession, string locationString)
    {
      // The license is checked before any session state is built. An unlicensed server therefore
      // gets an exception and no ServerSession is created.
      LicenseValidator.Validate(internalSession as Dravodor.JalmeZo.ApplicationServer.ISession);
      return new ServerSession(internalSession, locationString);
    }
  }
}
