/*
 * Declares a disposable contract for keeping a user's device tokens and sending that user a titled
 * message.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.PushNotifications
{
    public interface IPushNotifications : IDisposable
    {
        void AddToken(String device, String token, DS.OID userID);
        void RemoveToken(String token, DS.OID userID);
        void RemoveAllTokens(DS.OID userID);
        void SendNotification(String title, String message, DS.OID userID);
        /// <summary>
        /// This overload also passes a parent ID and an object ID.
        /// </summary>
        void SendNotification(String title, String message, DS.OID parentID, DS.OID objectID, DS.OID userID);
    }
}
