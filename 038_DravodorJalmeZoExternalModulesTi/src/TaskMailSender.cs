/*
 * Composes and submits one mail that gives a task executor ticket access to the task's linked
 * document. Send reads the task's linked document and content and resolves the executor's address.
 * It then obtains a ticket through the module's ITicketManager on the admin session and adds the
 * ticket's user to the task's executors. Finally, in one transaction, it creates an outbound
 * message in the Outbox with subject, body, recipient and sender, and submits it. _Session writes
 * the message and task changes; _SessionAdmin serves only to reach the ticket manager.
 */
using FG = Dravodor.JalmeZo.ApplicationServer.Messaging;
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using static DS.OIDExtensions;
using static DS.TPropertyTagExtensions;
using String = System.String;

namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication
{
	using FD = Dravodor.JalmeZo.ApplicationServer;
    internal class TaskMailSender
    {
        private FD.ISession _Session = null;
        /// <summary>
        /// Used only to fetch ITicketManager; TaskDelivery passes its uncloned session here.
        /// </summary>
        private FD.ISession _SessionAdmin = null;
        private DS.OID _Recipient = OID.Unspecified;
        private DS.OID _TaskID = OID.Unspecified;

        public TaskMailSender(FD.ISession session, FD.ISession sessionAdmin, DS.OID task, DS.OID recipientForSend)
        {
            _Session = session;
            _SessionAdmin = sessionAdmin;
            _Recipient = recipientForSend;
            _TaskID = task;
        }
        public void Send()
        {
            DS.OID linkedDocumentID = OID.Unspecified;
            // Collects the task and linked document identifiers as keys with null values, using
            // the OID comparer so equal identifiers share one key.
            Dictionary<DS.OID, object> objects = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
            objects[_TaskID] = null;

            // The returned array is read by position in the order the tags were requested: index 0
            // for the linked document, index 1 for the content text.
            DS.ObjectProperty[] propertes =
                _Session.ObjectDataManager.GetProperties(_TaskID,
                RoutePoint.Attributes.LinkedDocument.Tag,
                RoutePoint.Attributes.Content.Tag
                );

            string objectName = string.Empty;
            // The tag is checked before reading, so a task without a linked document keeps
            // linkedDocumentID Unspecified and an empty object name.
            if(propertes[0].PropertyTag.IsEquals(RoutePoint.Attributes.LinkedDocument.Tag))
            {
                linkedDocumentID = propertes[0].Value.GetoidVal();
                objects[linkedDocumentID] = null;

                objectName = _Session.ObjectDataManager.GetObjectDisplayName(linkedDocumentID);

                // When the document has no usable display name, the display name of its category
                // is used instead; for example, a blank-named document whose category is shown as
                // Contract gives Contract.
                if(string.IsNullOrWhiteSpace(objectName))
                {
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription[] ctgDescrs =
                        _Session.ObjectDataManager.CategoriesManager.GetObjectsCategoryDescription(new DS.OID[]{linkedDocumentID},
                            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription.Fields.DisplayName, 
                            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription.Fields.Tag, 
                            true);

                    if(ctgDescrs != null && ctgDescrs.Length > 0
                        && ctgDescrs[0] != null)
                    {
                        objectName = ctgDescrs[0].DisplayName;
                    }

                    // A null or blank category name is turned into empty so the later Trim in the
                    // subject never runs on null.
                    if(string.IsNullOrWhiteSpace(objectName))
                    {
                        objectName = string.Empty;
                    }
                }
            }

            string comment = string.Empty;
            // The content text becomes the comment part of the subject; without it the comment is
            // empty.
            if(propertes[1].PropertyTag.IsEquals(RoutePoint.Attributes.Content.Tag))
            {
                comment = propertes[1].Value.GetstrVal();
            }

            FG.AddressDescription[] addressDescrs = _Session.MessagingManager.GetAddressDescriptions(new DS.OID[] { _Recipient });
            // No address for the executor stops the send with an error naming the executor, before
            // any ticket or message is created.
            if (addressDescrs == null || addressDescrs.Length == 0 || addressDescrs[0] == null)
            {
                throw new ApplicationException(String.Format(Resource.UnableDetermineAddressErrorText, _Session.ObjectDataManager.GetObjectDisplayName(_Recipient)));
            }

            FG.AddressDescription addressDescription = addressDescrs[0];

            // The ticket manager comes from the admin session and is disposed when this block
            // ends, after submission.
            using(ITicketManager tm = (ITicketManager)_SessionAdmin.ExternalModulesManager.
                GetExternalModuleInterface("TicketAuthentication", typeof(ITicketManager).FullName))
            {
                Sets.GetKeyArray(objects);

                // Creates the ticket for the executor's address; linkedDocumentID may still be
                // Unspecified here when the task has no linked document.
                TicketInfo info = tm.CreateTicket(addressDescription.Address, linkedDocumentID);

                // Adds the ticket's operation user, which TicketManager sets to the guest account,
                // as a child under the task's Executors attribute; this happens before and outside
                // the message transaction below.
                _Session.ObjectDataManager.AddChild(_TaskID, RoutePoint.Attributes.Executors.Tag, info.UserForOperation);

                // Declared outside the transaction so the message can be submitted after the
                // transaction block has ended.
                DS.OID outbox = OID.Unspecified;
                using (FD.ITransaction transactionCreateMessage = _Session.TransactionManager.BeginTransactionIfNotExist())
                {
                    // The message OID is generated up front from the Outbox's base, so it can also
                    // serve as the search key and as the parent of the recipient.
                    DS.OID specialOutbox = _Session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Outbox);

                    // first we create empty message in Outbox folder
                    outbox = OID.NewOID(specialOutbox._base);

                    List<DS.ObjectProperty> messageProperties = new List<DS.ObjectProperty>();
                    messageProperties.Add(ObjectPropertyBuilder.Create(OutboundMessage.CategoryOID, PropertyTags.ObjectCategoryOID));

                    // The subject carries the ticket URL header name and the task comment, e.g.
                    // "Assignment of task "Contract" (server extension X-JalmeZo-TicketURL)
                    // Please sign".
                    string subject = String.Format(
                        Resource.SubjectFormatPattern,
                        objectName.Trim(), 
                        "X-JalmeZo-TicketURL", 
                        comment.Trim());

                    messageProperties.Add(ObjectPropertyBuilder.Create(subject.Trim(), Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SUBJECT));

                    System.Text.StringBuilder bodyBuilder = new System.Text.StringBuilder();
                    // Each header line has the form name:value, for example
                    // X-JalmeZo-TicketURL:<ticket URL>, followed by X-JalmeZo-TicketObject with
                    // the document OID text; these lines are appended after the fixed body text.
                    bodyBuilder.AppendFormat("{0}:{1}" + System.Environment.NewLine, "X-JalmeZo-TicketURL", info.URL);
                    bodyBuilder.AppendFormat("{0}:{1}" + System.Environment.NewLine, "X-JalmeZo-TicketObject", linkedDocumentID.ToStringRepresentation());

                    // Delivery time is the session's UTC time converted to local time.
                    messageProperties.Add(ObjectPropertyBuilder.Create(_Session.UTCTime.ToLocalTime(), InboundMessage.PR_MESSAGE_DELIVERY_TIME));

                    // object type as message
                    messageProperties.Add(ObjectPropertyBuilder.Create((int)FG.ObjectType.Message, FG.Schema.Object.Attributes.PR_OBJECT_TYPE.Tag));

                    // search key for outlook view based initialization

                    byte[] searchKeyVal = FD.Converters.OID.ToByteArray(outbox);
                    // The search key is the byte form of the message OID.
                    messageProperties.Add(ObjectPropertyBuilder.Create(searchKeyVal, FG.Schema.Object.Attributes.PR_SEARCH_KEY.Tag));

                    // message importance
                    messageProperties.Add(ObjectPropertyBuilder.Create((int)FG.MessageImportance.Medium, Message.PR_IMPORTANCE));
                    
                    // codepage for message
                    System.Text.Encoding cp1251 = System.Text.Encoding.GetEncoding(1251);
                    // The body is encoded with code page 1251 and that same number is stored as
                    // the internet code page, so readers decode the body bytes with the matching
                    // encoding; changing one requires changing the other.
                    messageProperties.Add(ObjectPropertyBuilder.Create(cp1251.CodePage, Message.PR_INTERNET_CPID));

                    // message body
                    byte[] messageBodyVal =
                        cp1251.GetBytes(
                            String.Concat(Resource.TicketBodyMessage, System.Environment.NewLine, bodyBuilder.ToString())
                        );
                    // After the class property below, the message is created under the Outbox
                    // contents with the preallocated OID and all collected properties.
                    messageProperties.Add(ObjectPropertyBuilder.Create(messageBodyVal, Message.PR_BODY));

                    // message class
                    messageProperties.Add(ObjectPropertyBuilder.Create("IPM.Note", Message.PR_MESSAGE_CLASS));

                    // creating 
                    _Session.ObjectDataManager.CreateObjectWithOID(
                        (DS.OID)specialOutbox, MessagesFolder.PR_CONTAINER_CONTENTS,
                        (DS.OID)outbox, messageProperties.ToArray());

                    // create specified recipient
                    List<DS.ObjectProperty> recipientProperties = new List<DS.ObjectProperty>();

                    recipientProperties.Add(ObjectPropertyBuilder.Create(Recipient.CategoryOID, PropertyTags.ObjectCategoryOID));
                    recipientProperties.Add(ObjectPropertyBuilder.Create(addressDescription.Address, Address.PR_EMAIL_ADDRESS));
                    recipientProperties.Add(ObjectPropertyBuilder.Create(addressDescription.Type, Address.PR_ADDR_TYPE));
                    recipientProperties.Add(ObjectPropertyBuilder.Create((string)addressDescription.Name, Address.PR_DISPLAY_NAME));

                    recipientProperties.Add(ObjectPropertyBuilder.Create(1 /*MAPI_TO*/, Recipient.PR_RECIPIENT_TYPE));
                    
                    recipientProperties.Add(ObjectPropertyBuilder.Create((int)FG.ObjectType.MailUser, FG.Schema.Object.Attributes.PR_OBJECT_TYPE.Tag));

                    // The recipient search key is the ASCII bytes of the upper-cased address type,
                    // a colon and the address; for example, type smtp and address x give SMTP:x.
                    recipientProperties.Add(ObjectPropertyBuilder.Create(System.Text.Encoding.ASCII.GetBytes(String.Format("{0}:{1}", addressDescription.Type.ToUpperInvariant(), addressDescription.Address)), FG.Schema.Object.Attributes.PR_SEARCH_KEY.Tag));


                    // The recipient is created as a child of the new message under its recipients
                    // attribute.
                    _Session.ObjectDataManager.CreateObject(outbox,
                        Message.PR_MESSAGE_RECIPIENTS, recipientProperties.ToArray());

                    // FROM
                    DS.ObjectProperty[] defaultAddressProperties = _Session.ObjectDataManager.GetProperties(_Session.AccessControlManager.CurrentUserOID,
                        ObjectWithAddresses.DefaultAddressTag);
                    // The sender comes from the current user's default address object; when the
                    // user has none, the sender properties are left unset.
                    if (defaultAddressProperties != null && 
                        defaultAddressProperties[0].PropertyTag.IsEquals(ObjectWithAddresses.DefaultAddressTag))
                    {
                        DS.OID defAddressOID = defaultAddressProperties[0].Value.GetoidVal();

                        DS.ObjectProperty[] userExProperties = _Session.ObjectDataManager.GetProperties(defAddressOID,
                            Address.PR_EMAIL_ADDRESS, Address.PR_ADDR_TYPE, Address.PR_DISPLAY_NAME);
                        
                        if (userExProperties != null)
                        {
                            string email = string.Empty;
                            string addrType = string.Empty;
                            string displayName = string.Empty;

                            // Each field is read only when its tag came back as requested, so a
                            // missing email, type or name is written as an empty string.
                            if(userExProperties[0].PropertyTag.IsEquals(Address.PR_EMAIL_ADDRESS))
                            {
                                email = userExProperties[0].Value.GetstrVal();
                            }
                            if(userExProperties[1].PropertyTag.IsEquals(Address.PR_ADDR_TYPE))
                            {
                                addrType = userExProperties[1].Value.GetstrVal();
                            }
                            if(userExProperties[2].PropertyTag.IsEquals(Address.PR_DISPLAY_NAME))
                            {
                                displayName = userExProperties[2].Value.GetstrVal();
                            }

                            List<DS.ObjectProperty> properties = new List<DS.ObjectProperty>();
                            properties.Add(ObjectPropertyBuilder.Create(email, Message.PR_SENDER_EMAIL_ADDRESS));
                            properties.Add(ObjectPropertyBuilder.Create(addrType, Message.PR_SENDER_ADDRTYPE));
                            properties.Add(ObjectPropertyBuilder.Create(displayName, Message.PR_SENDER_NAME));

                            _Session.ObjectDataManager.SetProperties(outbox, properties.ToArray());
                        }
                    }

                    // Commits only when a transaction object was returned; with null nothing is
                    // committed here.
                    if (transactionCreateMessage != null)
                    {
                        transactionCreateMessage.Commit();
                    }
                }

                // Submission happens after the transaction block has ended, on the message created
                // inside it.
                _Session.MessagingManager.SubmitMessage((DS.OID)outbox);
            }
        }
    }
}
