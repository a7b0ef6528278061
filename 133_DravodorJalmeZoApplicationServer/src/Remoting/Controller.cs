/*
 * Manages the server's remoting channels, whose configuration is stored as objects in the data
 * store. Initialize opens an internal administrative session. If both the channels container and
 * the server protocol object exist, it builds a ChannelsConfigurationManager from the application
 * configuration file, syncs the channels and subscribes to data-store change events. The OnRows
 * handlers then register or unregister channels as channel objects under the server protocol are
 * added, deleted or modified. The controller also reads and writes the default Internet channel's
 * port, bind interface and machine name, and reports the local IPv4 addresses and the host's DNS
 * name.
 */
using Dravodor.JalmeZo.ApplicationServer.Remoting.ChannelsConfigurationReaders;
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using DS;
using DS.Events;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.TemplateLibrary;
using System.Net;

namespace Dravodor.JalmeZo.ApplicationServer.Remoting
{
  internal class Controller:
    MarshalByRefObject,
    IRemotingController,
    IRemotingManager,
    IObjectContainerNotifierEx
  {
    private ISession _Session;
    private ISessionFactory _SessionFactory;

    internal ISessionFactory SessionFactory
    {
      get { return _SessionFactory; }
    }

    /// <summary>
    /// Passed to the base event manager as the name of this subscription.
    /// </summary>
    private static string _EventSubscriptionName = "Dravodor.JalmeZo.ApplicationServer.Remoting.Controller";
    internal class Manager:
      Dravodor.JalmeZo.ApplicationServer.Utilities.Events.Manager, IDisposable
    {
      internal Manager(SessionHolder serverSessionHolder):
        base(serverSessionHolder, Controller._EventSubscriptionName, TraceSource.Instance)
      {}
    }
    /// <summary>
    /// Stays null when Initialize returns early, which is why Dispose checks it before
    /// unsubscribing.
    /// </summary>
    private Manager _EventManager;

    internal Manager EventManager
    {
      get 
      { 
        // The read uses the same lock that Dispose holds while clearing the field.
        lock (this)
          return this._EventManager; 
      }
    }

    /// <summary>
    /// Stays null when Initialize returns early. The event handlers and the default channel methods
    /// all dereference it, so they require both schema objects to have existed at initialization.
    /// </summary>
    private ChannelsConfigurationManager _ConfigManager;

    #region IRemotingManager Members

    public void Initialize(ISessionFactory sessionFactory)
    {
      _SessionFactory = sessionFactory;
      // The session is created before the existence checks and kept even on an early return;
      // Dispose releases it.
      _Session = sessionFactory.CreateInternalAdministrativeSession();

      // If either schema object is missing, no channels are configured and no change events are
      // subscribed.
      if (!_Session.ObjectDataManager.GetExistance(Messaging.Schema.ChannelsContainer.ObjectID))
        return;
      if (!_Session.ObjectDataManager.GetExistance(Messaging.Schema.SeverProtocol.ObjectID))
        return;

      _ConfigManager = new ChannelsConfigurationManager(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, _Session);
      // The initial sync runs before the subscription is added, so change handlers only react to
      // changes made after it.
      _ConfigManager.SyncChannels();

      _EventManager = new Manager(new SessionHolder(_Session));
      _EventManager.AddSubscriber(this);
    }

    public void Dispose()
    {
      lock (this)
      {
        if (_EventManager != null)
        {
          _EventManager.RemoveSubscriber(this);
        }
        Disposable.TryDisposeAndClear(ref _EventManager);
      }

      // Dispose requires Initialize to have run, because _Session is used here without a null
      // check.
      _Session.Dispose();
    }

    public void OnRowsAdded(
      OID[] parentOIDs,
      OID[] parentCategoryOIDs,
      TPropertyTag[] containerTags,
      OID[] newObjectOIDs,
      OID[] newObjectCategoryOIDs,
      _Event[] events)
    {
      // The arrays are parallel and indexed together. RegisterChannels runs once for each matching
      // row, so two channels added in one batch cause two calls.
      for (int i = 0; i < newObjectCategoryOIDs.Length; i++)
      {
        if (containerTags[i].IsEquals(Messaging.Schema.SeverProtocol.Attributes.ServerChannels.Tag) &&
            newObjectCategoryOIDs[i].IsEquals(Messaging.Schema.SeverProtocol.Channel.Category.OID))
        {
          _ConfigManager.RegisterChannels();
        }
      }
    }

    public void OnRowsDeleted(
      OID[] parentOIDs,
      OID[] parentCategoryOIDs,
      TPropertyTag[] containerTags,
      OID[] objectOIDs,
      OID[] objectCategoryOIDs,
      _Event[] events)
    {
      for (int i = 0; i < objectCategoryOIDs.Length; i++)
      {
        if (containerTags[i].IsEquals(Messaging.Schema.SeverProtocol.Attributes.ServerChannels.Tag) &&
            objectCategoryOIDs[i].IsEquals(Messaging.Schema.SeverProtocol.Channel.Category.OID) &&
            events[0].Info.Discriminator == EventTypeEnum.eChildRemoved)
        {
          _ConfigManager.UnregisterIiopChannel(objectOIDs[i]);
        }
      }
    }

    public void OnRowsModified(
      OID[] objectOIDs, 
      OID[] objectCategoryOIDs, 
      TPropertyTag[][] modifiedTags, 
      _Event[] events)
    {
      for (int i = 0; i < objectCategoryOIDs.Length; i++)
      {
        if (objectCategoryOIDs[i].IsEquals(Messaging.Schema.SeverProtocol.Channel.Category.OID) &&
            IsThereNamePortAddParam(modifiedTags[i]))
        {
          // A channel whose name, port or additional parameters changed is re-created: first
          // unregistered by OID, then registered again from the configuration.
          _ConfigManager.UnregisterIiopChannel(objectOIDs[i]);
          _ConfigManager.RegisterChannels();
        }
      }
    }

    /// <summary>
    /// Returns true if any modified tag is the display name, the port or the additional parameters;
    /// an empty array yields false.
    /// </summary>
    private static bool IsThereNamePortAddParam(TPropertyTag[] modifiedTags)
    {
      if (modifiedTags.Length == 0) return false;
      for (int i = 0; i < modifiedTags.Length; i++)
      {
        if (modifiedTags[i].IsEquals(ObjectDataManagment.Schema.PropertyTags.DisplayName) ||
            modifiedTags[i].IsEquals(Messaging.Schema.Channel.Attributes.Port.Tag)||
            modifiedTags[i].IsEquals(Messaging.Schema.SeverProtocol.Channel.Attributes.AdditionalParameters.Tag))
        {
          return true;
        }
      }
      return false;
    }


    public ChannalInformation GetDefaultChannalInformation()
    {
      // Returns null when no default Internet channel is configured.
      ChannelInfo channelInfo = _ConfigManager.GetChannelInfoFromOID(Messaging.Schema.SeverProtocol.Channel.Objects.DefaultInternetChannelOID);
      if (channelInfo == null) return null;
      ChannalInformation channalInformation = new ChannalInformation() { Port = channelInfo.Port };
      string networkInterface;
      // TryGetValue leaves the string null when the key is absent, so a missing BindTo shows up as
      // a null interface.
      channelInfo.ChannelRegProperties.TryGetValue(AdditionPropertiesNames.BindTo, out networkInterface);
      channalInformation.NetworkInterface = networkInterface;
      string machineName;
      channelInfo.ChannelRegProperties.TryGetValue(AdditionPropertiesNames.MachineName, out machineName);
      channalInformation.MachineName = machineName;
      return channalInformation;
    }

    public ChannalChangeResult SetDefaultChannalInformation(ChannalInformation channalInformation)
    {
      ChannelInfo channelInfo = _ConfigManager.GetChannelInfoFromOID(Messaging.Schema.SeverProtocol.Channel.Objects.DefaultInternetChannelOID);
      // Without an existing default channel, a new one is built with the default IIOP parameters
      // and the well-known OID, and is saved only if validation passes.
      if (channelInfo == null)
      {
        channelInfo = new ChannelInfo() { DisplayName = "CORBA listener (Internet)" };
        channelInfo.AdditionalParameters = ChannelInfo.GetDefaultIIOPAdditionalParameters();
        channelInfo.ChannelOID = Messaging.Schema.SeverProtocol.Channel.Objects.DefaultInternetChannelOID;
      }
      // Done is the starting value and InvalidPort is combined into it. The channel is saved only
      // when the result is still exactly Done; otherwise the property changes stay on the local
      // ChannelInfo and are not persisted.
      ChannalChangeResult result = ChannalChangeResult.Done;
      if (!_ValidateDefaultChannalPort(channalInformation.Port))
      {
        result |= ChannalChangeResult.InvalidPort;
      }
      channelInfo.Port = channalInformation.Port;
      // A null or empty interface removes the BindTo entry instead of storing an empty value. The
      // machine name is handled the same way.
      if (string.IsNullOrEmpty(channalInformation.NetworkInterface))
        channelInfo.ChannelRegProperties.Remove(AdditionPropertiesNames.BindTo);
      else
        channelInfo.ChannelRegProperties[AdditionPropertiesNames.BindTo] = channalInformation.NetworkInterface;
      if (string.IsNullOrEmpty(channalInformation.MachineName))
        channelInfo.ChannelRegProperties.Remove(AdditionPropertiesNames.MachineName);
      else
        channelInfo.ChannelRegProperties[AdditionPropertiesNames.MachineName] = channalInformation.MachineName;

      if (result == ChannalChangeResult.Done)
      {
        _ConfigManager.AddChannelToServer(channelInfo, false);
      }
      return result;
    }

    /// <summary>
    /// A port is valid when no channel under the server protocol, other than the default channel
    /// itself, already uses it. For example, re-saving the default channel on its own port gives a
    /// count of 0 and is valid. Asking for a port that another channel already holds gives a count
    /// of 1 and is rejected.
    /// </summary>
    private bool _ValidateDefaultChannalPort(int port)
    {
      return _Session.ObjectDataManager.GetChildrenCount(
        Messaging.Schema.SeverProtocol.ObjectID, 
        Messaging.Schema.SeverProtocol.Attributes.ServerChannels.Tag, 
        new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[]
          {
            new PropertyRestrictionHelper(Messaging.Schema.Channel.Attributes.Port.Tag, port, DS.relopEQ.ConstVal),
            new PropertyRestrictionHelper(ObjectDataManagment.Schema.PropertyTags.ObjectOID, Messaging.Schema.SeverProtocol.Channel.Objects.DefaultInternetChannelOID, DS.relopNE.ConstVal)
          })) == 0;
    }

