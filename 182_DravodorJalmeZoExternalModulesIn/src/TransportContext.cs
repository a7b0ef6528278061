/*
 * Per-logon transport context that moves mail between a transport site and the server session. For
 * inbound mail, SetContext stores a pending InboundMessageInformation and PollInbound reports
 * whether one is waiting. StartInboundMessageReception then turns that message into an inbound
 * message object on the site, notifies the spooler, saves the object and records an SMTP-style
 * result (250 or 500) back on the information object. For outbound mail, SubmitMessage hands the
 * message to the session's outbound controller through the site's IOutboundSite. Status bits on
 * the site mark inbound or outbound work in progress and are removed in finally blocks.
 */
using System;
using DS;
using Ch.Elca.Iiop.Idl;     // RemoteException
using Dravodor.JalmeZo.ApplicationServer.Connection;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Transport;
using Dravodor.InternetMail.Mail;
using Dravodor.InternetMail.SMTP.Client;
using Dravodor.JalmeZo.ApplicationServer.Messaging.MailMessageAdapting;
using SIO = System.IO;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport
{
	class TransportContext : ApplicationServer.Implementation.XInterface, IContext2
    {
        private readonly ISite _Site;
        private readonly ServerSession _ServerSession;
        /// <summary>
        /// Holds at most one pending inbound message. SetContext sets it, and _ReceiveMessage
        /// clears it after every attempt, whether or not the attempt succeeds.
        /// </summary>
        private InboundMessageInformation _MessageToReceive;

        
        internal TransportContext(ISite site, ServerSession serverSession)
        {
            _Site = site;
            // The site is marked Available as soon as the context is created at logon.
            _Site.AddTransportStatusBits(Status.Available);

            _ServerSession = serverSession;
        }

        public bool PollInbound()
        {
            // Returns true only after SetContext has received an InboundMessageInformation and
            // before the next reception has cleared it.
            return _MessageToReceive != null;
        }

        /// <summary>
        /// Expects _MessageToReceive to be non-null, which StartInboundMessageReception checks
        /// before calling. Failures are not rethrown. They are reported through a 500 SendResult
        /// and a copy of the message in the bad messages folder.
        /// </summary>
        private void _ReceiveMessage()
        {   
            MailMessage mailMessage = _MessageToReceive.Message;

            //create new object on site
            DS.IObject inboundMessageObject = _Site.CreateInboundMessageObject();
            
            try
            {                
                // The recipient's object OID is stored as the send account property only when a
                // recipient address is present.
                if (_MessageToReceive.RecipientAddress != null)
                {
                    inboundMessageObject.SetProperty(
                        ObjectPropertyBuilder.Create(
                            _MessageToReceive.RecipientAddress.ObjectOID, OutboundMessage.SendAccountUidTag));
                }

                // Converts the MailMessage into properties of the new object, passing the
                // messaging manager, the session and the recipient OID.
                MailMessageAdapter.SaveMailMessageToObject(
                    mailMessage,
                    inboundMessageObject,
                    _Site.Session.MessagingManager,
                    _Site.Session,
                    _MessageToReceive.RecipientAddress.ObjectOID);
                
                // Runs after the conversion, so the delivery time is filled in only if the
                // conversion left it null.
                _PrepareInboundMessageProps(mailMessage,
                                            _MessageToReceive.RecipientAddress,
                                            inboundMessageObject);

                //Notify MapiTransportSpooler about new message;
                _Site.SpoolerNotifyInboundMessageReceived(inboundMessageObject);
                // The object is saved after the spooler has been notified. The finally block calls
                // Destroy on it in both the success and failure cases.
                inboundMessageObject.SaveChanges();

                // A successful reception reports code 250 with text "OK" for the recipient
                // address.
                _MessageToReceive.SendResult = new SendResult(
                    _MessageToReceive.RecipientAddress.Address, "OK", 250, null);
            }
            catch (Exception exception)
            {
                // The failure is logged at information level and then absorbed, so the caller
                // returns normally.
                Logger.TransportLoggerFactory.Logger.WriteInformation(null, "TransportContext._ReceiveMessage. Exception: {0}", exception.ToString());

                try
                {                    
                    // Building the 500 result has its own try, so a failure here still lets the
                    // message be copied to the bad folder.
                    _MessageToReceive.SendResult = new SendResult(_MessageToReceive.RecipientAddress.Address, exception.Message, 500, null);
                }
                catch (Exception sendEx)
                {
                    Logger.TransportLoggerFactory.Logger.WriteInformation(null, "TransportContext._ReceiveMessage. _SendReport. Exception: {0}", sendEx.ToString());
                }
                // Any error while writing the bad-folder copy is swallowed.
                try
                {
                    _SaveNotRecievedMessageToBadFolder(mailMessage);
                }
                catch (Exception)
                {
                }
                
            }
            finally
            {
                // Clearing the pending message makes PollInbound return false, so the same message
                // is not received twice.
                inboundMessageObject.Destroy();
                _MessageToReceive = null;
            }
        }

        private void _SaveNotRecievedMessageToBadFolder(MailMessage message)
        {
            // The name has the form YYYY.MM.DD_guid.eml using the local date. The new GUID keeps
            // names distinct within a day.
            var newBadMessageFileName = string.Format("{0:yyyy}.{1:MM}.{2:dd}_{3}.eml", DateTime.Now, DateTime.Now, DateTime.Now, Guid.NewGuid().ToString());

            // File.Create overwrites a file with the same name. The file goes into the session's
            // bad messages path.
            using (var messageBadStream = SIO.File.Create(SIO.Path.Combine(_ServerSession.PathHelper.BadMessagesPath, newBadMessageFileName)))
            {
                message.SaveTo(messageBadStream);
            }
        }
        
        private void _PrepareInboundMessageProps(MailMessage message, AddressDescription2 rcwdAccount, DS.IObject inboundMessageObject)
        {
            // The delivery time is set to the current UTC time only when the stored value is
            // null-typed. An existing value is kept.
            if (inboundMessageObject.GetPropertyNoThrow(InboundMessage.PR_MESSAGE_DELIVERY_TIME).Value.Discriminator == 
                DS.ptNull.ConstVal)
            {
                inboundMessageObject.SetProperty(ObjectPropertyBuilder.Create(DateTime.UtcNow, InboundMessage.PR_MESSAGE_DELIVERY_TIME));
            }

            // The X-Pop3MessId header is copied to the POP3 id property when it is present and
            // non-empty.
            string pop3MessageId = message.Headers.Get("X-Pop3MessId");
            if (!string.IsNullOrEmpty(pop3MessageId))
            {
                inboundMessageObject.SetProperty(ObjectPropertyBuilder.Create(pop3MessageId, InboundMessage.Pop3IdTag));
            }

            // Each non-empty field of the receiving account (address, type, name) writes the same
            // value to both the received-by and received-representing properties. All of them go
            // in one SetProperties call, which is skipped if no field is set.
            System.Collections.Generic.List<DS.ObjectProperty> properties = new System.Collections.Generic.List<DS.ObjectProperty>();

            if (!string.IsNullOrEmpty(rcwdAccount.Address))
            {
                properties.Add(ObjectPropertyBuilder.Create(rcwdAccount.Address, Message.PR_RECEIVED_BY_EMAIL_ADDRESS));
                properties.Add(ObjectPropertyBuilder.Create(rcwdAccount.Address, Message.PR_RCVD_REPRESENTING_EMAIL_ADDRESS));
            }

            if (!string.IsNullOrEmpty(rcwdAccount.Type))
            {
                properties.Add(ObjectPropertyBuilder.Create(rcwdAccount.Type, Message.PR_RECEIVED_BY_ADDRTYPE));
                properties.Add(ObjectPropertyBuilder.Create(rcwdAccount.Type, Message.PR_RCVD_REPRESENTING_ADDRTYPE));
            }

            if (!string.IsNullOrEmpty(rcwdAccount.Name))
            {
                properties.Add(ObjectPropertyBuilder.Create(rcwdAccount.Name, Message.PR_RECEIVED_BY_NAME));
                properties.Add(ObjectPropertyBuilder.Create(rcwdAccount.Name, Message.PR_RCVD_REPRESENTING_NAME));
            }

            if (properties.Count > 0)
            {
                inboundMessageObject.SetProperties(properties.ToArray());
            }
        }

        public void StartInboundMessageReception()
        {
            // Marks inbound work as active. The finally block always removes the bit, even when an
            // exception escapes.
            _Site.EnsureNotSetAndAddTransportStatusBits(Status.InboundActive);
            try
            {
                if (_MessageToReceive == null)
                {
                    // With nothing pending, the InboundFlush bit is cleared and the method returns
                    // without creating any object.
                    _Site.RemoveTransportStatusBits(Status.InboundFlush);
                    return;
                }

                _ReceiveMessage();
            }
            catch (Exception exception)
            {
                Logger.TransportLoggerFactory.Logger.WriteInformation(null, "TransportContext.StartInboundMessageReception. Exception: {0}", exception.ToString());
                // Rethrown after logging, so the caller still sees the failure.
                throw;
            }
            finally
            {
                _Site.RemoveTransportStatusBits(Status.InboundActive);
            }
        }


        public void FlushQueues(QueueFlushOptions options)
        {
            // The site's default flush runs first. External accounts are checked only when the
            // DownloadInboundMessages flag is set.
            _Site.DefaultFlushQueuesImplementation(options);

            if ((options & QueueFlushOptions.DownloadInboundMessages) != 0)
            {
                _CheckExternalAccount();
            }
        }

        private void _CheckExternalAccount() //before call session must be logged!!!
        {
            // Always includes the user the site acts as. The acting user's id is added when that
            // user acts as another user, so the external accounts of both are checked.
            System.Collections.Generic.List<DS.OID> oids = new System.Collections.Generic.List<DS.OID>();
            oids.Add(_Site.ActAsUserIdentity.Id);
            if (_Site.UserActsAsAnotherUser)
            {
                oids.Add(_Site.ActingUserIdentity.Id);
            }

            _ServerSession.ExternalAccountInbountMessagesController.CheckUsersExternalAccount(oids.ToArray());
        }

        public void TransportNotify(TransportNotificationFlags flags)
        {
            _Site.DefaultTransportNotifyImplementation(flags);
        }

        #region IContext interface implementation


        /// <summary>
        /// OpenOutbound guards against re-entry and is always cleared. Errors, including a site
        /// without IOutboundSite, are logged and then rethrown, so the caller sees the failure.
        /// </summary>
        public void SubmitMessage(DS.OID messageId, SubmitOptions options)
        {
            _Site.EnsureNotSetAndAddTransportStatusBits(Status.OutboundActive);
            try
            {
                IOutboundSite outboundSite = _Site as IOutboundSite;
                if (outboundSite == null)
                    throw new Exception("Can't get IOutboundSite interface from site!");

                // The outbound controller performs the send, using the site for message access.
                _ServerSession.OutboundMessagesController.SubmitMessage(messageId, outboundSite);
            }
            catch (Exception ex)
            {
                Logger.TransportLoggerFactory.Logger.WriteError(null, "TransportContext.SubmitMessage. Error: {0}", ex.ToString());
                throw;
            }
            finally
            {
                _Site.RemoveTransportStatusBits(Status.OutboundActive);
            }
        }

        public EndMessageResult EndOutboundMessage(DS.OID messageId)
        {
            // Always returns Done, because the context keeps no per-message outbound state to
            // finish.
            return EndMessageResult.Done;
        }

        public void CancelOutboundMessage(DS.OID messageId)
        {
        }

        #endregion IContext interface implementation   
        
        public void SetContext(object context)
        {
            // Any object that is not an InboundMessageInformation, including null, clears the
            // pending message.
            _MessageToReceive = context as InboundMessageInformation;   
        }
    }
}
