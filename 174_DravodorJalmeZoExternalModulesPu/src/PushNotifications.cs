/*
 * Facade for the push-notification module. Token registration and removal pass straight to the
 * token helper. Both SendNotification overloads forward to one NotificationSender built on the
 * same helper and fill the ids they don't take with Unspecified.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Dravodor.TemplateLibrary;
using System;
using ISession = Dravodor.JalmeZo.ApplicationServer.ISession;

namespace Dravodor.JalmeZo.ExternalModules.PushNotifications
{
    public class PushNotifications : DisposableMarshalByRefObject, IPushNotifications
    {
        private ITokenHelper _TokenHelper;
        private NotificationSender _NotificationSender;
        private ISession _Session;

        public PushNotifications(ISession session, ITokenHelper tokenHelper)
        {
            _Session = session;
            _TokenHelper = tokenHelper;
            _NotificationSender = new NotificationSender(_Session, _TokenHelper);
        }

        public void AddToken(string device, string token, DS.OID userID)
        {
            _TokenHelper.AddToken(device, token, userID);
        }

        public void RemoveAllTokens(DS.OID userID)
        {
            _TokenHelper.RemoveAllTokens(userID);
        }

        public void RemoveToken(string token, DS.OID userID)
        {
            _TokenHelper.RemoveToken(token, userID);
        }

        /// <summary>
        /// Sends a message with no object data. The object, parent and category ids are Unspecified
        /// and the type label is empty, so the data map holds only the user entries.
        /// </summary>
        public void SendNotification(string title, string message, DS.OID userID)
        {
            _NotificationSender.Send(title, message, Models.ClickAction.None, OID.Unspecified, OID.Unspecified, OID.Unspecified, string.Empty, userID);
        }

        /// <summary>
        /// Needs a real object id: an empty or unspecified one throws ArgumentException before
        /// anything is sent. Otherwise the object's category is looked up so the data map can carry
        /// categoryID.
        /// </summary>
        public void SendNotification(string title, string message, DS.OID parentID, DS.OID objectID, DS.OID userID)
        {
            if (objectID.IsEmptyOrUnspecified())
                throw new ArgumentException("objectID");

            DS.OID objectCategoryID = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(objectID);
            _NotificationSender.Send(title, message, Models.ClickAction.None, parentID, objectCategoryID, objectID, string.Empty, userID);
        }

    }
}
