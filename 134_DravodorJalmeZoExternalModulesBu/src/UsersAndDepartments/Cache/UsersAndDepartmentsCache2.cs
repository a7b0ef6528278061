/*
 * Keeps an in-memory snapshot of all users and departments, loaded together on first use from the
 * user and department loaders. The snapshot serves searches, user lookups and department tree
 * queries. Each lookup, search and status update takes the one lock and calls _Load first, so a
 * cache that was cleared or never loaded is filled before it is read. ClearCache drops both
 * dictionaries, so the next call reloads them. Department queries build a tree recursively from
 * parent links and can filter users by a group. UpdateUserOnlineStatus changes the cached user
 * entries in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using _VALUES = Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary.OIDSet;
using _USER = Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Users.UserInfoEx;
using _USERARR = Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Users.UserInfoEx[];
using _DEPARTMENT = Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Departments.DepartmentInfoInternal;
using _DEPARTMENTS = Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Departments.DepartmentInfoInternal[];
using _USERS = System.Collections.Generic.Dictionary<DS.OID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Users.UserInfoEx>;
using _DEPARTMENTS2 = System.Collections.Generic.Dictionary<DS.OID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Departments.DepartmentInfoInternal>;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using OID = DS.OID;
using _DEPARTMENT_IMPL = Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Departments.DepartmentLoader;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.Cache
{
    internal class UsersAndDepartmentsCache2 : IUsersAndDepartmentsCache2
    {
        /// <summary>
        /// Departments keyed by id; null until loaded and again after ClearCache, and refilled by
        /// _Load together with _Users.
        /// </summary>
        _DEPARTMENTS2 _Departments;
        _USERS _Users;

        Users.IUsersLoader _UsersLoader;
        Departments.IDepartmentLoader _DepartmentsLoader;
        Users.ISearchUsers _SearchUsers;

        /// <summary>
        /// Guards both dictionaries. C# lock is re-entrant, so _Load and the recursive
        /// _GetDepartment can take it again while the same thread already holds it.
        /// </summary>
        readonly Object _LockRoot = new object();

        public UsersAndDepartmentsCache2(
            Users.IUsersLoader usersLoader,
            Departments.IDepartmentLoader departmentsLoader,
            Users.ISearchUsers searchUsers)
        {
            if (usersLoader == null)
                throw new ArgumentNullException("usersLoader");
            if (departmentsLoader == null)
                throw new ArgumentNullException("departmentsLoader");
            if (searchUsers == null)
                throw new ArgumentNullException("searchUsers");

            _UsersLoader = usersLoader;
            _DepartmentsLoader = departmentsLoader;
            _SearchUsers = searchUsers;
        }


        public UserInfo[] SearchUsers(SearchFields searchFields, string searchText, OID valueOID, OID restrictUserGroup)
        {
            UserInfo[] ret;

            lock (_LockRoot)
            {
                _Load();
                // The search runs inside the lock, so the dictionary cannot be cleared or reloaded
                // while it is being read.
                ret = _SearchUsers.Search(_Users, searchFields, searchText, valueOID, restrictUserGroup);
            }

            return ret;
        }

        /// <summary>
        /// Returns an array parallel to userIDs: slot i holds the cached user for userIDs[i]. The
        /// slot stays null when that id is not cached or, with a group given, the user is not in
        /// that group. For example, ids {a, b} where only b is cached give {null, b}.
        /// </summary>
        public UserInfo[] GetUsers(OID[] userIDs, OID restrictUserGroup)
        {
            // A null or empty list is rejected rather than answered with an empty array.
            if (userIDs == null || userIDs.Length == 0)
            {
                throw new ArgumentException("userIDs", "userIDs");
            }

            var ret = new UserInfo[userIDs.Length];

            lock (_LockRoot)
            {
                _Load();
                for (int i = 0; i < userIDs.Length; ++i)
                {
                    var uid = userIDs[i];
                    _USER info;
                    if (_Users.TryGetValue(uid, out info))
                    {
                        // An empty or unspecified group means no restriction.
                        if (restrictUserGroup.IsEmptyOrUnspecified() || info.Groups.ContainsKey(restrictUserGroup))
                        {
                            ret[i] = info;
                        }
                    }
                }
            }

            return ret;
        }

        public DeparmentInfo GetDepartment(OID departmentID, OID restrictUserGroup)
        {
            // Each top-level call gets a fresh visited set, so the cycle guard spans one tree
            // build only.
            var antiRecursion = new _VALUES();
            return _GetDepartment(departmentID, restrictUserGroup, antiRecursion);
        }

        /// <summary>
        /// Builds one node and its subtree. The dictionary folder id yields a synthetic root whose
        /// children are the self-parented departments. Any other id yields that department with its
        /// own users and child departments, each sorted by name. An id already visited returns null
        /// and its caller leaves it out, so a parent cycle ends. For example, if A is B's parent
        /// and B is A's, building A adds B, and B's child A returns null.
        /// </summary>
        private DeparmentInfo _GetDepartment(OID departmentID, OID restrictUserGroup, _VALUES antiRecursion)
        {
            if (antiRecursion.ContainsKey(departmentID))
                return null;

            antiRecursion.Add(new[] { departmentID });

            _DEPARTMENT dep;
            DeparmentInfo ret;
            lock (_LockRoot)
            {
                _Load();

                if (departmentID.IsEquals(Schema.DepartmentDictionary.Folder.OID))
                {
                    ret = new DeparmentInfo(Schema.DepartmentDictionary.Folder.OID,
                        Schema.DepartmentDictionary.Folder.OID,
                        _DepartmentsLoader.DepartmentDictionaryName,
                        Schema.DepartmentDictionary.Category.OID);
                    // Top-level departments are those that name themselves as their parent.
                    var subdeps = _Departments
                        .Where(depItem => depItem.Value.DeparmentOID.IsEquals(depItem.Value.ParentDepartmentOID))
                        .OrderBy(depItem => depItem.Value.Name)
                        .Select(depItem => depItem.Value)
                        ;
                    var deps = new List<DeparmentInfo>();
                    foreach (var subdep in subdeps)
                    {
                        var info = _GetDepartment(subdep.DeparmentOID, restrictUserGroup, antiRecursion);
                        if (info != null)
                        {
                            deps.Add(info);
                        }
                    }
                    ret.Departments = deps.ToArray();
                }
                else
                {
                    // Only a directly requested id can miss here, because child ids come from
                    // _Departments itself.
                    if (!_Departments.TryGetValue(departmentID, out dep))
                    {
                        throw new KeyNotFoundException(departmentID.ToStringRepresentation());
                    }

                    ret = new DeparmentInfo(dep.DeparmentOID,
                        dep.ParentDepartmentOID,
                        dep.Name,
                        dep.CategoryID);

                    _USERARR users;
                    // Without a group, every user of the department is listed; with one, only
                    // users whose Groups contains that group.
                    if (restrictUserGroup.IsEmptyOrUnspecified())
                    {
                        users = _Users
                            .Where(usrItem => usrItem.Value.UserDepartmentOID.IsEquals(departmentID))
                            .OrderBy(usrItem => usrItem.Value.Name)
                            .Select(usrItem => usrItem.Value)
                            .ToArray();
                        ret.Users = UserInfoConverter.ToUserInfo(users);
                    }
                    else
                    {
                        users = _Users
                            .Where(usrItem => { return usrItem.Value.UserDepartmentOID.IsEquals(departmentID) && usrItem.Value.Groups.ContainsKey(restrictUserGroup); })
                            .OrderBy(usrItem => usrItem.Value.Name)
                            .Select(usrItem => usrItem.Value)
                            .ToArray();
                        ret.Users = UserInfoConverter.ToUserInfo(users);
                    }

                    // Self-parented departments are excluded, so a top-level department does not
                    // list itself as its own child.
                    var subdeps = _Departments
                        .Where(
                            dep1 => { return dep1.Value.ParentDepartmentOID.IsEquals(departmentID) && !dep1.Value.DeparmentOID.IsEquals(dep1.Value.ParentDepartmentOID); }
                            )
                        .OrderBy(dep1 => dep1.Value.Name)
                        .Select(dep1 => dep1.Value)
                        ;
                    var deps = new List<DeparmentInfo>();
                    foreach (var subdep in subdeps)
                    {
                        var info = _GetDepartment(subdep.DeparmentOID, restrictUserGroup, antiRecursion);
                        if (info != null)
                        {
                            deps.Add(info);
                        }
                    }
                    ret.Departments = deps.ToArray();
                }
            }

            return ret;
        }
        
        /// <summary>
        /// If either dictionary is null, both are fetched again. So if a loader throws after only
        /// _Users is set, the next call retries both.
        /// </summary>
        private void _Load()
        {
            lock (_LockRoot)
            {
                if (_Users != null && _Departments != null)
                    return;

                int tickStart = Environment.TickCount;
                _Users = _UsersLoader.GetUsers();
                _Departments = _DepartmentsLoader.GetDepartments();
                tickStart = Environment.TickCount - tickStart;
                TraceSources.Main.Instance.TraceInformation(string.Format("UsersAndDepartmentsCache2 - cache loaded {0} ms", tickStart));
            }
        }

        /// <summary>
        /// Dropping both references makes the next read reload everything from the loaders.
        /// </summary>
        public void ClearCache()
        {
            lock (_LockRoot)
            {
                _Departments = null;
                _Users = null;
                TraceSources.Main.Instance.TraceInformation("UsersAndDepartmentsCache2 - cache cleared");
            }
        }

        /// <summary>
        /// Sets the cached user's UserOnline flag: a deleted login-time property means offline,
        /// otherwise online. Unknown ids are ignored. The change lives only in the cache until
        /// ClearCache and the next reload replace the entries.
        /// </summary>
        public void UpdateUserOnlineStatus(OID userID, bool loginTimePropertyDeleted)
        {
            lock (_LockRoot)
            {
                _Load();

                _USER users;
                if (!_Users.TryGetValue(userID, out users))
                {
                    return;
                }

                if (loginTimePropertyDeleted)
                {
                    if (users.UserOnline)
                    {
                        users.UserOnline = false;
                    }
                }
                else
                {
                    if (!users.UserOnline)
                    {
                        users.UserOnline = true;
                    }
                }
            }
        }
    }
}
