/*
 * Lists the users that the session's current user can act as. Each one is paired with its display
 * name and returned as a DelegateUser whose OID is the string form of the user's OID. The
 * constructor rejects a null session with ApplicationException, so every later call can rely on
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DSConverters = Dravodor.JalmeZo.ApplicationServer.Converters;
using JalmeZo.WebApi.Interfaces.Documents;
using Resx = JalmeZo.WebApi.Data.Resourses.Resource;
using DS;
using JalmeZo.WebApi.Interfaces.Delegate;
using Dravodor.JalmeZo.ApplicationServer;

namespace JalmeZo.WebApi.Data.Delegate
{
    public class DelegateHelper
    {
        private ISession _Session;

        public DelegateHelper(ISession session)
        {
            _Session = session ?? throw new ApplicationException(Resx.SessionIsNull);
        }

        /// <summary>
        /// Получает список доверителей с которыми можно работать в системе.
        /// </summary>
        public DelegateUser[] GetDelegateUsers() 
        {
            List<DelegateUser> list = new List<DelegateUser>();
            OID[] users = _Session.AccessControlManager.RoleManager.GetUsersCurrentUserCanActAs();//get users that current user is delegated by

            // Display names are fetched in one call for the whole array and matched to users by
            // position, so result i takes users[i] and displayNames[i]. An empty users array gives
            // an empty result.
            string[] displayNames = _Session.ObjectDataManager.GetObjectDisplayNames(users);
            for (var i = 0; i < users.Length; i++) 
            {
                list.Add( new DelegateUser() { OID = users[i].ToStringRepresentation(), Name = displayNames[i] });
            }
            return list.ToArray();
        }
    }
}
