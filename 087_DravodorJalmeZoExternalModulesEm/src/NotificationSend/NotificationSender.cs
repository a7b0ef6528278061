/*
 * Composes and sends task and document notification emails. Send derives a subject from the task
 * type and notification kind, picks a body template by notification type, and passes recipient,
 * subject and body to the email sender. SendExistEmail works from a stored template message
 * instead. It prefers the template's subject with macros expanded against the linked object, and
 * falls back to the computed subject only when that comes back empty. The template itself is
 * forwarded to the sender to build the body.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.EmailSend;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications.NotificationSend
{
    internal class NotificationSender : INotificationSender
    {
        #region Private members...

        private ISession _Session;
        private IEmailSender _EmailSender;

        #endregion

        #region Constructor...

        public NotificationSender(ISession session, IEmailSender emailSender)
        {
            this._Session = session ?? throw new ArgumentNullException("session");
            this._EmailSender = emailSender ?? throw new ArgumentNullException("emailSender");
        }

        #endregion

        #region Methods...

        public void Send(string folderName, string authorName, string linkedDocumentName, string taskContent, string term, string recipientEmailAddress, NotificationType notificationType, string hyperLinkOnTask, OID taskTypeID, OID authorID, OID userID, OID objectID)
        {
            IObjectDataManager obj = _Session.ObjectDataManager;

            bool isNotification;
            // isNotification is filled from the task type's Notification flag and only changes the
            // wording of the WorkflowPointDelivery body.
            string subj = _GetSubject(obj, taskTypeID, authorName, linkedDocumentName, notificationType, out isNotification);

            string msg = string.Empty;
            // Each case builds its own optional hyperlink from hyperLinkOnTask; for any other
            // notification type msg stays empty and the email is still passed on with only a
            // subject.
            switch(notificationType)
            {
                case NotificationType.WorkflowPointDelivery:
                    string HREFText = string.Empty;
                    if(!string.IsNullOrEmpty(hyperLinkOnTask))
                        HREFText = string.Format(Resources.HrefText, hyperLinkOnTask);

                    string kind = Resources.Task;
                    // Task types flagged as notifications are described with the Notification
                    // resource word instead of Task.
                    if(isNotification)
                        kind = Resources.Notification;

                    msg = string.Format(Resources.MessageBodyText, kind, authorName, taskContent, HREFText); 
                    break;
                case NotificationType.WorkflowPointApproachingTerm:
                    string HREF = string.Empty;
                    if(!string.IsNullOrEmpty(hyperLinkOnTask))
                        HREF = string.Format(Resources.HrefText, hyperLinkOnTask);
                
                    msg = string.Format(Resources.NotificationsOfTheApproachingDeadlineBodyText, authorName, term, taskContent, HREF); 
                    break;
                case NotificationType.WorkflowPointOverdue:
                    string HREF2 = string.Empty;
                    if(!string.IsNullOrEmpty(hyperLinkOnTask))
                        HREF2 = string.Format(Resources.HrefText, hyperLinkOnTask);
                
                    msg = string.Format(Resources.NotificationsOfTaskOverdueBodyText, authorName, term, taskContent, HREF2); 
                    break;
                case NotificationType.DocumentCreated:
                    string HREF3 = string.Empty;
                    if(!string.IsNullOrEmpty(hyperLinkOnTask))
                        HREF3 = string.Format(Resources.HrefText, hyperLinkOnTask);

                    // New-document bodies name the folder and document instead of the author, term
                    // and task content.
                    msg = string.Format(Resources.NotificationsAboutNewDocument, folderName, linkedDocumentName, HREF3);
                    break;
            }

            _EmailSender.Send(recipientEmailAddress, subj, msg);
        }

        public void SendExistEmail(OID templateOID, NotificationType notificationType, string recipientEmailAddress, string folderName, string authorName, string linkedDocumentName, string taskContent, string term, string hyperLinkOnTask, OID taskTypeID, OID objectOID)
        {
            IObjectDataManager obj = _Session.ObjectDataManager;

            // An empty result means the template gave no usable subject, so the subject is
            // computed the same way Send does it.
            string subj = _GetSubjectFromTemplate(obj, templateOID, objectOID);
            if(string.IsNullOrEmpty(subj))
            { 
                bool isNotification;
                subj = _GetSubject(obj, taskTypeID, authorName, linkedDocumentName, notificationType, out isNotification);
            }

            _EmailSender.SendExistEmail(templateOID, subj, recipientEmailAddress, folderName, authorName, linkedDocumentName, taskContent, term, hyperLinkOnTask, taskTypeID, objectOID);
        }

        /// <summary>
        /// Returns the template's PR_SUBJECT with macros replaced for the linked document, or an
        /// empty string when no properties come back or the first returned tag is not the subject.
        /// </summary>
        private string _GetSubjectFromTemplate(IObjectDataManager obj, OID templateOID, OID linkedDoumentOID)
        {
            string subj = string.Empty;

            ObjectProperty[] props = obj.GetProperties(templateOID, new TPropertyTag[] { Message.PR_SUBJECT });
            if(props != null && props.Length > 0)
            {
                // The tag is compared because the first returned entry is not assumed to hold the
                // requested property.
                if(props[0].PropertyTag.IsEquals(Message.PR_SUBJECT))
                {
                    string messageSubj = props[0].Value.GetstrVal();
                    messageSubj = Replacer.ReplaceTextByMacros(obj, messageSubj, linkedDoumentOID);
                    return messageSubj;
                }
            }
    
            return subj;
        }

        /// <summary>
        /// Builds the subject line and reports through isNotification whether the task type is
        /// marked as a notification; an empty or unspecified taskTypeID leaves the name empty and
        /// the flag false.
        /// </summary>
        private string _GetSubject(IObjectDataManager obj, OID taskTypeID, string authorName, string linkedDocumentName, NotificationType notificationType, out bool isNotification)
        {
            string taskTypeName = string.Empty;
            isNotification = false;

            if(!taskTypeID.IsEmptyOrUnspecified())
            {
                taskTypeName = obj.GetObjectDisplayName(taskTypeID);
                
                ObjectProperty[] props = obj.GetProperties(taskTypeID, new TPropertyTag[] { EDMS.Schema.PropertyTags.TaskSubsystem_TaskType.Notification });
                if(props != null && props.Length > 0)
                {
                    if(props[0].PropertyTag.IsEquals(EDMS.Schema.PropertyTags.TaskSubsystem_TaskType.Notification))
                        isNotification = props[0].Value.GetbVal();
                }
            }

            string subj;
            // DocumentCreated always uses the new-document subject, ignoring task type and author.
            if(notificationType == NotificationType.DocumentCreated)
            {
                subj = string.Format(Resources.NewDocumentSubjectText, linkedDocumentName);
            }
            else
            {
                // An empty or whitespace task type name, e.g. when taskTypeID was empty, selects
                // the subject variant that leaves the task type out.
                subj = string.IsNullOrWhiteSpace(taskTypeName) ? string.Format(Resources.MessageSubjectTextNonTaskType, authorName, linkedDocumentName) : string.Format(Resources.MessageSubjectText, taskTypeName, authorName, linkedDocumentName);
            }

            return subj;
        }

        #endregion
    }
}
