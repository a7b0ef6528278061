/*
 * Turns one delivery record from the document-routing module into an email for one user.
 * SendNotification stops early when the user is unspecified or has email notifications turned off.
 * It then gathers the folder, author, linked document, task text and term through a
 * DisplayNameLoader, and builds an ObjectBrowser link from the user's site address or the global
 * one. If a document is known, a record in the notification dictionary matching its category and
 * notification type supplies a message template for SendExistEmail; otherwise the generic Send is
 * used. The incoming info is returned unchanged on every path.
 */
using System;
using DS;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Notifications;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.NotificationSend;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.Schema;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.User;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.UserNotificationState;
using Dravodor.JalmeZo.ExternalModules.EmailNotifications.WebSite;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.EmailNotifications
{
    /// <summary>
    /// Уведомления, связанные с документом EDMS
    /// </summary>
    internal class Notification : System.MarshalByRefObject, INotification
    {
        // Объект сессии
        private ApplicationServer.ISession _Session;
        // Объект WebSiteURL, загружающий URL вебсайта из реестра
        private IWebSiteURL _WebSiteURL;
        // Объект отправки уведомлений
        private INotificationSender _NotificationSender;
        // Объект состояния уведомлений
        private IUserState _UserState;

        /// <summary>
        /// Инициализирует новый объект класса Notification
        /// </summary>
        public Notification(ApplicationServer.ISession session, IWebSiteURL webSiteURL, INotificationSender notificationSender, IUserState userState)
        {
            _Session = session;
            if (webSiteURL == null)
                throw new ArgumentNullException("webSiteURL");
            _WebSiteURL = webSiteURL;
            if (notificationSender == null)
                throw new ArgumentNullException("notificationSender");
            _NotificationSender = notificationSender;
            if (userState == null)
                throw new ArgumentNullException("userState");
            _UserState = userState;
        }

        /// <summary>
        /// Метод отправки уведомлений
        /// </summary>
        public NotificationInfo SendNotification(NotificationInfo info)
        {
            IObjectDataManager obj = _Session.ObjectDataManager;
            // An unspecified recipient means there is nobody to mail, so the info is passed back
            // as is.
            if (info.UserID.IsEmptyOrUnspecified())
                return info;
            UserSettings settings;
            // settings is only usable when this returns true; its address becomes the To field,
            // and its site address overrides the global one.
            if (!_UserState.IsUserEmailNotificationsEnabled(info.UserID, out settings))
                return info;
            string to = settings.EmailForNotifications;
            DisplayNameLoader displayNameLoader = new DisplayNameLoader(obj);
            // All IDs are queued before the first GetName, so the loader resolves the folder,
            // author and document names in a single GetObjectDisplayNames call; an empty ParentOID
            // is not queued and later yields an empty folder name.
            displayNameLoader.AddObject(info.ParentOID);
            string author = string.Empty;
            string linkOnTask = string.Empty;
            string taskContent = string.Empty;
            string term = string.Empty;
            OID taskType = ApplicationServer.Converters.OID.Unspecified;
            OID authorOid = ApplicationServer.Converters.OID.Unspecified, documentOid = ApplicationServer.Converters.OID.Unspecified;
            OID objectOid = info.ObjectID;
            if (info.Task != null)
            {
                NotificationTaskInformation task = info.Task;
                displayNameLoader.AddObject(task.AuthorID);
                displayNameLoader.AddObject(task.LinkedDocumentOID);
                authorOid = task.AuthorID;
                author = displayNameLoader.GetName(task.AuthorID);
                documentOid = task.LinkedDocumentOID;
                linkOnTask = displayNameLoader.GetName(task.LinkedDocumentOID);
                taskContent = task.TaskContent;
                // DateTime.MinValue marks a task without a term, which leaves term empty;
                // otherwise "g" gives the short date and short time of the current culture.
                if (!task.TaskTermDate.Equals(DateTime.MinValue))
                {
                    term = task.TaskTermDate.ToString("g");
                }
                taskType = task.TaskTypeOID;
            }
            else if (!info.ObjectID.IsEmptyOrUnspecified())
            {
                // Without task data, the notified object itself is treated as the document, both
                // for its name and for the template lookup.
                displayNameLoader.AddObject(info.ObjectID);
                linkOnTask = displayNameLoader.GetName(info.ObjectID);
                documentOid = info.ObjectID;
            }
            string websiteUrl = settings.WebSiteURL;
            if (string.IsNullOrEmpty(websiteUrl))
                websiteUrl = _WebSiteURL.GetWebSiteURL();
            string linkForDocument = string.Empty;
            if(!string.IsNullOrEmpty(websiteUrl))
            {
                // A slash is added only when missing, so a base of "abc" and a base of "abc/" both
                // give "abc/ObjectBrowser/Show/" followed by the object's OID string; the link
                // targets info.ObjectID even when a task names another document.
                if (websiteUrl[websiteUrl.Length - 1] != '/')
                   websiteUrl += "/";
                linkForDocument = string.Format("{0}ObjectBrowser/Show/{1}", websiteUrl, ApplicationServer.Converters.OID.ToString(info.ObjectID));
            }
            string folder = displayNameLoader.GetName(info.ParentOID);			
			// The template lookup runs only when a document is known, because the document's
			// category selects the template.
			if(!documentOid.IsEmptyOrUnspecified())
			{
					OID categoryOid = obj.CategoriesManager.GetObjectCategory(documentOid);
					// получаем запись из формы отправки уведомлений
					int numberOfNotification = (int)info.TypeOfNotification;
					PropertyRestrictionHelper propertyRestrictionForCategory = new PropertyRestrictionHelper(TemplateMessageOfNotificationsForDocumentType.Attributes.DocumentType.Tag, categoryOid, DS.relopEQ.ConstVal);
					TableRestrictionHelper tableRestrictionForCategory = new TableRestrictionHelper(DS.resAND.ConstVal, propertyRestrictionForCategory);
					PropertyRestrictionHelper propertyRestrictionForNumberOfNotification = new PropertyRestrictionHelper(TemplateMessageOfNotificationsForDocumentType.Attributes.TypeOfNotification.Tag, numberOfNotification, DS.relopEQ.ConstVal);
					TableRestrictionHelper tableRestrictionForNumberOfNotification = new TableRestrictionHelper(DS.resAND.ConstVal, propertyRestrictionForNumberOfNotification);
										
					PropertyRestrictionHelper propertyUseDefaultDocument = new PropertyRestrictionHelper(TemplateMessageOfNotificationsForDocumentType.Attributes.UseDefaultForSending.Tag, true, DS.relopEQ.ConstVal);
					TableRestrictionHelper tableUseDefaultDocument = new TableRestrictionHelper(DS.resAND.ConstVal, propertyUseDefaultDocument);
										
					// The three conditions are joined with AND: the document type equals the
					// category, the notification type equals the enum's integer value, and the
					// record is marked for default sending.
					TableRestrictionHelper table = new TableRestrictionHelper(DS.resAND.ConstVal, tableRestrictionForCategory, tableRestrictionForNumberOfNotification, tableUseDefaultDocument);
					OID[] records = obj.GetChildren(new OID[] { NotificationDictionary.Objects.NotificationDictionaryOID }, new TPropertyTag[] { NotificationDictionary.Attributes.Records.Tag }, table);
					// When several records match, only the first is used; no match, or a record
					// without a template property, falls through to the generic Send below.
					if (records != null && records.Length > 0)
					{
						var properties = obj.GetProperties(records[0], new TPropertyTag[] { TemplateMessageOfNotificationsForDocumentType.Attributes.MessageTemplateForNotification.Tag });
						// The tag comparison ensures the value read is the template property that
						// was requested and not some other property.
						if (properties != null && properties.Length > 0 && properties[0].PropertyTag.IsEquals(TemplateMessageOfNotificationsForDocumentType.Attributes.MessageTemplateForNotification.Tag))
						{
							OID messageTemplate = properties[0].Value.GetoidVal();
							_NotificationSender.SendExistEmail(messageTemplate, info.TypeOfNotification, to, folder, author, linkOnTask, taskContent, term, linkForDocument, taskType, objectOid);
							return info;
						}
					}
			}
            // On the generic path the sender receives the raw pieces together with the author and
            // user OIDs, which the template path does not pass.
            _NotificationSender.Send(folder, author, linkOnTask, taskContent, term, to, info.TypeOfNotification, linkForDocument, taskType, authorOid, info.UserID, info.ObjectID);
			return info;
        }
    }
}
