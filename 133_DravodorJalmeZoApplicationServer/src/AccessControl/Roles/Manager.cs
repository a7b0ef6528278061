/*
 * Decides which users the connected user may act for, and switches the connection into and out of
 * those users' roles. A user may act as another when that other user's ActingActors child objects
 * list the user itself or one of its groups. CanCurrentUserActAsUsers also grants the user itself
 * and members of the administrators group. BeginActAs checks this right, enters the target role on
 * the connection and pushes the role it replaced onto a stack; EndActAs pops that role and leaves
 * the current one. Calls must pair, since EndActAs throws when the stack is empty.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Transactions;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AC = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using ODMAC = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Roles
{

/// <summary>
/// Derives from MarshalByRefObject, so callers in another application domain reach it through a
/// proxy rather than a copy.
/// </summary>
class Manager : MarshalByRefObject, IManager
{
   // Constructor

   public Manager (IUserConnection userConnection, ODMAC.IUserManagmentFactory userManagmentFactory, 
      IObjectDataManagerFactory objectDataManagerFactory)
   {
      if (null == userConnection)
         throw new ArgumentNullException ("userConnection");

      if (null == userManagmentFactory)
         throw new ArgumentNullException ("userManagmentFactory");

      if (null == objectDataManagerFactory)
         throw new ArgumentNullException ("objectDataManagerFactory");


      _Connection = userConnection;

      _UserManagmentFactory = userManagmentFactory;

      _ObjFactory = objectDataManagerFactory;


      // Both properties start as the connected user, so until BeginActAs runs, the current acting
      // role is the user itself.
      ActAsUserOID = ActingUserOID = userConnection.UserOID;
   }

   // Private methods

   void _TraverseUsersUserCanActAs (DS.OID user, Predicate<DS.OID> predicate)
   {
      // The group lookup and the read of every user's ActingActors objects run inside one read
      // transaction, and the using block releases it even when the predicate ends the walk early.
      using (TransactionLocker t = new TransactionLocker (_Connection, LockType.Read))
      {
         IConnection c = t.Connection;

         IUserManagment userManagment = _UserManagmentFactory.GetUserManagment ();

         // The user's groups go into an OID-keyed dictionary so that each actor listed below can
         // be checked in constant time.
         var containingGroupOIDs = Sets.CreateDictionary (userManagment.GetUserGroups (user), OID.EqualityComparer.Instance);

         DS.OID[] usersOIDs = userManagment.Users;

         // p.Key is a candidate user and p.Value holds the ActingActors entries read for it; each
         // entry's Value is a list of actor OIDs.
         foreach (var p in c.GetChildObjects (usersOIDs, new[] { Schema.PropertyTags.ActingActors }, true))
         {
            bool isActing = false;

            foreach (var pair in p.Value)
            {
               foreach (var oid in pair.Value)
               {
                  // An actor matches if it is the user itself or any group that contains the user.
                  if (OID.Equals (oid, user) || containingGroupOIDs.ContainsKey (oid))
                  {
                     // A false answer from the predicate stops the whole walk at once, not only
                     // this candidate.
                     if (false == predicate (p.Key))
                        return;

                     // The flag ensures a candidate is reported at most once, even when several of
                     // its actors match.
                     isActing = true;
                     // Leaves the inner loop; the outer loop stops below once the user is reported.
                     break;
                  }
               }

               if (isActing)
                  break;
            }
         }

      }
   }

   /// <summary>
   /// Collects every user the walk reports, because the predicate always returns true.
   /// </summary>
   DS.OID[] _GetUsersUserCanActAs (DS.OID user)
   {
      List<DS.OID> oids = new List<DS.OID> ();

      _TraverseUsersUserCanActAs (user, oid => { oids.Add (oid); return true; });

      return oids.ToArray ();
   }

   // Private properties

   DS.OID _CurrentUserActingRole
   {
      get
      {
         return ActAsUserOID;
      }
   }

   // Utility

   private void _EnterUserActingRole (DS.OID userOID)
   {
      this.ActAsUserOID = userOID;

      _Connection.EnterRole (userOID);
   }

   private void _LeaveUserActingRole (DS.OID userOID)
   {
      // Sets the property to the role being returned to, which is the popped previous role, not
      // the one being left.
      this.ActAsUserOID = userOID;

      _Connection.LeaveRole ();
   }

   // Public methods

   public DS.OID[] GetUsersCurrentUserCanActAs ()
   {
      return _GetUsersUserCanActAs (this.ActingUserOID);
   }

   /// <summary>
   /// result[i] answers for users[i]. For example, with [A, self, B] and no administrator rights,
   /// result[1] is set directly, while A and B go into the map for the walk. A duplicate OID that
   /// is not resolved directly makes Dictionary.Add throw.
   /// </summary>
   public bool[] CanCurrentUserActAsUsers (params DS.OID[] users)
   {
      Dictionary<DS.OID, int> usersMap = new Dictionary<DS.OID, int> (OID.EqualityComparer.Instance);

      int usersCount = users.Length;

      bool[] result = new bool[usersCount];

      IUserManagment userManagment = _UserManagmentFactory.GetUserManagment ();

      for (int i = 0; i < usersCount; i++)
      {
         if (OID.Equals (users[i], this.ActingUserOID) ||
                          userManagment.IsUserInGroup (this.ActingUserOID, AC.Schema.Objects.AdministratorsGroupOID))
            result[i] = true;
         else
            usersMap.Add (users[i], i);
      }

      if (0 != usersMap.Count)
      {
         _TraverseUsersUserCanActAs (this.ActingUserOID, delegate (DS.OID oid)
         {
            int i;

            // OIDs that were not asked about let the walk continue.
            if (false == usersMap.TryGetValue (oid, out i))
               return true;

            result[i] = true;

            return 0 != --usersCount;
         });
      }

      return result;
   }

   public bool CanCurrentUserActAsUser (DS.OID user)
   {
      // Wraps a single OID in the params array and returns its only flag.
      return CanCurrentUserActAsUsers (user)[0];
   }


   public void BeginActAs (string userLogin)
   {
      DS.OID oidOfUserToManage = _UserManagmentFactory.GetUserManagment ().FindUser (userLogin);

      // FindUser returns an unspecified OID when no user has that login.
      if (OID.IsUnspecified (oidOfUserToManage))
         throw new ApplicationException (string.Format (Resource.UserWithLoginNotExists, userLogin));

      BeginActAs (oidOfUserToManage);
   }

   public void BeginActAs (DS.OID userOID)
   {
      _UserManagmentFactory.GetUserManagment ().IsUserInGroup (userOID, AC.Schema.Objects.ActorsDictionaryOID);


      // lock(this) takes the same monitor that the Synchronized attribute takes for EndActAs, so
      // pushes and pops on the role stack never interleave.
      lock (this)
      {
         if (false == CanCurrentUserActAsUser (userOID))
         {
            IObjectDataManager odManager = _ObjFactory.GetObjectDataManager ();

            throw new ActAsNotAllowedException (string.Format (Resource.CurrentUserNotInAuthorityToManageObject,
               odManager.GetObjectDisplayName (this.ActingUserOID), odManager.GetObjectDisplayName (userOID)));
         }

         // The current role is captured before the new role is entered, so the stack holds the
         // role that EndActAs must restore.
         DS.OID current = _CurrentUserActingRole;

         _EnterUserActingRole (userOID);

         _ActingRolesStack.Push (current);
      }
   }

   /// <summary>
   /// For an instance method, Synchronized locks on the instance itself.
   /// </summary>
   [MethodImpl (MethodImplOptions.Synchronized)]
   public void EndActAs ()
   {
      // Calling EndActAs without a matching BeginActAs throws here.
      if (0 == _ActingRolesStack.Count)
         throw new InvalidOperationException (Resource.CurrentUserNotInChargeAnotherUser);

      _LeaveUserActingRole (_ActingRolesStack.Pop ());
   }

   // Public properties

   public DS.OID ActingUserOID { get; private set; }
   /// <summary>
   /// The role currently entered on the connection, while ActingUserOID keeps the connected user,
   /// which only the constructor sets.
   /// </summary>
   public DS.OID ActAsUserOID { get; private set; }

   // Private fields
   Stack<DS.OID> _ActingRolesStack = new Stack<DS.OID> ();

   IUserConnection _Connection = null;
   IUserManagmentFactory _UserManagmentFactory = null;

   IObjectDataManagerFactory _ObjFactory;
}

}
