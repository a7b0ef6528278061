using System.Threading.Tasks;

using JalmeZo.Web.Notify.Models.SignalRConnection;

using Microsoft.AspNet.SignalR;

namespace JalmeZo.Web.Notify.Hubs
{
  /// <summary>
  /// Хаб оповещений
  /// </summary>
  public class NotifyHub : Hub
  {
    /// <summary>
    /// Клиент подключен
    /// </summary>
    public override Task OnConnected()
    {
      // A reconnect registers the same connection id again, so AddConnection has to accept an id
      // it already holds.
      ActiveConnectionsManager.AddConnection(Context.ConnectionId);
      return base.OnConnected();
    }

    /// <summary>
    /// Клиент повторно подключен
    /// </summary>
    public override Task OnReconnected()
    {
      ActiveConnectionsManager.AddConnection(Context.ConnectionId);
      return base.OnReconnected();
    }

    /// <summary>
    /// Клиент разорвал соединение
    /// </summary>
    public override Task OnDisconnected(bool stopCalled)
    {
      // Called on every disconnect, whether stopCalled is true or false.
      ActiveConnectionsManager.RemoveConnection(Context.ConnectionId);
      return base.OnDisconnected(stopCalled);
    }
  }
}
