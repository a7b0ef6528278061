/*
 * Keeps department objects consistent by reacting to container notifications on the Department
 * Departments container. When a department object is added there, it gets its Organization
 * property (the top of its parent chain below the department dictionary folder) and its Department
 * property, and it is listed under the folder's AllDepartments container. When it is removed, it
 * is taken off that list, except for eChildRemoved events. When a department's DisplayName changes
 * in a session other than this one, the name is copied to the object its folder tag points to.
 * Each notification method walks its parallel arrays by the same index i, bounded by
 * events.Length.
 */
using System;
using System.Collections.Generic;

using System.Linq;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using DS;
using OID = DS.OID;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2
{
	class DepartmentDataUpdater : MarshalByRefObject, IObjectContainerNotifierEx, IDisposable
	{
		private IObjectDataManager _ObjectDataManager;
        private Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.IManager _CategoryManager;
		/// <summary>
		/// Session identifier of the server session this instance was built from; OnRowsModified
		/// ignores events authored by it.
		/// </summary>
		private OID _USID;
		private const string _DepartmentCategoryName = "JalmeZo.Business logic.Department";
		/// <summary>
		/// Resolved once in the constructor from _DepartmentCategoryName; every category check in
		/// the handlers compares against it.
		/// </summary>
		private readonly OID _DepartmentCategoryOID;
		/// <summary>
		/// True when the category equals the department category or derives from it, so derived
		/// department categories are handled as well.
		/// </summary>
		private bool _IsOrInheritedFromDepartment(OID categoryOID)
		{
			return _CategoryManager.IsOrInheritedFrom(categoryOID, _DepartmentCategoryOID);
		}

		/// <summary>
		/// Read together with DisplayName in _ProcessDepartmentNameChanged; its OID value names the
		/// object whose DisplayName is kept equal to the department's.
		/// </summary>
		private readonly TPropertyTag _DepartmentFolderTag = PropertyTag.FromString("0x360B0F00");

		public DepartmentDataUpdater(SessionHolder serverSessionHolder)
		{
			this._USID = serverSessionHolder.Session.USID;
            this._ObjectDataManager = serverSessionHolder.ObjectDataManager;
            this._CategoryManager = serverSessionHolder.CategoryManager;
            // Only the first result of the lookup is used; if it is unspecified the constructor
            // throws, so no instance exists without a resolved department category.
            this._DepartmentCategoryOID = this._CategoryManager.FindCategories(new string[] { _DepartmentCategoryName })[ 0 ];
			if ( Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsUnspecified(this._DepartmentCategoryOID) )
				throw new Exception(string.Format(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.CategoryNotFound, _DepartmentCategoryName));
		}

		/// <summary>
		/// Finds a department's organization: the last OID reached by following the links upward
		/// before the DepartmentDictionary folder. Returns Unspecified when the parent query
		/// returns null.
		/// </summary>
		internal static OID CalculateOrganization(IObjectDataManager objectDataManager, OID departmentOID)
		{
			// Fetches parent links through the Departments container, starting at departmentOID,
			// with parent copies built and depth limit 0.
			ParentAndChildren[] parentAndChildren = objectDataManager.GetParentObjectsWithDeepLevel(new OID[] { departmentOID }, new TPropertyTag[] { Department.Attributes.Departments.Tag}, true /* Build parent object copies */, new TableRestriction(), 0 /* Max Deep level */ );

			if ( parentAndChildren == null )
				return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

			// Maps each entry's ParentOID to the first OID of its first Children group; entries
			// without any child OID are skipped, and a repeated key keeps the last value written.
			OIDSet<OID> childToParent = new OIDSet<OID>();
			for ( int i = 0; i < parentAndChildren.Length; i++ )
			{
				OID parentOID = parentAndChildren[ i ].ParentOID;
				var children = parentAndChildren[ i ].Children;
				
				if ( children == null || children.Length == 0 || children[ 0 ].OIDs == null || children[ 0 ].OIDs.Length == 0 )
					continue;

				OID childOID = children[ 0 ].OIDs[ 0 ];
				childToParent[ parentOID ] = childOID;
			}

			// Records visited OIDs so that a cycle in the links ends the walk.
			OIDSet processedOIDs = new OIDSet();

			return _CalculateOrganizationRecursive(departmentOID, childToParent, processedOIDs);
		}

		/// <summary>
		/// Follows childToParent from departmentOID until the folder or a missing link and returns
		/// the last OID before the folder. Example: with A→B and B→Folder, B's link is the folder
		/// so B returns itself and A returns B; with A→B and B→A, revisiting A yields Unspecified,
		/// B returns B, and A returns B.
		/// </summary>
		private static OID _CalculateOrganizationRecursive(OID departmentOID, OIDSet<OID> childToParent, OIDSet processedOIDs)
		{
			if (processedOIDs.ContainsKey(departmentOID))
				return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

			processedOIDs.Add(departmentOID);

			OID parentKey = departmentOID;
			// TryGetValue overwrites parentKey; when the link points at the folder, the walk stops
			// here instead of recursing.
			if (childToParent.TryGetValue(departmentOID, out parentKey) && !OIDExtensions.IsEquals(parentKey, DepartmentDictionary.Folder.OID))
			{
				OID oid = _CalculateOrganizationRecursive(parentKey, childToParent, processedOIDs);
				// An unspecified result from above (cycle or folder) falls through, so this OID
				// itself becomes the answer.
				if (!oid.IsEmptyOrUnspecified())
					return oid;
			}

			// The folder itself is never returned as an organization.
			if (OIDExtensions.IsEquals(departmentOID, DepartmentDictionary.Folder.OID))
				return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;

			return departmentOID;
		}

		/// <summary>
		/// Only additions to the Departments container are processed, and only when the new object
		/// has the department category and still exists.
		/// </summary>
		public void OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
		{
			for (int i = 0; i < events.Length; i++)
			{
				try
				{
					if (!PropertyTag.Equals(containerTags[i], Department.Attributes.Departments.Tag))
						continue;

					if (_IsOrInheritedFromDepartment(newObjectCategoryOIDs[i]))
					{
						// The object may already be gone when the notification is handled; it is
						// skipped then.
						if (!_ObjectDataManager.GetExistance(newObjectOIDs[i]))
							continue;

						OID calcOrg = DepartmentDataUpdater.CalculateOrganization(_ObjectDataManager, newObjectOIDs[i]);
                        ObjectPropertyList newProperties = new ObjectPropertyList();
                        // Organization is written only when the walk found one; otherwise that
                        // property is left as it was.
                        if (!calcOrg.IsEmptyOrUnspecified())
                        {
                            newProperties.Add(ObjectPropertyBuilder.Create(calcOrg, Department.Attributes.Organization.Tag));
                        }

                        // A department placed directly under the dictionary folder is its own
                        // Department; otherwise its parent is.
                        newProperties.Add(ObjectPropertyBuilder.Create((OIDExtensions.IsEquals(parentOIDs[i], Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Folder.OID) ? newObjectOIDs[i] : parentOIDs[i]), Department.Attributes.Department.Tag));
						_ObjectDataManager.SetProperties(newObjectOIDs[i], newProperties.ToArray());
						// Lists the department under the folder's AllDepartments only after its
						// properties are set.
						_ObjectDataManager.AddChild(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Folder.OID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Attributes.AllDepartments.Tag, newObjectOIDs[i]);
					}
				}
				catch (Exception ex)
				{
					// Failures are logged per event, so one bad row does not stop the rest of the
					// batch.
					TraceSources.Main.Instance.TraceError("DepartmentDataUpdater.OnRowsAdded " + ex.ToString());
				}
			}
		}

		/// <summary>
		/// A still-existing department removed from a department parent or from the dictionary
		/// folder is taken off AllDepartments, unless the event is eChildRemoved.
		/// </summary>
		public void OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, DS.Events._Event[] events)
		{
			for (int i = 0; i < events.Length; i++)
			{
				try
				{
					if (!PropertyTag.Equals(containerTags[i], Department.Attributes.Departments.Tag))
						continue;
					if (!_ObjectDataManager.GetExistance(objectOIDs[i]))
						continue;

					if (_IsOrInheritedFromDepartment(objectCategoryOIDs[i]))
					{
						if (_IsOrInheritedFromDepartment(parentCategoryOIDs[i])
                            || Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(parentOIDs[i], Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Folder.OID))
						{
                            // При DeleteBackupedEvent объект еще находится в подразделении. При существующих правах понадобиться удалить объект...
                            if (events[i].Info.Discriminator == DS.Events.EventTypeEnum.eChildRemoved
                                || events[i].Info.Discriminator == DS.Events.EventTypeEnum.eChildRemoved)
                                continue;
                            _ObjectDataManager.RemoveChild(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Folder.OID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Attributes.AllDepartments.Tag, objectOIDs[i]);
                        }
					}

				}
				catch (Exception ex)
				{
					TraceSources.Main.Instance.TraceError("DepartmentDataUpdater.OnRowsDeleted" + ex.ToString());
				}
			}
		}

		public void OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
		{
			for (int i = 0; i < events.Length; i++)
			{
				try
				{
					// Events authored by this updater's own server session are ignored.
					if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(events[i].AuthorSessionID, _USID))
						continue;

					if (_IsOrInheritedFromDepartment(objectCategoryOIDs[i]))
					{
						if (!_ObjectDataManager.GetExistance(objectOIDs[i]))
							continue;

						// Acts only when DisplayName is among the modified tags; other changes are
						// ignored inside.
						this._ProcessDepartmentNameChanged(objectOIDs[i], modifiedTags[i]);
					}
				}
				catch (Exception ex)
				{
					TraceSources.Main.Instance.TraceError("DepartmentDataUpdater.OnRowsModified" + ex.ToString());
				}
			}
		}

		/// <summary>
		/// Copies a changed DisplayName onto the object referenced by _DepartmentFolderTag, if that
		/// property is set. props[0] is read as DisplayName and props[1] as the folder tag, in the
		/// order they were requested.
		/// </summary>
		private void _ProcessDepartmentNameChanged(OID oid, TPropertyTag[] modifiedTags)
		{
			// Check that Department_Name property was modified.
			if ( Array.FindIndex(modifiedTags, ( tag ) => { return PropertyTag.Equals(tag, PropertyTags.DisplayName); } ) == -1 )
				return; // Department_Name isn't modified.

			ObjectProperty[] props = this._ObjectDataManager.GetProperties(oid,
				new TPropertyTag[] { PropertyTags.DisplayName, this._DepartmentFolderTag });

			if (props == null)
				return; // OID isn't department.

			// An unspecified name is passed on as an empty string.
			string department_name = (props[0].Value.Discriminator == 10 /* UNSPECIFIED*/) ?
				string.Empty : props[0].Value.GetstrVal();

			List<OID> oidList = new List<OID>( props.Length - 1 );
			List<ObjectProperty[]> propsList = new List<ObjectProperty[]>( props.Length - 1 );
			if ( props[ 1 ].Value.Discriminator != 10 /* UNSPECIFIED*/)
			{
				// Oid have a child departments.
				oidList.Add( props[ 1 ].Value.GetoidVal() );
				propsList.Add( new ObjectProperty[] { ObjectPropertyBuilder.Create( department_name, PropertyTags.DisplayName ) } );
			}

			// Set display name to child Department folder.
			if ( oidList.Count != 0 )
				this._ObjectDataManager.SetProperties(oidList.ToArray(), propsList.ToArray());
		}

		/// <summary>
		/// Holds nothing to release.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
