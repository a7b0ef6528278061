/*
 * Turns container-change notifications from the object data manager into address-book calls.
 * Added, deleted and modified rows are sorted by container tag and by parent and child categories,
 * and the affected user OIDs are gathered into OID-keyed dictionaries used as sets, with every
 * value null. After each scan the sets go to IServerAddressBookManager as CreateUsers, RemoveUsers
 * and UpdateUsers, each called only when its set is non-empty. Address changes also pull in the
 * objects holding the user in their ActingActors container, and department changes are walked down
 * the Departments hierarchy to update every user whose Employee Department value names a reached
 * department.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DS;

namespace Dravodor.FAB.NorleDex.ServerAddressBook
{
    /// <summary>
    /// Keeps no per-call state in fields; each callback builds its own local sets, so the three
    /// callbacks do not depend on one another or on call order.
    /// </summary>
    class ServerAddressBookController : IServerAddressBookController, JalmeZo.ApplicationServer.Utilities.Events.IObjectContainerNotifierEx
    {
        JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager _Obj;
        /// <summary>
        /// Categories manager read once from the data manager in the constructor; OnRowsAdded uses
        /// it for its category inheritance checks.
        /// </summary>
        JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager _Cat;
        /// <summary>
        /// Used through WhatAre to classify OIDs, with results read by the same index as the OIDs
        /// passed in.
        /// </summary>
        JalmeZo.ApplicationServer.AccessControl.IManager _AccessManager;
        /// <summary>
        /// Receives every CreateUsers, RemoveUsers and UpdateUsers call this class makes.
        /// </summary>
        IServerAddressBookManager _ServerAddressBookManager;
        public ServerAddressBookController(JalmeZo.ApplicationServer.ObjectDataManagment.IObjectDataManager obj,
            JalmeZo.ApplicationServer.AccessControl.IManager accessManager,
            IServerAddressBookManager serverAddressBookManager
            )
        {
            // All three collaborators are required; a null one fails construction at once.
            if (obj == null)
                throw new ArgumentNullException("obj");
            if (accessManager == null)
                throw new ArgumentNullException("accessManager");
            if (serverAddressBookManager == null)
                throw new ArgumentNullException("serverAddressBookManager");
            _Obj = obj;
            _AccessManager = accessManager;
            _ServerAddressBookManager = serverAddressBookManager;
            _Cat = obj.CategoriesManager;
        }

        /// <summary>
        /// Creates the set only when the first OID must be stored, so a callback with no matching
        /// rows allocates nothing and its later Count checks skip the manager call; keys compare
        /// through the OID equality comparer, so the same OID stored twice stays one entry.
        /// </summary>
        private void _CreateDictionaryOIDObject(
           ref Dictionary<DS.OID, object> dict)
        {
            if (dict == null)
                dict = new Dictionary<DS.OID, object>(JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
        }
        /// <summary>
        /// OID-to-OID variant used by OnRowsModified to remember each changed object's category for
        /// a later batch inheritance check.
        /// </summary>
        private void _CreateDictionaryOIDOID(
           ref Dictionary<DS.OID, DS.OID> dict)
        {
            if (dict == null)
                dict = new Dictionary<DS.OID, DS.OID>(JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
        }

        #region Implement callback for new objects
        /// <summary>
        /// Reads all six arrays at the same index i, so they must be parallel with at least
        /// containerTags.Length entries; one row may match several of the independent checks below.
        /// </summary>
        public void OnRowsAdded(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
        {
            // createUsers collects new users, updateUsers changed users, updateAdressUsers users
            // whose holders in ActingActors are also updated, updateDepts departments to walk.
            Dictionary<DS.OID, object> createUsers = null, updateUsers = null, updateAdressUsers = null;
            Dictionary<DS.OID, object> updateDepts = null; 
            for (int i = 0; i < containerTags.Length; i++)
            {
                var tag = containerTags[i];
                if (tag.IsEquals(JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer))
                {
                    // A UserContainer row whose parent is not the actors dictionary skips every
                    // remaining check for that row.
                    if (!parentOIDs[i].IsEquals(JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID))
                        continue;

                    _CreateDictionaryOIDObject(ref createUsers);
                    createUsers[newObjectOIDs[i]] = null;
                }

                // Matches only an object of the Address category, or one inheriting from it, added
                // under a user-category parent; the parent user is put in both createUsers and
                // updateAdressUsers.
                if (tag.IsEquals(JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAddresses.AddressHierarchyTag) &&
                    _Cat.IsOrInheritedFrom(newObjectCategoryOIDs[i], JalmeZo.ApplicationServer.Messaging.Schema.Address.CategoryOID) &&
                    _Cat.IsOrInheritedFrom(parentCategoryOIDs[i], JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID))
                {
                    //User was updated - it's address was added
                    _CreateDictionaryOIDObject(ref createUsers);
                    _CreateDictionaryOIDObject(ref updateAdressUsers);
                    createUsers[parentOIDs[i]] = null;
                    updateAdressUsers[parentOIDs[i]] = null;
                }

                // Any of these container tags under a user-category parent marks that parent for
                // update; the category of the added object itself is not checked.
                if (tag.IsEquals(JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.CertificatesContainer) ||

                    //Employee
                    tag.IsEquals(Schema.Employee.Attributes.BusinessPhone.Tag) ||
                    tag.IsEquals(Schema.Employee.Attributes.Organization.Tag) ||
                    tag.IsEquals(Schema.Employee.Attributes.Department.Tag) ||
                    tag.IsEquals(Schema.Employee.Attributes.Position.Tag) ||
                    tag.IsEquals(Schema.Employee.Attributes.Office.Tag)
                    )
                {
                    if (_Cat.IsOrInheritedFrom(parentCategoryOIDs[i], JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID))
                    {
                        //User was updated - it's certificate was added
                        _CreateDictionaryOIDObject(ref updateUsers);
                        updateUsers[parentOIDs[i]] = null;
                    }
                }

                if (tag.IsEquals(JalmeZo.ApplicationServer.AccessControl.Roles.Schema.PropertyTags.ActingActors) &&
                    _Cat.IsOrInheritedFrom(parentCategoryOIDs[i], JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID)
                    )
                {
                    //User was updated - password was added
                    _CreateDictionaryOIDObject(ref updateUsers);
                    updateUsers[parentOIDs[i]] = null;
                }

                // Only a Departments row under a department or the department dictionary, whose
                // new object is exactly of the Department category by IsEquals (not inheritance),
                // starts a department update.
                if (tag.IsEquals(Schema.Department.Attributes.Departments.Tag))
                {
                    if (parentCategoryOIDs[i].IsEquals(Schema.Department.Category.OID) ||
                        parentCategoryOIDs[i].IsEquals(Schema.DepartmentDictionary.Category.OID))
                    {
                        //Department was added
                        if (newObjectCategoryOIDs[i].IsEquals(Schema.Department.Category.OID))
                        {
                            _CreateDictionaryOIDObject(ref updateDepts);
                            // Collects the new department and the children GetChildren returns for
                            // it; deeper levels are reached later by the walk in
                            // _UpdateDepartmentUsers.
                            _GetDepartmentsRecursive(newObjectOIDs[i], updateDepts);
                        }
                     }
                }
            }

            // Calls follow a fixed order: CreateUsers, then UpdateUsers, then the department walk.
            if (createUsers != null && createUsers.Count > 0) _ServerAddressBookManager.CreateUsers(Dravodor.TemplateLibrary.Sets.GetKeyArray(createUsers));

            if (updateAdressUsers != null && updateAdressUsers.Count > 0)
            {
                // Example: an address added under user U gives updateAdressUsers {U}; if object P
                // lists U in its ActingActors container, P is added to updateUsers and updated
                // together with any other changed users.
                DS.OID[] parentOIDsFin = _GetParentUsersOIDs(Dravodor.TemplateLibrary.Sets.GetKeyArray(updateAdressUsers));
                if (parentOIDsFin != null && parentOIDsFin.Length > 0)
                {
                    _CreateDictionaryOIDObject(ref updateUsers);
                    foreach (var obj in parentOIDsFin)
                        updateUsers[obj] = null;
                }
            }

            // A user can be both in createUsers and here, so one change may produce a create and
            // an update for the same OID.
            if (updateUsers != null && updateUsers.Count > 0) _ServerAddressBookManager.UpdateUsers(Dravodor.TemplateLibrary.Sets.GetKeyArray(updateUsers));
            if (updateDepts != null && updateDepts.Count > 0) _UpdateDepartmentUsers(Dravodor.TemplateLibrary.Sets.GetKeyArray(updateDepts));
        }

        /// <summary>
        /// Marks the start department, then adds the OIDs GetChildren returns for its Departments
        /// container; it does not call itself.
        /// </summary>
        private void _GetDepartmentsRecursive(DS.OID startDepartmentID, Dictionary<DS.OID, object> departmentsOIDs)
        {
            departmentsOIDs[startDepartmentID] = null;
            var children = _Obj.GetChildren(new[] { startDepartmentID }, new[] { Schema.Department.Attributes.Departments.Tag }, default(DS.TableRestriction), false);
            if (children != null && children.Length > 0)
                Dravodor.TemplateLibrary.Sets.FillDictionary(departmentsOIDs, children);
        }
        #endregion
        #region Implement callback for deleted objects
        /// <summary>
        /// Loops to parentOIDs.Length, so the other arrays must be at least that long and aligned
        /// by index.
        /// </summary>
        public void OnRowsDeleted(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
        {
            Dictionary<DS.OID, object> removeUsers = null, updateUsers = null, updateAdressUsers = null;

            for (int i = 0; i < parentOIDs.Length; i++)
            {
                if (containerTags[i].IsEquals(JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer))
                {
                    // Only users removed from the actors dictionary's user container are removed
                    // from the address book.
                    if (!parentOIDs[i].IsEquals(JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID))
                        continue;
                    _CreateDictionaryOIDObject(ref removeUsers);
                    removeUsers[objectOIDs[i]] = null;
                }

                // Removing an entry from a user's ActingActors container only updates that user.
                if (containerTags[i].IsEquals(JalmeZo.ApplicationServer.AccessControl.Roles.Schema.PropertyTags.ActingActors) &&
                    _Obj.CategoriesManager.IsOrInheritedFrom(parentCategoryOIDs[i], JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID)
                    )
                {
                    //Password was deleted
                    _CreateDictionaryOIDObject(ref updateUsers);
                    updateUsers[parentOIDs[i]] = null;
                }

                // The address, certificate and employee-tag checks form one else-if chain, so a
                // row matches at most one of them; unlike OnRowsAdded, the deleted object's
                // category is not checked.
                if (containerTags[i].IsEquals(JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAddresses.AddressHierarchyTag))
                {
                    //Address was deleted
                    if (_Obj.CategoriesManager.IsOrInheritedFrom(parentCategoryOIDs[i], JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID))
                    {
                        _CreateDictionaryOIDObject(ref updateUsers);
                        _CreateDictionaryOIDObject(ref updateAdressUsers);
                        updateUsers[parentOIDs[i]] = null;
                        updateAdressUsers[parentOIDs[i]] = null;                       
                    }
                }
                else if (containerTags[i].IsEquals(JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.CertificatesContainer))
                {
                    //Certificate was deleted
                    if (_Obj.CategoriesManager.IsOrInheritedFrom(parentCategoryOIDs[i], JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID))
                    {
                        _CreateDictionaryOIDObject(ref updateUsers);
                        updateUsers[parentOIDs[i]] = null;
                    }
                }

                    //Employee
                else if (containerTags[i].IsEquals(Schema.Employee.Attributes.BusinessPhone.Tag) ||
                    containerTags[i].IsEquals(Schema.Employee.Attributes.Organization.Tag) ||
                    containerTags[i].IsEquals(Schema.Employee.Attributes.Department.Tag) ||
                    containerTags[i].IsEquals(Schema.Employee.Attributes.Position.Tag) ||
                    containerTags[i].IsEquals(Schema.Employee.Attributes.Office.Tag)
                    )
                {
                    if (_Obj.CategoriesManager.IsOrInheritedFrom(parentCategoryOIDs[i], JalmeZo.ApplicationServer.AccessControl.Schema.Categories.CategoryUserOID))
                    {
                        _CreateDictionaryOIDObject(ref updateUsers);
                        updateUsers[parentOIDs[i]] = null;                       
                    }
                }
            }
            // Removal runs before updates; the ActingActors expansion below adds only to
            // updateUsers.
            if (removeUsers != null && removeUsers.Count > 0) _ServerAddressBookManager.RemoveUsers(Dravodor.TemplateLibrary.Sets.GetKeyArray(removeUsers));
            if (updateAdressUsers != null && updateAdressUsers.Count > 0)
            {
                // The users who lost an address are expanded to the objects holding them in
                // ActingActors, and those objects join updateUsers.
                DS.OID[] parentOIDsFin = _GetParentUsersOIDs(Dravodor.TemplateLibrary.Sets.GetKeyArray(updateAdressUsers));
                if (parentOIDsFin != null && parentOIDsFin.Length > 0)
                {
                    _CreateDictionaryOIDObject(ref updateUsers);
                    foreach (var obj in parentOIDsFin)
                        updateUsers[obj] = null;
                }
            }

            if (updateUsers != null && updateUsers.Count > 0) _ServerAddressBookManager.UpdateUsers(Dravodor.TemplateLibrary.Sets.GetKeyArray(updateUsers));

        }
        #endregion
        #region Implement callback for modified objects
        /// <summary>
        /// Handles property changes: users are checked by their own tags, other objects as possible
        /// addresses, certificates or departments, which are then traced back to their owning
        /// users.
        /// </summary>
        public void OnRowsModified(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
        {
            Dictionary<DS.OID, DS.OID> updateUserAddresses = null;
            Dictionary<DS.OID, DS.OID> updateCertificates = null;
            Dictionary<DS.OID, object> updateAdressUsers = null;
            Dictionary<DS.OID, object> updateDepts = null;
            // One WhatAre call for all objects; actorIdentities[i] belongs to objectOIDs[i].
            JalmeZo.ApplicationServer.AccessControl.ActorIdentity[] actorIdentities = _AccessManager.WhatAre(objectOIDs);
            for (int i = 0; i < objectOIDs.Length; i++)
            {
                if (actorIdentities[i] == JalmeZo.ApplicationServer.AccessControl.ActorIdentity.User)
                {
                    //User was modified
                    for (int j = 0; j < modifiedTags[i].Length; j++)
                    {
                        // One user tag is enough; the break stops scanning that user's remaining
                        // tags.
                        if (TagsHelper.IsUsersTag(modifiedTags[i][j]))
                        {
                            _CreateDictionaryOIDObject(ref updateAdressUsers);
                            updateAdressUsers[objectOIDs[i]] = null;
                            break;
                        }
                    }
                }
                else
                {
                    // Stops at the first tag that is a certificate or address tag, certificate
                    // tested first for each tag, so an object goes into at most one of the two
                    // maps; e.g. tags [addressTag, certTag] put it only into updateUserAddresses.
                    for (int j = 0; j < modifiedTags[i].Length; j++)
                    {
                        if (TagsHelper.IsCertificateTag(modifiedTags[i][j]))
                        {
                            //Certifcate was modified
                            _CreateDictionaryOIDOID(ref updateCertificates);
                            updateCertificates[objectOIDs[i]] = objectCategoryOIDs[i];
                            break;
                        }
                        if (TagsHelper.IsAddressTag(modifiedTags[i][j]))
                        {
                            //Address was modified
                            _CreateDictionaryOIDOID(ref updateUserAddresses);
                            updateUserAddresses[objectOIDs[i]] = objectCategoryOIDs[i];
                            break;
                        }
                    }

                    // Independent of the loop above; only objects exactly of the Department
                    // category with a department tag change are walked.
                    if (objectCategoryOIDs[i].IsEquals(Schema.Department.Category.OID))
                    {
                        for (int j = 0; j < modifiedTags[i].Length; j++)
                        {
                            if (TagsHelper.IsDepartmentTag(modifiedTags[i][j]))
                            {
                                _CreateDictionaryOIDObject(ref updateDepts);
                                updateDepts[objectOIDs[i]] = null;
                                break;
                            }
                        }
                    }
                }
            }
            #region Update users' address containers
            // Example: object A of a category inheriting from Address changes; its parent under
            // AddressHierarchyTag is user U, so U is updated, plus every object listing U in
            // ActingActors.
            if (updateUserAddresses != null && updateUserAddresses.Count > 0)
            {
                List<DS.OID> userOIDs = new List<DS.OID>();
                List<DS.TPropertyTag> tags = new List<DS.TPropertyTag>();
                var values = Dravodor.TemplateLibrary.Sets.GetValueArray(updateUserAddresses);
                var keys = Dravodor.TemplateLibrary.Sets.GetKeyArray(updateUserAddresses);
                // Batch inheritance check: a same-length array filled with the Address category is
                // built, and the bool results line up with values and keys.
                var isOrInherited = _Obj.CategoriesManager.IsOrInheritedFrom(values, values.Select(item => (DS.OID)JalmeZo.ApplicationServer.Messaging.Schema.Address.CategoryOID).ToArray());

                for (int i = 0; i < values.Length; i++)
                {
                    if (isOrInherited[i])
                    {
                        //Address at the user is modified
                        userOIDs.Add(keys[i]);
                        // Tags are added in step with userOIDs, one AddressHierarchyTag per
                        // address, as GetParents expects.
                        tags.Add((DS.TPropertyTag)JalmeZo.ApplicationServer.Messaging.Schema.ObjectWithAddresses.AddressHierarchyTag);
                    }
                }

                if (userOIDs.Count > 0)
                {
                    // Each address is looked up under the AddressHierarchyTag container, one tag
                    // per OID. Only direct parents are returned.
                    var parentOIDs = _Obj.GetParents(userOIDs.ToArray(), tags.ToArray(), default(DS.TableRestriction), true, false);
                    if (parentOIDs != null && parentOIDs.Length > 0)
                    {
                        // Reuses actorIdentities, now aligned with parentOIDs instead of
                        // objectOIDs.
                        actorIdentities = _AccessManager.WhatAre(parentOIDs);
                        Dictionary<DS.OID, object> parentDict = new Dictionary<DS.OID, object>(JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
                        for (int i = 0; i < actorIdentities.Length; i++)
                        {

                            if (actorIdentities[i] == JalmeZo.ApplicationServer.AccessControl.ActorIdentity.User)
                            {
                                _CreateDictionaryOIDObject(ref updateAdressUsers);
                                updateAdressUsers[parentOIDs[i]] = null;
                                // parentDict holds only the user parents, so _GetParentUsersOIDs
                                // is asked about users alone.
                                parentDict[parentOIDs[i]] = null;
                            }
                        }

                        var parentUserOIDs = _GetParentUsersOIDs(Dravodor.TemplateLibrary.Sets.GetKeyArray(parentDict));
                        if(parentUserOIDs != null && parentUserOIDs.Length > 0)
                        {
                            _CreateDictionaryOIDObject(ref updateAdressUsers);
                            foreach (var item in parentUserOIDs)
                                updateAdressUsers[item] = null;                    
                        }
                    }
                }
            }
            #endregion
            #region Update users' certificate containers
            // Same pattern for certificates: keep objects whose category is or inherits from the
            // Certificate category, find their parents under CertificatesContainer, and update
            // those parents that are users.
            if (updateCertificates != null && updateCertificates.Count > 0)
            {
                List<DS.OID> parOIDs = new List<DS.OID>();
                List<DS.TPropertyTag> tags = new List<DS.TPropertyTag>();
                var values = Dravodor.TemplateLibrary.Sets.GetValueArray(updateCertificates);
                var keys = Dravodor.TemplateLibrary.Sets.GetKeyArray(updateCertificates);
                var isOrInherited = _Obj.CategoriesManager.IsOrInheritedFrom(values, DS.OIDExtensions.CreateArray(JalmeZo.ApplicationServer.Encryption.Schema.Certificate.Category.OID, values.Length));
                for (int i = 0; i < values.Length; i++)
                {
                    if (isOrInherited[i])
                    {
                        //Certificate at the user is modified
                        parOIDs.Add(keys[i]);
                        tags.Add(JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.CertificatesContainer);
                    }
                }

                if (parOIDs.Count > 0)
                {
                    var userOIDs = _Obj.GetParents(parOIDs.ToArray(), tags.ToArray(), default(DS.TableRestriction), true, false);
                    actorIdentities = _AccessManager.WhatAre(userOIDs);
                    // The set is created before the loop even if no parent is a user; the Count
                    // check at the end then skips the call.
                    _CreateDictionaryOIDObject(ref updateAdressUsers);
                    for (int i = 0; i < actorIdentities.Length; i++)
                    {
                        if (actorIdentities[i] == JalmeZo.ApplicationServer.AccessControl.ActorIdentity.User)
                        {
                            updateAdressUsers[userOIDs[i]] = null;
                        }
                    }
                }
            }
            #endregion

            // Here updateAdressUsers is the only user set, holding changed users, address owners,
            // their ActingActors holders and certificate owners.
            if (updateAdressUsers != null && updateAdressUsers.Count > 0) _ServerAddressBookManager.UpdateUsers(Dravodor.TemplateLibrary.Sets.GetKeyArray(updateAdressUsers));
            if (updateDepts != null && updateDepts.Count > 0) _UpdateDepartmentUsers(Dravodor.TemplateLibrary.Sets.GetKeyArray(updateDepts));
        }

        /// <summary>
        /// Walks all given departments with one shared visited set and makes a single UpdateUsers
        /// call for all users found.
        /// </summary>
        private void _UpdateDepartmentUsers(DS.OID[] departments)
        {
            var usersToUpdate = new Dictionary<DS.OID, object>(JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            // Example: with D1 > D2 > D3 and input [D2, D3], D2 is visited, then D3 as its child;
            // the input D3 is then skipped because passedDeps has it.
            var passedDeps = new Dictionary<DS.OID, object>(JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);
            foreach (var department in departments)
                _GetUpdateDepartmentUsers(department, usersToUpdate, passedDeps);
            if (usersToUpdate.Count > 0) _ServerAddressBookManager.UpdateUsers(Dravodor.TemplateLibrary.Sets.GetKeyArray(usersToUpdate));
        }
        /// <summary>
        /// Depth-first: marks the department visited before recursing, so a department reached
        /// twice, or a cycle in Departments, is handled once; recursion depth follows the
        /// department nesting depth.
        /// </summary>
        private void _GetUpdateDepartmentUsers(DS.OID department, Dictionary<DS.OID, object> usersToUpdate, Dictionary<DS.OID, object> passedDeps)
        {
            if (passedDeps.ContainsKey(department))
                return;
            passedDeps[department] = null;
            // Users of this department go into usersToUpdate before its children are walked;
            // duplicates across departments collapse in the set.
            var users = _GetDepartmentUsers(department);
            if (users != null && users.Length > 0)
                Dravodor.TemplateLibrary.Sets.FillDictionary(usersToUpdate, users);

            var childDepartments = _Obj.GetChildren(department, Schema.Department.Attributes.Departments.Tag);
            if (childDepartments != null && childDepartments.Length > 0)
            {
                foreach (var dep in childDepartments)
                    _GetUpdateDepartmentUsers(dep, usersToUpdate, passedDeps);
            }
        }

        /// <summary>
        /// Returns the actors dictionary's users whose Employee Department property equals
        /// departmentID, using a single equality property restriction.
        /// </summary>
        DS.OID[] _GetDepartmentUsers(DS.OID departmentID)
        {
            return _Obj.GetChildren(new[] { JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID }, new[] { JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer },
                                new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(
                                DS.resProperty.ConstVal,
                        new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(Schema.Employee.Attributes.Department.Tag, departmentID,
                        DS.relopEQ.ConstVal)).GetTableRestriction()
                        );
        }
        #endregion

        /// <summary>
        /// Returns null for null or empty input, which callers check; otherwise asks GetParents for
        /// the objects that hold these users in their ActingActors container, one ActingActors tag
        /// per user in step with userOIDs.
        /// </summary>
        DS.OID[] _GetParentUsersOIDs(DS.OID[] userOIDs)
        {
            if (userOIDs == null || userOIDs.Length == 0)
                return null;
            return _Obj.GetParents(userOIDs, userOIDs.Select(user => (DS.TPropertyTag)JalmeZo.ApplicationServer.AccessControl.Roles.Schema.PropertyTags.ActingActors).ToArray(), default(DS.TableRestriction), true, false);
        }
    }
}
