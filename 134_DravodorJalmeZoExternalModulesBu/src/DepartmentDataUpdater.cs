/*
 * Keeps department objects consistent as the Departments container changes, acting on container
 * notifications from the object data manager. When a department row is added, it derives the
 * department's organization by walking the Departments chain up to the department dictionary
 * folder. It then writes the Organization and Department properties and registers the object in
 * the folder's AllDepartments list; deletions that are not moves remove it from that list. When
 * another session renames a department, the new display name is copied to the object its folder
 * property references. All handlers share the session, object data manager and category manager
 * captured in the constructor.
 */
using System;


using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using UT = Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic
{
    /// <summary>
    /// Derives from MarshalByRefObject, so remoting or cross-domain callers reach this instance by
    /// reference rather than through a serialized copy.
    /// </summary>
    internal class DepartmentDataUpdater : MarshalByRefObject, IObjectContainerNotifierEx, IDisposable
    {
        /// <summary>
        /// Looked up once in the constructor; its OID is the base category that every category
        /// check in the handlers compares against.
        /// </summary>
        private const string _DepartmentCategoryName = @"JalmeZo.Business logic.Department";
        
        private IObjectDataManager _ObjectDataManager;
        private IManager _CategoryManager;
        /// <summary>
        /// The server session's ID, used by OnRowsModified to skip events that this same session
        /// wrote.
        /// </summary>
        private DS.OID _USID;
        private readonly DS.OID _DepartmentCategoryOID;
        /// <summary>
        /// A department property whose OID value names the object that receives the department's
        /// display name; the tag is parsed once per instance.
        /// </summary>
        private readonly DS.TPropertyTag _DepartmentFolderTag = Converters.PropertyTag.FromString("0x360B0F00");

        public DepartmentDataUpdater(Dravodor.JalmeZo.ApplicationServer.Utilities.SessionHolder serverSessionHolder)
        {
            _USID = serverSessionHolder.Session.USID;
            _ObjectDataManager = serverSessionHolder.ObjectDataManager;

            _CategoryManager = serverSessionHolder.CategoryManager;
            // Only the first result for the single requested name is used; an unspecified OID
            // means the category is missing, and construction fails rather than leaving an updater
            // with no valid base category.
            _DepartmentCategoryOID = _CategoryManager.FindCategories(new[] { _DepartmentCategoryName })[0];
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsUnspecified(_DepartmentCategoryOID))
            {
                throw new Exception(string.Format(Resource.CategoryNotFound, _DepartmentCategoryName));
            }
        }

        private bool _IsOrInheritedFromDepartment(DS.OID categoryOID)
        {
            // True for the department category itself and for any category derived from it.
            return _CategoryManager.IsOrInheritedFrom(categoryOID, _DepartmentCategoryOID);
        }

        /// <summary>
        /// Returns Unspecified when the manager returns null for the chain query, or when the walk
        /// reaches nothing but the folder.
        /// </summary>
        internal static DS.OID CalculateOrganization(IObjectDataManager objectDataManager, DS.OID departmentOID)
        {
            var childrenOIDsWithParents = objectDataManager.GetParentObjectsWithDeepLevel(
                new[] { departmentOID }, new[] { Schema.Department.Attributes.Departments.Tag }, true, new DS.TableRestriction(), 0);
            if (childrenOIDsWithParents == null)
            {
                return Converters.OID.Unspecified;
            }
                        
            // Maps each entry's ParentOID to the first OID of its first child group; entries
            // without child OIDs are skipped, and a repeated key keeps the last value written.
            var childToParent = new UT.OIDSet<DS.OID>();
            for (var i = 0; i < childrenOIDsWithParents.Length; i++)
            {
                var parent = childrenOIDsWithParents[i].ParentOID;
                if (childrenOIDsWithParents[i].Children == null || 
                    childrenOIDsWithParents[i].Children.Length == 0 ||
                    childrenOIDsWithParents[i].Children[0].OIDs == null ||
                    childrenOIDsWithParents[i].Children[0].OIDs.Length == 0)
                continue;

                var curDeptOID = childrenOIDsWithParents[i].Children[0].OIDs[0];
                childToParent[parent] = curDeptOID;
            }

            var processedOIDs = new UT.OIDSet();
            return _CalculateOrganizationRecursive(departmentOID, childToParent, processedOIDs);
        }

        /// <summary>
        /// Follows the map from departmentOID and returns the last OID reached before the folder;
        /// for example, with A mapped to B and B mapped to the folder, the call for A recurses to
        /// B, B stops at the folder and returns itself, so A yields B.
        /// </summary>
        private static DS.OID _CalculateOrganizationRecursive(DS.OID departmentOID, UT.OIDSet<DS.OID> childToParent, UT.OIDSet processedOIDs)
        {
            // A revisited OID means the map contains a cycle; returning Unspecified makes the
            // caller fall back to its own OID instead of recursing forever.
            if (processedOIDs.ContainsKey(departmentOID))
            {
                return Converters.OID.Unspecified;
            }

            processedOIDs.Add(departmentOID);

            var parent = departmentOID;
            // The folder ends the walk, so the chain never climbs above it.
            if (childToParent.TryGetValue(departmentOID, out parent) && ! parent.IsEquals(DepartmentDictionary.Folder.OID))
            {
                var res = _CalculateOrganizationRecursive(parent, childToParent, processedOIDs);
                // A deeper result of Unspecified, from a cycle or the folder, falls through so
                // this OID becomes the answer.
                if (! res.IsEmptyOrUnspecified())
                {
                    return res;
                }
            }

            // The folder itself is never reported as an organization.
            if (departmentOID.IsEquals(DepartmentDictionary.Folder.OID))
            {
                return Converters.OID.Unspecified;
            }

            return departmentOID;
        }

        public void OnRowsAdded(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
        {
            // All the arrays are parallel and are indexed by position in events; each index is
            // handled in its own try block.
            for (var i = 0; i < events.Length; i++)
            {
                try
                {
                    if (! Converters.PropertyTag.Equals(containerTags[i], Schema.Department.Attributes.Departments.Tag))
                    {
                        continue;
                    }

                    if (!_IsOrInheritedFromDepartment(newObjectCategoryOIDs[i]))
                    {
                        continue;
                    }

                    // The object may already be gone by the time the notification is handled, so
                    // nothing is written for it.
                    if (!_ObjectDataManager.GetExistance(newObjectOIDs[i]))
                    {
                        continue;
                    }

                    var organization = CalculateOrganization(_ObjectDataManager, newObjectOIDs[i]);

                    var props = new ObjectPropertyList();
                    // When no organization can be derived, only the Department property is
                    // written.
                    if (! organization.IsEmptyOrUnspecified())
                    {
                        props.Add(Converters.Properties.ObjectPropertyBuilder.Create(organization, Schema.Department.Attributes.Organization.Tag));
                    }
                    // A department added directly under the folder references itself as its
                    // Department; a nested one references the container it was added to.
                    props.Add(Converters.Properties.ObjectPropertyBuilder.Create(parentOIDs[i].IsEquals(DepartmentDictionary.Folder.OID) ? newObjectOIDs[i] : parentOIDs[i], Schema.Department.Attributes.Department.Tag));
                    _ObjectDataManager.SetProperties(newObjectOIDs[i], props.ToArray());

                    // Registration in AllDepartments happens only after the properties are set, so
                    // a failure in SetProperties leaves the object unregistered.
                    _ObjectDataManager.AddChild(DepartmentDictionary.Folder.OID, DepartmentDictionary.Attributes.AllDepartments.Tag, newObjectOIDs[i]);
                }
                catch (Exception e)
                {
                    // The error is traced and the loop moves on, so one bad index does not block
                    // the remaining notifications.
                    TraceSources.Main.Instance.TraceError("DepartmentDataUpdater.OnRowsAdded" + e.ToString());
                }
            }
        }

        public void OnRowsDeleted(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
        {
            for (var i = 0; i < events.Length; i++)
            {
                try
                {
                    if (!Converters.PropertyTag.Equals(containerTags[i], Schema.Department.Attributes.Departments.Tag))
                    {
                        continue;
                    }
                                        
                    if (!_ObjectDataManager.GetExistance(objectOIDs[i]))
                    {
                        continue;
                    }

                    if (!_IsOrInheritedFromDepartment(objectCategoryOIDs[i]))
                    {
                        continue;
                    }

                    // Removal counts only when the parent is a department or the folder; deletions
                    // from other containers are ignored.
                    if (!_IsOrInheritedFromDepartment(parentCategoryOIDs[i]) && !Converters.OID.Equals(parentOIDs[i], DepartmentDictionary.Folder.OID))
                    {
                        continue;
                    }

                    // Moves are skipped, so a relocated department stays in AllDepartments.
                    if (events[i].Info.Discriminator == DS.Events.EventTypeEnum.Move ||
                        events[i].Info.Discriminator == DS.Events.EventTypeEnum.MoveSoft)
                    {
                        continue;
                    }

                    _ObjectDataManager.RemoveChild(DepartmentDictionary.Folder.OID, DepartmentDictionary.Attributes.AllDepartments.Tag, objectOIDs[i]);
                }
                catch (Exception e)
                {
                    TraceSources.Main.Instance.TraceError("DepartmentDataUpdater.OnRowsDeleted" + e.ToString());
                }
            }
        }

        public void OnRowsModified(DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
        {
            for (var i = 0; i < events.Length; i++)
            {
                try
                {
                    // Events written by this updater's own session are ignored, so its own writes
                    // do not trigger it again.
                    if (Converters.OID.Equals(events[i].AuthorSessionID, _USID))
                    {
                        continue;
                    }

                    if (!_IsOrInheritedFromDepartment(objectCategoryOIDs[i]))
                    {
                        continue;
                    }

                    if (!_ObjectDataManager.GetExistance(objectOIDs[i]))
                    {
                        continue;
                    }

                    _ProcessDepartmentNameChanged(objectOIDs[i], modifiedTags[i]);
                }
                catch (Exception e)
                {
                    TraceSources.Main.Instance.TraceError("DepartmentDataUpdater.OnRowsModified" + e.ToString());
                }
            }
        }

        private void _ProcessDepartmentNameChanged(DS.OID oid, DS.TPropertyTag[] modifiedTags)
        {
            // Only a change to DisplayName matters; any other modified tags are ignored.
            if (Array.FindIndex(modifiedTags, tag => Converters.PropertyTag.Equals(tag, PropertyTags.DisplayName)) == -1)
            {
                return;
            }

            // The order of the requested tags fixes the layout of the result: props[0] is the
            // display name and props[1] is the folder reference.
            var props = _ObjectDataManager.GetProperties(oid, new[] { PropertyTags.DisplayName, _DepartmentFolderTag });
            if (props == null)
            {
                return;
            }
            
            // A null display name is sent as an empty string, so the target still receives a
            // string value.
            var displayName = (props[0].Value.Discriminator == DS.PropValue._DiscriminatorEnum.NullValue) ? string.Empty : props[0].Value.GetstrVal();

            var updatedOIDs = new System.Collections.Generic.List<DS.OID>(props.Length - 1);
            var updatedProps = new System.Collections.Generic.List<DS.ObjectProperty[]>(props.Length - 1);
            // When the department references no object, nothing is written.
            if (props[1].Value.Discriminator != DS.PropValue._DiscriminatorEnum.NullValue)
            {
                updatedOIDs.Add(props[1].Value.GetoidVal());
                updatedProps.Add(new[] { Converters.Properties.ObjectPropertyBuilder.Create(displayName, PropertyTags.DisplayName) });
            }
            

            if (updatedOIDs.Count != 0)
            {
                // The targets and their property sets go out as parallel arrays in a single
                // batched call.
                _ObjectDataManager.SetProperties(updatedOIDs.ToArray(), updatedProps.ToArray());
            }
        }

        /// <summary>
        /// Holds no resources of its own, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
