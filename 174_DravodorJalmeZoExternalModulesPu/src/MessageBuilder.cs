/*
 * Builds localized push-notification titles and bodies for new mail, new tasks, approaching
 * deadlines, overdue tasks and new documents. Each method reads the object's properties or display
 * names through the session's object data manager and fills the matching Resource format strings.
 * The property-reading methods return false with empty strings when the two requested properties
 * do not come back in the requested order. NewDocument performs no such check.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using System;
using System.Linq;

namespace Dravodor.JalmeZo.ExternalModules.PushNotifications
{
    public class MessageBuilder
    {
        /// <summary>
        /// Session for every property and display-name lookup, given once at construction.
        /// </summary>
        private ISession _Session;

        public MessageBuilder(ISession session)
        {
            _Session = session;
        }

        /// <summary>
        /// Requests the sender name and then the subject, and the check expects them at indexes 0
        /// and 1 in that order. Reordering the tag array without also changing the indexes makes
        /// every call return false. Example: sender "Ann" and a 250-character subject give a title
        /// with "Ann" and a body with the subject's first 100 characters.
        /// </summary>
        public bool NewMail(DS.OID objectID, out string title, out string body)
        {
            ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(objectID, new TPropertyTag[] { Message.PR_SENDER_NAME, Message.PR_SUBJECT });
            if (properties != null && properties.Length > 1
                && properties[0].PropertyTag.IsEquals(Message.PR_SENDER_NAME) && properties[1].PropertyTag.IsEquals(Message.PR_SUBJECT))
            {
                string senderName = properties[0].Value.GetstrVal();
                string subject = properties[1].Value.GetstrVal();
                title = string.Format(Resource.NewMailTitle, Substring(senderName, 30));
                body = string.Format(Resource.NewMailBody, Substring(subject, 100));

                return true;
            }
            else
            {
                title = string.Empty;
                body = string.Empty;
                
                return false;
            }
        }
        /// <summary>
        /// The worker property holds an object id. Its display name is fetched separately and
        /// shortened to 30 characters for the title. The document content, cut to 100 characters,
        /// fills the body.
        /// </summary>
        public bool NewTask(DS.OID objectID, out string title, out string body)
        {
            ObjectProperty[] properties = 
                _Session.ObjectDataManager.GetProperties(
                    objectID, 
                    new TPropertyTag[] {
                        EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_WORKER,
                        EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT
                    });
            if (properties != null && properties.Length > 1 
                && properties[0].PropertyTag.IsEquals(EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_WORKER) 
                && properties[1].PropertyTag.IsEquals(EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT))
            {
                string from = _Session.ObjectDataManager.GetObjectDisplayName(properties[0].Value.GetoidVal());
                title = string.Format(Resource.NewTaskTitle, Substring(from, 30));
                string documentContent = properties[1].Value.GetstrVal();
                body = string.Format(Resource.NewTaskBody, Substring(documentContent, 100));

                return true;
            }
            else
            {
                title = string.Empty;
                body = string.Empty;

                return false;
            }
        }
        /// <summary>
        /// Reads the same two task properties as NewTask, but the title takes no arguments. Both
        /// the worker name and the content go into the body.
        /// </summary>
        public bool NewDeadlineTask(DS.OID objectID, out string title, out string body)
        {
            ObjectProperty[] properties = _Session.ObjectDataManager.GetProperties(
                    objectID,
                    new TPropertyTag[] {
                        EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_WORKER,
                        EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT
                    });
            if (properties != null && properties.Length > 1
                && properties[0].PropertyTag.IsEquals(EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_WORKER)
                && properties[1].PropertyTag.IsEquals(EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT))
            {
                // Called with no arguments, so the resource must contain no placeholders; a {0} in
                // it would throw FormatException.
                title = string.Format(Resource.NewDeadlineTaskTitle);
                string from = _Session.ObjectDataManager.GetObjectDisplayName(properties[0].Value.GetoidVal());
                string documentContent = properties[1].Value.GetstrVal();
                body = string.Format(Resource.NewDeadlineTaskBody, Substring(from, 30), Substring(documentContent, 100));

                return true;
            }
            else
            {
                title = string.Empty;
                body = string.Empty;

                return false;
            }
        }
        /// <summary>
        /// Always returns true. The title names the parent object, and the body holds the object's
        /// display string and its category's display name.
        /// </summary>
        public bool NewDocument(DS.OID objectID, DS.OID parentID, DS.OID categoryID, out string title, out string body)
        {
            string objectDisplayString = _Session.ObjectDataManager.GetObjectDisplayString(objectID);
            string parentDisplayString = _Session.ObjectDataManager.GetObjectDisplayName(parentID);
            string categoryDisplayString = _Session.ObjectDataManager.GetObjectDisplayName(categoryID);

            title = string.Format(Resource.NewDocumentTitle, parentDisplayString);
            body = string.Format(Resource.NewDocumentBody, objectDisplayString, categoryDisplayString);

            return true;
        }

        /// <summary>
        /// Same lookups as NewTask. The worker's display name goes into the title at full length,
        /// and only the content is shortened.
        /// </summary>
        public bool ExpiredTask(DS.OID objectID, out string title, out string body)
        {
            ObjectProperty[] properties =
                _Session.ObjectDataManager.GetProperties(
                    objectID,
                    new TPropertyTag[] {
                        EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_WORKER,
                        EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT
                    });
            if (properties != null && properties.Length > 1
                && properties[0].PropertyTag.IsEquals(EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_WORKER)
                && properties[1].PropertyTag.IsEquals(EDMS.Schema.PropertyTags.CA_Task.EDMS_FIELD_DOCUMENT_CONTENT))
            {
                string from = _Session.ObjectDataManager.GetObjectDisplayName(properties[0].Value.GetoidVal());
                title = string.Format(Resource.ExpiredTaskTitle, from);
                string documentContent = properties[1].Value.GetstrVal();
                body = string.Format(Resource.ExpiredTaskBody, Substring(documentContent, 100));

                return true;
            }
            else
            {
                title = string.Empty;
                body = string.Empty;

                return false;
            }
        }

        /// <summary>
        /// Returns at most count leading characters: "Hello" with 3 gives "Hel", and "Hi" with 30
        /// gives "Hi" because Math.Min caps the length.
        /// </summary>
        private string Substring(string text, int count)
        {
            return text.Substring(0, Math.Min(text.Length, count));
        }
    }
}
