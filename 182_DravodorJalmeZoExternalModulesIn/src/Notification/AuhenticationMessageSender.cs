/*
 * Builds and submits notification messages to a user about a check of an external mail account: a
 * stored template message is copied into the outbox, placeholders in its subject and body are
 * filled, and the copy is sent to the user. The success path clears the account's
 * UnableConnectMessageSend flag. The failure path sets it and skips sending when a message with
 * the same subject was created in the user's Sent folder during the last day. Bodies are rewritten
 * in place as UTF-8 text on the copy before its properties are set and it is submitted.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema;
using Dravodor.InternetMail.Settings;
using DS;
using OID = DS.OID;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using IManager = Dravodor.JalmeZo.ApplicationServer.Messaging.IManager;

namespace Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Notification
{
	/// <summary>
	/// Отправляет сообщение пользователю об успешном или неуспешном подключении к серверу.
	/// </summary>
    class AuhenticationMessageSender
	{
        /// <summary>
        /// Supplies the messaging, object data and access control managers used for every lookup
        /// and for sending.
        /// </summary>
        private readonly ISession _Session;

        /// <summary>
        /// Placeholder tokens replaced with account values; only TemplateEmail is substituted in
        /// the subject, all five in the body.
        /// </summary>
        private const string TemplateEmail = "<Email>";
        private const string TemplateAccountName = "<Account name>";
        private const string TemplateLogin = "<Login>";
        private const string TemplateErorr = "<Erorr>";
        private const string TemplateEmailServerAddress = "<Email server address>";

        public AuhenticationMessageSender(ISession session)
            :base()
        {
            _Session = session;
        }

        #region Public functions

        /// <summary>
        /// Clears the flag first, then sends the success template with the account's POP3 server
        /// address and POP3 login.
        /// </summary>
        public void SendSuccessfulCheckAccountMail(ExternalMailServerAccountSettings externalMailServerAccountSettings)
        {
            externalMailServerAccountSettings.UnableConnectMessageSend = false;
            string email = externalMailServerAccountSettings.MailAddress;
            string subject = _GenerateSubject(_GetTemplateSubject(TemplateMessages.SuccessfulAuhenticationMessage.OID), email);
            _SendSuccessfulAuhenticationMessage(
                ApplicationServer.Converters.OID.FromString(externalMailServerAccountSettings.UserID),
                subject,
                externalMailServerAccountSettings.AccountName,
                email,
                externalMailServerAccountSettings.POP3.Address,
                externalMailServerAccountSettings.POP3Login
                );
        }

        /// <summary>
        /// The flag is set after the call returns even when the overload skipped sending as a
        /// duplicate; an exception while sending leaves it unchanged.
        /// </summary>
        public void SendUnableCheckAccountMail(ExternalMailServerAccountSettings externalMailServerAccountSettings, string errorMessage)
        {
            SendUnableCheckAccountMail(
                ApplicationServer.Converters.OID.FromString(externalMailServerAccountSettings.UserID),
                externalMailServerAccountSettings.AccountName,
                externalMailServerAccountSettings.MailAddress,
                externalMailServerAccountSettings.POP3.Address,
                errorMessage,
                externalMailServerAccountSettings.POP3Login);
            externalMailServerAccountSettings.UnableConnectMessageSend = true;
        }

        public void SendUnableCheckAccountMail(OID userOID, string accountName, string email, string emailServerAddress, string erorrMessage, string emailLogin)
        {
            string subject = _GenerateSubject(_GetTemplateSubject(TemplateMessages.ErorrAuhenticationMessage.OID), email);
            // Repeated failures for the same address within a day produce one notice, as long as
            // the earlier one is found in the Sent folder.
            if (_ExistErrorAuhenticationMessage(userOID, subject))
            {
                return;
            }
            _SendErorrAuhenticationMessage(userOID, subject, accountName, email, emailServerAddress, erorrMessage, emailLogin);
        }     

        #endregion
        
        #region Private functions

        private string _GenerateSubject(string templateSubject, string email)
        {
            // Example: a template subject 'Cannot reach <Email>' with email 'box1' gives 'Cannot
            // reach box1'.
            return templateSubject.Replace(TemplateEmail, email);
        }

        private bool _ExistErrorAuhenticationMessage(OID userOID, string subject)
        {
            // Counts messages in the user's Sent folder whose subject equals the given one exactly
            // and whose creation time is no earlier than 24 hours before now in UTC.
            OID sentOID = _Session.MessagingManager.GetSpecialMessagingFolder(userOID, SpecialMessagingFolder.SentMessages);
            TableRestrictionHelper restriction = new TableRestrictionHelper(
                DS.resAND.ConstVal,
                new PropertyRestrictionHelper(Message.PR_SUBJECT, subject, DS.relopEQ.ConstVal),
                new PropertyRestrictionHelper(PropertyTags.ObjectCreationTime, DateTime.UtcNow.AddDays(-1), DS.relopGE.ConstVal)
            );
            return _Session.ObjectDataManager.GetChildrenCount(sentOID, MessagesFolder.PR_CONTAINER_CONTENTS, restriction.GetTableRestriction()) != 0;
        }

        private string _GetTemplateSubject(OID messageOID)
        {
            var properties = _Session.ObjectDataManager.GetProperties(messageOID, Message.PR_SUBJECT);
            // Falls back to the resource subject when the property is missing, the count of
            // returned values is not one, or its type is not an 8-bit string.
            if (properties == null || properties.Length != 1 || properties[0].Value.Discriminator != DS.ptString8.ConstVal)
                return Resources.MailTemplateSubject;
            return properties[0].Value.GetstrVal();
        }

        private void _SendSuccessfulAuhenticationMessage(OID userOID, string subject, string accountName, string email, string emailServerAddress,
            string accountLogin)
        {
            // The success template gets no error text, so an <Erorr> token in its body is replaced
            // by an empty string.
            _SendSystemMessageToUser(userOID, TemplateMessages.SuccessfulAuhenticationMessage.OID, subject, accountName, email,
                emailServerAddress, string.Empty, accountLogin);
        }

        private void _SendErorrAuhenticationMessage(OID userOID, string subject, string accountName, string email, string emailServerAddress,
            string erorrMessage, string emailLogin)
        {
            _SendSystemMessageToUser(userOID, TemplateMessages.ErorrAuhenticationMessage.OID, subject, accountName, email,
                emailServerAddress, erorrMessage, emailLogin);
        }

        private void _SendSystemMessageToUser(OID userOID, OID messageTemplateOID, string subject,
            string accountName, string email, string emailServerAddress, string erorrMessage, string emailLogin)
        {
            IManager messagingManager = _Session.MessagingManager;
            IObjectDataManager objectDataManager = _Session.ObjectDataManager;

            // The outbox is requested without userOID, unlike the Sent folder lookup, and the
            // template copy is placed in it.
            OID outboxOID = messagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Outbox);
            // Only the first returned info is used; the user's full name becomes the displayed To
            // text.
            UserInfo userInfo = _Session.AccessControlManager.UserManagment.GetUserInfos(new OID[] {userOID})[0];

            // Only the copy is changed below; the template object itself is left as it was.
            OID messageOID = objectDataManager.CopyObject(messageTemplateOID, outboxOID, MessagesFolder.PR_CONTAINER_CONTENTS);

            List<ObjectProperty> props = new List<ObjectProperty>();
            _FillTemplateBody(messageOID, accountName, email, emailServerAddress, erorrMessage, emailLogin);
            // The same subject is written to the subject, normalized subject and conversation
            // topic.
            props.Add(ObjectPropertyBuilder.Create(subject, Message.PR_SUBJECT));
            props.Add(ObjectPropertyBuilder.Create(subject, Message.PR_NORMALIZED_SUBJECT));
            props.Add(ObjectPropertyBuilder.Create(subject, Message.PR_CONVERSATION_TOPIC));
            props.Add(ObjectPropertyBuilder.Create(userInfo.FullName, Message.PR_DISPLAY_TO));
            props.Add(ObjectPropertyBuilder.Create("IPM.Note", Message.PR_MESSAGE_CLASS));
            props.Add(ObjectPropertyBuilder.Create(true, Message.ToBeRemoved));

            objectDataManager.SetProperties(messageOID, props.ToArray());

            messagingManager.AddJalmeZoMessageRecipient(messageOID, userOID, JalmeZo.Messaging.MailMessageAdapting.RecipientType.To);
            messagingManager.SubmitMessage(messageOID);
        }

        /// <summary>
        /// If reading fails for any reason, the resource template body is used instead. A failed
        /// write is discarded, and the caller still sets properties and submits the message.
        /// </summary>
        private void _FillTemplateBody(OID messageOID, string accountName, string email, string emailServerAddress, string erorrMessage, string emailLogin)
        {
            string body = string.Empty;
            try
            {
                using (Stream bodyStream = _Session.ObjectDataManager.UpdateBinaryStream(messageOID, Message.PR_BODY, BinaryStreamAccessMode.Read))
                {
                    byte[] bodyBuffer = new byte[bodyStream.Length];
                    bodyStream.Read(bodyBuffer, 0, bodyBuffer.Length);
                    // A UTF-8 preamble at the start of the stored body is dropped from the decoded
                    // text, since one is written again below.
                    body = Encoding.UTF8.GetString(bodyBuffer).TrimStart('\uFEFF');
                }
            }
            catch
            {
                body = Resources.MailTemplateBody;
            }

            // An empty body is left as is. Because string.Replace with a null value removes the
            // token, a null argument erases its placeholder.
            if (!string.IsNullOrEmpty(body))
            {
                body = body.Replace(TemplateEmail, email);
                body = body.Replace(TemplateAccountName, accountName);
                body = body.Replace(TemplateLogin, emailLogin);
                body = body.Replace(TemplateErorr, erorrMessage);
                body = body.Replace(TemplateEmailServerAddress, emailServerAddress);
            }

            try
            {
                using (Stream bodyStream = _Session.ObjectDataManager.UpdateBinaryStream(messageOID, Message.PR_BODY, BinaryStreamAccessMode.ReadAndWrite))
                {
                    // Writes the preamble and text, then sets the length to their total so no
                    // bytes of a longer old body remain: a 100-byte body replaced by 60 bytes of
                    // text ends at 3 + 60 = 63 bytes.
                    byte[] preamble = Encoding.UTF8.GetPreamble();
                    bodyStream.Write(preamble, 0, preamble.Length);
                    byte[] bodyBuffer = Encoding.UTF8.GetBytes(body);
                    bodyStream.Write(bodyBuffer, 0, bodyBuffer.Length);
                    bodyStream.SetLength(bodyBuffer.Length + preamble.Length);
                    bodyStream.Flush();
                }
            }
            catch
            {
            }
        }

        #endregion
    }
}
