/*
 * Builds the module's server session. It wraps the incoming session in a SessionHolder, starts
 * "EDMS.RoutingDocuments" through ExternalModuleHelper, and creates a persistent event manager
 * under a fixed subscription name. It then constructs Configuration, which starts the schema
 * update. If Configuration throws, the event manager is disposed and cleared before the exception
 * is rethrown, so a failed constructor leaves no event manager behind. Dispose releases the
 * configuration first, then the event manager, then the base class.
 */
using Dravodor.JalmeZo.ApplicationServer.ExternalModules.Implementation;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;

using Dravodor.TemplateLibrary;
using RalteVan.ExternalModule.Configuration;

namespace RalteVan.ExternalModule
{
  /// <summary>
  /// Класс серверной сессии.
  /// </summary>
  public class ServerSession : ServerSessionBase
  {
    /// <summary>
    /// Создает экземпляр класса <see cref="ServerSession"/>.
    /// </summary>
    /// <param name="internalUserSession">Серверная Сессия.</param>
    /// <param name="externalModuleLS">Параметры запуска модуля.</param>
    public ServerSession(FD.IUserSession internalUserSession, string externalModuleLS)
      : base(internalUserSession, externalModuleLS)
    {
      using (new Dravodor.JalmeZo.ApplicationServer.ExecutionTimeTrace("ServerSession"))
      {
        _Session = (Dravodor.JalmeZo.ApplicationServer.ISession)internalUserSession;
        SessionHolder serverSessionHolder = new SessionHolder(_Session);
        _ServerInstanceName = internalUserSession.AccessRoot.ServerName;

        ExternalModuleHelper.CreateAndStartExternalModules(_Session, TraceSources.Main.Instance,
          new[]
            {
              "EDMS.RoutingDocuments"
            });

        // The event manager is created before Configuration, which is why the catch below must
        // dispose it when configuration fails.
        _EventsManager = new EventManager(serverSessionHolder, EventSubscriptionName, TraceSources.Main.Instance);

        try
        {
          _Configuration = new Configuration.Configuration(serverSessionHolder, _ServerInstanceName);
        }
        catch
        {
          _EventsManager.Dispose();
          _EventsManager = null;
          throw;
        }
      }
    }

    /// <summary>
    /// Сессия.
    /// </summary>
    public Dravodor.JalmeZo.ApplicationServer.ISession Session { get { return _Session; } }

    #region IPersistentEventsManager Members

    /// <summary>
    /// Менеджер событий.
    /// </summary>
    public IPersistentEventsManager EventsManager { get { return _EventsManager; } }

    #endregion

    #region EventManager Class

    /// <summary>
    /// <see cref="Manager"/>.
    /// </summary>
    private class EventManager : Manager
    {
      #region .Ctor

      public EventManager(SessionHolder serverSessionHolder, string subscriptionName, System.Diagnostics.TraceSource traceSource)
        : base(serverSessionHolder, subscriptionName, traceSource)
      {
      }

      #endregion
    }

    #endregion // EventManager Class

    /// <summary>
    /// Создает интерфейс проекта.
    /// </summary>
    /// <param name="UserSession">Пользовательская серверная сессия.</param>
    /// <param name="InterfaceName">Имя получаемого интерфейса (не используется).</param>
    /// <returns>Объект, через который вызываются функции модуля.</returns>
    public override System.MarshalByRefObject GetInterface(FD.IUserSession UserSession, string InterfaceName)
    {
      // Every call throws, so this module exposes no interface object through GetInterface.
      throw new System.NotSupportedException();
    }

    /// <summary>
    /// См. базовый класс.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // The configuration is released before the event manager, which is the reverse of the
        // order in which the constructor created them.
        Disposable.TryDisposeAndClear(ref _Configuration);

        if (_EventsManager != null)
        {
          _EventsManager.Dispose();
          _EventsManager = null;
        }
      }

      base.Dispose(disposing);
    }

    private readonly Dravodor.JalmeZo.ApplicationServer.ISession _Session;
    private readonly string _ServerInstanceName;
    /// <summary>
    /// Subscription name handed to the event manager at construction.
    /// </summary>
    private const string EventSubscriptionName = "DorveLin";
    private Configuration.Configuration _Configuration;
    private EventManager _EventsManager;
  }
}
