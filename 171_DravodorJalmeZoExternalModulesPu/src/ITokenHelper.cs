/*
 * Declares per-user storage of push tokens: adding a token with its device, listing, and removing
 * one or all.
 */
using System;

namespace Dravodor.JalmeZo.ExternalModules.PushNotifications
{
    public interface ITokenHelper
    {
        void AddToken(String device, String token, DS.OID userID);   
        string[] GetTokens(DS.OID userID);
        void RemoveAllTokens(DS.OID userID);
        void RemoveToken(string token, DS.OID userID);
    }
}
