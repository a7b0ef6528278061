namespace Dravodor.JalmeZo.ExternalModules.Vchasno
{
  using System;
  using System.Threading;
  using Dravodor.JalmeZo.ApplicationServer;
  using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;

  /// <summary>Класс-реализация внешнего модуля сервера "Вчасно".</summary>
  public class ExternalModule : ExternalModuleBase
  {
    /// <summary>Конструктор.</summary>
    public ExternalModule()
      : base(TraceSources.Main.Instance, "JalmeZo/Vchasno")
    {
      // The UI culture is set to the thread's formatting culture so that resource strings and
      // formatted values agree during module start-up.
      Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

      AssembliesVersionInheritance.Activate();
    }

    /// <summary>Реализация создания клиентской сессии.</summary>
    /// <param name="internalSession">Сессия внутреннего пользователя.</param>
    /// <param name="locationString">Строка привязки к объектам приложения при
    /// открытии сессии пользователя модуля на клиенте.</param>
    /// <returns>Клиентская сессия внешнего пользователя.</returns>
    protected override ServerSessionBase CreateServerSession(FD.IUserSession internalSession, string locationString)
    {
      // Проверка лицензии
      ISession session = (ISession)internalSession;
      // A session is refused when the licensing manager returns no value for "Vchasno", so no
      // server session exists without that licence entry.
      if (session.LicensingManager.GetLicenseUserValue("Vchasno") == null)
        throw new ApplicationException(Resource.LicenseViolation);

      // The module itself is passed in so the session can refer back to it.
      return new ServerSession(internalSession, locationString, this);
    }
  }
}
