/*
 * Reads a stored message object back into a full AdvancedMailDescriptor: subject, sender,
 * sent-on-behalf address, recipients, delivery time, body and attachments. LoadMail fetches nine
 * properties in one call and reads them by position, accepting each slot only when its tag matches
 * the one requested. Recipients are resolved with a second bulk property read on their OIDs. The
 * body comes from a MailBodyLoader created in the constructor, and attachments come from a
 * GetAttachDescriptors instance that is disposed right after use.
 */
namespace JalmeZo.WebApi.Data.Mails
{
    using System;
    using System.Collections.Generic;
    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

    using Resourses;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Interfaces.Mails;
    using Attaches;
    using IPM_Note = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.IPM_Note;
    using DS;

    /// <summary>
    /// Disposing only drops the body loader reference. LoadMail must not be called after Dispose,
    /// because loading the body would then dereference null.
    /// </summary>
    public class MailLoader : IDisposable
    {
        private ISession _Session;
        private IObjectDataManager _ObjectDataManager;
        private DS.OID _UserID;
        private MailBodyLoader _MailBodyLoader;

        /// <summary>
        /// Initializes new instance of mail loader
        /// </summary>
        /// <param name="session">interserver session</param>
        public MailLoader(ISession session)
        {
            _Session = session ?? throw new ApplicationException(Resource.SessionIsNull);
            _ObjectDataManager = _Session.ObjectDataManager;
            _UserID = _Session.AccessControlManager.RoleManager.ActAsUserOID;
            _MailBodyLoader = new MailBodyLoader(_Session);
        }

        /// <summary>
        /// Load mail by OID
        /// </summary>
        public AdvancedMailDescriptor LoadMail(DS.OID oID)
        {
            // A missing object throws before any property read.
            if (!_Session.ObjectDataManager.GetExistance(oID))
            {
                throw new ApplicationException(Resource.ObjectNotExist);
            }

            // The order of this tag array fixes the indexes 0 to 8 read below, so adding or
            // reordering tags means updating every index.
            var properties = _ObjectDataManager.GetProperties(oID, new DS.TPropertyTag[] 
            {
                Message.PR_SUBJECT,
                Message.PR_SENDER_NAME,
                Message.PR_SENDER_EMAIL_ADDRESS,
                Message.PR_SENDER_ADDRTYPE,
                Message.PR_SENT_REPRESENTING_NAME,
                Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS,
                Message.PR_SENT_REPRESENTING_ADDRTYPE,
                Message.PR_MESSAGE_RECIPIENTS,
                IPM_Note.PR_MESSAGE_DELIVERY_TIME});

            // A null or empty result is reported with the object's OID in the exception message.
            if (properties == null || properties.Length == 0)
            {
                throw new ApplicationException(string.Format(Resource.ObjectError, oID.ToStringRepresentation()));
            }

            var mail = new AdvancedMailDescriptor();
            mail.OID = oID.ToStringRepresentation();
            if (properties[0].PropertyTag.IsEquals(Message.PR_SUBJECT)) {mail.Subject = properties[0].Value.GetstrVal();}

            var senderName = string.Empty;
            var senderEmail = string.Empty;
            var senderType = string.Empty;

            if (properties[1].PropertyTag.IsEquals(Message.PR_SENDER_NAME))
            {
                senderName = properties[1].Value.GetstrVal();
            }

            if (properties[2].PropertyTag.IsEquals(Message.PR_SENDER_EMAIL_ADDRESS))
            {
                senderEmail = properties[2].Value.GetstrVal();
            }

            if (properties[3].PropertyTag.IsEquals(Message.PR_SENDER_ADDRTYPE))
            {
                senderType = properties[3].Value.GetstrVal();
            }

            mail.From = new AddressDescription
            {
                Name = !string.IsNullOrWhiteSpace(senderName) ? senderName : senderEmail,
                Address = senderEmail,
                Type = senderType,
            };

            var behalfName = string.Empty;
            var behalfEmail = string.Empty;
            var behalfType = string.Empty;

            if (properties[4].PropertyTag.IsEquals(Message.PR_SENT_REPRESENTING_NAME))
            {
                behalfName = properties[4].Value.GetstrVal();
            }

            if (properties[5].PropertyTag.IsEquals(Message.PR_SENT_REPRESENTING_EMAIL_ADDRESS))
            {
                behalfEmail = properties[5].Value.GetstrVal();
            }

            if (properties[6].PropertyTag.IsEquals(Message.PR_SENT_REPRESENTING_ADDRTYPE))
            {
                behalfType = properties[6].Value.GetstrVal();
            }

            if (!string.IsNullOrWhiteSpace(behalfEmail) && behalfEmail != senderEmail)
            {
                mail.Behalf = new AddressDescription
                {
                    Name = !string.IsNullOrWhiteSpace(behalfName) ? behalfName : behalfEmail,
                    Address = behalfEmail,
                    Type = behalfType,
                };
            }

            // Recipients stays null when the tag is missing, the OID list is empty, or the bulk
            // read returns nothing. Unlike From, a blank recipient name gets no fallback.
            if (properties[7].PropertyTag.IsEquals(Message.PR_MESSAGE_RECIPIENTS))
            {
                var recipients = new List<AddressDescription>();
                var recipientsOIDs = properties[7].Value.GetMVoidVal();


                if (recipientsOIDs != null && recipientsOIDs.Length > 0)
                {

                    // The result holds one property array per recipient OID, each laid out in the
                    // order of these three tags.
                    var recipientProps = _Session.ObjectDataManager.GetProperties(recipientsOIDs, new DS.TPropertyTag[]
                    {
                        Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_DISPLAY_NAME,
                        Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS,
                        Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE,
                    });

                    if (recipientProps != null && recipientProps.Length > 0)
                    {
                        foreach (var recipientProp in recipientProps)
                        {
                            var recipient = new AddressDescription();
                            if (recipientProp[0].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_DISPLAY_NAME))
                            {
                                recipient.Name = recipientProp[0].Value.GetstrVal();
                            }
                            if (recipientProp[1].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_EMAIL_ADDRESS))
                            {
                                recipient.Address = recipientProp[1].Value.GetstrVal();
                            }
                            if (recipientProp[2].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Address.PR_ADDR_TYPE))
                            {
                                recipient.Type = recipientProp[2].Value.GetstrVal();
                            }

                            recipients.Add(recipient);
                        }

                        mail.Recipients = recipients.ToArray();
                    }
                }
            }

            if (properties[8].PropertyTag.IsEquals(IPM_Note.PR_MESSAGE_DELIVERY_TIME))
            {
                // Delivery time is stored as a Windows file time. FromFileTime already returns
                // local time, and ToLocalTime leaves a Local value unchanged.
                mail.RecieveDate = DateTime.FromFileTime(properties[8].Value.GettVal()).ToLocalTime();
            }

            // Body and attachments are loaded last, after all header properties have been read.
            mail.Body = _MailBodyLoader.LoadBody(oID);
            using (GetAttachDescriptors attachInformationGetter = new GetAttachDescriptors(_Session, oID))
                mail.Attaches = attachInformationGetter.Attaches;
            return mail;
        }

        /// <summary>
        /// Destructs object
        /// </summary>
        public void Dispose()
        {
            _MailBodyLoader = null;
        }
    }
}
