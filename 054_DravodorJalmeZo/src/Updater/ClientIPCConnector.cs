using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Security.Principal;
using Dravodor.JalmeZo.Client;

namespace Dravodor.JalmeZo.Updater
{
  /// <summary>
  /// Клиент удаленного обращения к объекту JalmeZoClient
  /// </summary>
  internal class ClientIPCConnector
  {


    private readonly string _URI;
    private IpcChannel _Channel;

    /// <summary>
    /// Конструктор подключения
    /// </summary>
    public ClientIPCConnector()
    {
      // фиксированный идентификатор пользователя Windows
      string userId = BitConverter.ToString(System.Text.Encoding.UTF8.GetBytes(Environment.UserName)).Replace("-", string.Empty);

      // уникальное имя для регистрации IPC-канала 
      string portName = "RemoteManager_" + userId;

      // уникальный Uri компьютера для обмена 
      string uri = "JalmeZoClient." + Environment.UserName.Trim().Replace(" ", "");

      _URI = "ipc://" + uri + "/" + portName;

      // Registering a second channel with the same name in one AppDomain throws, so create at most
      // one connector per process.
      _Channel = new IpcChannel("JalmeZoClientCaller");
      ChannelServices.RegisterChannel(_Channel, false);
    }

    /// <summary>
    /// Подключиться к объекту IJalmeZoClientRemoteManager
    /// </summary>
    public IJalmeZoClientRemoteManager Connect()
    {
      // This only builds a proxy. If no client is listening, the error appears at the first remote
      // call.
      IJalmeZoClientRemoteManager destInterface = Activator.GetObject(typeof(IJalmeZoClientRemoteManager),
          _URI) as IJalmeZoClientRemoteManager;
      return destInterface;
    }
  }
}
