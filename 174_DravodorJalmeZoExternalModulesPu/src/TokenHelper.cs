/*
 * Stores device push tokens as child objects under a user's Tokens property, and reads and removes
 * them. Every read and write goes through the server session. The user session only supplies the
 * acting user for the rights check. Adding a token first deletes any child holding the same
 * string, so a user keeps each token at most once.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using static Dravodor.JalmeZo.ExternalModules.PushNotifications.Schema.Token.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ExternalModules.PushNotifications.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Token = Dravodor.JalmeZo.ExternalModules.PushNotifications.Schema.Token.Attributes.Token;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Objects = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;

namespace Dravodor.JalmeZo.ExternalModules.PushNotifications
{
    public class TokenHelper : ITokenHelper
    {
        /// <summary>
        /// Caller's session, used only for ActAsUserOID in the rights check.
        /// </summary>
        private ISession _UserSession;
        /// <summary>
        /// Session performing all object reads and writes.
        /// </summary>
        private ISession _ServerSession;

        public TokenHelper(ISession userSession, ISession serverSession)
        {
            _UserSession = userSession;
            _ServerSession = serverSession;
        }

        /// <summary>
        /// Requires a non-blank token and a valid user. Deleting before creating means that
        /// registering the same token again replaces its record, for example with a new device
        /// name.
        /// </summary>
        public void AddToken(string device, string token, DS.OID userID)
        {
            if (string.IsNullOrWhiteSpace(token))
                throw new ArgumentNullException("PushNotificationToken");

            _ValidateUserID(userID);

            // Filter matching children whose Token property equals the given string.
            PropertyRestrictionHelper adrProp = new PropertyRestrictionHelper(Token.Tag, token, DS.relopEQ.ConstVal);
            TableRestrictionHelper filterHelper = new TableRestrictionHelper(DS.resAND.ConstVal, adrProp);
            DS.OID[] allIDs = _ServerSession.ObjectDataManager.GetChildren(new DS.OID[] { userID }, new TPropertyTag[] { Schema.TokenDictionary.Attributes.Tokens.Tag }, filterHelper);
            if (allIDs != null && allIDs.Length != 0)
                _ServerSession.ObjectDataManager.RemoveChildren(userID, Schema.TokenDictionary.Attributes.Tokens.Tag, allIDs);

            List<ObjectProperty> properties = new List<ObjectProperty>();

            // The category property marks the new child as a Token object.
            properties.Add(ObjectPropertyBuilder.Create(Schema.Token.Category.OID, PropertyTags.ObjectCategoryOID));

            // A blank device name is left out, so the child then gets neither a display name nor a
            // Device value.
            if (!string.IsNullOrWhiteSpace(device))
            {
                properties.Add(ObjectPropertyBuilder.Create(device, PropertyTags.DisplayName));
                properties.Add(ObjectPropertyBuilder.Create(device, Device.Tag));
            }

            properties.Add(ObjectPropertyBuilder.Create(token, Token.Tag));

            _ServerSession.ObjectDataManager.CreateObject(userID, Schema.TokenDictionary.Attributes.Tokens.Tag, properties.ToArray());
        }

        /// <summary>
        /// Checks only that the id is set, not the user or access rights. Each token child's first
        /// returned property is kept when it is the Token tag and skipped otherwise. The result is
        /// an empty array when there are no children.
        /// </summary>
        public string[] GetTokens(DS.OID userID)
        {
            List<string> tokens = new List<string>();
            if (userID.IsEmptyOrUnspecified())
                throw new ArgumentNullException("PushNotificationUserID");

            DS.OID[] ids = _ServerSession.ObjectDataManager.GetChildren(userID, Schema.TokenDictionary.Attributes.Tokens.Tag);
            if (ids == null || ids.Length == 0)
                return new string[] { };

            ObjectProperty[][] objectProperty = _ServerSession.ObjectDataManager.GetProperties(ids, new TPropertyTag[] { Token.Tag });
            if (objectProperty == null || objectProperty.Length == 0)
                return new string[] { };
            for (int i = 0; i < objectProperty.Length; i++)
            {
                if (objectProperty[i][0].PropertyTag.IsEquals(Token.Tag))
                    tokens.Add(objectProperty[i][0].Value.GetstrVal());
            }

            return tokens.ToArray();
        }

        /// <summary>
        /// Removes every child under the Tokens property, whatever its value.
        /// </summary>
        public void RemoveAllTokens(DS.OID userID)
        {
            _ValidateUserID(userID);

            DS.OID[] allIDs = _ServerSession.ObjectDataManager.GetChildren(userID, Schema.TokenDictionary.Attributes.Tokens.Tag);
            _ServerSession.ObjectDataManager.RemoveChildren(userID, Schema.TokenDictionary.Attributes.Tokens.Tag, allIDs);
        }

        /// <summary>
        /// Uses the same filter as AddToken and removes only the children that hold this token.
        /// </summary>
        public void RemoveToken(string token, DS.OID userID)
        {
            if (string.IsNullOrWhiteSpace(token))
                throw new ArgumentNullException("PushNotificationToken");

            _ValidateUserID(userID);

            PropertyRestrictionHelper adrProp = new PropertyRestrictionHelper(Token.Tag, token, DS.relopEQ.ConstVal);
            TableRestrictionHelper filterHelper = new TableRestrictionHelper(DS.resAND.ConstVal, adrProp);
            DS.OID[] IDs = _ServerSession.ObjectDataManager.GetChildren(new DS.OID[] { userID }, new TPropertyTag[] { Schema.TokenDictionary.Attributes.Tokens.Tag }, filterHelper);
            _ServerSession.ObjectDataManager.RemoveChildren(userID, Schema.TokenDictionary.Attributes.Tokens.Tag, IDs);
        }

        /// <summary>
        /// Checks run in order: the id is set, the object exists, the object is a user, and access
        /// rights. Example: an administrator acting on another user passes, while an ordinary user
        /// acting on someone else gets "No access rights".
        /// </summary>
        private void _ValidateUserID(DS.OID oID)
        {
            if (oID.IsEmptyOrUnspecified())
                throw new ArgumentNullException("UserID");

            if (!_ServerSession.ObjectDataManager.GetExistance(oID))
                throw new ArgumentNullException("User not exist");

            ActorIdentity[] actorIdentity = _ServerSession.AccessControlManager.WhatAre(new DS.OID[] { oID });
            if (actorIdentity == null || actorIdentity.Length == 0 || actorIdentity[0] != ActorIdentity.User)
                throw new ApplicationException("Object is not user");

            // Passes when the acting user is the target itself or belongs to the administrators
            // group.
            if (!_UserSession.AccessControlManager.RoleManager.ActAsUserOID.IsEquals(oID) && !_ServerSession.AccessControlManager.UserManagment.IsUserInGroup(_UserSession.AccessControlManager.RoleManager.ActAsUserOID, Objects.AdministratorsGroupOID))
                throw new ApplicationException("No access rights");
        }
    }
}