    public void RemoveDefaultChannalInformation()
    {
      _ConfigManager.RemoveChannelWithOID(Messaging.Schema.SeverProtocol.Channel.Objects.DefaultInternetChannelOID);
    }

    public string[] NetworkInterfaces
    {
      get 
      {
        // An empty host name makes the DNS lookup return the addresses of the local host.
        IPAddress[] ipAddresses = Dns.GetHostAddresses(string.Empty);
        List<string> results = new List<string>();
        for (int i = 0; i < ipAddresses.Length; i++)
        {
          // The AddressFamily test alone excludes every IPv6 address, so the list holds IPv4
          // addresses in dotted form.
          if (ipAddresses[i].IsIPv6LinkLocal ||
              ipAddresses[i].IsIPv6Multicast ||
              ipAddresses[i].IsIPv6SiteLocal ||
              ipAddresses[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
            continue;
          results.Add(ipAddresses[i].ToString());
        }
        return results.ToArray(); ;
      }
    }

    public string DomainName
    {
      get 
      {
        // Resolves the local host name to its DNS host entry and returns the name from that entry.
        IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
        return host.HostName;
      }
    }

    #endregion
    #region Services
    public override object InitializeLifetimeService()
    {
      // Never expires
      return null;
    }
		#endregion
	}
}
