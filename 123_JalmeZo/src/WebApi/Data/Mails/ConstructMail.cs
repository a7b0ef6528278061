/*
 * Saves a mail descriptor as a message object in the Drafts folder and can then submit it for
 * sending. SaveMessage either loads an existing draft through MailLoader or creates a new OID. It
 * then writes the message properties inside a transaction and rebuilds the recipients.
 * SubmitMessage calls SaveMessage first, then passes the same OID to the messaging manager and
 * unlinks it from Drafts. The returned descriptor starts from the stored state and takes only the
 * fields the caller supplied, so null input fields keep their stored values.
 */
namespace JalmeZo.WebApi.Data.Mails
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Dravodor.JalmeZo.ApplicationServer;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using Dravodor.JalmeZo.Messaging.MailMessageAdapting;

    using Resourses;
    using Dravodor.JalmeZo.ApplicationServer.Messaging;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using Interfaces.Mails;
    using ObjectPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
    using Attributes = Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Object.Attributes;
    using DS;
    using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
    public class ConstructMail
    {
        private ISession _Session;
        private DS.OID _UserID;

        /// <summary>
        /// Initializes new instance of mail constructor
        /// </summary>
        /// <param name="session">Interserver session</param>
        public ConstructMail(ISession session)
        {
            _Session = session ?? throw new ApplicationException(Resource.SessionIsNull);
            _UserID = _Session.AccessControlManager.RoleManager.ActAsUserOID;
        }


        /// <summary>
        /// Submit message to server
        /// </summary>
        /// <param name="mail">Mail to send</param>
        public void SubmitMessage(AdvancedMailDescriptor mail)
        {
            // The draft is written before From and Recipients are checked, so a mail that fails
            // either check has already gone through SaveMessage. The checks run on the merged
            // result, so a stored sender satisfies the From check even when the caller sent From
            // as null.
            mail = SaveMessage(mail);

            if (mail.From == null)
            {
                throw new ApplicationException(Resource.FromIsNull);
            }

            if (mail.Recipients == null)
            {
                throw new ApplicationException(Resource.RecipientsIsNull);
            }

            // mail.OID is always set by SaveMessage, either from the loaded draft or from the
            // newly created OID.
            _Session.MessagingManager.SubmitMessage(OID.FromString(mail.OID));

            // remove in drafts
            var drafts = _Session.MessagingManager.GetSpecialMessagingFolder(SpecialMessagingFolder.Drafts);
            // After submission, only the child link from the Drafts folder's Documents list is
            // removed here.
            _Session.ObjectDataManager.RemoveChild(drafts, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag, OID.FromString(mail.OID));
        }
        
        /// <summary>
        /// Save mail
        /// </summary>
        /// <param name="newMail">Mail to save in drafts</param>
        /// <returns>Saved mail</returns>
        public AdvancedMailDescriptor SaveMessage(AdvancedMailDescriptor newMail)
        {
            DS.OID Object;
            AdvancedMailDescriptor SavedData = null;

            var MessMamanager = _Session.MessagingManager;
            var objDataManager = _Session.ObjectDataManager;

            var drafts = MessMamanager.GetSpecialMessagingFolder(SpecialMessagingFolder.Drafts);

            if (newMail == null)
            {
                throw new ApplicationException("Incorrect MailDescriptor");
            }

            // Only a 40-character OID string is treated as an existing draft. Null or any other
            // length goes to the else branch, so a malformed id produces a new draft rather than
            // an error.
            if (newMail.OID != null && newMail.OID.Length == 40)
            {
                Object = OID.FromString(newMail.OID);

                // A well-formed OID with no stored object throws instead of creating one.
                // Otherwise the stored mail, including body and attachments, seeds SavedData.
                if (!_Session.ObjectDataManager.GetExistance(Object))
                {
                    throw new ApplicationException(Resource.ObjectNotFounds);
                }
                var mailLoader = new MailLoader(_Session);
                SavedData = mailLoader.LoadMail(Object);
            }
            else
            {
                Object = OID.NewOID();
                SavedData = new AdvancedMailDescriptor {OID = Object.ToStringRepresentation()};
            }

            using (var Transaction = _Session.TransactionManager.BeginTransactionIfNotExist())
            {
                var props = new List<DS.ObjectProperty>();

                // Category, read flag, importance, message class, object type and search key are
                // written on every save, whether the object is created or updated.
                props.Add(ObjectPropertyBuilder.Create(OutboundMessage.CategoryOID, ObjectPropertyTags.ObjectCategoryOID));

                // A null subject is neither written nor copied, so an update keeps the stored
                // subject.
                if (newMail.Subject != null)
                {
                    props.Add(ObjectPropertyBuilder.Create(newMail.Subject, Message.PR_SUBJECT));
                    SavedData.Subject = newMail.Subject;
                }

                var prop = new DS.ObjectProperty();

                prop.PropertyTag = ObjectPropertyTags.ObjectReaded;
                prop.Value.SetbVal(true);
                props.Add(prop);

                if (newMail.Body != null)
                {
                    
                    // The recorded code page is UTF-8's, and the body bytes are decoded as UTF-8
                    // only to choose which property receives them.
                    var encoding = Encoding.GetEncoding("utf-8");
                    props.Add(ObjectPropertyBuilder.Create(encoding.CodePage, Message.PR_INTERNET_CPID));
                    var str = Encoding.UTF8.GetString(newMail.Body);
                    // Both "<html" and "</html>" must appear, in any letter case. For example,
                    // "<HTML><b>Hi</b></HTML>" is stored as PR_HTML, while "<html>Hi" with no
                    // closing tag goes to PR_BODY.
                    if (str.IndexOf("<html", StringComparison.OrdinalIgnoreCase) >= 0 && str.IndexOf("</html>", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        props.Add(ObjectPropertyBuilder.Create(newMail.Body, Message.PR_HTML));
                    }
                    else
                    {
                        props.Add(ObjectPropertyBuilder.Create(newMail.Body, Message.PR_BODY));
                    }

                    SavedData.Body = newMail.Body;
                }

                if (newMail.From != null)
                {
                    props.Add(ObjectPropertyBuilder.Create(newMail.From.Address, Message.PR_SENDER_EMAIL_ADDRESS));
                    props.Add(ObjectPropertyBuilder.Create(newMail.From.Type, Message.PR_SENDER_ADDRTYPE));
                    props.Add(ObjectPropertyBuilder.Create(newMail.From.Name, Message.PR_SENDER_NAME));
                    SavedData.From = newMail.From;
                }

                props.Add(ObjectPropertyBuilder.Create(1, Message.PR_IMPORTANCE));
                props.Add(ObjectPropertyBuilder.Create("IPM.Note", Message.PR_MESSAGE_CLASS));

                props.Add(ObjectPropertyBuilder.Create((int)ObjectType.Message, Attributes.PR_OBJECT_TYPE.Tag));

                // The search key is the byte form of the message's own OID.
                var search_key = OID.ToByteArray(Object);
                props.Add(ObjectPropertyBuilder.Create(search_key, Attributes.PR_SEARCH_KEY.Tag));

                // Existence is checked again because a new OID has no object yet. Loaded drafts
                // are updated in place, and new ones are created under Drafts with the chosen OID.
                if (_Session.ObjectDataManager.GetExistance(Object))
                {
                    objDataManager.SetProperties(Object, props.ToArray());
                }
                else
                {
                    objDataManager.CreateObjectWithOID(drafts, MessagesFolder.PR_CONTAINER_CONTENTS, Object, props.ToArray());
                }

                // Recipients are replaced as a whole: stored recipient children are deleted, then
                // each entry is recreated as a To recipient. An empty array clears them, and null
                // leaves them untouched.
                if (newMail.Recipients != null)
                {
                    objDataManager.DeleteProperties(new[] { Object }, new DS.TPropertyTag[][] { new[] { Message.PR_MESSAGE_RECIPIENTS } });

                    foreach (var recipient in newMail.Recipients)
                    {
                        var r = new Recipient(objDataManager, Object);
                        r.Create(recipient, RecipientType.To);
                    }
                    if (SavedData.Recipients != null)
                    {
                        SavedData.Recipients = newMail.Recipients;
                    }
                    else
                    {
                        SavedData.Recipients = newMail.Recipients;
                    }

                }
                // FolderID always reports the Drafts folder.
                SavedData.FolderID = drafts.ToStringRepresentation();
                // Nothing is committed here when no transaction object was returned.
                if (Transaction != null)
                {
                    Transaction.Commit();
                }
            }
               
            return SavedData;
        }
    }
}
