/*
 * Keeps remoting channel objects, stored as children of the server protocol object, in step with
 * the channels listed in an application config file, and registers the IIOP ones with .NET
 * Remoting. ChannelsConfigurationManager reads both sides through an app-config reader and
 * ServersChannelConfigurationReader. It deletes conflicting server channels, flags matching ones
 * as loaded from config, adds channels that are missing, and then registers every stored IIOP
 * channel. Each IiopChannel it registers is kept under its channel OID, so that removing a channel
 * can also unregister it. ServerSession must be set before any method that touches the server,
 * because those methods dereference it without checking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Attributes = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.SeverProtocol.Channel.Attributes;
using ObjectPropertyBuilder = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;
using Channels = System.Runtime.Remoting.Channels;

namespace Dravodor.JalmeZo.ApplicationServer.Remoting.ChannelsConfigurationReaders
{
internal class ChannelsConfigurationManager
{

public ChannelsConfigurationManager()
{
    _AppConfigReader = new AppConfigsChannelConfigurationReader();
    _ServerConfigReader = new ServersChannelConfigurationReader();
    // Holds only the channels registered through this instance; the OID comparer lets separate OID
    // instances with equal values find the same entry.
    _IiopChannels = new Dictionary<DS.OID, Ch.Elca.Iiop.IiopChannel>(Converters.OID.EqualityComparer.Instance);
}


/// <summary>
/// Chains to the parameterless constructor, so the readers and the channel dictionary exist before
/// the properties are set.
/// </summary>
public ChannelsConfigurationManager(string appConfigPath, ISession serverSession)
    : this()
{

    this.AppConfigPath = appConfigPath;
    this.ServerSession = serverSession;
}


/// <summary>
/// The path is only stored here; it is read on the next SyncChannels call.
/// </summary>
public string AppConfigPath { get { return _AppConfigPath; } set {

    if (_AppConfigPath == value) return;

    _AppConfigPath = value;
}}


public ISession ServerSession { get { return _ServerSession; } set {

    if (_ServerSession == value) return;

    _ServerSession = value;
}}


/// <summary>
/// Does nothing unless the server protocol object exists. The order of steps matters: first remove
/// conflicting server channels, then re-read the server side, then upgrade flags, then add missing
/// config channels, and finally register.
/// </summary>
public void SyncChannels()
{
    if (!_ServerSession.ObjectDataManager.GetExistance(Messaging.Schema.SeverProtocol.ObjectID)) return;

    // A null path falls back to the configuration file of the current AppDomain.
    _AppConfigReader.Load(_AppConfigPath ?? AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
    // The session is passed to the server reader on every sync, so a changed ServerSession takes
    // effect here.
    _ServerConfigReader.Session = _ServerSession;

    ChannelInfo[] infosAppConfig = _AppConfigReader.GetChannelsInfo();
    ChannelInfo[] infosServer = _ServerConfigReader.GetChannelsInfo();

    //Delete channel from server if such channel is not exist in config file or if content is different
    bool isRemoved = false;
    for (int i = 0; i < infosServer.Length; i++)
    {
        ChannelInfo chnInfo = infosServer[i];
        if (IsThereChannelWithTheSameNameButDiffContent(chnInfo, infosAppConfig))
        {
            // The result is OR-accumulated so that one successful deletion is enough to trigger
            // the re-read below; RemoveChannel also unregisters the channel's IIOP registration.
            isRemoved |= RemoveChannel(chnInfo.ChannelOID);                           
        }
    }
    // Re-reading keeps deleted channels out of the upgrade and add steps; otherwise a config
    // channel could be taken as already present.
    if (isRemoved) infosServer = _ServerConfigReader.GetChannelsInfo();

    _UpgradeChannels(infosServer, infosAppConfig);

    //Adding channels from appconfig
    for (int i = 0; i < infosAppConfig.Length; i++)
    {
        // Presence is tested with ChannelInfo's == operator. Any config channel without a matching
        // server entry is written with LoadedFromAppConfig set.
        if (!IsThereChannelInArray(infosAppConfig[i], infosServer))
        {
            AddChannelToServer(infosAppConfig[i], true);
        }
    }

    // Registration covers every channel stored on the server, not just those from the config file.
    RegisterChannels();
}


/// <summary>
/// We might upgrade channels in one version, that were either created by hand or from appconfig in past version 
/// for all channels we have to set flag - LoadedFromAppConfig="true"!
/// </summary>
/// <param name="channelsInfoServer"></param>
/// <param name="channelsInfoAppConfig"></param>
private void _UpgradeChannels(ChannelInfo[] channelsInfoServer, ChannelInfo[] channelsInfoAppConfig)
{
    if (channelsInfoServer == null || (channelsInfoServer.Length == 0)) return;
    if (channelsInfoAppConfig == null || (channelsInfoAppConfig.Length == 0)) return;

    // Keyed by display name; if several config entries share a name, the last one wins.
    var chnInfoAppConfigs = new Dictionary<string, ChannelInfo>();
    for (int j = 0; j < channelsInfoAppConfig.Length; j++)
    {
        var chnInfoAppCfg = channelsInfoAppConfig[j];
        chnInfoAppConfigs[chnInfoAppCfg.DisplayName] = chnInfoAppCfg;
    }

    foreach (ChannelInfo chnInfoServer in channelsInfoServer)
    {
        string name = chnInfoServer.DisplayName;
        ChannelInfo chnInfoAppConfig;
        if (!chnInfoAppConfigs.TryGetValue(name, out chnInfoAppConfig))
            continue;

        // Only server channels whose port equals the config entry's port and that are not yet
        // flagged get updated. A failure is traced as a warning, so the remaining channels are
        // still processed.
        if (chnInfoServer.Port == chnInfoAppConfig.Port && !chnInfoServer.LoadedFromAppConfig)
        {
            // Upgrade only default port
            try
            {
                _SetChannelLoadedFromAppConfig(chnInfoServer);
            }
            catch (Exception e)
            {
                TraceSource.Instance.TraceWarning("Error upgrade channel {0} : {1}", chnInfoServer.DisplayName, e.ToString());
            }
        }
    }
}


/// <summary>
/// Writes only the LoadedFromAppConfig=true property and leaves the channel's other properties
/// untouched.
/// </summary>
private void _SetChannelLoadedFromAppConfig(ChannelInfo channel)
{
    var properties = new List<DS.ObjectProperty>();

    properties.Add(ObjectPropertyBuilder.Create(true, Messaging.Schema.SeverProtocol.Channel.Attributes.LoadedFromAppConfig.Tag));

    _ServerSession.ObjectDataManager.SetProperties(channel.ChannelOID, properties.ToArray());
}


private bool IsThereChannelInArray(ChannelInfo channel, ChannelInfo[] channels)
{
    if ((channel == null) || (channel == null) || (channels.Length == 0)) return false;

    // Matches with ChannelInfo's == operator, not by name.
    for (int i = 0; i < channels.Length; i++)
    {
        if (channels[i] == channel) return true;
    }
    return false;
}


/// <summary>
/// Returns true in two cases. The first is when a config entry has the same display name but the ==
/// operator reports it as different. The second is when the server channel is flagged
/// LoadedFromAppConfig and no config entry carries its name. In both cases SyncChannels deletes the
/// server channel; in the first case the config version is then added in its place.
/// </summary>
private bool IsThereChannelWithTheSameNameButDiffContent(ChannelInfo channelServer, ChannelInfo[] channelsAppConfig)
{
    if ((channelServer == null) || (channelsAppConfig == null)) return false;
    
    for (int i = 0; i < channelsAppConfig.Length; i++)
    {
        ChannelInfo appChn = channelsAppConfig[i];
        if(appChn.DisplayName == channelServer.DisplayName && (appChn != channelServer))
                return true;
    }
    if(channelServer.LoadedFromAppConfig)
    {
        bool isFind = false;
        for (int i = 0; i < channelsAppConfig.Length; i++)
        {
            if (channelServer.DisplayName == channelsAppConfig[i].DisplayName)
            {
                isFind = true;
                break;
            }
        }
        if (!isFind) return true;
    }

    return false;
}

public ChannelInfo GetChannelInfoFromOID(DS.OID channelOID)
{
    return _ServerConfigReader.GetChannelInfoFromOID(channelOID);
}


/// <summary>
/// Unregisters the channel first and then deletes the object; the return value reflects only the
/// deletion.
/// </summary>
public bool RemoveChannel(DS.OID channelOID)
{        
    UnregisterIiopChannel(channelOID);
    return RemoveChannelWithOID(channelOID);
}


/// <summary>
/// Returns false without calling DeleteObjects for an empty or unspecified OID or for an object
/// that does not exist; otherwise it returns the single result for the one OID passed.
/// </summary>
public bool RemoveChannelWithOID(DS.OID channelOID)
{
    if((DS.OIDExtensions.IsEmptyOrUnspecified(channelOID)) || (!_ServerSession.ObjectDataManager.GetExistance(channelOID)))
        return false;

    return _ServerSession.ObjectDataManager.DeleteObjects(new DS.OID[] { channelOID })[0];
}


/// <summary>
/// Builds display name, port, additional parameters, category and, when fromAppConfig is set, the
/// LoadedFromAppConfig flag. There are three paths: an empty OID creates a new child under the
/// ServerChannels attribute; an existing OID has its properties overwritten; an unknown OID creates
/// the child with that exact OID.
/// </summary>
public void AddChannelToServer(ChannelInfo channel, bool fromAppConfig)
{
    if (channel == null) return;

    var properties = new List<DS.ObjectProperty>();
    properties.Add(ObjectPropertyBuilder.Create(channel.DisplayName, PropertyTags.DisplayName));
    properties.Add(ObjectPropertyBuilder.Create(channel.Port, Messaging.Schema.Channel.Attributes.Port.Tag));
    properties.Add(ObjectPropertyBuilder.Create(channel.AdditionalParameters
        , Messaging.Schema.SeverProtocol.Channel.Attributes.AdditionalParameters.Tag));
    // When fromAppConfig is false the flag is not written at all, so an existing object keeps
    // whatever flag value it already has.
    if (fromAppConfig)
        properties.Add(ObjectPropertyBuilder.Create(true, Messaging.Schema.SeverProtocol.Channel.Attributes.LoadedFromAppConfig.Tag));
    properties.Add(ObjectPropertyBuilder.Create(Messaging.Schema.SeverProtocol.Channel.Category.OID, PropertyTags.ObjectCategoryOID));

    if (DS.OIDExtensions.IsEmptyOrUnspecified(channel.ChannelOID))
    {
        _ServerSession.ObjectDataManager.CreateObject(Messaging.Schema.SeverProtocol.ObjectID
            , Messaging.Schema.SeverProtocol.Attributes.ServerChannels.Tag, properties.ToArray());
    }
    else if (_ServerSession.ObjectDataManager.GetExistance(channel.ChannelOID))
    {
        _ServerSession.ObjectDataManager.SetProperties(channel.ChannelOID, properties.ToArray());
    }
    else
    {
        _ServerSession.ObjectDataManager.CreateObjectWithOID(Messaging.Schema.SeverProtocol.ObjectID
            , Messaging.Schema.SeverProtocol.Attributes.ServerChannels.Tag, channel.ChannelOID, properties.ToArray());
    }
}


public void RegisterChannels()
{
    ChannelInfo[] servChannels = _ServerConfigReader.GetChannelsInfo();
    if (servChannels.Length == 0) return;

    // Each channel is registered inside its own try block, so one failing channel is traced as an
    // error and the rest are still registered.
    for (int i = 0; i < servChannels.Length; i++)
    {
        try
        {
            RegisterIiopChannel(servChannels[i]);
        }
        catch (Exception e)
        {
            TraceSource.Instance.TraceError(e.ToString());
        }
    }
}


/// <summary>
/// Non-IIOP channels are skipped, and so is any channel whose name and priority already appear
/// among the registered channels. The sink chain is an IiopServerFormatterSinkProvider followed by
/// a ChannelSinkProvider with no channel data and no sink categories.
/// </summary>
public void RegisterIiopChannel(ChannelInfo channel)
{
    if (!IsChannelIiop(channel))
        return;

    if (!IsChannelRegistered(channel))
    {
        var channelData = new Dictionary<string, string>();
        var sinkCategories = new string[] { };
        var channelSinkProvider = new ChannelSinkProvider(channelData, sinkCategories);
        var iiopServerFormatterSinkProvider = new Ch.Elca.Iiop.IiopServerFormatterSinkProvider();
        iiopServerFormatterSinkProvider.Next = channelSinkProvider;

        var channelProperties = (System.Collections.IDictionary)channel.ChannelRegProperties;

        var iiopChannel = new Ch.Elca.Iiop.IiopChannel(channelProperties, null, iiopServerFormatterSinkProvider);
        // The second argument is the ensureSecurity flag, passed as false.
        Channels.ChannelServices.RegisterChannel(iiopChannel, false);

        // Dictionary.Add throws if this OID is already recorded by this instance.
        _IiopChannels.Add(channel.ChannelOID, iiopChannel);
    }
}


/// <summary>
/// Only channels registered through this instance can be removed; other OIDs are ignored.
/// </summary>
public void UnregisterIiopChannel(DS.OID channelOID)
{
    if (!_IiopChannels.ContainsKey(channelOID))
        return;
    Channels.ChannelServices.UnregisterChannel(_IiopChannels[channelOID]);
    _IiopChannels.Remove(channelOID);
}


/// <summary>
/// Matches on the registered channel name equal to DisplayName and on priority. Priority defaults
/// to 0 when the Priority entry is missing, e.g. an entry of "5" must match priority 5.
/// Convert.ToInt32 throws on text that is not a number.
/// </summary>
public bool IsChannelRegistered(ChannelInfo chnInfo)
{
    if (chnInfo == null) return false;
   
    var regChnls = Channels.ChannelServices.RegisteredChannels;
   
    if (regChnls.Length == 0) return false;
    int priority = 0;
    if (chnInfo.ChannelRegProperties.ContainsKey(AdditionPropertiesNames.Priority))
        priority = Convert.ToInt32(chnInfo.ChannelRegProperties[AdditionPropertiesNames.Priority]);
    for (int i = 0; i < regChnls.Length; i++)
    {
       var chnl = regChnls[i];
       if (chnl.ChannelName == chnInfo.DisplayName && chnl.ChannelPriority == priority)
            return true;
    }
    return false;
}

/// <summary>
/// Compares by name and priority, not by reference, so a different channel object with the same
/// name and priority counts as registered.
/// </summary>
public bool IsChannelRegistered(Ch.Elca.Iiop.IiopChannel chn)
{
    if (chn == null) return false;
   
    var regChnls = Channels.ChannelServices.RegisteredChannels;
   
    if (regChnls.Length == 0) return false;
   
    for (int i = 0; i < regChnls.Length; i++)
    {
       var chnl = regChnls[i];
        
       if (chnl.ChannelName == chn.ChannelName && chnl.ChannelPriority == chn.ChannelPriority)
            return true;
    }
    return false;
}

/// <summary>
/// Case-insensitive substring test on the Type entry, so any type text containing "IiopChannel" in
/// any casing qualifies; a missing Type entry means not IIOP.
/// </summary>
public bool IsChannelIiop(ChannelInfo channel)
{    
    if (!channel.ChannelRegProperties.ContainsKey(AdditionPropertiesNames.Type))
        return false;

    if (!channel.ChannelRegProperties[AdditionPropertiesNames.Type].ToLower().Contains("iiopchannel"))
        return false;

    return true;
}


private string _AppConfigPath;
private ISession _ServerSession;

private AppConfigsChannelConfigurationReader _AppConfigReader;
private ServersChannelConfigurationReader _ServerConfigReader;
private Dictionary<DS.OID, Ch.Elca.Iiop.IiopChannel> _IiopChannels;
}


/// <summary>
/// Turns the channel child objects of the server protocol object into ChannelInfo values; Session
/// must be set first.
/// </summary>
internal class ServersChannelConfigurationReader : IConfigurationReader
{

public ServersChannelConfigurationReader()
{
}


public ServersChannelConfigurationReader(ISession session)
{
    this.Session = session;
}


public ISession Session { get { return _Session; } set {

    if (_Session == value) return;

    _Session = value;
}}


/// <summary>
/// Returns an empty array when the server protocol object is missing; otherwise it returns one
/// entry per child OID, in the order GetChildren returns them.
/// </summary>
public ChannelInfo[] GetChannelsInfo()
{
    if (!_Session.ObjectDataManager.GetExistance(Messaging.Schema.SeverProtocol.ObjectID))
        return new ChannelInfo[0];

    var result = new List<ChannelInfo>();

    DS.OID[] channelOIDs = _Session.ObjectDataManager.GetChildren(Messaging.Schema.SeverProtocol.ObjectID,
        Messaging.Schema.SeverProtocol.Attributes.ServerChannels.Tag);

    if (channelOIDs.Length != 0)
    {
        for (int i = 0; i < channelOIDs.Length; i++)
        {
            ChannelInfo chInfo = GetChannelInfoFromOID(channelOIDs[i]);
            result.Add(chInfo);
        }
    }
    return result.ToArray();
}


/// <summary>
/// Returns null for an empty, unspecified or missing OID. The four properties are requested in a
/// fixed order and read back by index 0 to 3, so that list and the indexes below must change
/// together.
/// </summary>
public ChannelInfo GetChannelInfoFromOID(DS.OID channelOID)
{
    if ((DS.OIDExtensions.IsEmptyOrUnspecified(channelOID)) || !_Session.ObjectDataManager.GetExistance(channelOID))
    {
        return null;
    }

    DS.ObjectProperty[] objectProperties
        = _Session.ObjectDataManager.GetProperties(channelOID, new DS.TPropertyTag[]
            { PropertyTags.DisplayName
            , Messaging.Schema.Channel.Attributes.Port.Tag
            , Attributes.AdditionalParameters.Tag
            , Attributes.LoadedFromAppConfig.Tag
            });

    // A property is copied only when its discriminator equals the expected constant; otherwise the
    // ChannelInfo field keeps its default. ChannelOID is always set.
    var result = new ChannelInfo();
    if (objectProperties[0].Value.Discriminator == _String8PropertyType) { result.DisplayName = objectProperties[0].Value.GetstrVal(); }
    if (objectProperties[1].Value.Discriminator == _LongPropertyType) { result.Port = objectProperties[1].Value.GetlVal(); }
    if (objectProperties[2].Value.Discriminator == _MultiValueString8PropertyType) { result.AdditionalParameters = objectProperties[2].Value.GetMVstrVal(); }
    if (objectProperties[3].Value.Discriminator == _BooleanPropertyType) { result.LoadedFromAppConfig = objectProperties[3].Value.GetbVal(); }
    result.ChannelOID = channelOID;

    return result;
}


/// <summary>
/// Each constant is compared with Value.Discriminator and paired with the getter used for that
/// property (lVal, bVal, strVal, MVstrVal).
/// </summary>
private const int _LongPropertyType = 3;
private const int _BooleanPropertyType = 11;
private const int _String8PropertyType = 30;
private const int _MultiValueString8PropertyType = 4126;

private ISession _Session;
}
}
