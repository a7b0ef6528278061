/*
 * Edits the mail server's default outbound SMTP channel by mirroring five of its values into plain
 * properties. A Load overload fills them from a route object, which is either opened here by OID
 * or already held by the caller, or from defaults when no default channel exists. Callers change
 * the properties and call Save, which writes them back or creates the default channel.
 * _NeedClearObject records ownership: only an object opened here is committed with SaveChanges and
 * disposed. The transport supplier, reached through an InterfaceHolder, is used here only to
 * change users' domain names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Channels;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Interfaces;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Routing
{
    public class RoutingManager : IDisposable
    {
        private IJalmeZoSession _JalmeZoSession;
        private InterfaceHolder<IInternetMailTransportSupplier> _IInternetMailTransportSupplierHolder;
        /// <summary>
        /// Holds the loaded route, or null; every property read and write goes through it.
        /// </summary>
        private IObjectHolder _FrameRelayObject;
        /// <summary>
        /// True when this class opened _FrameRelayObject itself, so that it commits the object with
        /// SaveChanges and disposes it. False for a holder passed in by the caller.
        /// </summary>
        private bool _NeedClearObject;

        public RoutingManager(IJalmeZoSession jalmeZoSession)
        {
            _JalmeZoSession = jalmeZoSession;
            _IInternetMailTransportSupplierHolder =
                new InterfaceHolder<IInternetMailTransportSupplier>(
                    "InternetMail transport",
                    "Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.InternetMailTransportSupplier");
            _IInternetMailTransportSupplierHolder.Session = jalmeZoSession;
        }

        public IInternetMailTransportSupplier InternetMailTransportSupplier
        {
            get
            {
                if (_IInternetMailTransportSupplierHolder==null)
                {
                    throw new ObjectDisposedException("_IInternetMailTransportSupplierHolder");
                }
                return _IInternetMailTransportSupplierHolder.Interface;
            }
        }
        public static TPropertyTag RalteVanInitializedTag = 
            PropertyTag.FromString("0x0666000B");

        /// <summary>
        /// Checks existence only; whether the object sits under the mail server root is checked in
        /// _IsValidDefaultOutboundChannelOID.
        /// </summary>
        public bool IsExsistDefaultFrameRalay
        {
            get
            {
                return _JalmeZoSession.ObjectDataManager.GetExistance(SMTPOutboundChannel.Objects.DefaultOutboundChannelOID);
            }
        }

        public void Load()
        {
            Load(SMTPOutboundChannel.Objects.DefaultOutboundChannelOID);
        }

        /// <summary>
        /// Any previous object is released first. The default-channel existence test applies to
        /// every routeOID: when the default channel is missing, the properties are reset and
        /// routeOID is not opened. Nothing is then loaded, so the next Save creates the default
        /// channel.
        /// </summary>
        public void Load(DS.OID routeOID)
        {
            _ClearFrameRelayObject();
            // A default channel under a wrong parent is deleted and reset inside the check, so
            // Load stops here with nothing loaded.
            if (routeOID.IsEquals(SMTPOutboundChannel.Objects.DefaultOutboundChannelOID) && !_IsValidDefaultOutboundChannelOID())
            {
                return;
            }
            if (!IsExsistDefaultFrameRalay)
            {
                InitializeByDefaultValues();
            }
            else
            {
                _FrameRelayObject = _JalmeZoSession.OpenObject(routeOID);
                _NeedClearObject = true;
                _LoadFromObjectHolder();
            }
        }

        /// <summary>
        /// Returns true when there is nothing to fix, meaning there is no default channel or it
        /// sits under the mail server root. Otherwise the object is deleted, the properties are
        /// reset, and false is returned.
        /// </summary>
        private bool _IsValidDefaultOutboundChannelOID()
        {
            if (!IsExsistDefaultFrameRalay)
            {
                return true;
            }
            var objectOidTmp = _JalmeZoSession.ObjectDataManager.AccessControlManager.GetParent(SMTPOutboundChannel.Objects.DefaultOutboundChannelOID);
            if (MailServer.Objects.MailServerRootOID.IsEquals(objectOidTmp))
            {
                return true;
            }
            _JalmeZoSession.Session.ObjectDataManager.DeleteObjects(
                new[] {SMTPOutboundChannel.Objects.DefaultOutboundChannelOID});
            InitializeByDefaultValues();
            return false;
        }

        /// <summary>
        /// Gives the domain name that InitializeByDefaultValues would set, computed from the
        /// remoting domain name without changing any property.
        /// </summary>
        public string DefaultDomainNameIfWillSetToDefault
        {
            get
            {
                return ChannelsHelpers.CreateDefaultDomanName(
                    _JalmeZoSession.Session.RemotingManager.DomainName);
            }
        }

        /// <summary>
        /// FQDN must be assigned before DomainName, because DefaultDomainName is derived from FQDN.
        /// With changeDomain false, the current DomainName is kept while the rest is reset.
        /// Example: interfaces ["eth0", "eth1"] give "eth0", and a null or empty list gives an
        /// empty string.
        /// </summary>
        public void InitializeByDefaultValues(bool changeDomain)
        {
            FrameRalayAddress = string.Empty;
            FQDN = _JalmeZoSession.Session.RemotingManager.DomainName;
            if (changeDomain)
            {
                DomainName = DefaultDomainName;
            }
            string[] networkInterfacesTmp = _JalmeZoSession.Session.RemotingManager.NetworkInterfaces;
            if (networkInterfacesTmp != null && networkInterfacesTmp.Length > 0)
            {
                NetworkInterface = networkInterfacesTmp[0];
            }
            else
            {
                NetworkInterface = string.Empty;
            }
            EnableChannel = false;
        }

        public void InitializeByDefaultValues()
        {
            InitializeByDefaultValues(true);
        }

        /// <summary>
        /// Missing strings load as empty and a missing Enabled loads as false, and all five
        /// properties are assigned, so no value is left over from an earlier Load.
        /// </summary>
        private void _LoadFromObjectHolder()
        {
            FrameRalayAddress = _GetStringValue(SMTPOutboundChannel.Attributes.FrameRelayAddress.Tag);
            DomainName = _GetStringValue(SMTPOutboundChannel.Attributes.DomainName.Tag);
            FQDN = _GetStringValue(SMTPOutboundChannel.Attributes.FQDN.Tag);
            NetworkInterface = _GetStringValue(SMTPOutboundChannel.Attributes.NetworkInterface.Tag);
            if (_FrameRelayObject[Channel.Attributes.Enabled.Tag].Exists)
            {
                EnableChannel = _FrameRelayObject[Channel.Attributes.Enabled.Tag].BoolValue;
            }
            else
            {
                EnableChannel = false;
            }
        }

        public string FrameRalayAddress { get; set; }
        public string DomainName { get; set; }
        public string DefaultDomainName
        {
            get
            {
                return ChannelsHelpers.CreateDefaultDomanName(FQDN);
            }
        }
        public string FQDN { get; set; }
        public string NetworkInterface { get; set; }
        public bool EnableChannel { get; set; }

        /// <summary>
        /// Writes all five values, empty strings included. It is called only from Save with an
        /// object loaded, which is why Enabled needs no null check.
        /// </summary>
        private void _SaveToObjectHolder()
        {
            _SetStringValue(SMTPOutboundChannel.Attributes.FrameRelayAddress.Tag, FrameRalayAddress);
            _SetStringValue(SMTPOutboundChannel.Attributes.DomainName.Tag, DomainName);
            _SetStringValue(SMTPOutboundChannel.Attributes.FQDN.Tag, FQDN);
            _SetStringValue(SMTPOutboundChannel.Attributes.NetworkInterface.Tag, NetworkInterface);
            _FrameRelayObject[Channel.Attributes.Enabled.Tag].BoolValue = EnableChannel;
        }

        /// <summary>
        /// Returns an empty string both when nothing is loaded and when the property is missing.
        /// </summary>
        private string _GetStringValue(TPropertyTag tag)
        {
            if (_FrameRelayObject == null)
            {
                return string.Empty;
            }
            if (!_FrameRelayObject[tag].Exists)
            {
                return string.Empty;
            }
            return _FrameRelayObject[tag].StringValue;
        }

        private void _SetStringValue(TPropertyTag tag, string value)
        {
            if (_FrameRelayObject == null)
            {
                return;
            }
            _FrameRelayObject[tag].StringValue = value;
        }

        /// <summary>
        /// The integer counterpart of _GetStringValue, returning 0 in the same two cases.
        /// </summary>
        private int _GetIntValue(TPropertyTag tag)
        {
            if (_FrameRelayObject == null)
            {
                return 0;
            }
            if (!_FrameRelayObject[tag].Exists)
            {
                return 0;
            }
            return _FrameRelayObject[tag].IntValue;
        }

        private void _SetIntValue(TPropertyTag tag, int value)
        {
            if (_FrameRelayObject == null)
            {
                return;
            }
            _FrameRelayObject[tag].IntValue = value;
        }

        /// <summary>
        /// Creates the default outbound channel under the mail server root with port 25, the
        /// default address mask and the current property values, Enabled taken from EnableChannel.
        /// </summary>
        private void _CreateDefaultSMTPOutboundChannel()
        {
            var propertiesTmp = new List<ObjectProperty>();
            propertiesTmp.Add(ObjectPropertyBuilder.Create(
                                  SMTPOutboundChannel.Category.OID, PropertyTags.ObjectCategoryOID));
            propertiesTmp.Add(ObjectPropertyBuilder.Create(FQDN, SMTPOutboundChannel.Attributes.FQDN.Tag));
            propertiesTmp.Add(ObjectPropertyBuilder.Create(25, Channel.Attributes.Port.Tag));
            propertiesTmp.Add(ObjectPropertyBuilder.Create(
                                  DomainName, SMTPOutboundChannel.Attributes.DomainName.Tag));
            propertiesTmp.Add(ObjectPropertyBuilder.Create(
                                  new[] { ChannelsHelpers.DefaultMask }, SMTPOutboundChannel.Attributes.AddressMasks.Tag));
            propertiesTmp.Add(ObjectPropertyBuilder.Create(NetworkInterface, SMTPOutboundChannel.Attributes.NetworkInterface.Tag));
            propertiesTmp.Add(ObjectPropertyBuilder.Create(
                                  FrameRalayAddress, SMTPOutboundChannel.Attributes.FrameRelayAddress.Tag));
            propertiesTmp.Add(ObjectPropertyBuilder.Create(EnableChannel, Channel.Attributes.Enabled.Tag));
            // Uses the fixed DefaultOutboundChannelOID, so Save can open it again through Load()
            // right afterwards.
            _JalmeZoSession.Session.ObjectDataManager.CreateObjectWithOID(
                MailServer.Objects.MailServerRootOID,
                MailServer.Attributes.SMTPOutboundChannels.Tag,
                SMTPOutboundChannel.Objects.DefaultOutboundChannelOID,
                propertiesTmp.ToArray());
        }

        /// <summary>
        /// The caller keeps ownership of route. The flag is reset only after clearing, so the old
        /// flag still decides whether the previous object is disposed, and Save will write into
        /// route without calling SaveChanges.
        /// </summary>
        public void Load(IObjectHolder route)
        {
            _ClearFrameRelayObject();
            _NeedClearObject = false;
            _FrameRelayObject = route;
            _LoadFromObjectHolder();
        }

        /// <summary>
        /// An object supplied by the caller is only dropped and never disposed, while one opened
        /// here is disposed and the field cleared.
        /// </summary>
        private void _ClearFrameRelayObject()
        {
            if (!_NeedClearObject)
            {
                _FrameRelayObject = null;
                return;
            }
            Disposable.TryDisposeAndClear(ref _FrameRelayObject);
        }

        /// <summary>
        /// With no loaded object a new default channel is created from the current properties and
        /// reloaded.
        /// </summary>
        public void Save()
        {
            // Changes go into the loaded object. SaveChanges runs only when this class opened it,
            // so a caller-supplied holder is left for the caller to commit.
            if (_FrameRelayObject != null)
            {
                _SaveToObjectHolder();
                if (_NeedClearObject)
                {
                    _FrameRelayObject.SaveChanges();
                }
            }
            else
            {
                _CreateDefaultSMTPOutboundChannel();
                // Reloading opens the new channel as an owned object, so later Saves update it
                // through SaveChanges instead of creating it again.
                Load();
            }
        }

        public void ChangeDomainNameOfUsers(string oldDomainName, string newDomainName, bool changeDomainNameOfUsers)
        {
            // Reads the Id of the loaded object, so a route must be loaded before this call.
            InternetMailTransportSupplier.ChangeDomainNameOfUsers(
                _FrameRelayObject.Id, oldDomainName, newDomainName, changeDomainNameOfUsers);
        }

        public string[] NetworkInterfaces
        {
            get
            {
                return _JalmeZoSession.Session.RemotingManager.NetworkInterfaces;
            }
        }

        public void Dispose()
        {
            // The route is released before the supplier holder; afterwards the
            // InternetMailTransportSupplier getter throws ObjectDisposedException.
            _ClearFrameRelayObject();
            Disposable.TryDisposeAndClear(ref _IInternetMailTransportSupplierHolder);
        }
    }
}
