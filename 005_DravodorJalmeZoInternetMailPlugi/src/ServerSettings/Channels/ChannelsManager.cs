/*
 * Reads, creates, updates and deletes the mail server's four default inbound channel objects:
 * plain and SSL POP3, and plain and SSL SMTP. Each is addressed by a fixed OID. A channel counts
 * as present only when its object exists and its parent is the mail server root; otherwise the
 * port and certificate getters return 0 or an empty string. Reads fetch one property at a time
 * through the session's GetObjectsProperties, and writes go through the ObjectDataManager. SMTP
 * saves also write the RoutingManager's current FQDN, and an empty FQDN is left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema;
using Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Routing;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Collections;

namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.Channels
{
    public class ChannelsManager
    {
        /// <summary>
        /// _RoutingManager is read only for its FQDN, when an SMTP channel is saved.
        /// </summary>
        private readonly IJalmeZoSession _JalmeZoSession;
        private readonly RoutingManager _RoutingManager;

        public ChannelsManager(
            IJalmeZoSession jalmeZoSession,
            IChannelsSupplier certificateManager,
            RoutingManager routingManager)
        {
            _JalmeZoSession = jalmeZoSession;
            // Handed out through CertificateManager, whose protected setter lets a derived class
            // replace it.
            CertificateManager = certificateManager;
            _RoutingManager = routingManager;
        }

        public IChannelsSupplier CertificateManager { get; protected set; }

        /// <summary>
        /// True only when the default POP3 object exists and sits directly under the mail server
        /// root, so an object with this OID under any other parent counts as absent. The other
        /// three IsExsist properties follow the same pattern with their own OIDs.
        /// </summary>
        public bool IsExsistDefaultPOP3Port
        {
            get
            {
                var result = false;
                // Existence is checked first, so GetParent is asked only about an object that
                // exists.
                if (_JalmeZoSession.ObjectDataManager.GetExistance(POP3Channel.Channel.Objects.DefaultPOP3ChannelOID))
                {
                    result = (_JalmeZoSession.ObjectDataManager.AccessControlManager.GetParent(POP3Channel.Channel.Objects.DefaultPOP3ChannelOID)
                        .Equals(MailServer.Objects.MailServerRootOID));
                }
                return result;
            }
        }

        public bool IsExsistDefaultPOP3SSLPort
        {
            get
            {
                var result = false;
                if (_JalmeZoSession.ObjectDataManager.GetExistance(POP3Channel.Channel.Objects.DefaultPOP3SSLChannelOID))
                {
                    result = (_JalmeZoSession.ObjectDataManager.AccessControlManager.GetParent(POP3Channel.Channel.Objects.DefaultPOP3SSLChannelOID)
                        .Equals(MailServer.Objects.MailServerRootOID));
                }
                return result;
            }
        }

        public bool IsExsistDefaultSMTPPort
        {
            get
            {
                var result = false;
                if (_JalmeZoSession.ObjectDataManager.GetExistance(SMTPInboundChannel.Objects.DefaultSMTPInboundChannelOID))
                {
                    result = _JalmeZoSession.ObjectDataManager.AccessControlManager.GetParent(SMTPInboundChannel.Objects.DefaultSMTPInboundChannelOID)
                        .Equals(MailServer.Objects.MailServerRootOID);
                }
                return result;
            }
        }

        public bool IsExsistDefaultSMTPSSLPort
        {
            get
            {
                var result = false;
                if (_JalmeZoSession.ObjectDataManager.GetExistance(
                    SMTPInboundChannel.Objects.DefaultSMTPSSLInboundChannelOID))
                {
                    result = _JalmeZoSession.ObjectDataManager.AccessControlManager.GetParent(SMTPInboundChannel.Objects.DefaultSMTPSSLInboundChannelOID)
                        .Equals(MailServer.Objects.MailServerRootOID);
                }
                return result;
            }
        }

        /// <summary>
        /// Returns 0 when the channel is absent under the root, and otherwise the result of
        /// _GetPort, which also gives 0 when the Port property is missing.
        /// </summary>
        public int DefaultPOP3Port
        {
            get
            {
                if (!IsExsistDefaultPOP3Port)
                {
                    return 0;
                }
                return _GetPort(POP3Channel.Channel.Objects.DefaultPOP3ChannelOID);
            }
        }

        /// <summary>
        /// One property is requested for one object, so a usable answer is one row holding one
        /// value. Any other shape, a null row or a value whose Exists is false gives 0. Example: a
        /// single row with Port 110 returns 110, and a single row with Port missing returns 0.
        /// </summary>
        private int _GetPort(OID channelOID)
        {
            var valuesTmp = _JalmeZoSession.GetObjectsProperties(new[] { channelOID }, new[] { Channel.Attributes.Port.Tag });
            if (valuesTmp==null || valuesTmp.Length!=1 || valuesTmp[0]==null || valuesTmp[0].Length!=1 || !valuesTmp[0][0].Exists)
            {
                return 0;
            }
            return valuesTmp[0][0].Property.GetlVal();
        }

        public int DefaultPOP3SSLPort
        {
            get
            {
                if (!IsExsistDefaultPOP3SSLPort)
                {
                    return 0;
                }
                return _GetPort(POP3Channel.Channel.Objects.DefaultPOP3SSLChannelOID);
            }
        }

        /// <summary>
        /// Prefers the plain POP3 channel's certificate and falls back to the SSL channel's, and an
        /// empty name on the first counts as none. Example: a plain channel without a certificate
        /// and an SSL channel with "mail" returns "mail". If neither channel is present, the result
        /// is an empty string.
        /// </summary>
        public string CertificatePOP3Name
        {
            get
            {
                if (IsExsistDefaultPOP3Port)
                {
                    var name = _GetCertificateName(POP3Channel.Channel.Objects.DefaultPOP3ChannelOID);
                    if (!string.IsNullOrEmpty(name))
                    {
                        return name;
                    }
                }
                if (IsExsistDefaultPOP3SSLPort)
                {
                    var name = _GetCertificateName(POP3Channel.Channel.Objects.DefaultPOP3SSLChannelOID);
                    if (!string.IsNullOrEmpty(name))
                    {
                        return name;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Uses the same shape checks as _GetPort, giving an empty string where that method gives
        /// 0.
        /// </summary>
        private string _GetCertificateName(OID channelOID)
        {
            var valuesTmp = _JalmeZoSession.GetObjectsProperties(new[] { channelOID }, new[] { Channel.Attributes.ChannelCertificate.Tag });
            if (valuesTmp == null || valuesTmp.Length != 1 || valuesTmp[0] == null || valuesTmp[0].Length != 1 || !valuesTmp[0][0].Exists)
            {
                return string.Empty;
            }
            return valuesTmp[0][0].Property.GetstrVal();
        }

        public int DefaultSMTPPort
        {
            get
            {
                if (!IsExsistDefaultSMTPPort)
                {
                    return 0;
                }
                return _GetPort(SMTPInboundChannel.Objects.DefaultSMTPInboundChannelOID);
            }
        }

        public int DefaultSMTPSSLPort
        {
            get
            {
                if (!IsExsistDefaultSMTPSSLPort)
                {
                    return 0;
                }
                return _GetPort(SMTPInboundChannel.Objects.DefaultSMTPSSLInboundChannelOID);
            }
        }

        /// <summary>
        /// Uses the same fallback order as CertificatePOP3Name: plain SMTP first, then SMTP SSL.
        /// </summary>
        public string CertificateSMTPName
        {
            get
            {
                if (IsExsistDefaultSMTPPort)
                {
                    var name = _GetCertificateName(SMTPInboundChannel.Objects.DefaultSMTPInboundChannelOID);
                    if (!string.IsNullOrEmpty(name))
                    {
                        return name;
                    }
                }
                if (IsExsistDefaultSMTPSSLPort)
                {
                    var name = _GetCertificateName(SMTPInboundChannel.Objects.DefaultSMTPSSLInboundChannelOID);
                    if (!string.IsNullOrEmpty(name))
                    {
                        return name;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Any type other than POP3 deletes the SMTP channel. Deletion goes by fixed OID and does
        /// not check the parent, unlike the IsExsist properties.
        /// </summary>
        public void DeleteDefaultPort(ChannelType type)
        {
            if (type == ChannelType.POP3)
            {
                _DeletePort(POP3Channel.Channel.Objects.DefaultPOP3ChannelOID);
            }
            else
            {
                _DeletePort(SMTPInboundChannel.Objects.DefaultSMTPInboundChannelOID);
            }
        }

        public void DeleteDefaultSSLPort(ChannelType type)
        {
            if (type == ChannelType.POP3)
            {
                _DeletePort(POP3Channel.Channel.Objects.DefaultPOP3SSLChannelOID);
            }
            else
            {
                _DeletePort(SMTPInboundChannel.Objects.DefaultSMTPSSLInboundChannelOID);
            }
        }

        /// <summary>
        /// Returns early when the object is absent, so a second delete does nothing.
        /// </summary>
        private void _DeletePort(OID portOID)
        {
            if (!_JalmeZoSession.ObjectDataManager.GetExistance(portOID))
            {
                return;
            }
            _JalmeZoSession.ObjectDataManager.DeleteObjects(new[] {portOID});
        }

        /// <summary>
        /// Plain saves pass channel type 1, and SSL saves pass 2. Only SMTP gets an FQDN, read from
        /// the RoutingManager at call time; POP3 passes an empty string, so no FQDN is written.
        /// </summary>
        public void SaveDefaultPort(ChannelType type, int port, string certificateName)
        {
            if (type == ChannelType.POP3)
            {
                _SavePort(
                    POP3Channel.Channel.Objects.DefaultPOP3ChannelOID, 
                    MailServer.Objects.MailServerRootOID, MailServer.Attributes.POP3Channels.Tag, 
                    POP3Channel.Channel.Category.OID, 
                    Resource.DefaultPOP3Port, port, 1,
                    certificateName, string.Empty);
            }
            else
            {
                _SavePort(
                    SMTPInboundChannel.Objects.DefaultSMTPInboundChannelOID, 
                    MailServer.Objects.MailServerRootOID, MailServer.Attributes.SMTPInboundChannels.Tag, 
                    SMTPInboundChannel.Category.OID, 
                    Resource.DefaultSMTPPort, port, 1, 
                    certificateName,
                    _RoutingManager.FQDN);
            }
        }

        /// <summary>
        /// Works like SaveDefaultPort but on the SSL OIDs and display-name resources, with channel
        /// type 2. Example: SaveDefaultSSLPort(ChannelType.POP3, 995, "") writes Port 995,
        /// ChannelType 2 and Enabled true to DefaultPOP3SSLChannelOID, with no certificate or FQDN.
        /// </summary>
        public void SaveDefaultSSLPort(ChannelType type, int port, string certificateName)
        {
            if (type == ChannelType.POP3)
            {
                _SavePort(
                    POP3Channel.Channel.Objects.DefaultPOP3SSLChannelOID, 
                    MailServer.Objects.MailServerRootOID, MailServer.Attributes.POP3Channels.Tag, 
                    POP3Channel.Channel.Category.OID, 
                    Resource.DefaultPOP3SSLPort, port, 2, 
                    certificateName, string.Empty);
            }
            else
            {
                _SavePort(
                    SMTPInboundChannel.Objects.DefaultSMTPSSLInboundChannelOID, 
                    MailServer.Objects.MailServerRootOID, MailServer.Attributes.SMTPInboundChannels.Tag, 
                    SMTPInboundChannel.Category.OID, 
                    Resource.DefaultSMTPSSLPort, port, 2,
                    certificateName,
                    _RoutingManager.FQDN);
            }
        }

        /// <summary>
        /// Every save sets Port, ChannelType and Enabled = true. The certificate and FQDN are added
        /// only when non-empty, so an empty value is left out of the written set rather than
        /// written as an empty string. An existing object receives just these properties through
        /// SetProperties. A missing object is created with the fixed portOID in parentOID's
        /// containerTag collection, with its category and display name added.
        /// </summary>
        private void _SavePort(
            OID portOID, 
            OID parentOID, TPropertyTag containerTag, 
            OID categoryPortOID, string displayName, 
            int port, int channelType,
            string certificate, string fqdn)
        {
            var properties = new List<ObjectProperty>();
            properties.Add(ObjectPropertyBuilder.Create(port, Channel.Attributes.Port.Tag));
            // The cast selects the short overload of Create, so ChannelType is built from a 16-bit
            // value while Port is built from an int.
            properties.Add(ObjectPropertyBuilder.Create((short)channelType, Channel.Attributes.ChannelType.Tag));
            properties.Add(ObjectPropertyBuilder.Create(true, Channel.Attributes.Enabled.Tag));
            if (!string.IsNullOrEmpty(certificate))
            {
                properties.Add(ObjectPropertyBuilder.Create(certificate, Channel.Attributes.ChannelCertificate.Tag));
            }
            if (!string.IsNullOrEmpty(fqdn))
            {
                properties.Add(ObjectPropertyBuilder.Create(fqdn, Channel.Attributes.FQDN.Tag));
            }
            if (_JalmeZoSession.ObjectDataManager.GetExistance(portOID))
            {
                _JalmeZoSession.ObjectDataManager.SetProperties(
                    portOID, properties.ToArray());
            }
            else
            {
                // Category and display name are sent only when the object is created; updates of
                // an existing channel do not include them.
                properties.Add(ObjectPropertyBuilder.Create(categoryPortOID, PropertyTags.ObjectCategoryOID));
                properties.Add(ObjectPropertyBuilder.Create(displayName, PropertyTags.DisplayName));
                _JalmeZoSession.ObjectDataManager.CreateObjectWithOID(
                    parentOID, containerTag, portOID, properties.ToArray());
            }
        }
    }
}
