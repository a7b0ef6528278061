/*
 * Sends quota notifications by copying two template messages held on the quota storage object, one
 * to the user and one to the administrator, and filling placeholders with the user's display name
 * and two sizes. SendMessage reads the user's name and both template OIDs in one call. For each
 * template it checks FindMeesageWithSubject, and only when no recent match is found does it call
 * CopyMessage to create the message and GenerateTempalteMessageBody to write its body. The user
 * OID and sizes given to the constructor are the state these steps share. Exceptions other than a
 * thread abort are traced and swallowed.
 */
namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    using System;
    using String = System.String;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.Messaging.MailMessageAdapting;

    using AccessControlSchema = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;

    internal class QuotaNotifySender
    {
        private IObjectDataManager _Obj;
        private IManager _Msg;
        private IServerTime _ServerTime;

        /// <summary>
        /// User whose quota is reported; supplies the display name, the recipient of the employee
        /// notice and the folders searched for that notice.
        /// </summary>
        private DS.OID _UserOID;
        /// <summary>
        /// Byte counts passed through SizeConverter.ConvertBytesToMegabytes and written with two
        /// decimals in place of &lt;SummarySize&gt; and &lt;SizeLimit&gt;.
        /// </summary>
        private long _SummarySize;
        private long _SizeLimit;

        /// <summary>
        /// Placeholders are matched as literal, case-sensitive text; TemplateName is also replaced
        /// in the administrator subject.
        /// </summary>
        private const string TemplateName = "<Display name>";
        private const string TemplateSummarySize = "<SummarySize>";
        private const string TemplateSizeLimit = "<SizeLimit>";
        /// <summary>
        /// Message class written on every copied message.
        /// </summary>
        private const string _IPM_NOTE = "IPM.Note";

        /// <summary> Constructor </summary>
        public QuotaNotifySender(IObjectDataManager obj, IManager msg, IServerTime serverTime, DS.OID userOID, long summarySize, long sizeLimit)
        {
            // Only the three services are null-checked; the OID and the sizes are stored as given.
            this._Obj = obj ?? throw new ArgumentNullException("obj");
            this._Msg = msg ?? throw new ArgumentNullException("msg");
            this._ServerTime = serverTime ?? throw new ArgumentNullException("serverTime");
            this._UserOID = userOID;
            this._SummarySize = summarySize;
            this._SizeLimit = sizeLimit;
        }

        public void SendMessage()
        {
            try
            {
                // One call fetches two property lists, in this order: the user's display name,
                // then the two template-message tags of the quota storage object.
                DS.ObjectProperty[][] props = this._Obj.GetProperties(
                            new DS.OID[] { this._UserOID, Schema.Quotas.QuotaStorage.Objects.QuotaStorageOID },
                            new DS.TPropertyTag[][] { new DS.TPropertyTag[] { PropertyTags.DisplayName },
                                                      new DS.TPropertyTag[] { Schema.Quotas.QuotaStorage.Attributes.TemplateMessageForEmploee.Tag, Schema.Quotas.QuotaStorage.Attributes.TemplateMessageForAdministrator.Tag } });
                // Any result of another shape ends the call silently, with no trace and no message
                // sent.
                if (props == null || (props.Length != 2) ||
                    (props[0] == null || props[0].Length != 1) ||
                    (props[1] == null || props[1].Length != 2))
                    return;

                // Values of an unexpected type leave these defaults. An empty name later skips
                // both sends without a trace, while an unspecified template OID leads to the
                // warning branch.
                string displayName = string.Empty;
                DS.OID OIDToEmployee = Objects.UnspecifiedObjectOID;
                DS.OID OIDToAdministrator = Objects.UnspecifiedObjectOID;
                if (props[0][0].Value.Discriminator == DS.ptUnicodeString.ConstVal)
                    displayName = props[0][0].Value.GetstrVal();
                if (props[1][0].Value.Discriminator == DS.ptOID.ConstVal)
                    OIDToEmployee = props[1][0].Value.GetoidVal();
                if (props[1][1].Value.Discriminator == DS.ptOID.ConstVal)
                    OIDToAdministrator = props[1][1].Value.GetoidVal();

                if (!OID.IsEmptyOrUnspecified(OIDToEmployee))
                {
                    // The template subject is read only to look for an earlier notice; the
                    // employee copy keeps the template subject unchanged.
                    var array = this._Obj.GetProperties(OIDToEmployee, new DS.TPropertyTag[] { Schema.Message.PR_SUBJECT });
                    if (array != null && array.Length == 1 && array[0].Value.Discriminator == DS.ptUnicodeString.ConstVal && !String.IsNullOrEmpty(displayName))
                    {
                        // The first returned folder becomes the destination of the new message,
                        // and both folders are searched for duplicates.
                        var oids = this._Msg.GetSpecialMessagingFolders(this._UserOID, SpecialMessagingFolder.Inbox, SpecialMessagingFolder.WasteBasket);

                        string subject = array[0].Value.GetstrVal();
                        // Skips sending if a message with this subject already arrived in the
                        // user's Inbox or deleted items within the last day, limiting notices to one per
                        // day.
                        var temp = FindMeesageWithSubject(oids, subject);

                        if (temp == null || temp.Length == 0)
                        {
                            // Created as if sent by the administrator to the user, who then
                            // receives the ACL rights set in CopyMessage.
                            DS.OID newMessageOID = this.CopyMessage(OIDToEmployee, oids[0], AccessControlSchema.Objects.AdministratorUserOID, this._UserOID);

                            TraceSource.Instance.TraceInformation(String.Format(Resource.EmployeeSendMessage, OID.ToString(this._UserOID)));

                            // Resource.MessageBody is the fallback body used when the template
                            // body can't be read.
                            GenerateTempalteMessageBody(
                                newMessageOID,
                                OIDToEmployee,
                                displayName,
                                Resource.MessageBody);

                        }
                    }
                }
                else
                {
                    // Logged when the quota storage names no employee template.
                    TraceSource.Instance.TraceWarning(String.Format(Resource.EmployeeDontSendMessage, OID.ToString(this._UserOID)));
                }

                if (!OID.IsEmptyOrUnspecified(OIDToAdministrator))
                {
                    var array = this._Obj.GetProperties(OIDToAdministrator, new DS.TPropertyTag[] { Schema.Message.PR_SUBJECT });
                    if (array != null && array.Length == 1 && array[0].Value.Discriminator == DS.ptUnicodeString.ConstVal && !String.IsNullOrEmpty(displayName))
                    {
                        // Unlike the employee branch, no user OID is passed here.
                        var oids = this._Msg.GetSpecialMessagingFolders(SpecialMessagingFolder.Inbox, SpecialMessagingFolder.WasteBasket);

                        string subject = array[0].Value.GetstrVal();
                        var createProps = new List<DS.ObjectProperty>();

                        // Example: the subject 'Quota: <Display name>' with the name 'user1'
                        // becomes 'Quota: user1', so the daily duplicate check below runs per
                        // user. A template without the placeholder leaves one subject shared by
                        // all users, so any such notice from the last day blocks the next one.
                        bool changed = false;
                        if (subject.Contains(QuotaNotifySender.TemplateName))
                        {
                            subject = subject.Replace(QuotaNotifySender.TemplateName, displayName);
                            changed = true;
                        }

                        var tEmpty = FindMeesageWithSubject(oids, subject);

                        if (tEmpty == null || tEmpty.Length == 0)
                        {
                            // Subject, normalized subject and conversation topic are overwritten
                            // only after a substitution; otherwise the copy keeps the template's
                            // values.
                            if (changed)
                            {
                                createProps.Add(ObjectPropertyBuilder.Create(subject, Schema.Message.PR_SUBJECT));
                                createProps.Add(ObjectPropertyBuilder.Create(subject, Schema.Message.PR_NORMALIZED_SUBJECT));
                                createProps.Add(ObjectPropertyBuilder.Create(subject, Schema.Message.PR_CONVERSATION_TOPIC));
                            }

                            // Sender, recipient and ACL holder are all the administrator.
                            DS.OID newMessageOID = this.CopyMessage(OIDToAdministrator, oids[0], AccessControlSchema.Objects.AdministratorUserOID, AccessControlSchema.Objects.AdministratorUserOID, createProps.ToArray());

                            TraceSource.Instance.TraceInformation(String.Format(Resource.AdministratorSendMessage, OID.ToString(this._UserOID)));
                            // With an empty fallback, an unreadable template body yields a body
                            // that holds only the UTF-8 preamble.
                            GenerateTempalteMessageBody(
                                newMessageOID,
                                OIDToAdministrator,
                                displayName,
                                string.Empty);
                        }
                    }
                }
                else
                {
                    TraceSource.Instance.TraceWarning(String.Format(Resource.AdministratorDontSendMessage, OID.ToString(this._UserOID)));
                }
            }
            catch (ThreadAbortException)
            {
                // Traced and rethrown so the abort is not absorbed by the general handler below.
                TraceSource.Instance.TraceWarning("QuotaNotifySender: Thread. Thread was aborted.");
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is only traced; a failure in the employee branch therefore
                // also skips the administrator branch.
                TraceSource.Instance.TraceError(ex.ToString());
            }
        }

        /// <summary> Genereate message from template </summary>
        private void GenerateTempalteMessageBody(DS.OID newMessageOID, DS.OID templateMessageForEmploeeOID, string userName, string templateMessage)
        {
            // Reads the template body as UTF-8, substitutes the placeholders and overwrites
            // PR_BODY of the new message. The read and the write each sit in their own try, so a
            // failed read still produces a body.
            string messageBody = String.Empty;

            try
            {
                // The whole stream is read into one buffer sized by its length.
                using (Stream stream = this._Obj.UpdateBinaryStream(templateMessageForEmploeeOID, Schema.Message.PR_BODY, BinaryStreamAccessMode.Read))
                {
                    byte[] bufferPreamble = new byte[stream.Length];
                    stream.Read(bufferPreamble, 0, bufferPreamble.Length);

                    // A stored UTF-8 preamble is dropped, since one is written again below.
                    messageBody = Encoding.UTF8.GetString(bufferPreamble).TrimStart('\uFEFF');
                }
            }
            catch
            {
                // Any failure reading the template falls back to the caller's text.
                messageBody = templateMessage;
            }

            // An empty body skips substitution but is still written below.
            if (!string.IsNullOrEmpty(messageBody))
            {
                // A converter result of 12.5 becomes "12.50"; the decimal separator follows the
                // current culture.
                var sizeString = SizeConverter.ConvertBytesToMegabytes(this._SummarySize).ToString("0.00");
                while (messageBody.Contains(TemplateSummarySize))
                    messageBody = messageBody.Replace(TemplateSummarySize, sizeString);

                var sizeLimit = SizeConverter.ConvertBytesToMegabytes(this._SizeLimit).ToString("0.00");
                while (messageBody.Contains(TemplateSizeLimit))
                    messageBody = messageBody.Replace(TemplateSizeLimit, sizeLimit);

                while (messageBody.Contains(TemplateName))
                    messageBody = messageBody.Replace(TemplateName, userName);
            }

            try
            {
                // Written as a UTF-8 preamble followed by the body bytes.
                using (Stream stream = this._Obj.UpdateBinaryStream(newMessageOID, Schema.Message.PR_BODY, BinaryStreamAccessMode.CreateAndReadWrite))
                {
                    byte[] bufferPreamble = Encoding.UTF8.GetPreamble();

                    stream.Write(bufferPreamble, 0, bufferPreamble.Length);

                    byte[] buffer = Encoding.UTF8.GetBytes(messageBody);

                    stream.Write(buffer, 0, buffer.Length);
                    // Truncates the stream to the bytes just written, so longer content already in
                    // the stream leaves no tail. For example, 3 preamble bytes plus a 200-byte
                    // body give a length of 203.
                    stream.SetLength(buffer.Length + bufferPreamble.Length);
                    stream.Flush();
                }
            }
            catch
            {
            }
        }

        /// <summary> Сopy template message to new User's Inbox </summary>
        /// <remarks> Needed to set at least two new properties to created message: 
        ///					1.PR_DISPLAY_TO and 2.PR_CLIENT_SUBMIT_TIME. Try set all needed properties to
        ///					created message at creation time, because message will be created with read only access right </remarks>
        /// <param name="aditionalProperty"> Properties in add to default values of properties</param>
        /// <returns> Created message </returns>
        private DS.OID CopyMessage(DS.OID templateMessageOID, DS.OID destinationFolderOID, DS.OID formUserOID, DS.OID toUserOID, params DS.ObjectProperty[] aditionalProperty)
        {
            // These stay empty if the lookup returns another shape or a non-string value.
            string formUserDisplayName = String.Empty;
            string toUserDisplayName = String.Empty;

            // One tag list serves both OIDs; index 0 is the sender and index 1 the recipient.
            var tempUsers = this._Obj.GetProperties(new DS.OID[] { formUserOID, toUserOID },
                new DS.TPropertyTag[] { PropertyTags.DisplayName });
            if (tempUsers != null && tempUsers.Length == 2)
            {
                if (tempUsers[0] != null && tempUsers[0][0].Value.Discriminator == DS.ptUnicodeString.ConstVal)
                    formUserDisplayName = tempUsers[0][0].Value.GetstrVal();
                if (tempUsers[1] != null && tempUsers[1][0].Value.Discriminator == DS.ptUnicodeString.ConstVal)
                    toUserDisplayName = tempUsers[1][0].Value.GetstrVal();
            }

            // Set default value of properties
            List<DS.ObjectProperty> props = new List<DS.ObjectProperty>();

            // Submit time and delivery time share one server UTC instant. FindMeesageWithSubject
            // filters on the delivery time, so this stamp lets the copy block a repeat within a
            // day.
            DateTime clientTime = this._ServerTime.UTCTime;
            props.Add(ObjectPropertyBuilder.Create(clientTime, Schema.Message.PR_CLIENT_SUBMIT_TIME));
            props.Add(ObjectPropertyBuilder.Create(clientTime, InboundMessage.PR_MESSAGE_DELIVERY_TIME));
            props.Add(ObjectPropertyBuilder.Create(toUserDisplayName, Schema.Message.PR_DISPLAY_TO));
            props.Add(ObjectPropertyBuilder.Create(formUserDisplayName, Schema.Message.PR_SENDER_NAME));
            props.Add(ObjectPropertyBuilder.Create(formUserDisplayName, Schema.Message.PR_SENT_REPRESENTING_NAME));
            props.Add(ObjectPropertyBuilder.Create(_IPM_NOTE, Schema.Message.PR_MESSAGE_CLASS));
            props.Add(ObjectPropertyBuilder.Create(InboundMessage.CategoryOID, PropertyTags.ObjectCategoryOID));
            // Message flags are reset to 0 on the copy. Any extra properties from the caller are
            // added after these defaults and written in the same SetProperties call, after the
            // recipient is added.
            props.Add(ObjectPropertyBuilder.Create((int)0, Schema.Message.PR_MESSAGE_FLAGS));

            // Add Properties in a add to default values of properties
            if (aditionalProperty != null && aditionalProperty.Length > 0)
                props.AddRange(aditionalProperty);

            // Create object
            DS.OID newMessage = this._Obj.CopyObject(templateMessageOID, destinationFolderOID, MessagesFolder.PR_CONTAINER_CONTENTS, null);

            // Add recipient
            this._Msg.AddJalmeZoMessageRecipient(newMessage, toUserOID, RecipientType.To);

            // Set props
            this._Obj.SetProperties(newMessage, props.ToArray());

            // ACL
            ACL acl = new ACL()
            {
                CreateChildren = PermissionState.Allowed,
                Modify = PermissionState.Allowed,
                Read = PermissionState.Allowed,
                Delete = PermissionState.Allowed,
                ModifyAccessRights = PermissionState.Allowed
            };

            // The mask names the same five fields set to Allowed above, so only those fields are
            // applied.
            ACL.Fields mask = ACL.Fields.CreateChildren | ACL.Fields.Read | ACL.Fields.Modify | ACL.Fields.Delete | ACL.Fields.ModifyAccessRights;

            // Rights are granted to the recipient last, once the copy already holds its
            // properties.
            this._Obj.AccessControlManager.SetACL(newMessage, toUserOID, acl, mask);

            return newMessage;
        }

        /// <summary>
        /// Returns messages in the given folders whose subject matches and whose delivery time is
        /// later than one day before now. At 10:00 UTC, for example, only messages delivered after
        /// 10:00 the previous day count; callers treat a null or empty result as no match.
        /// </summary>
        private DS.OID[] FindMeesageWithSubject(DS.OID[] folderOIDs, string subject)
        {
            return this._Obj.GetChildren(
                folderOIDs,
                new DS.TPropertyTag[] { MessagesFolder.Attributes.PR_CONTAINER_CONTENTS.Tag },
                new TableRestrictionHelper(DS.resAND.ConstVal,
                    new ContentRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Message.PR_SUBJECT, subject, 0),
                    new PropertyRestrictionHelper(InboundMessage.PR_MESSAGE_DELIVERY_TIME, this._ServerTime.UTCTime.AddDays(-1), DS.relopGT.ConstVal)).GetTableRestriction());
        }
    } // class QuotaNotifySender
}
