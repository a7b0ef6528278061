/*
 * Builds an outbound mail message directly as stored objects. Inside a transaction, CreateEmail
 * creates a message object in the Outbox folder with subject, body and flags, then adds
 * attachments and To recipients as child objects. It then looks up the acting user's external
 * address and writes it as the sender. The message OID is returned without being submitted, so
 * callers such as AckSendByEmail submit it afterwards. Any exception before the final commit
 * leaves the transaction uncommitted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.Messaging.MailMessageAdapting;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using DS;

namespace BrimeTro.XMLByMail
{
    public class MailSend
    {
        /// <summary>
        /// Address type written as the sender when the acting user has one; it is preferred when
        /// there are several candidates.
        /// </summary>
        public const string ADDRESS_TYPE_FMAIL = "FMAIL";
        public const string ADDRESS_TYPE_JALMEZO = "JALMEZO";

        #region Поля

        /// <summary>
        /// Session that supplies the messaging, object data, transaction and access control
        /// managers; it is never null after construction.
        /// </summary>
        private ISession _Session;

        #region public constructors

        /// <exception cref="ArgumentNullException">userSession - null.</exception>
        public MailSend(ISession userSession)
        {
            _Session = userSession ?? throw new ArgumentNullException(nameof(userSession));
        }

        #endregion

        #endregion

        #region Створення Листа

        public DS.OID CreateEmail(string subject, string emailBody, AddressDescription[] toAddresses, 
            params Attach[] attaches)
        {
            // At least one recipient is required; attaches may be empty or null.
            if (toAddresses == null || toAddresses.Length == 0)
                throw new ArgumentException("toAddresses");

            DS.OID messageID;
            var messagingManager = _Session.MessagingManager;
            var objManager = _Session.ObjectDataManager;

            // BeginTransactionIfNotExist may return null, which is why Commit is guarded below;
            // when it does, this method commits nothing itself.
            using (var t = _Session.TransactionManager.BeginTransactionIfNotExist())
            {
                var outboxID = messagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Outbox);
                // The new OID takes the Outbox OID's _base and is reused below, as bytes, for the
                // search key.
                messageID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.NewOID(outboxID._base);

                // The message is marked read, and its delivery time is the session's UTC time
                // converted to local time.
                var readedPro = new ObjectProperty() { PropertyTag = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectReaded };
                readedPro.Value.SetbVal(true);

                var messagePro = new List<ObjectProperty>
                                     {
                                         ObjectPropertyBuilder.Create(OutboundMessage.CategoryOID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
                                         ObjectPropertyBuilder.Create(subject, Message.PR_SUBJECT),
                    readedPro,
                    ObjectPropertyBuilder.Create(_Session.UTCTime.ToLocalTime(), Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.InboundMessage.PR_MESSAGE_DELIVERY_TIME)
                };

                messagePro.Add(ObjectPropertyBuilder.Create((int)ObjectType.Message, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Object.Attributes.PR_OBJECT_TYPE.Tag));

                var searchID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToByteArray(messageID);
                messagePro.Add(ObjectPropertyBuilder.Create(searchID, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Object.Attributes.PR_SEARCH_KEY.Tag));
                //Важлівість повідомлення
                messagePro.Add(ObjectPropertyBuilder.Create((int)MessageImportance.Medium, Message.PR_IMPORTANCE));

                //Кодування тіла повідомлення
                var enc = Encoding.GetEncoding(1251);
                // The body is encoded with a fixed code page, and that code page number is stored
                // in PR_INTERNET_CPID so the body bytes and the declared encoding match.
                messagePro.Add(ObjectPropertyBuilder.Create(enc.CodePage, Message.PR_INTERNET_CPID));
                var emailBodyBin = enc.GetBytes(emailBody);
                messagePro.Add(ObjectPropertyBuilder.Create(emailBodyBin, Message.PR_BODY));
                messagePro.Add(ObjectPropertyBuilder.Create("IPM.Note", Message.PR_MESSAGE_CLASS));

                // The message object must exist before attachments and recipients, because both
                // are created as children of messageID.
                objManager.CreateObjectWithOID(outboxID, MessagesFolder.PR_CONTAINER_CONTENTS, messageID, messagePro.ToArray());

                if (attaches != null)
                {
                    foreach (var attach in attaches)
                    {
                        // StoreModificationDate is forced on for every attachment before it is
                        // stored.
                        attach.StoreModificationDate = true;
                        attach.CreateAttach(_Session, messageID);
                    }
                }

                foreach (var to in toAddresses)
                {
                    var recipient = new Recipient(objManager, messageID);
                    recipient.Create(to, RecipientType.To);
                }

                #region addr
                string emailAdress = string.Empty;
                string adressType = string.Empty;
                string adressName = string.Empty;

                DS.OID userOID = _Session.AccessControlManager.RoleManager.ActAsUserOID;
                // Sender addresses come from the acting user, not from the message recipients; a
                // user without address children makes the whole call fail.
                var addrOIDs = objManager.GetChildren(userOID, Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAddresses.AddressHierarchyTag);
                if (addrOIDs == null || addrOIDs.Length == 0)
                {
                    throw new ApplicationException($"User {userOID.ToStringRepresentation()} has no mail addresses");
                }

                // Addresses with no type and internal JALMEZO addresses are dropped, because a
                // mail sender needs an external address.
                var ads = messagingManager.GetAddressDescriptions(addrOIDs).Where(addr => addr.Type != null && addr.Type != ADDRESS_TYPE_JALMEZO).ToArray();
                if(ads == null || ads.Length == 0)
				{
                    throw new ApplicationException($"GetCurrentUserAddressDescriptions for user {userOID.ToStringRepresentation()} not found any mail addresses");
                }

                AddressDescription ad;
                // With several candidates, the first FMAIL address wins, then the user's default
                // address, then the first candidate; a single candidate is used whatever its type.
                // For example, SMTP a, FMAIL b, FMAIL c gives b, while SMTP a, SMTP b gives the
                // default if one is returned, else a.
                if (ads.Length > 1)
                {
                    var currentEmailAddressesByType = ads.Where(a => a.Type != null && a.Type == ADDRESS_TYPE_FMAIL).ToArray();
                    if (currentEmailAddressesByType != null && currentEmailAddressesByType.Length > 0)
                        ad = currentEmailAddressesByType[0];
                    else
                    {
                        var user = messagingManager.GetUserDefaultAddressDescription(userOID);
                        if (user != null)
                            ad = user;
                        else
                            ad = ads[0];
                    }
                }
                else
                {
                    ad = ads[0];
                }

                emailAdress = ad.Address;
                adressType = ad.Type;
                adressName = ad.Name;

                // Address, type and name must all be non-empty; otherwise ApplicationException is
                // thrown before the sender properties are set, and the transaction is not
                // committed.
                if (string.IsNullOrEmpty(emailAdress))
                    throw new ApplicationException("emailAdress empty");
                if (string.IsNullOrEmpty(adressType))
                    throw new ApplicationException("adressType empty");
                if (string.IsNullOrEmpty(adressName))
                    throw new ApplicationException("adressName empty");
                #endregion

                var addrPro = new List<ObjectProperty>
                {
                    ObjectPropertyBuilder.Create(emailAdress, Message.PR_SENDER_EMAIL_ADDRESS),
                    ObjectPropertyBuilder.Create(adressType, Message.PR_SENDER_ADDRTYPE),
					ObjectPropertyBuilder.Create(adressName, Message.PR_SENDER_NAME)
				};

                // The sender fields are added to the already created message with SetProperties.
                objManager.SetProperties(messageID, addrPro.ToArray());
                if (t != null)
                    t.Commit();
            }

            return messageID;

        }

        #endregion
    }

    
}
