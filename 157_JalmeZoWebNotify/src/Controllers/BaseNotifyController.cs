using JalmeZo.Web.Controllers;
using JalmeZo.Web.Notify.Models.NotifyObject;

namespace JalmeZo.Web.Notify.Controllers
{
  /// <summary>
  /// Базовый класс для контроллера
  /// </summary>
  public class BaseNotifyController : ApplicationController
  {
    /// <summary>
    /// Обработчик событий для объекта. Доступ по имени сессионному ключу
    /// </summary>
    private static string NotifyObjectManagerUniqueName = "NotifyObjectManager";

    /// <summary>
    /// Обработчик событий для объекта. Если нет, то создаётся
    /// </summary>
    protected NotifyObjectManager NotifyObjectManager
    {
      // Created lazily, one per server session object store, so every request in the session
      // shares the same manager and its subscriptions.
      get
      {
        var sessionObjectsManager = SessionObjectsManager;
        if (sessionObjectsManager == null)
          return null;
        var notifyObjectManager = sessionObjectsManager.GetSessionObject(NotifyObjectManagerUniqueName) as NotifyObjectManager;
        if (notifyObjectManager == null)
        {
          // No manager is created without a session, because it would ignore every call anyway.
          if (SessionJalmeZo == null) return null;
          // The check and the add are not atomic, so two concurrent first requests could each
          // create a manager.
          notifyObjectManager = new NotifyObjectManager(SessionJalmeZo, WebClientSettings, sessionObjectsManager);
          sessionObjectsManager.AddSessionObject(NotifyObjectManagerUniqueName, notifyObjectManager);
        }
        return notifyObjectManager;
      }
    }

  }
}
