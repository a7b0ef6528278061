/*
 * Sets up and finds per-owner home folders ("entry points") in the object store, and keeps the
 * folder links of department members current. CommonSettings reads the two root folder IDs from
 * the common-objects record, loading them once on first use. EntryPointCreator and its user
 * subclass create a folder under that root and stamp it with the owner's OID string.
 * EntryPointFind later locates the folder by searching for that same string. UpgradeLinkedObject
 * writes the string onto folders that lack it. DepartmentPropertyChangeManager pairs a user's
 * department-link set and removal events to move department folder links in the user's home
 * folder.
 */
using System;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.DepartmentManagement2;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.EntryPoint;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ThreadManagement;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using HomeFolder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.HomeFolders.Schema.HomeFolder;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.EntryPoint
{
    #region CommonSettings

    /// <summary>
    /// Exposes the users' and departments' home-folder roots, read from the common-objects record.
    /// The record is read only on the first property access.
    /// </summary>
    internal class CommonSettings : ICommonSettings
    {
        public CommonSettings(IObjectDataManager obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            _Obj = obj;
        }


        /// <summary>
        /// Fills both root fields under _LockRoot, so concurrent first callers do only one read.
        /// _Loaded is set last: if the record is missing and ObjectNotExists is thrown, the next
        /// access tries again. Results come back in the order of _COMMONT_OBJ_TAGS, and each one is
        /// checked against its expected tag. A root whose tag does not match keeps its default OID,
        /// which EntryPointFind rejects with IsEmptyOrUnspecified.
        /// </summary>
        private void _Load()
        {
            lock (_LockRoot)
            {
                if (_Loaded)
                    return;
                //
                var props = _Obj.GetProperties(JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.CommonObjectsOID, _COMMONT_OBJ_TAGS);
                if (props == null)
                    throw new ObjectNotExists("CommonObjects: " + JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.CommonObjectsOID.ToStringRepresentation());
                //
                if (props[0].PropertyTag.IsEquals(CommonObjects.Attributes.EmployeesFoldersRoot.Tag))
                    _UsersHomeFoldersRoot = props[0].Value.GetoidVal();
                //
                if (props[1].PropertyTag.IsEquals(CommonObjects.Attributes.DepartmentsFoldersRoot.Tag))
                    _DepartmentsHomeFoldersRoot = props[1].Value.GetoidVal();
                //
                _Loaded = true;
            }
        }

        #region ICommonSettings Members

        /// <summary>
        /// Each getter calls _Load first, so callers never see the fields before the load has been
        /// tried.
        /// </summary>
        public OID UsersHomeFoldersRoot
        {
            get
            {
                _Load();
                return _UsersHomeFoldersRoot;
            }
        }


        public OID DepartmentsHomeFoldersRoot
        {
            get
            {
                _Load();
                return _DepartmentsHomeFoldersRoot;
            }
        }

        #endregion


        /// <summary>
        /// Read and written only inside the lock in _Load. After it becomes true, the settings are
        /// never reloaded for the life of this instance.
        /// </summary>
        bool _Loaded = false;
        readonly object _LockRoot = new object();
        IObjectDataManager _Obj;
        //
        OID _UsersHomeFoldersRoot;
        OID _DepartmentsHomeFoldersRoot;
        //
        static readonly TPropertyTag[] _COMMONT_OBJ_TAGS = new TPropertyTag[] {
            CommonObjects.Attributes.EmployeesFoldersRoot.Tag,
            CommonObjects.Attributes.DepartmentsFoldersRoot.Tag
        };
    }

    #endregion
    #region EntryPointCreator

    /// <summary>
    /// Makes a home folder for an owner under the root named in the common objects. It either
    /// copies the template's default entry-point folder or creates an empty folder. The virtual
    /// members choose which root tag, template tag and error text are used; this base uses the
    /// department ones.
    /// </summary>
    internal class EntryPointCreator : IEntryPointCreator
    {
        /// <summary>
        /// A property value whose discriminator equals this constant is treated as absent, and the
        /// code takes its fallback branch.
        /// </summary>
        const int _VT_ERROR = 10;

        public EntryPointCreator(IObjectDataManager obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            _Obj = obj;
        }

        #region Utility

        /// <summary>
        /// Overridden by EntryPointCreatorForUser so the same creation steps serve users instead of
        /// departments.
        /// </summary>
        protected virtual string _ErrorIfEntryPointRootNotSpecified
        {
            get
            {
                return Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.DepartmentManagementDepartmentFoldersRootNotFound;
            }
        }

        protected virtual TPropertyTag _TagToGetEntryPointRootOID
        {
            get
            {
                return CommonObjects.Attributes.DepartmentsFoldersRoot.Tag;
            }
        }

        protected virtual TPropertyTag _TemplateDefaultEntryPointFolderTag
        {
            get
            {
                return DepartmentTemplate.Attributes.DefaultEntryPointFolder.Tag;
            }
        }

        #endregion
        #region IEntryPointCreator Members

        /// <summary>
        /// If the display-name property has the _VT_ERROR discriminator, the owner's OID string is
        /// used as the name, so the folder always gets a display name.
        /// </summary>
        public OID CreateEntryPoint(OID ownerOID, OID templateOID, ObjectProperty displayNameProperty)
        {
            string displayName;
            if (displayNameProperty.Value.Discriminator == _VT_ERROR)
                displayName = ownerOID.ToStringRepresentation();
            else
                displayName = displayNameProperty.Value.GetstrVal();
            return CreateEntryPoint(ownerOID, templateOID, displayName);
        }

        /// <summary>
        /// Reads the root tag from the common objects and the default-folder tag from the template
        /// in one batched call. Result [0] belongs to the common objects and [1] to the template,
        /// each holding a single property. Either object missing throws ObjectNotExists. An unset
        /// root throws with the subclass's message. In both branches, LinkedObjectIdentifier is set
        /// to ownerOID's string form, which FindUserHomeFolder later searches for.
        /// </summary>
        public OID CreateEntryPoint(OID ownerOID, OID templateOID, string displayName)
        {
            var propsToGet = _Obj.GetProperties(
                new OID[] { Schema.Objects.CommonObjectsOID, templateOID },
                new TPropertyTag[][] {
                    new TPropertyTag[] { _TagToGetEntryPointRootOID },
                    new TPropertyTag[] { _TemplateDefaultEntryPointFolderTag }
                }
                );
            //
            if (propsToGet[0] == null)
                throw new ObjectNotExists(Schema.Objects.CommonObjectsOID.ToStringRepresentation());
            // Checked only after the common objects, so when both are missing the common-objects
            // error is the one reported.
            if (propsToGet[1] == null)
                throw new ObjectNotExists("templateOID: " + templateOID.ToStringRepresentation());
            //
            if (propsToGet[0][0].Value.Discriminator == _VT_ERROR)
                throw new ApplicationException(_ErrorIfEntryPointRootNotSpecified);
            //
            var homePropToSet = Converters.Properties.ObjectPropertyBuilder.Create(ownerOID.ToStringRepresentation(), HomeFolder.Attributes.LinkedObjectIdentifier.Tag);
            OID newEntryPointOID;
            // With no default folder on the template, a new plain folder is created. Otherwise the
            // template's folder is copied, and display name and link are set on the copy
            // afterwards.
            if (propsToGet[1][0].Value.Discriminator == _VT_ERROR)
            {
                var entryPointRouteOID = propsToGet[0][0].Value.GetoidVal();
                var createProperties = new ObjectProperty[] {
                    Converters.Properties.ObjectPropertyBuilder.Create(displayName, JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName),
                    Converters.Properties.ObjectPropertyBuilder.Create(Folder.Category.OID, JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID),
                    homePropToSet
                };
                // Created as a child under the root's Folders property, in one call that carries
                // the display name, the Folder category and the owner link.
                newEntryPointOID = _Obj.CreateObject(entryPointRouteOID, Folder.Attributes.Folders.Tag, createProperties);
            }
            else
            {
                // Copies one source (the template's default folder) into one destination (the
                // root) under Folders. The new OID is taken from the first entry of the first
                // result group.
                newEntryPointOID = _Obj.CopyObjects(
                    new OID[][] { new OID[] { propsToGet[1][0].Value.GetoidVal() } },
                    new OID[] { propsToGet[0][0].Value.GetoidVal() },
                    new TPropertyTag[] { Folder.Attributes.Folders.Tag },
                    (TPropertyTag[])null)[0][0];
                //set home folder
                var setProperties = new ObjectProperty[] {
                    Converters.Properties.ObjectPropertyBuilder.Create(displayName, JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName),
                    homePropToSet
                };
                // The copy carries the template folder's own properties, so the name and owner
                // link are overwritten here.
                _Obj.SetProperties(newEntryPointOID, setProperties);
            }
            //make PostProcessor etc work
            _PostProcessEntryPoint(ownerOID, newEntryPointOID);
            return newEntryPointOID;
        }

        #endregion

        /// <summary>
        /// Called after the folder exists and is linked. The base does nothing; the user subclass
        /// grants access rights here.
        /// </summary>
        protected virtual void _PostProcessEntryPoint(OID ownerOID, OID entryPointID) { }

        readonly protected IObjectDataManager _Obj;
    }

    #region For User

    /// <summary>
    /// Uses the employees' root, the employee template's default folder and the employee error
    /// message.
    /// </summary>
    internal class EntryPointCreatorForUser : EntryPointCreator
    {
        public EntryPointCreatorForUser(IObjectDataManager obj) : base(obj) { }

        #region Utility

        protected override string _ErrorIfEntryPointRootNotSpecified
        {
            get
            {
                return Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.EmployeeManagementEmployeesFoldersRootNotFound;
            }
        }

        protected override TPropertyTag _TagToGetEntryPointRootOID
        {
            get
            {
                return CommonObjects.Attributes.EmployeesFoldersRoot.Tag;
            }
        }

        protected override TPropertyTag _TemplateDefaultEntryPointFolderTag
        {
            get
            {
                return EmployeeTemplate.Attributes.DefaultEntryPointFolder.Tag;
            }
        }

        #endregion

        /// <summary>
        /// Gives the owner every listed right on the new folder by allowing each one in the ACL.
        /// The aclFields mask names the same seven fields, and SetACL is passed that mask so those
        /// fields are the ones applied.
        /// </summary>
        protected override void _PostProcessEntryPoint(OID ownerOID, OID entryPointOID)
        {
            var acl = new ApplicationServer.ObjectDataManagment.AccessControl.ACL();
            acl.Modify = JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed;
            acl.ChangeOwner = JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed;
            acl.CreateChildren = JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed;
            acl.Delete = JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed;
            acl.DeleteChildren = JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed;
            acl.Read = JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed;
            acl.ModifyAccessRights = JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed;
            //
            var aclFields =
                JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields.Read |
                JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields.Modify |
                JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields.Delete |
                JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields.DeleteChildren |
                JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields.CreateChildren |
                JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields.ChangeOwner |
                JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields.ModifyAccessRights;
            _Obj.AccessControlManager.SetACL(entryPointOID, ownerOID, acl, aclFields);
        }
    }

    #endregion

    #endregion
    #region EntryPointFind

    /// <summary>
    /// Looks up a user's home folder by its owner link rather than by a stored reference.
    /// </summary>
    internal class EntryPointFind: IEntryPointFind
    {
        /// <summary>
        /// Table type passed to the restriction helper when filtering children.
        /// </summary>
        const int _TABLE_TYPE_CONTENT = 4;

        public EntryPointFind(ICommonSettings commonSettings, IObjectDataManager obj)
        {
            if (commonSettings == null)
                throw new ArgumentNullException("commonSettings");
            if (obj == null)
                throw new ArgumentNullException("obj");
            _CommonSettings = commonSettings;
            _Obj = obj;
        }

        #region IEntryPointFind Members

        /// <summary>
        /// Searches only the direct Folders children of the users' root. It filters on
        /// LinkedObjectIdentifier equal to the user's OID string, the same form CreateEntryPoint
        /// and the upgrade write. No match returns Converters.OID.Unspecified rather than throwing.
        /// Two or more matches throw, because the link must be unique.
        /// </summary>
        public OID FindUserHomeFolder(OID userID)
        {
            var homeRootID = _CommonSettings.UsersHomeFoldersRoot;
            // The root comes from CommonSettings, so a missing common-objects record surfaces here
            // as ObjectNotExists on first use.
            if (homeRootID.IsEmptyOrUnspecified())
                throw new ApplicationException("homeRootID: " + homeRootID.ToStringRepresentation());
            var itemRest = new Converters.Restrictions.PropertyRestrictionHelper(
                HomeFolder.Attributes.LinkedObjectIdentifier.Tag,
                userID.ToStringRepresentation(), DS.relopEQ.ConstVal);
            var restr = new Converters.Restrictions.TableRestrictionHelper(_TABLE_TYPE_CONTENT, new Converters.Restrictions.IRestrictionHelper[] { itemRest });
            var objIDs = _Obj.GetChildren(new OID[] { homeRootID }, new TPropertyTag[] { Folder.Attributes.Folders.Tag }, restr);
            if (objIDs == null || objIDs.Length == 0)
                return Converters.OID.Unspecified;
            if (objIDs.Length > 1)
                throw new ApplicationException("Found more than one home folder for user: " + userID.ToStringRepresentation());
            return objIDs[0];
        }

        #endregion


        readonly ICommonSettings _CommonSettings;
        IObjectDataManager _Obj;
    }

    #endregion
}

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.EntryPoint
{
    #region Upgrade

    /// <summary>
    /// One-time migration that writes the owner link onto existing department and user home
    /// folders. Each root is marked with a version property once it is done, so later runs skip it.
    /// </summary>
    internal class UpgradeLinkedObject
    {
        const int _VERSION = 1;
        /// <summary>
        /// Owners are read in batches of this size; for example, 60 owners are handled as 25, 25
        /// and 10.
        /// </summary>
        const int _BLOCK = 25;

        #region Architecture

        public UpgradeLinkedObject(IObjectDataManager obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            _Obj = obj;
        }

        #endregion

        /// <summary>
        /// Handles departments, then users, each only if its root tag is present and its root is
        /// not yet marked. A root is marked even when it has no owners, so an empty dictionary is
        /// not scanned again. Any exception is traced and swallowed, so start-up continues. A
        /// failure in the department pass also skips the user pass for this run.
        /// </summary>
        public void Upgrade()
        {
            try
            {
                var props = _Obj.GetProperties(ApplicationServer.ObjectDataManagment.Schema.Objects.CommonObjectsOID, new TPropertyTag[] {
                    CommonObjects.Attributes.DepartmentsFoldersRoot.Tag,
                    CommonObjects.Attributes.EmployeesFoldersRoot.Tag,
                });
                // No common-objects record means there is nothing to upgrade.
                if (props == null)
                    return;
                if (props[0].PropertyTag.IsEquals(CommonObjects.Attributes.DepartmentsFoldersRoot.Tag))
                {
                    var departmentFoldersRoot = props[0].Value.GetoidVal();
                    if (_UpdateRequired(departmentFoldersRoot))
                    {
                        var departmentIDs = _Obj.GetChildren(DepartmentDictionary.Folder.OID, DepartmentDictionary.Attributes.AllDepartments.Tag);
                        if (departmentIDs != null && departmentIDs.Length > 0)
                        {
                            TraceSources.Main.Instance.TraceInformation("Upgrading home folders for departments...");
                            _ApplyOIDToHomeFolders(departmentIDs, Department.Attributes.Folder.Tag);
                            TraceSources.Main.Instance.TraceInformation("Upgrading home folders for departments - done");
                        }
                        _SetVersion(departmentFoldersRoot);
                    }
                }
                if (props[1].PropertyTag.IsEquals(CommonObjects.Attributes.EmployeesFoldersRoot.Tag))
                {
                    var usersFoldersRoot = props[1].Value.GetoidVal();
                    if (_UpdateRequired(usersFoldersRoot))
                    {
                        // Users are listed from the actors dictionary's user container. Their home
                        // folders are read through the UserEntryPoint tag, not the employee
                        // template tag.
                        var userIDs = _Obj.GetChildren(ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer);
                        if (userIDs != null && userIDs.Length > 0)
                        {
                            TraceSources.Main.Instance.TraceInformation("Upgrading home folders for users...");
                            _ApplyOIDToHomeFolders(userIDs, ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint);
                            TraceSources.Main.Instance.TraceInformation("Upgrading home folders for users - done");
                        }
                        _SetVersion(usersFoldersRoot);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceSources.Main.Instance.TraceError(ex.ToString());
            }
        }


        /// <summary>
        /// Splits owners into _BLOCK-sized batches for _ApplyProp. One processedHomes set is shared
        /// across all batches, so a home folder used by owners in different batches is linked only
        /// once. Empty input throws, although both callers already check the length.
        /// </summary>
        private void _ApplyOIDToHomeFolders(OID[] ownerIds, TPropertyTag homeFolderTag)
        {
            if (ownerIds == null || ownerIds.Length == 0)
                throw new ArgumentNullException("ownerIds");
            JalmeZo.ApplicationServer.Utilities.TemplateLibrary.OIDSet processedHomes = new JalmeZo.ApplicationServer.Utilities.TemplateLibrary.OIDSet();
            var buf = new System.Collections.Generic.List<OID>(_BLOCK);
            foreach (var ownerID in ownerIds)
            {
                buf.Add(ownerID);
                // The buffer is flushed whenever it reaches _BLOCK, and the remainder is flushed
                // after the loop.
                if (buf.Count == _BLOCK)
                {
                    _ApplyProp(buf.ToArray(), homeFolderTag, processedHomes);
                    buf.Clear();
                }
            }
            if (buf.Count > 0)
                _ApplyProp(buf.ToArray(), homeFolderTag, processedHomes);
        }

        /// <summary>
        /// Reads each owner's home-folder OID in one batch. It then reads each home folder's link
        /// one at a time and queues a write only for folders that lack the link. Folders that
        /// already have a link are left as they are, so rerunning the upgrade does not overwrite
        /// them. The queued links are written in a single SetProperties call.
        /// </summary>
        private void _ApplyProp(OID[] ownerIds, TPropertyTag homeFolderTag, JalmeZo.ApplicationServer.Utilities.TemplateLibrary.OIDSet processedHomes)
        {
            var propsOwner = _Obj.GetProperties(ownerIds, new TPropertyTag[] { homeFolderTag });
            var homeIDsToUpdate = new System.Collections.Generic.List<OID>(ownerIds.Length);
            var homePropertiesToUpdate = new System.Collections.Generic.List<ObjectProperty[]>(ownerIds.Length);
            //
            TraceSources.Main.Instance.TraceInformation(string.Format("_ApplyProp start for {0} objects", ownerIds.Length));
            for (int i = 0; i < ownerIds.Length; i++)
            {
                var pOwner = propsOwner[i];
                // A null entry means the owner object was not found; it is skipped without a
                // trace.
                if (pOwner == null)
                    continue;
                //
                var ownerID = ownerIds[i];
                // Owners without the home-folder property are skipped.
                if (pOwner[0].PropertyTag.IsEquals(homeFolderTag))
                {
                    var homeFolderID = pOwner[0].Value.GetoidVal();
                    //
                    var pHome = _Obj.GetProperties(homeFolderID, new TPropertyTag[] { HomeFolder.Attributes.LinkedObjectIdentifier.Tag });
                    // A home folder that is referenced but does not exist is traced and skipped.
                    if (pHome == null)
                    {
                        TraceSources.Main.Instance.TraceError("ownerId: " + ownerID.ToStringRepresentation() + " - homeFolderID not exists: " + homeFolderID.ToStringRepresentation());
                    }
                    else
                    {
                        // The link is written only when the property is absent, so existing links,
                        // even ones for other owners, are not changed.
                        if (!pHome[0].PropertyTag.IsEquals(HomeFolder.Attributes.LinkedObjectIdentifier.Tag))
                        {
                            // When two owners share a home folder, the first owner met keeps it,
                            // and later owners are traced as duplicates.
                            if (processedHomes.ContainsKey(homeFolderID))
                            {
                                TraceSources.Main.Instance.TraceError("_ApplyProp duble homeFolderID: " + homeFolderID.ToStringRepresentation() + " - ownerId: " + ownerID.ToStringRepresentation());
                                continue;
                            }
                            processedHomes.Add(homeFolderID);
                            //
                            homeIDsToUpdate.Add(homeFolderID);
                            // Uses the same OID string form as CreateEntryPoint, so
                            // FindUserHomeFolder can match upgraded and newly created folders
                            // alike.
                            homePropertiesToUpdate.Add(new ObjectProperty[] { Converters.Properties.ObjectPropertyBuilder.Create(ownerID.ToStringRepresentation(), HomeFolder.Attributes.LinkedObjectIdentifier.Tag) });
                            TraceSources.Main.Instance.TraceInformation("_ApplyProp prepare homeFolderID: " + homeFolderID.ToStringRepresentation() + " - ownerId: " + ownerID.ToStringRepresentation());
                        }
                    }
                }
            }
            //
            if (homeIDsToUpdate.Count > 0)
            {
                try
                {
                    // All prepared folders are written in one batch. A failure is traced and passed
                    // on, so the version is not set and a later run tries again.
                    _Obj.SetProperties(homeIDsToUpdate.ToArray(), homePropertiesToUpdate.ToArray());
                }
                catch (Exception e)
                {
                    TraceSources.Main.Instance.TraceError("_ApplyProp error: " + e.ToString());
                    throw;
                }
            }
            TraceSources.Main.Instance.TraceInformation("_ApplyProp finished");
        }

        #region Utility

        /// <summary>
        /// Version marker property read and written on a home-folder root.
        /// </summary>
        static readonly TPropertyTag _VERSION_UPGRADE_TAG = Converters.PropertyTag.FromUInt32(0x40110003);

        /// <summary>
        /// A missing root returns false, so nothing is upgraded or marked. A root without the
        /// marker reads as 0, which means the upgrade is needed. After _SetVersion writes 1, the
        /// check gives 1 &lt; 1, which is false, and the root is skipped.
        /// </summary>
        bool _UpdateRequired(OID homeRootID)
        {
            var props = _Obj.GetProperties(homeRootID, new TPropertyTag[] { _VERSION_UPGRADE_TAG });
            if (props == null)
                return false;
            int prop = 0; //default for v1
            if (props[0].PropertyTag.IsEquals(_VERSION_UPGRADE_TAG))
                prop = props[0].Value.GetlVal();
            return prop < 1; //1 for v2
        }

        /// <summary>
        /// Writes the marker value 1 that _UpdateRequired treats as done.
        /// </summary>
        void _SetVersion(OID homeRootID)
        {
            _Obj.SetProperties(homeRootID, new ObjectProperty[] {
                Converters.Properties.ObjectPropertyBuilder.Create(1, _VERSION_UPGRADE_TAG)
            });
        }

        #endregion


        IObjectDataManager _Obj;
    }

    #endregion
}

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.DepartmentManagement2.FoldersUpdate
{
    #region DepartmentPropertyChangeManager

    /// <summary>
    /// Keeps, per user, the department from a recent link-set event. A later removal event can then
    /// be read as a move: the user's home folder drops the old department's folders and gains the
    /// new department's matching folders plus the template's public folders. ProcessQueue drops
    /// entries that wait too long. All shared state is guarded by _LockRoot.
    /// </summary>
    internal class DepartmentPropertyChangeManager : TemplateLibrary.Queue.IQueueProcessing, TemplateLibrary.Queue.ITrace
    {
        public const int INTERVAL = 45; //seconds
        public const int INITIAL_DELAY = 110;
        public const int REMOVE_LIMIT = 30;

        #region Architecture

        public DepartmentPropertyChangeManager(IObjectDataManager obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            _Obj = obj;
            _UserProps = new UserProps(obj);
        }

        #endregion

        /// <summary>
        /// Only records the new department; no folders change until the matching removal arrives. A
        /// second set for the same user replaces the earlier pending entry.
        /// </summary>
        public void PropertySet(UserInfoHolder info)
        {
            lock (_LockRoot)
            {
                var userID = info.UserID;
                var op = new UserOperation(userID) { AddedDepartmentID = info.DepartmentID };
                _Operations[userID] = op;
            }
        }

        /// <summary>
        /// With a pending set for this user, the removal is treated as a department change. The old
        /// department's folders are unlinked, then the new department's are linked. Without a
        /// pending set, only the unlink happens. The pending entry is removed first, so it is
        /// consumed even if the user has no home folder and the method returns early.
        /// </summary>
        public void PropertyRemoved(UserInfoHolder info)
        {
            lock (_LockRoot)
            {
                var userID = info.UserID;
                var departmentID = info.DepartmentID;
                //
                UserOperation op;
                if (_Operations.TryGetValue(info.UserID, out op))
                {
                    _Operations.Remove(userID);
                    //
                    OID userTemplateID;
                    OID userEntryPointID;
                    _UserProps.GetUserTemplateAndHomeFolders(userID, out userTemplateID, out userEntryPointID);
                    if (userEntryPointID.IsEmptyOrUnspecified())
                        return;
                    //
                    _RemoveDepartmentFolders(userEntryPointID, departmentID);
                    //
                    if (!userTemplateID.IsEmptyOrUnspecified())
                    {
                        // Relinking needs the user's template, because the template decides which
                        // department folders and public folders belong in the home folder.
                        TraceSources.Main.Instance.TraceInformation("User " + userID.ToStringRepresentation() + " department " + op.AddedDepartmentID.ToStringRepresentation() + " link set, add links to home folder " + userEntryPointID.ToStringRepresentation());
                        _AddDepartmentFolders(userEntryPointID, userTemplateID, op.AddedDepartmentID);
                        _AddPublicFolders(userEntryPointID, userTemplateID);
                    }
                }
                //since the EntryPointChangeManager does not track delete - it is used here instead
                else
                {
                    // Without a pending set, the removal stands alone: the department link was
                    // dropped with no replacement.
                    OID userTemplateID;
                    OID userEntryPointID;
                    _UserProps.GetUserTemplateAndHomeFolders(userID, out userTemplateID, out userEntryPointID);
                    if (userEntryPointID.IsEmptyOrUnspecified())
                        return;
                    //
                    TraceSources.Main.Instance.TraceInformation("User " + userID.ToStringRepresentation() + " department " + departmentID.ToStringRepresentation() + " link removed, remove links from home folder " + userEntryPointID.ToStringRepresentation());
                    _RemoveDepartmentFolders(userEntryPointID, departmentID);
                }
            }
        }

        /// <summary>
        /// Removes from the user's home folder every folder that is currently a child of the
        /// department's folder. It does nothing if the department has no folder or the folder has
        /// no children.
        /// </summary>
        private void _RemoveDepartmentFolders(OID userEntryPointID, OID departmentID)
        {
            var pDepart = _Obj.GetProperties(departmentID, new TPropertyTag[] { Department.Attributes.Folder.Tag });
            if (pDepart == null || !Converters.PropertyTag.Equals(pDepart[0].PropertyTag, Department.Attributes.Folder.Tag))
                return;
            var departFolderID = pDepart[0].Value.GetoidVal();
            var ownIDs = _Obj.GetChildren(departFolderID, Folder.Attributes.Folders.Tag);
            if (ownIDs == null || ownIDs.Length == 0)
                return;
            _Obj.RemoveChildren(userEntryPointID, Folder.Attributes.Folders.Tag, ownIDs);
        }

        /// <summary>
        /// Matches by unique name. Names come from the template's department-folder list and the
        /// department folder's children, and for each template name found in the department, the
        /// department's folder is added. For example, template names {A, B} and department children
        /// {A, C} add only the department's A.
        /// </summary>
        private void _AddDepartmentFolders(OID userEntryPointID, OID userTemplateID, OID departmentID)
        {
            var fIDsTemplate = _Obj.GetChildren(userTemplateID, EmployeeTemplate.Attributes.DepartmentFolders.Tag);
            if (fIDsTemplate == null || fIDsTemplate.Length == 0)
                return;
            // If no template folder has a unique name, the department is never read.
            var fUniqNamesTemplate = _GetFoldersUniqNames(fIDsTemplate);
            if (fUniqNamesTemplate.Count == 0)
                return;
            //
            var pDepart = _Obj.GetProperties(departmentID, new TPropertyTag[] { Department.Attributes.Folder.Tag });
            if (pDepart == null || !pDepart[0].PropertyTag.IsEquals(Department.Attributes.Folder.Tag))
                return;
            var departFolderID = pDepart[0].Value.GetoidVal();
            var fIDsDepart = _Obj.GetChildren(departFolderID, Folder.Attributes.Folders.Tag);
            if (fIDsDepart == null || fIDsDepart.Length == 0)
                return;
            var fUniqNamesDepart = _GetFoldersUniqNames(fIDsDepart);
            //
            var folderIDsToAdd = new System.Collections.Generic.List<OID>();
            // The department's folder is the one added, not the template's folder that has the
            // same name.
            foreach (var pair in fUniqNamesTemplate)
            {
                OID oid;
                if (!fUniqNamesDepart.TryGetValue(pair.Key, out oid))
                    continue;
                folderIDsToAdd.Add(oid);
            }
            if (folderIDsToAdd.Count > 0)
                _Obj.AddChildren(userEntryPointID, Folder.Attributes.Folders.Tag, folderIDsToAdd.ToArray());
        }

        /// <summary>
        /// Links the template's public folders straight into the home folder, without matching them
        /// by name.
        /// </summary>
        private void _AddPublicFolders(OID userEntryPointID, OID userTemplateID)
        {
            var folderIDsTemplate = _Obj.GetChildren(userTemplateID, EmployeeTemplate.Attributes.PublicFolders.Tag);
            if (folderIDsTemplate == null || folderIDsTemplate.Length == 0)
                return;
            _Obj.AddChildren(userEntryPointID, Folder.Attributes.Folders.Tag, folderIDsTemplate);
        }

        /// <summary>
        /// Maps unique name to folder OID, skipping folders that are missing or have no unique
        /// name. If two folders share a name, the later one in folderIDs wins.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, OID> _GetFoldersUniqNames(OID[] folderIDs)
        {
            System.Collections.Generic.Dictionary<string, OID> result = new System.Collections.Generic.Dictionary<string, OID>();
            var props = _Obj.GetProperties(folderIDs, new TPropertyTag[] { ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName });
            for (int i = 0; i < props.Length; i++)
            {
                if (props[i] != null && props[i][0].PropertyTag.IsEquals(ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName))
                {
                    string uniqName = props[i][0].Value.GetwstrVal();
                    result[uniqName] = folderIDs[i];
                }
            }
            return result;
        }

        #region IQueueProcessing Members

        /// <summary>
        /// Drops pending operations that are at least REMOVE_LIMIT seconds old, so a set with no
        /// matching removal does not later pair with an unrelated removal.
        /// </summary>
        public void ProcessQueue()
        {
            lock (_LockRoot)
            {
                // Skips the clock read and the scan when nothing is pending.
                if (_Operations.Count == 0)
                    return;
                DateTime cur = DateTime.Now;
                //
                JalmeZo.ApplicationServer.Utilities.TemplateLibrary.OIDSet pendingRemoves = new JalmeZo.ApplicationServer.Utilities.TemplateLibrary.OIDSet();
                // Expired keys are collected first and removed after the loop, because removing
                // from a Dictionary while enumerating it throws InvalidOperationException.
                foreach (var pair in _Operations)
                {
                    //remove this if operation is long time waiting: proably association entry point changed, but system is stopped
                    if ((cur - pair.Value.Created).TotalSeconds >= REMOVE_LIMIT)
                        pendingRemoves.Add(pair.Key);
                }
                if (pendingRemoves.Count > 0)
                {
                    foreach (var pair in (System.Collections.Generic.Dictionary<OID, object>)pendingRemoves)
                        _Operations.Remove(pair.Key);
                    return;
                }
            }
        }
        #endregion
        #region ITrace Members

        public void Verbose(string message)
        {
        }

        public void Verbose(string message, params object[] args)
        {
        }

        public void Error(string message)
        {
        }

        public void Error(string message, params object[] args)
        {
        }

        #endregion


        /// <summary>
        /// One pending operation per user, keyed with the OID comparer so different OID instances
        /// for the same user find the same entry.
        /// </summary>
        System.Collections.Generic.Dictionary<OID, UserOperation> _Operations = new System.Collections.Generic.Dictionary<OID, UserOperation>(Converters.OID.EqualityComparer.Instance);
        readonly object _LockRoot = new object();
        //
        IObjectDataManager _Obj;
        UserProps _UserProps;
    }

    #endregion
}
