/*
 * Keeps the accounts handled by _GalviNorUpdater in step with object changes that the base class
 * reports as added, deleted or modified rows. Each handler narrows the affected objects to users,
 * departments or addresses by category and container tag, then passes user OIDs to
 * _GalviNorUpdater.SyncUsers. Box name changes also refresh the certificates and delegates
 * controllers. Removed users or removed addresses lead to deleting accounts by box name, but only
 * when no remaining user still owns an address with that box name. The updater's UserTrackableTags
 * decides which container and property tags count as user changes.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer;
using D = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using M = Dravodor.JalmeZo.ApplicationServer.Messaging;
using FMSchema = Dravodor.JalmeZo.VelveLin.FMSchema;
using OID = DS.OID;
using DS.Events;
using DS;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.VelveLin;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Categories = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Categories;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using SortOrderSet = DS.SortOrderSet;


namespace Dravodor.JalmeZo.VelveLin.UserSynchronization
{
	/// <summary>
	/// Reacts to the row events delivered through the three overrides; the two sibling controllers
	/// are handed in at construction and used only when a box name changes.
	/// </summary>
	sealed class Controller : EventControllerBaseNoSubscribe
	{
		private CertificatesSynchronization.Controller _CertificatesSynchronizationController;
		private DelegatesSynchronization.Controller _DelegatesSynchronizationController;

		private GalviNorUpdater _GalviNorUpdater;

		/// <summary>
		/// The updater is created before the existence check, because the version update run below
		/// is given the same updater instance.
		/// </summary>
		internal Controller(ISession session, CertificatesSynchronization.Controller certificatesSynchronizationController, DelegatesSynchronization.Controller delegatesSynchronizationController)
			: base(session, "UserSynchronization.Controller", TraceSources.Main.Instance)
		{
			_GalviNorUpdater = new GalviNorUpdater(_Session);
			_CertificatesSynchronizationController = certificatesSynchronizationController;
			_DelegatesSynchronizationController = delegatesSynchronizationController;

			// perform some updates here
			bool abcExists = session.ObjectDataManager.GetExistance(M.Schema.GlobalAddressBook.Objects.GlobalAddressBookOID);
			// The version update is started only when the global address book object exists;
			// otherwise construction does nothing beyond storing the fields.
			if (abcExists)
			{
				VersionUpdaterEx versionUpdater = new VersionUpdaterEx(_Session, new VersionUpdaterCallback(), _GalviNorUpdater);
				versionUpdater.StartUpdate();
			}
		}

		/// <summary>
		/// Both arrays are parallel: objectCategoryOIDs[i] is the category of objectOIDs[i]. For
		/// categories [A, B, C] where only B is or inherits from the user category, isUser is
		/// [false, true, false] and only objectOIDs[1] is synchronized.
		/// </summary>
		private void _FilterAndSyncUsers(OID[] objectOIDs, OID[] objectCategoryOIDs)
		{
			bool[] isUser = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(objectCategoryOIDs, Categories.CategoryUserOID.CreateArray(objectCategoryOIDs.Length));
			OIDSet userOIDs = new OIDSet();
			for (int i = 0; i < isUser.Length; ++i)
			{
				if (!isUser[i])
					continue;

				userOIDs.Add(objectOIDs[i]);
			}

			// Returning early avoids calling the updater with an empty array when no object turned
			// out to be a user.
			if (userOIDs.Count == 0) return;

			_SyncronizeUsers(userOIDs.ToArray());
		}

		private void _SyncronizeUsers(OID[] userOIDs)
		{
			_GalviNorUpdater.SyncUsers(userOIDs);
		}

		/// <summary>
		/// Keeps only rows whose container tag is in UserTrackableTags and appends the parent
		/// object and its category to the caller's lists at matching positions, so both lists stay
		/// parallel.
		/// </summary>
		private void _FilterContainerEvents(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, List<OID> objectsOIDs, List<OID> categoryOIDs)
		{
			for (int i = 0; i < parentOIDs.Length; ++i)
			{

				if (!_GalviNorUpdater.UserTrackableTags.ContainsKey(containerTags[i]))
					continue;

				objectsOIDs.Add(parentOIDs[i]);
				categoryOIDs.Add(parentCategoryOIDs[i]);
			}
		}

		/// <summary>
		/// Function that removes galvinor account and all messages stored in it.
		/// Uses boxName to identify the account.
		/// </summary>
		/// <param name="reason">
		/// The fosmail account deleting can be called from different
		/// places in subsciber . For tracing proposes the place where
		/// it is called is marked with this parameter.
		/// </param>
		/// <param name="boxName">identifies the account</param>
		private void _DeleteAccount(string reason, string boxName)
		{
			// Before deleting, searches for any address that still uses this box name, so a box
			// name shared with a remaining user is never removed.
			IObjectDataManager objectDataManager = _Session.ObjectDataManager;

			// check if any user has this account name  any longer
			// address Category restriction
			PropertyRestrictionHelper categoryRestriction =
				new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, FMSchema.Address.Category.OID, relopEQ.ConstVal);

			TableRestrictionHelper addressCategoryRestriction = new TableRestrictionHelper(resProperty.ConstVal, categoryRestriction);
			PropertyRestrictionHelper propertyRestrictionHelper =
				new PropertyRestrictionHelper(FMSchema.Address.Attributes.BoxName.Tag, boxName, relopEQ.ConstVal);
			TableRestrictionHelper boxNameRestriction = new TableRestrictionHelper(resProperty.ConstVal, propertyRestrictionHelper);
			// The filter is the AND of two property restrictions: the object category equals the
			// address category, and the box name equals boxName.
			TableRestrictionHelper filter =
				new TableRestrictionHelper(resAND.ConstVal, new IRestrictionHelper[] { addressCategoryRestriction, boxNameRestriction });

			OID[] oids =
				objectDataManager.GetObjectsInContainers(new TPropertyTag[] { M.Schema.ObjectWithAddresses.AddressHierarchyTag }, filter.GetTableRestriction(), new SortOrderSet());

			string reasonResult;
			if (oids != null && oids.Length != 0)
			{
				// The parents of the matching addresses are their owners; WhatAre returns one
				// identity per owner at the same index.
				OID[] userOIDs = objectDataManager.AccessControlManager.GetParents(oids);

				ActorIdentity[] agentTypes = _Session.AccessControlManager.WhatAre(userOIDs);
                for (int i = 0; i < userOIDs.Length; ++i)
				{
					// The first owner that is a user stops the whole deletion; owners of any other
					// identity do not block it.
					if (agentTypes[i] == ActorIdentity.User)
					{
						string message = string.Format("Active user '{0}' with galvinor box '{1}' found, account will not be removed.", userOIDs[i].ToStringRepresentation(), boxName);
						TraceSources.Main.Instance.TraceInformation(message);
						return;
					}
				}
			}

			// With reason "UserRemoved" the traced text becomes "UserRemoved: " followed by the
			// formatted resource text; with a null or empty reason only the resource text is
			// traced.
			reasonResult = string.Format(Resources.DeleteingAccount, boxName);
			if (!string.IsNullOrEmpty(reason)) { reasonResult = reason + ": " + reasonResult; }
			TraceSources.Main.Instance.TraceInformation(reasonResult);

			_GalviNorUpdater.DeleteAccount(boxName);
		}

        /// <summary>
        /// Receives addresses whose box name property changed, maps them up the address hierarchy
        /// to their owners, and refreshes only owners in the user category.
        /// </summary>
        private void _CheckForBoxNameChange(OIDSet addressesWithChangedMailBoxName)
        {
            var addressOIDsWithChangedMailBoxName = addressesWithChangedMailBoxName.ToArray();

            OID[] userIDs =
                _Session.ObjectDataManager.GetParents(
                    addressOIDsWithChangedMailBoxName,
                    new[] { M.Schema.ObjectWithAddresses.AddressHierarchyTag },
                    default(TableRestriction), true, true);

            // Addresses without a parent produce nothing to update, so the method ends before any
            // category lookup.
            if (userIDs == null || userIDs.Length == 0)
                return;

            bool[] isUserArray = _Session.ObjectDataManager.CategoriesManager.AreObjectsBelongToCategory(userIDs, Categories.CategoryUserOID, true);
            OIDSet userOIDs = new OIDSet();
            for (int i = 0; i < isUserArray.Length; ++i)
            {
                if (isUserArray[i])
                    userOIDs.Add(userIDs[i]);
            }

            if (userOIDs.Count == 0)
                return;

            // The same user array goes to user sync, certificate update and delegate update, in
            // that order.
            OID[] userIDsArray = userOIDs.ToArray();
            _SyncronizeUsers(userIDsArray);
            _CertificatesSynchronizationController.UpdateCertificates(userIDsArray);
            _DelegatesSynchronizationController.UpdateDelegates(userIDsArray);
		}

        /// <summary>
        /// The set maps each suspected department OID to its category; keys and values are read as
        /// two arrays with matching positions.
        /// </summary>
        private void _FilterAndSyncDepartments(OIDSet<OID> suspectedDepartmetsOIDs)
        {
            OID[] objectOIDs = suspectedDepartmetsOIDs.GetKeyArray();
            OID[] objectCategoryOIDs = suspectedDepartmetsOIDs.GetValueArray();
            
            
            // Entries whose category is not the department category and does not inherit from it
            // are dropped here, so callers may pass any object with a changed display name.
            bool[] isCategoryDepartment = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(
                    objectCategoryOIDs,
                    Department.Category.OID.CreateArray(objectOIDs.Length));

            // The list is created only when the first department is found; both null and empty
            // mean there is nothing to synchronize.
            List<OID> departmentList = null;

            for (int i = 0; i < isCategoryDepartment.Length; i++)
            {
                if (!isCategoryDepartment[i]) continue;

                if (departmentList == null)
                {
                    departmentList = new List<OID>();
                }

                departmentList.Add(objectOIDs[i]);
            }


            if (departmentList == null || departmentList.Count == 0) return;

            
            // obtain child departments
            OID[] childrenDepartments =
                _Session.ObjectDataManager.GetChildren(
                    departmentList.ToArray(),
                    new[] { Department.Attributes.Departments.Tag },
                    default(TableRestriction),
                    false);

            if (childrenDepartments != null)
            {
                departmentList.AddRange(childrenDepartments);
            }

            // Employees are found as parents through the Department attribute, meaning every user
            // whose department is in the list is synchronized.
            OID[] userIDs =
                _Session.ObjectDataManager.GetParents(
                    departmentList.ToArray(),
                    new[] { Employee.Attributes.Department.Tag },
                    default(TableRestriction), true, true);

            if (userIDs == null || userIDs.Length == 0) return;

            _SyncronizeUsers(userIDs);
            
		}

		/// <summary>
		/// All arrays are indexed together: entry i describes one row with its parent, container
		/// tag, new object and event.
		/// </summary>
		protected override void _OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, _Event[] events)
		{
            OIDSet<OID> suspectedDepartmetsOIDs = new OIDSet<OID>();

            // add row event array processing
            for (int i = 0; i < parentOIDs.Length; ++i)
            {
                TPropertyTag tag = containerTags[i];
                // A department counts only when it is added under the Departments tag of either a
                // department or the department dictionary, and its own category is exactly the
                // department category.
                if (tag.IsEquals(Department.Attributes.Departments.Tag))
                {
                    if (parentCategoryOIDs[i].IsEquals(Department.Category.OID) || parentCategoryOIDs[i].IsEquals(DepartmentDictionary.Category.OID))
                    {
                        
                        // The added object is a department. Collect it together with its child departments.
                        if (newObjectCategoryOIDs[i].IsEquals(Department.Category.OID))
                        {
                            _GetDepartmentsRecursive(newObjectOIDs[i], suspectedDepartmetsOIDs);
                        }
                    }
                }
            }

            // Departments are synchronized before the user-related rows of the same batch are
            // handled.
            if (suspectedDepartmetsOIDs.Count > 0)
            {
                _FilterAndSyncDepartments(suspectedDepartmetsOIDs);
            }

            List<OID> objectOIDList = new List<OID>();
            List<OID> categoryOIDList = new List<OID>();

            _FilterContainerEvents(parentOIDs, parentCategoryOIDs, containerTags, objectOIDList, categoryOIDList);

            // Rows with an eChildCreated event add the new object itself; the user filter later
            // keeps only those in the user category.
            for (int i = 0; i < events.Length; ++i)
            {
                if (events[i].Info.Discriminator != EventTypeEnum.eChildCreated)
                    continue;

                objectOIDList.Add(newObjectOIDs[i]);
                categoryOIDList.Add(newObjectCategoryOIDs[i]);
            }

            if (objectOIDList.Count == 0)
                return;

            _FilterAndSyncUsers(objectOIDList.ToArray(), categoryOIDList.ToArray());
		}

        /// <summary>
        /// Stores the start department and its direct children with their categories in
        /// departmentsOIDs; later entries overwrite earlier ones with the same key.
        /// </summary>
        private void _GetDepartmentsRecursive(OID startDepartmentID, OIDSet<OID> departmentsOIDs)
        {
            var departmentCategory = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(startDepartmentID);
            departmentsOIDs[startDepartmentID] = departmentCategory;
            
            OID[] childrenOIDs =
                _Session.ObjectDataManager.GetChildren(
                    new OID[] { startDepartmentID },
                    new[] { Department.Attributes.Departments.Tag },
                    default(TableRestriction),
                    false);

            // The children's categories come from one batch call whose result is indexed like
            // childrenOIDs.
            if (childrenOIDs != null && childrenOIDs.Length != 0)
            {
                OID[] departmentCategories = _Session.ObjectDataManager.CategoriesManager.GetObjectsCategory(childrenOIDs);
                for (int i = 0; i < childrenOIDs.Length; i++)
                {
                    departmentsOIDs[childrenOIDs[i]] = departmentCategories[i];
                }
            }
        }

		/// <summary>
		/// Handles three cases in turn: rows in user-tracked containers are synchronized, users
		/// removed outright lose their mail accounts, and addresses removed from owners that no
		/// longer exist lose their accounts.
		/// </summary>
		protected override void _OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, _Event[] events)
		{
			// filter done
			List<OID> objectOIDList = new List<OID>();
			List<OID> categoryOIDList = new List<OID>();

			_FilterContainerEvents(parentOIDs, parentCategoryOIDs, containerTags, objectOIDList, categoryOIDList);

			if (objectOIDList.Count != 0)
			{
				_FilterAndSyncUsers(objectOIDList.ToArray(), categoryOIDList.ToArray());
			}

			// addressIDCategories, addressIDEvents and mapAddressOIDOwner are keyed by the removed
			// address OID; mapOwnerCategory is keyed by the owner OID.
			OIDSet userIDSet = new OIDSet();
			OIDSet<OID> addressIDCategories = new OIDSet<OID>();
			OIDSet<_Event> addressIDEvents = new OIDSet<_Event>();
			OIDSet<OID> mapAddressOIDOwner = new OIDSet<OID>();
			OIDSet<OID> mapOwnerCategory = new OIDSet<OID>();


			for (int i = 0; i < events.Length; ++i)
			{
				if (events[i].Info.Discriminator == EventTypeEnum.eUserRemoved)
				{
					UserRemoved userRemoved = events[i].Info.GetaUserRemoved();
					userIDSet.Add(userRemoved.UserInfo.AgentId);
				}

				// Only removals from the address hierarchy container are collected; the event is
				// kept because it carries the removed object's properties.
				if (events[i].Info.Discriminator == EventTypeEnum.eChildRemoved)
					if (PropertyTag.Equals(containerTags[i], M.Schema.ObjectWithAddresses.AddressHierarchyTag))
					{
						addressIDCategories[objectOIDs[i]] = objectCategoryOIDs[i];
						addressIDEvents[objectOIDs[i]] = events[i];
						mapOwnerCategory[parentOIDs[i]] = parentCategoryOIDs[i];
						mapAddressOIDOwner[objectOIDs[i]] = parentOIDs[i];
					}

			}

            OID[] childs;
            if (userIDSet.Count != 0)
            {
                // Reads the removed users' addresses in the address hierarchy whose address type
                // contains "FMAIL", ignoring case.
                childs = _Session.ObjectDataManager.GetChildren(userIDSet.ToArray(), new[] { M.Schema.ObjectWithAddresses.AddressHierarchyTag }, new TableRestrictionHelper(resContent.ConstVal, new ContentRestrictionHelper(M.Schema.Address.PR_ADDR_TYPE, "FMAIL", flIgnoreCase.ConstVal)).GetTableRestriction());

                if (childs != null && childs.Length != 0)
                {
                    var deletedChildAddresses = _Session.ObjectDataManager.GetProperties(childs, new[] { FMSchema.Address.Attributes.BoxName.Tag });

                    for (int i = 0; i < deletedChildAddresses.Length; ++i)
                    {
                        // Rows whose returned property does not have the box name tag's type are
                        // skipped, so only rows that carry a string box name reach _DeleteAccount.
                        if (deletedChildAddresses[i][0].PropertyTag.Type != FMSchema.Address.Attributes.BoxName.Tag.Type)
                            continue;

                        _DeleteAccount("UserRemoved", deletedChildAddresses[i][0].Value.GetstrVal());
                    }

                    // The removed users' addresses are subtracted from addressIDCategories so the
                    // address pass below does not handle them a second time.
                    Dravodor.TemplateLibrary.Sets.SubtractInto(addressIDCategories, childs);
                }
            }
            if (addressIDCategories.Count == 0) return;

            OID[] ids = Dravodor.TemplateLibrary.Sets.GetKeyArray(addressIDCategories);
            OID[] cats = Dravodor.TemplateLibrary.Sets.GetValueArray(addressIDCategories);

            // The category check is indexed like ids and cats, both taken from
            // addressIDCategories.
            bool[] isAddresses = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(cats, Dravodor.JalmeZo.VelveLin.FMSchema.Address.Category.OID.CreateArray(cats.Length));

            OIDSet<List<string>> mapUserOIDBoxname = new OIDSet<List<string>>();
            for (int i = 0; i < isAddresses.Length; ++i)
            {
                if (!isAddresses[i])
                    continue;

                _Event evt;
                if (!addressIDEvents.TryGetValue(ids[i], out evt))
                    continue;

                ChildRemoved evtData = evt.Info.GetaChildRemoved();

                // The box name is read from the properties carried by the removal event; if none
                // matches, value stays empty and is skipped at deletion time.
                string value = string.Empty;
                OID ownerOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                mapAddressOIDOwner.TryGetValue(ids[i], out ownerOID);
                if (evtData.ObjectProperties != null)
                {
                    for (int c = 0; c < evtData.ObjectProperties.Length; c++)
                    {
                        if (PropertyTag.Equals(evtData.ObjectProperties[c].PropertyTag, FMSchema.Address.Attributes.BoxName.Tag))
                        {
                            value = evtData.ObjectProperties[c].Value.GetstrVal();
                            break;
                        }
                    }
                }

                // Addresses without a known owner are skipped; each owner collects the box names
                // of all its removed addresses.
                if (!ownerOID.IsEmptyOrUnspecified())
                {
                    List<string> ownerBoxNames;
                    if (!mapUserOIDBoxname.TryGetValue(ownerOID, out ownerBoxNames))
                    {
                        ownerBoxNames = new List<string>();
                        mapUserOIDBoxname[ownerOID] = ownerBoxNames;
                    }
                    ownerBoxNames.Add(value);
                }
            }

            if (mapUserOIDBoxname.Count == 0)
                return;

            OID[] users = mapUserOIDBoxname.GetKeyArray();

            // Owner categories are looked up from mapOwnerCategory, filled during the event loop,
            // so they are known even for owners that may already be gone.
            OID[] categories = new OID[users.Length];
            for (int i = 0; i < users.Length; ++i)
            {
                mapOwnerCategory.TryGetValue(users[i], out categories[i]);
            }

            // Here isAddresses holds user checks: owners that are not users are removed from the
            // map.
            isAddresses = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categories, Categories.CategoryUserOID.CreateArray(categories.Length));
            for (int i = 0; i < isAddresses.Length; ++i)
            {
                if (isAddresses[i])
                    continue;

                mapUserOIDBoxname.Remove(users[i]);
            }

            if (mapUserOIDBoxname.Count == 0)
                return;

            users = mapUserOIDBoxname.GetKeyArray();

            // Only owners that no longer exist have their box names deleted; an address removed
            // from an existing user is not handled here.
            bool[] exists = _Session.ObjectDataManager.GetExistance(users);

            for (int i = 0; i < exists.Length; ++i)
            {
                if (exists[i])
                    continue;

                List<string> boxNames = null;
                if (mapUserOIDBoxname.TryGetValue(users[i], out boxNames))
                {
                    foreach (string boxName in boxNames)
                    {
                        // Empty box names are skipped; each remaining one still passes the user
                        // check inside _DeleteAccount.
                        if (!string.IsNullOrEmpty(boxName))
                            _DeleteAccount("Address removed and user not exists", boxName);
                    }
                }
            }
		}

		/// <summary>
		/// modifiedTags[i] lists the changed property tags of objectOIDs[i]; a null entry means no
		/// tags for that object.
		/// </summary>
		protected override void _OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, _Event[] events)
		{
            OIDSet userIds = new OIDSet();
            List<OID> userOIDList = new List<OID>();
            List<OID> catOIDList = new List<OID>();
            OIDSet<OID> suspectedDepartmetsOIDs = new OIDSet<OID>();

			for (int i = 0; i < modifiedTags.Length; ++i)
			{
				if (modifiedTags[i] == null)
					continue;

                for (int t = 0; t < modifiedTags[i].Length; ++t)
                {
                    // Any object with a changed display name is treated as a possible department;
                    // the category filter in _FilterAndSyncDepartments drops the others.
                    if (modifiedTags[i][t].IsEquals(PropertyTags.DisplayName))
                    {
                        suspectedDepartmetsOIDs[objectOIDs[i]] = objectCategoryOIDs[i];
                    }
                    
                    // A box name change marks an address and goes to the owner lookup, so it is
                    // not also treated as a user-tracked tag change.
                    if (PropertyTag.Equals(modifiedTags[i][t], FMSchema.Address.Attributes.BoxName.Tag))
                    {
                        userIds.Add(objectOIDs[i]);
                    }
                    else if (_GalviNorUpdater.UserTrackableTags.ContainsKey(modifiedTags[i][t]))
                    {
                        userOIDList.Add(objectOIDs[i]);
                        catOIDList.Add(objectCategoryOIDs[i]);
                    }
                }
			}

            // The three follow-ups run in this order: tracked user changes, then box name changes,
            // then departments.
            if (userOIDList.Count != 0)
                _FilterAndSyncUsers(userOIDList.ToArray(), catOIDList.ToArray());

            if (userIds.Count != 0)
                _CheckForBoxNameChange(userIds);

            if (suspectedDepartmetsOIDs.Count != 0)
                _FilterAndSyncDepartments(suspectedDepartmetsOIDs);
		}
	}
}
