/*
 * Seeds the mail server's object tree with three default channels: a POP3 channel, an inbound SMTP
 * channel and an outbound SMTP channel. Each is created with a fixed OID as a child of the mail
 * server root, under its own list attribute. Every creator first checks whether its OID already
 * exists and returns if so, which makes CreateDefaultChannels safe to call repeatedly and lets it
 * complete a partly seeded set. NeedCreateDefaultChannels is the test a caller can run first, and
 * all data access goes through the session taken in the constructor.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema;


namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Channels
{
    using MailServer = Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.MailServer;

    internal class DefaultChannelsManager
    {
        private ISession _Session;
        public DefaultChannelsManager(ServerSession session)
        {
            // Only the inner session is kept; the ServerSession wrapper is not used after
            // construction.
            _Session = session.Session;
        }

        /// <summary>
        /// Channels are created in the order POP3, inbound SMTP, outbound SMTP. If one step throws,
        /// the channels created before it stay in place, and a later call skips them and creates
        /// only the missing ones.
        /// </summary>
        public void CreateDefaultChannels()
        {
            CreateDefaultPOP3Channel();
            CreateDefaultSMTPInboundChannel();
            CreateDefaultSMTPOutboundChannel();
        }

        private void CreateDefaultSMTPOutboundChannel()
        {
            // Если уже есть SMTP Outbound Сhannels - просто выходим
            if (_Session.ObjectDataManager.GetExistance(
                SMTPOutboundChannel.Objects.DefaultOutboundChannelOID))
                return;
            
            // Добавляем новый канал.
            var ipAddresses = _Session.RemotingManager.NetworkInterfaces;
            // The address mask list holds only the helper's default mask, and the channel is
            // enabled as soon as it is created.
            _Session.ObjectDataManager.CreateObjectWithOID(
                MailServer.Objects.MailServerRootOID,
                MailServer.Attributes.SMTPOutboundChannels.Tag,
                SMTPOutboundChannel.Objects.DefaultOutboundChannelOID,
                new[]
                    {
                        ObjectPropertyBuilder.Create(
                            SMTPOutboundChannel.Category.OID,
                            PropertyTags.ObjectCategoryOID),
                        ObjectPropertyBuilder.Create(
                            FullyQualifiedName,
                            SMTPOutboundChannel.Attributes.FQDN.Tag),
                        ObjectPropertyBuilder.Create(
                            25, //port number
                            Channel.Attributes.Port.Tag),
                        ObjectPropertyBuilder.Create(
                            DefaultDomainName,
                            SMTPOutboundChannel.Attributes.DomainName.Tag),
                        ObjectPropertyBuilder.Create(
                            new[] { ChannelsHelpers.DefaultMask },
                            SMTPOutboundChannel.Attributes.AddressMasks.Tag),
                        ObjectPropertyBuilder.Create(
                            ipAddresses == null || ipAddresses.Length == 0 ? String.Empty : ipAddresses[0],
                            SMTPOutboundChannel.Attributes.NetworkInterface.Tag),
                        ObjectPropertyBuilder.Create(
                            true, 
                            Channel.Attributes.Enabled.Tag)
                    });
        }

        public string FullyQualifiedName
        {
            // Built from the remoting manager's domain name on every read, so it follows changes
            // to that setting instead of being cached.
            get { return ChannelsHelpers.CreateDefaultDomanName(_Session.RemotingManager.DomainName); }
        }

        public string DefaultDomainName
        {
            get
            {
                // Passes the already derived FullyQualifiedName through the same helper a second
                // time, so the result is that helper applied twice to the remoting domain name.
                return ChannelsHelpers.CreateDefaultDomanName(FullyQualifiedName);
            }
        }

        private void CreateDefaultSMTPInboundChannel()
        {
            // Если уже есть SMTP Inbound Сhannels - просто выходим
            if (_Session.ObjectDataManager.GetExistance(SMTPInboundChannel.Objects.DefaultSMTPInboundChannelOID))
                return;
            
            // Добавляем новый канал.
     
            _Session.ObjectDataManager.CreateObjectWithOID(
                MailServer.Objects.MailServerRootOID,
                MailServer.Attributes.SMTPInboundChannels.Tag,
                SMTPInboundChannel.Objects.DefaultSMTPInboundChannelOID,
                new[]
                    {
                        ObjectPropertyBuilder.Create(
                            SMTPInboundChannel.Category.OID,
                            PropertyTags.ObjectCategoryOID),
                        ObjectPropertyBuilder.Create(
                            ChannelsHelpers.DefaultSMTPPortName,
                            PropertyTags.DisplayName),
                        ObjectPropertyBuilder.Create(
                            25,
                            Channel.Attributes.Port.Tag),
                        ObjectPropertyBuilder.Create(
                            (short)Dravodor.InternetMail.ChannelType.PLAIN,
                            Channel.Attributes.ChannelType.Tag),
                        ObjectPropertyBuilder.Create(
                            FullyQualifiedName,
                            SMTPInboundChannel.Attributes.FQDN.Tag),
                        ObjectPropertyBuilder.Create(
                            true,
                            Channel.Attributes.Enabled.Tag)
                    });
        }

        public void CreateDefaultPOP3Channel()
        {
            // Если уже есть POP3 Сhannels - просто выходим
            if (_Session.ObjectDataManager.GetExistance(POP3Channel.Channel.Objects.DefaultPOP3ChannelOID))
                return;
            
            // Добавляем новый канал.
            _Session.ObjectDataManager.CreateObjectWithOID(
                MailServer.Objects.MailServerRootOID,
                MailServer.Attributes.POP3Channels.Tag,
                POP3Channel.Channel.Objects.DefaultPOP3ChannelOID,
                new[]
				    {
						ObjectPropertyBuilder.Create(
							POP3Channel.Channel.Category.OID,
							PropertyTags.ObjectCategoryOID),
                        ObjectPropertyBuilder.Create(
                            ChannelsHelpers.DefaultPOP3PortName,
                            PropertyTags.DisplayName),
						ObjectPropertyBuilder.Create(
							110,
							Channel.Attributes.Port.Tag),
	                    ObjectPropertyBuilder.Create(
		                    (short)Dravodor.InternetMail.ChannelType.PLAIN,
		                    Channel.Attributes.ChannelType.Tag),
                        ObjectPropertyBuilder.Create(
                            true,
                            Channel.Attributes.Enabled.Tag)
					});
        }

        public bool NeedCreateDefaultChannels
        {
            get
            {
                // Gets the child counts of the mail server root under the three channel list tags
                // in one call. The result is read by position, so the tag order here must match
                // the index checks below.
                int[] childrenCounts = _Session.ObjectDataManager.GetChildrenCount(
                    new DS.OID[] { MailServer.Objects.MailServerRootOID },
                    new DS.TPropertyTag[]
                        {
                            MailServer.Attributes.SMTPOutboundChannels.Tag,
                            MailServer.Attributes.SMTPInboundChannels.Tag,
                            MailServer.Attributes.POP3Channels.Tag
                        },
                    true);

                // True when the counts are unavailable, when the result does not hold exactly
                // three counts, or when all three lists are empty. For example, counts {0, 1, 0}
                // give false, even though the POP3 and outbound lists are empty.
                return childrenCounts == null
                    || childrenCounts.Length != 3
                    || (childrenCounts[0] == 0
                            && childrenCounts[1] == 0
                            && childrenCounts[2] == 0);
            }
        }
    }
}
