/*
 * Keeps a user's entry-point folder linked to the folders of the departments the user belongs to,
 * as department rows are added to or deleted from an employee. OnRowsAdded and OnRowsDeleted first
 * reduce the event rows to (user, department) pairs through _GetAffectedUsers.
 * _ProcessDepartmentLinkModification then reads every user's template and entry point in one batch
 * call, and adds or removes folder children for each pair. On addition, only those folders under
 * the department's folder whose unique name matches one of the template's DepartmentFolders are
 * linked; on deletion, every child folder of the department's folder is unlinked. The only state
 * is the session given to the constructor.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using AccessControl = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.TemplateLibrary;


namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.DepartmentManagement2
{
	/// <summary>
	/// Pairs a user OID with the OID of one department object linked to that user.
	/// </summary>
	class UserInfoHolder
	{
		public UserInfoHolder()
		{
		}
		public UserInfoHolder( DS.OID userID, DS.OID departmentID )
		{
			this.UserID = userID;
			this.DepartmentID = departmentID;
		}
		public DS.OID UserID
		{
			get;
			set;
		}
		public DS.OID DepartmentID
		{
			get;
			set;
		}
	}

	class FoldersUpdater
	{
		private ISession _Session;

		public FoldersUpdater(ISession session)
		{
			_Session = session;
		}

		/// <summary>
		/// Keeps only rows whose container is Employee.Department and whose parent category is or
		/// inherits from Employee. Every such row is kept, so a user with several such rows yields
		/// one entry per department.
		/// </summary>
		private UserInfoHolder[] _GetAffectedUsers(DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events)
		{
			bool[] isUsersBoolArray = null;
			var infosList = new List<UserInfoHolder>();
			for ( int i = 0; i < containerTags.Length; i++ )
			{
				if ( !Converters.PropertyTag.Equals( containerTags[i], Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag ) )
					continue;

				// The category check runs once, over all rows, and only after the first Department
				// row is found, so isUsersBoolArray[i] lines up with row i; if no row has the
				// Department container, the categories manager is never called.
				if ( isUsersBoolArray == null )
					isUsersBoolArray = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom( parentCategoryOIDs, DS.OIDExtensions.CreateArray( Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID, parentCategoryOIDs.Length ) );
				
				if ( !isUsersBoolArray[i] )
					continue;

				// The row's parent is the user, and the row's object is the department.
				UserInfoHolder info = new UserInfoHolder( parentOIDs[i], objectOIDs[i] );
				infosList.Add( info );
			}
			UserInfoHolder[] infos = infosList.ToArray();
			return infos;
		}

		public void OnRowsDeleted( DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events  )
		{
			UserInfoHolder[] users = _GetAffectedUsers( parentOIDs, parentCategoryOIDs, containerTags, objectOIDs, objectCategoryOIDs, events  );
			this._ProcessDepartmentLinkModification( users, true );
		}
		public void OnRowsAdded( DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events  )
		{
			UserInfoHolder[] users = _GetAffectedUsers( parentOIDs, parentCategoryOIDs, containerTags, newObjectOIDs, newObjectCategoryOIDs, events  );
			this._ProcessDepartmentLinkModification( users, false );
		}

		private void _AddDepartmentFolders(DS.OID userEntryPointID, DS.OID userTemplateID, DS.OID departmentID)
		{
			// A missing or empty DepartmentFolders list on the template means nothing is linked.
			DS.OID[] folders = _Session.ObjectDataManager.GetChildren( userTemplateID, EmployeeTemplate.Attributes.DepartmentFolders.Tag );
			if ( folders == null )
				return;

			if ( folders.Length == 0 )
				return;

			List<string> uniqueNames = new List<string>();
			// One tag is requested per folder, so [0] is UniqueName when present; rows that come
			// back null or with another tag are skipped rather than failing the whole batch.
			DS.ObjectProperty[][] folderNamesPropsArray = _Session.ObjectDataManager.GetProperties( folders, DS.TPropertyTagExtensions.CreateArray( PropertyTags.UniqueName, 1 ) );
			for ( int i = 0; i < folderNamesPropsArray.Length; i++ )
			{
				if ( folderNamesPropsArray[i] == null )
					continue;
				if ( !Converters.PropertyTag.Equals( folderNamesPropsArray[i][ 0 ].PropertyTag, PropertyTags.UniqueName ) )
					continue;
				string uniqueName = folderNamesPropsArray[i][ 0 ].Value.GetwstrVal();
				uniqueNames.Add(uniqueName);
			}

			if ( uniqueNames.Count == 0 )
				return;

			// One equality restriction is built per template unique name; for example, two
			// template folders with two unique names give two restrictions, which are then
			// combined into one TableRestrictionHelper.
			List<IRestrictionHelper> restrictionList = new List<IRestrictionHelper>();
			for ( int i = 0; i < uniqueNames.Count; i++ )
			{
				PropertyRestrictionHelper restrictionHelper = new PropertyRestrictionHelper(
					PropertyTags.UniqueName,
					uniqueNames[i],
					DS.relopEQ.ConstVal );
				restrictionList.Add( restrictionHelper );
			}

		    // The department's Folder property gives the root whose Folders children are searched
		    // by unique name.
		    DS.ObjectProperty[] departmentProps = _Session.ObjectDataManager.GetProperties( departmentID, DS.TPropertyTagExtensions.CreateArray( Department.Attributes.Folder.Tag, 1 ) );
		    if ( departmentProps == null )
		        return;
            if ( !Converters.PropertyTag.Equals( departmentProps[ 0 ].PropertyTag, Department.Attributes.Folder.Tag ) )
                return;
            DS.OID departmentSkollPapkaOID = departmentProps[ 0 ].Value.GetoidVal();

			var restrictionHelper2 = new TableRestrictionHelper( 1, restrictionList.ToArray() );
			DS.OID[] foldersArray = _Session.ObjectDataManager.GetChildren( DS.OIDExtensions.CreateArray( departmentSkollPapkaOID, 1 ), DS.TPropertyTagExtensions.CreateArray( Folder.Attributes.Folders.Tag, 1 ), restrictionHelper2, true, true );
			if ( foldersArray == null )
				return;

			if ( foldersArray.Length == 0 )
				return;

			// Only the matched folders are added under the entry point's Folders container; the
			// template folders themselves are never linked.
			_Session.ObjectDataManager.AddChildren( userEntryPointID, Folder.Attributes.Folders.Tag, foldersArray );
		}
		/// <summary>
		/// Unlinks every child folder of the department's folder from the entry point, not only the
		/// ones the template selected on addition, and returns early if the department has no
		/// Folder or that folder has no children.
		/// </summary>
		private void _RemoveDepartmentFolders(DS.OID userEntryPointID, DS.OID departmentID)
		{
		    DS.ObjectProperty[] departmentFolderProps =
		        _Session.ObjectDataManager.GetProperties( departmentID,
		                                                  DS.TPropertyTagExtensions.CreateArray( Department.Attributes.Folder.Tag, 1 ) );
		    if (departmentFolderProps == null )
		        return;
            if ( !Converters.PropertyTag.Equals( departmentFolderProps[ 0 ].PropertyTag, Department.Attributes.Folder.Tag ) )
                return;
            DS.OID departmentSkollPapkaOID = departmentFolderProps[ 0 ].Value.GetoidVal();

			DS.OID[] folders = _Session.ObjectDataManager.GetChildren( departmentSkollPapkaOID, Folder.Attributes.Folders.Tag );
			if ( folders == null )
				return;

			if ( folders.Length == 0 )
				return;

		    _Session.ObjectDataManager.RemoveChildren( userEntryPointID, Folder.Attributes.Folders.Tag, folders );
		}
		private void _ProcessDepartmentLinkModification(UserInfoHolder[] users, bool linkDeleted)
		{
			// The order of this array fixes the result indexes: [0] is the template and [1] is the
			// entry point.
			DS.TPropertyTag[] propTags = { Schema.Employee.Attributes.Template.Tag, AccessControl.Schema.PropertyTags.UserEntryPoint };
			// oids runs parallel to users, so propsArray[i] belongs to users[i]; a user in two
			// departments appears twice and is handled once per department.
			DS.OID[] oids = new DS.OID[ users.Length ];
			for ( int i = 0; i < users.Length; i++ )
				oids[i] = users[i].UserID;

			DS.ObjectProperty[][] propsArray = _Session.ObjectDataManager.GetProperties(oids, propTags);
			for (int i = 0; i < oids.Length; i++)
			{
				if ( propsArray[i] == null )
					continue;

				// Users with no UserEntryPoint value are skipped for both adding and removing.
				if ( !Converters.PropertyTag.Equals( AccessControl.Schema.PropertyTags.UserEntryPoint, propsArray[i][1].PropertyTag ) )
					continue;

				DS.OID userEntryPointID = propsArray[i][1].Value.GetoidVal();
				DS.OID departmentID = users[i].DepartmentID;

				if ( linkDeleted )
					_RemoveDepartmentFolders( userEntryPointID, departmentID );
				else
				{
					// The template is needed only when adding, because it decides which department
					// folders are linked.
					if ( Converters.PropertyTag.Equals( Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Template.Tag, propsArray[i][ 0 ].PropertyTag ) )
					{
						DS.OID userTemplateID = propsArray[i][0].Value.GetoidVal();
						this._AddDepartmentFolders( userEntryPointID, userTemplateID, departmentID );
					}
				}
			}
		}
	}
}
