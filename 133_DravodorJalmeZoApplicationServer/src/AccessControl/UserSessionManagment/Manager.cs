/*
 * Lets callers list and disconnect user sessions, guarding each operation with the caller's
 * object-data rights on the user-sessions dictionary. Listing needs read rights and disconnecting
 * needs delete rights. The work itself goes to an IUserSessionsInternal controller, and every
 * disconnect passes the current user's OID from the access-control manager as the one performing
 * it. The bulk methods return one flag per input, and the "All" variants take every user, subtract
 * the exclusions and hand the rest to the per-user methods, which do the permission check. Dispose
 * drops all three references.
 */
using AC = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using ODMAC = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles;
using AC_Schema = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;

using System;
using System.Collections.Generic;

using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment
{

class Manager : MarshalByRefObject, IUserSessionManagment, IDisposable
{
   // Public methods


   public Manager (IUserSessionsInternal controller, IManager accessControlManager, ODMAC.IManager objectDataManagmentAccessControlManager)
   {
      if (null == controller)
         throw new ArgumentNullException ("controller");

      _Controller = controller;

      _AccessControlManager = accessControlManager;
      _ObjectDataManagmentAccessControlManager = objectDataManagmentAccessControlManager;
   }

   public UserSessionInfo[] UserSessions
   {
      get
      {
         // The permission check runs before any session data is fetched.
         _ValidateRead ();
         return _Controller.UserSessions;
      }
   }

   public Dictionary<DS.OID, List<UserSessionInfo>> UserSessionsGroupedByUsers
   {
      get
      {
         _ValidateRead ();
         return _Controller.UserSessionsGroupedByUsers;
      }
   }

   public UserSessionInfo[] GetUserSessions (DS.OID userOID)
   {
      _ValidateRead ();
      return _Controller.GetUserSessions (userOID);
   }

   /// <summary>
   /// Returns true if at least one session was disconnected, so a user with no sessions gives
   /// false.
   /// </summary>
   public bool DisconnectUser (DS.OID userOID)
   {
      _ValidateDelete ();

      UserSessionInfo[] sessions = _Controller.GetUserSessions (userOID);

      bool result = false;

      foreach (var session in sessions)
      {
         result |= _Controller.DisconnectUserSession (session.USID, _AccessControlManager.CurrentUserOID);
      }

      return result;
   }

   /// <summary>
   /// ret[i] is true if any session of userOIDs[i] was disconnected; each user's sessions are
   /// fetched at the moment that user is handled.
   /// </summary>
   public bool[] DisconnectUsers (params DS.OID[] userOIDs)
   {
      if (null == userOIDs)
         throw new ArgumentNullException ("userOIDs");

      _ValidateDelete ();

      bool[] ret = new bool[userOIDs.Length];

      for (int i =0 ; i < userOIDs.Length ; i++)
      {
         foreach (var session in _Controller.GetUserSessions (userOIDs[i]))
         {
            ret[i] |= _Controller.DisconnectUserSession (session.USID, _AccessControlManager.CurrentUserOID);
         }
      }

      return ret;
   }

   /// <summary>
   /// This method checks no rights of its own; the delete check happens inside DisconnectUsers,
   /// after the user list has been read. A null or empty exclusion list targets every user.
   /// </summary>
   public void DisconnectAllUsers (params DS.OID[] excludeUserOIDs)
   {
      DS.OID[] userOIDs = _AccessControlManager.UserManagment.Users;

      if (null != excludeUserOIDs && 0 < excludeUserOIDs.Length)
      {
         // Exclusions are matched by OID value through the OID equality comparer.
         userOIDs = Sets.Subtract (userOIDs, excludeUserOIDs, OID.EqualityComparer.Instance);
      }
      
      DisconnectUsers (userOIDs);
   }

   public bool DisconnectUserSession (DS.OID usid)
   {
      _ValidateDelete ();

      return _Controller.DisconnectUserSession (usid, _AccessControlManager.CurrentUserOID);
   }

   public bool[] DisconnectUserSessions (params DS.OID[] usids)
   {
      if (null == usids)
         throw new ArgumentNullException ("usids");

      _ValidateDelete ();

      // The acting user's OID is read once and used for every session in the batch.
      DS.OID actingUserOID = _AccessControlManager.CurrentUserOID;

      bool[] ret = new bool[usids.Length];
      
      for (int i = 0; i < usids.Length; i++)
      {
         ret[i] = _Controller.DisconnectUserSession(usids[i], actingUserOID);
      }

      return ret;      
   }

   /// <summary>
   /// Only sessions whose Active flag is false are disconnected; ret[i] stays false when a user has
   /// no inactive sessions.
   /// </summary>
   public bool[] DisconnectInactiveUsersSessions (params DS.OID[] userOIDs)
   {
      if (null == userOIDs)
         throw new ArgumentNullException ("userOIDs");


      _ValidateDelete ();

      bool[] ret = new bool[userOIDs.Length];
      for (int i = 0; i < userOIDs.Length; i++)
      {
         foreach (var session in _Controller.GetUserSessions (userOIDs[i]))
         {
            if (false == session.Active)
               ret[i] |= _Controller.DisconnectUserSession (session.USID, _AccessControlManager.CurrentUserOID);
         }
      }

      return ret;

   }

   public void DisconnectAllInactiveUsersSessions (params DS.OID[] excludeUserOIDs)
   {
      DS.OID[] userOIDs = _AccessControlManager.UserManagment.Users;

      if (null != excludeUserOIDs && 0 < excludeUserOIDs.Length)
      {
         userOIDs = Sets.Subtract (userOIDs, excludeUserOIDs, OID.EqualityComparer.Instance);
      }

      DisconnectInactiveUsersSessions (userOIDs);
   }

   // Private methods
   void _ValidateRead ()
   {
      // CanIReadObjects answers one flag per object passed, and only the dictionary object is
      // passed, so index 0 holds its result.
      bool[] ret =  _ObjectDataManagmentAccessControlManager.CanIReadObjects (AC_Schema.Objects.UserSessionsDictionary);

      if (false == ret [0])
          throw new AccessDenied (Resource.AccessDeniedUserReadingDictionary);   
   }

   void _ValidateDelete ()
   {
      // The delete check follows the same single-object pattern as the read check.
      bool[] ret = _ObjectDataManagmentAccessControlManager.CanIDeleteObjects (AC_Schema.Objects.UserSessionsDictionary);

      if (false == ret[0])
         throw new AccessDenied (Resource.AccessDeniedUserDeletingDictionary);   
   }

   public void Dispose ()
   {
      _ObjectDataManagmentAccessControlManager = null;
      _AccessControlManager = null;
      _Controller = null;
   }

   // private fields
   IUserSessionsInternal _Controller;
   IManager _AccessControlManager;

   ODMAC.IManager _ObjectDataManagmentAccessControlManager;
}

}
