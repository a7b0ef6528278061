
/*
 * Enforces the license limit on concurrent users by grouping sessions under their uniqueness key,
 * where each group counts as one user. When a new key arrives while the number of groups has
 * reached the limit, the oldest groups by creation time are closed, disposed and their keys
 * blacklisted for twenty minutes. A blacklisted key cannot open a new group until its entry
 * expires; until then it gets a maintenance-mode exception. A limit of zero turns the guard off:
 * the dictionaries are never created and both session callbacks return at once. All shared state
 * is guarded by _LockRoot.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.Licensing;
using TraceSource = Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment.TraceSource;
using UnhackableTimeSource = Dravodor.JalmeZo.ApplicationServer.Time.UnhackableTimeSource;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.UserSessionManagment
{

internal class LicenseTermsGuard : ITermsGuard
{

   // Private constatnts

   static readonly TimeSpan _SessionBlackListTimeout = TimeSpan.FromMinutes (20);

   // Ctor
   
   public LicenseTermsGuard (License license)
   {
      // The limit is stored first because _Active reads it.
      _MaxConcurrentUsers = license.MaxConcurrentUsers;

      // When inactive, both dictionaries stay null, which is why each session callback tests
      // _Active before touching them.
      if (false == _Active)
         return;

      _LogicalSessionGroupDescriptors = new Dictionary<string, LogicalSessionGroupDescriptor> ();
      _SessionsBlackList = new Dictionary<string,DateTime> ();
   }


   // Public properties

   public int MaxConcurrentUsers
   {
      get
      {
         return _MaxConcurrentUsers;
      }
   }

   // Private properties

   bool _Active
   {
      get
      {
         return 0 != _MaxConcurrentUsers;
      }
   }

   // Public methods

   public void SessionCreated (ISession session)
   {
      if (false == _Active)
         return;

      // The cast throws if the session does not implement IUniquenessKeySupplier; a null key
      // leaves the session uncounted.
      string logialGroupName =	((ControllableSession.IUniquenessKeySupplier)session).UniquenessKey;

      if(logialGroupName == null)
         return;
      
      lock (_LockRoot)
      {
         LogicalSessionGroupDescriptor descriptor;

         if (false == _LogicalSessionGroupDescriptors.TryGetValue (logialGroupName, out descriptor))
         {
            // Only keys without a live group are checked, so a session joining an existing group
            // is admitted even while that group's key is blacklisted.
            if (_IsSessionInBlackList (logialGroupName))
               throw new DSA.ServerIsInMaintainceMode { Description = Resource.NoticeNumberLicensingPlaces };


            if (_LogicalSessionGroupDescriptors.Count >= _MaxConcurrentUsers)
            {
               // Frees enough places for one more group. For example, with a limit of 5 and 5
               // groups, 5 - 5 + 1 = 1 group is removed.
               int numToDisconnect = _LogicalSessionGroupDescriptors.Count - _MaxConcurrentUsers + 1;
               int count = _LogicalSessionGroupDescriptors.Count;

               DateTime[] creationTimes = new DateTime[count];
               string[] names = new string[count];

               // Select session groups to discconect, due to exceeding the limit.
               // Start from oldest group

               int i = 0;
               foreach (var pair in _LogicalSessionGroupDescriptors)
               {
                  names[i] = pair.Key;
                  creationTimes[i] = pair.Value.CreationTime;
                  ++i;
               }

               // Sorts the names in step with their creation times in ascending order, so names[0]
               // is the oldest group.
               Array.Sort (creationTimes, names);


               for (i = 0; i < numToDisconnect; i++)
               {
                  string name = names[i];

                  descriptor = _LogicalSessionGroupDescriptors[name];

                  _LogicalSessionGroupDescriptors.Remove (name);

                  if (null != descriptor)
                  {
                     descriptor.CloseGroup ();
                     descriptor.Dispose ();
                  }

                  // The evicted key is blacklisted so that it cannot reopen a group at once.
                  _AddSessionToBlackList (name);
               }

            }


            _LogicalSessionGroupDescriptors.Add (logialGroupName, new LogicalSessionGroupDescriptor (session));
         }
         else
         {
            // A session whose key already has a group joins it and does not count against the
            // limit.
            descriptor.AddSession (session);
         }
      }

   }

   public void SessionDestroyed (ISession session)
   {
      if (false == _Active)
         return;

      string logialGroupName =	((ControllableSession.IUniquenessKeySupplier)session).UniquenessKey;

      if(logialGroupName == null)
         return;


      lock (_LockRoot)
      {
         LogicalSessionGroupDescriptor descriptor;

         if (false == _LogicalSessionGroupDescriptors.TryGetValue (logialGroupName, out descriptor))
            return;
         
         // The group is removed and disposed only when RemoveSession returns true.
         if (false == descriptor.RemoveSession (session))
            return;

         _LogicalSessionGroupDescriptors.Remove (logialGroupName);

         descriptor.Dispose ();
      }
   }

   public void Dispose ()
   {
      lock (_LockRoot)
      {
         // Both dictionaries are released under the lock so that no session callback sees them
         // half-cleared.
         _SessionsBlackList = null;
         _LogicalSessionGroupDescriptors = null;
      }
   }

   // Private methods

   void _AddSessionToBlackList (string key)
   {
      lock (_LockRoot)
      {
         // The expiry is now plus twenty minutes, read from UnhackableTimeSource; the indexer
         // replaces any earlier expiry for the same key.
         _SessionsBlackList[key] = UnhackableTimeSource.Time + _SessionBlackListTimeout;
      }
   }

   /// <summary>
   /// Before the lookup, entries whose expiry has passed (expiry &lt;= now) are purged. They are
   /// collected first because a Dictionary cannot be changed while it is being enumerated.
   /// </summary>
   bool _IsSessionInBlackList (string key)
   {
      // Housekeeping
      
      lock (_LockRoot)
      {
         List<string> toDelete = new List<string> ();

         foreach (var pair in _SessionsBlackList)
         {
            if (pair.Value <= UnhackableTimeSource.Time)
            {
               toDelete.Add (pair.Key);
            }
         }

         for (int i = 0; i < toDelete.Count; i++)
         {
            _SessionsBlackList.Remove (toDelete[i]);
         }

         return _SessionsBlackList.ContainsKey (key);
      }
   }



   // Private fields

   readonly int _MaxConcurrentUsers;
   Dictionary<string, LogicalSessionGroupDescriptor> _LogicalSessionGroupDescriptors;
   Dictionary<string, DateTime> _SessionsBlackList;
   
   /// <summary>
   /// Monitor locks are reentrant, so the blacklist helpers can lock again while SessionCreated
   /// already holds this lock.
   /// </summary>
   object _LockRoot = new object ();

}

}
