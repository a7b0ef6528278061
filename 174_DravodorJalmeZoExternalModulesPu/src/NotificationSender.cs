/*
 * Delivers one push notification to every device token registered for a user. Send reads the
 * tokens and builds one FCM message whose data map carries only the ids that are set. It posts the
 * message to each token in turn. Afterwards it removes, through the same token helper, each token
 * that FCM reported as failed, so later sends skip those tokens.
 */
using Dravodor.JalmeZo.ApplicationServer;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Dravodor.JalmeZo.ExternalModules.PushNotifications.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ExternalModules.PushNotifications
{
    public class NotificationSender
    {
        private ISession _Session;
        private ITokenHelper _TokenHelper;
        public NotificationSender(ISession session, ITokenHelper tokenHelper)
        {
            _Session = session;
            _TokenHelper = tokenHelper;
        }
        /// <summary>
        /// GetTokens throws for an empty or unspecified user id; with no tokens the method returns
        /// before building anything.
        /// </summary>
        public async void Send(string title, string body, ClickAction clickAction, DS.OID parentID, DS.OID objectCategoryID, DS.OID objectID, string objectType,  DS.OID userID)
        {
            // Without an object id a fresh one is made, so unrelated messages get distinct
            // collapse keys and tags.
            DS.OID id = objectID.IsEmptyOrUnspecified() ? OID.NewOID() : objectID;

            string[] tokens = _TokenHelper.GetTokens(userID);
            if (tokens.Length == 0)
                return;

            FCMServise FCMServise = new FCMServise();

            List<SendResponse> badResponses = new List<SendResponse>();

            // One message instance is reused for every token, and only To changes between sends.
            Message message = new Message
            {
                CollapseKey = DS.OIDExtensions.ToStringRepresentation(id),

                ContentAvailable = true,
                Notification = new Notification
                {
                    Title = title,
                    Body = body,
                    Tag = DS.OIDExtensions.ToStringRepresentation(id),
                    ClickAction = clickAction == ClickAction.None ? null : clickAction.ToString(),
                    Sound = "default"
                },
                Data = new Dictionary<string, string>()
            };
            // Each optional entry is added only when its id is set, so the client can test whether
            // the key is present.
            if (!userID.IsEmptyOrUnspecified())
            {
                message.Data.Add("userID", DS.OIDExtensions.ToStringRepresentation(userID));
                message.Data.Add("userName", _Session.ObjectDataManager.GetObjectDisplayName(userID));
            }
            if (!objectID.IsEmptyOrUnspecified())
            {
                message.Data.Add("objectID", DS.OIDExtensions.ToStringRepresentation(objectID));
                // "id" carries the object id's hash code as a decimal string.
                message.Data.Add("id", OID.GetHashCode(objectID).ToString());
            }
            if (!objectCategoryID.IsEmptyOrUnspecified())
            {
                message.Data.Add("categoryID", DS.OIDExtensions.ToStringRepresentation(objectCategoryID));
            }
            if (!parentID.IsEmptyOrUnspecified())
            {
                message.Data.Add("parentID", DS.OIDExtensions.ToStringRepresentation(parentID));
            }
            if (!string.IsNullOrWhiteSpace(objectType))
            {
                message.Data.Add("objectType", objectType);
            }
            foreach (string token in tokens)
            {
                message.To = token;
                SendResponse sendResponse = await FCMServise.SendAsync(message);
                // A null response means no FCM reply was read, and that token is kept. Only
                // replies with Status false and BadToken true are collected.
                if (sendResponse != null && sendResponse.Status == false && sendResponse.BadToken == true)
                {
                    badResponses.Add(sendResponse);
                }
            }

            // Bad tokens are removed only after all sends finish, one RemoveToken call each.
            HandleBadResponses(badResponses, userID);
        }

        void HandleBadResponses(List<SendResponse> badResponses, DS.OID userID)
        {
            foreach (SendResponse sendResponse in badResponses)
            {
                _TokenHelper.RemoveToken(sendResponse.Token, userID);
            }
        }
    }
}
