/*
 * Reacts to object events for users and employees, except where noted below. When a user's
 * Department changes, it copies the department's Organization to the user. When the display name
 * changes, it renames the user's entry-point and auxiliary folders. When an employee is removed,
 * or its reference is deleted from or moved out of the actors dictionary's UserContainer, it
 * deletes the user's folders and clears most of the user's container properties. The delete and
 * modify handlers skip events authored by this session's USID, and they wrap each event in its own
 * try/catch, so one failure is traced and the remaining events still run. _OnRowsAdded applies
 * neither rule.
 */
using System;
using System.Collections.Generic;
using System.Text;

using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

using ObjectPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic
{
	/// <summary>
	/// data updater for work with employees
	/// </summary>
	class EmployeeDataUpdater : EventControllerBaseNoSubscribe
	{
		#region Fields

		/// <summary>
		/// Container tags that _ProcessReferenceDeleted keeps on the user; only the keys matter,
		/// and the comparer makes tags match by value, not by reference.
		/// </summary>
		private static Dictionary<DS.TPropertyTag, object> _TagsNotForRemoveChildren;

		private IObjectDataManager _ObjectDataManager;
		private IManager _CategoryManager;
		/// <summary>
		/// Events whose AuthorSessionID equals this value are skipped by the delete and modify
		/// handlers.
		/// </summary>
		private DS.OID _USID;

		#endregion

		#region Static members

		static EmployeeDataUpdater()
		{
			_TagsNotForRemoveChildren = new Dictionary<DS.TPropertyTag, object>( Converters.PropertyTag.EqualityComparer.Instance );
			_TagsNotForRemoveChildren[PropertyTags.UserEntryPoint] = null;
			_TagsNotForRemoveChildren[PropertyTags.UserAuxilaryPoint] = null;
			_TagsNotForRemoveChildren[PropertyTags.UserPrivateEntryPoint] = null;
			_TagsNotForRemoveChildren[ObjectDataManagment.Schema.PropertyTags.LockOwner] = null;
			_TagsNotForRemoveChildren[ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID] = null;
			_TagsNotForRemoveChildren[ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID] = null;
			_TagsNotForRemoveChildren[ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID] = null;
			_TagsNotForRemoveChildren[PropertyTags.ExpicitDenyToReadObjects] = null;
			_TagsNotForRemoveChildren[PropertyTags.ExpicitAllowToReadObjects] = null;
		}

		#endregion

		#region Methods

			#region Support Methods

			/// <summary>
			/// True when the category is the user category or derives from it.
			/// </summary>
			private bool _IsOrInheritedFromUser(DS.OID categoryOID)
			{
				return _CategoryManager.IsOrInheritedFrom(categoryOID, Categories.CategoryUserOID);
			}
			private bool _IsOrInheritedFromEmployee(DS.OID categoryOID)
			{
				return _CategoryManager.IsOrInheritedFrom(categoryOID, Categories.CategoryUserOID );
			}
			#endregion

		#endregion

		#region Constructor

		public EmployeeDataUpdater( ISession session ) : base ( session, "EmployeeDataUpdater", TraceSources.Main.Instance )
		{
			_USID = _Session.USID;
			_ObjectDataManager = session.ObjectDataManager;
			_CategoryManager = session.ObjectDataManager.CategoriesManager;
		}

		#endregion

		#region Overridden Methods

		protected override void _OnRowsDeleted( DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.Events._Event[] events )
		{
			// The loop runs over events, not rows, because each event carries its own parent,
			// container tag, object and category.
			for ( int i = 0; i < events.Length; i++ )
			{
				try
				{
					if ( Converters.OID.Equals( events[i].AuthorSessionID, _USID ) )
						continue;

					switch ( events[i].Info.Discriminator )
					{
						case DS.Events.EventTypeEnum.ChildRefDeleted:
							{
								// Делается для того чтобы у пользователя была только одна ссылка на его корневую папку
								// и эта ссылка всегда была бы на действующую корневую папку
								DS.Events.ChildRefDeleted eventDetail = events[i].Info.GetaChildRefDeleted();

								_ProcessReferenceDeleted( eventDetail.ParentObjectId, eventDetail.ContainerPropertyTag, eventDetail.ObjectId, eventDetail.ObjectCategory );

								break;
							}

						// A removed child still comes with its property snapshot, which gives the
						// folder OIDs without reading the deleted object.
						case DS.Events.EventTypeEnum.ChildRemoved:
							// delete employee user folders
							DS.Events.ChildRemoved elem = events[i].Info.GetaChildRemoved();

							_ProcessEmployeeDeleted( elem.ParentObjectId, elem.ContainerPropertyTag, elem.ObjectId, elem.ObjectCategory, elem.ObjectProperties );

							break;
							// received event when the employee is moved (we DET. source and cause it moving duplicate event ChildRemoved)
						case DS.Events.EventTypeEnum.ChildMoved:
							DS.Events.ChildMoved childMoved = events[i].Info.GetaChildMovedFrom();

							_ProcessReferenceDeleted( childMoved.SourceParentObjectId, childMoved.OldParentContainerPropertyTag, childMoved.ObjectId, childMoved.ObjectCategory );

							break;
					}
				}
				catch ( System.Exception exc )
				{
					TraceSources.Main.Instance.TraceError( "EmployeeDataUpdater.OnRowsDeleted :" + exc.ToString() );
				}
			}
		}
		/// <summary>
		/// modifiedTags[i], objectOIDs[i] and objectCategoryOIDs[i] line up with events[i]; each
		/// tag is checked separately, so one change touching both DisplayName and Department runs
		/// both handlers.
		/// </summary>
		protected override void _OnRowsModified( DS.OID[] objectOIDs, DS.OID[] objectCategoryOIDs, DS.TPropertyTag[][] modifiedTags, DS.Events._Event[] events )
		{
			for ( int i = 0; i < events.Length; i++ )
			{
				try
				{
					if ( Converters.OID.Equals( events[i].AuthorSessionID, _USID ) )
						continue;

					if ( events[i].Info.Discriminator != DS.Events.EventTypeEnum.ChildPropsChanged )
						continue;

					DS.TPropertyTag[] tags = modifiedTags[i];
					if ( tags == null || tags.Length == 0 )
						continue;

					for ( int j2 = 0; j2 < tags.Length; j2++ )
					{
						// Changed user name
						if ( DS.TPropertyTagExtensions.IsEquals( tags[ j2 ], ObjectPropertyTags.DisplayName ) && _IsOrInheritedFromUser(objectCategoryOIDs[i]) )
						{
							_ProcessUserNameChanged( objectOIDs[i] );
						}

						// Changed user department
						if ( DS.TPropertyTagExtensions.IsEquals( tags[ j2 ], Employee.Attributes.Department.Tag ) && _IsOrInheritedFromUser( objectCategoryOIDs[ i ] ) )
						{
							_ProcessUserDepartmentChanged( objectOIDs[i] );
						}
					}
				}
				catch ( System.Exception exc )
				{
					TraceSources.Main.Instance.TraceError( "EmployeeDataUpdater.OnRowsModified: " + exc.ToString() );
				}
			}
		}
		/// <summary>
		/// This handler has no author-session filter and no try/catch, so an exception from
		/// _ProcessUserDepartmentChanged reaches the caller and stops the remaining rows.
		/// </summary>
		protected override void _OnRowsAdded( DS.OID[] parentOIDs, DS.OID[] parentCategoryOIDs, DS.TPropertyTag[] containerTags, DS.OID[] newObjectOIDs, DS.OID[] newObjectCategoryOIDs, DS.Events._Event[] events )
		{
			for ( int i = 0; i < parentOIDs.Length; i++ )
			{
				// Changed user department
				if ( DS.TPropertyTagExtensions.IsEquals( containerTags[ i ], Employee.Attributes.Department.Tag ) && _IsOrInheritedFromUser(parentCategoryOIDs[i]))
				{
					_ProcessUserDepartmentChanged( parentOIDs[ i ] );
				}
			}
		}
		#endregion
		
		#region Employee data handlers
		/// <summary>
		/// Reads the Department.Attributes.Department.Tag value from the user, then that
		/// department's Organization, and writes it to the user's Employee Organization; if either
		/// lookup returns null or another tag, nothing is written.
		/// </summary>
		private void _ProcessUserDepartmentChanged(DS.OID userID)
		{
			var propertyTagsList = new DS.TPropertyTag[] { Department.Attributes.Department.Tag };
			DS.ObjectProperty[] departmentProperties = _ObjectDataManager.GetProperties( userID, propertyTagsList );
			if ( departmentProperties == null )
				return;

		    if ( !DS.TPropertyTagExtensions.IsEquals( departmentProperties[ 0 ].PropertyTag, Department.Attributes.Department.Tag ) )
                return;

		    DS.OID departmentID = departmentProperties[0].Value.GetoidVal();

			propertyTagsList = new DS.TPropertyTag[] { Department.Attributes.Organization.Tag };
			DS.ObjectProperty[] parentOrganizationProperties = _ObjectDataManager.GetProperties(departmentID, propertyTagsList);
			if ( parentOrganizationProperties == null )
				return;
            if ( !DS.TPropertyTagExtensions.IsEquals( parentOrganizationProperties[ 0 ].PropertyTag, Department.Attributes.Organization.Tag ) )
                return;

            DS.OID parentOrganizationOID = parentOrganizationProperties[ 0 ].Value.GetoidVal();

			DS.ObjectProperty newPropertyValue = ObjectPropertyBuilder.Create( parentOrganizationOID, Employee.Attributes.Organization.Tag );
			_ObjectDataManager.SetProperties(userID, new DS.ObjectProperty[] { newPropertyValue } );
		}

		private void _ProcessUserNameChanged(DS.OID userID)
		{
			// The tag order fixes the indexes: [0] is the display name, [1] the entry point and
			// [2] the auxiliary point.
			var propertyTagsList = new DS.TPropertyTag[] { ObjectPropertyTags.DisplayName, PropertyTags.UserEntryPoint, PropertyTags.UserAuxilaryPoint };
			DS.ObjectProperty[] propsList = _ObjectDataManager.GetProperties( userID, propertyTagsList );
			if ( propsList == null )
				return;

			// A NULL display name becomes an empty string, so the folders are still renamed, with
			// an empty or format-only name.
			string userName = ( propsList[0].Value.Discriminator == DS.EValueType.NULL_VALUE ) ? string.Empty : propsList[0].Value.GetstrVal();
			// Capacity is Length - 1, which is 2 here: at most the two folders can be renamed.
			List<DS.OID> oidsList = new List<DS.OID>( propsList.Length - 1 );
			List<DS.ObjectProperty[]> objPropsList = new List<DS.ObjectProperty[]>( propsList.Length - 1 );

			if ( propsList[ 1 ].Value.Discriminator != DS.EValueType.NULL_VALUE )
			{
				oidsList.Add( propsList[ 1 ].Value.GetoidVal() );
				objPropsList.Add( new DS.ObjectProperty[] { ObjectPropertyBuilder.Create( userName, ObjectPropertyTags.DisplayName ) } );
			}

			if ( propsList[ 2 ].Value.Discriminator != DS.EValueType.NULL_VALUE )
			{
				oidsList.Add( propsList[ 2 ].Value.GetoidVal() );
				// The auxiliary folder gets the name passed through Resource.AuxilaryFolderFormat,
				// while the entry-point folder gets the plain name.
				objPropsList.Add( new DS.ObjectProperty[] { ObjectPropertyBuilder.Create( string.Format( Resource.AuxilaryFolderFormat, userName ), ObjectPropertyTags.DisplayName ) } );
			}

			// Both renames go in one batched SetProperties call, which is skipped when neither
			// folder is set.
			if ( oidsList.Count != 0 )
				_ObjectDataManager.SetProperties( oidsList.ToArray(), objPropsList.ToArray() );
		}

		/// <summary>
		/// Used for ChildRemoved; a null property snapshot, or a row that fails _IsRemovedEmployee,
		/// does nothing.
		/// </summary>
		private void _ProcessEmployeeDeleted(DS.OID parentOID, DS.TPropertyTag hierarchyTag, DS.OID userID, DS.TValueCategory category, DS.ObjectProperty[] properties)
		{
			if ( properties == null )
				return;

			if ( !_IsRemovedEmployee( parentOID, hierarchyTag, category ) )
				return;

			string userInfo;
			_GetUserDisplayName( userID, properties, out userInfo);

			// уведомляем что нужно удалить из пользовательского каталога
			TraceSources.Main.Instance.TraceInformation( Resource.UserObjectHasBeenDeleted, userInfo );

			// Ищем папки с динамическими ссылками и удаляем их, сохранив отчет в журнал
			var userProps = new List<DS.ObjectProperty>( properties.Length );
			// Only the entry-point, private entry-point and auxiliary-point properties are kept,
			// since those hold the user's folder OIDs.
			for ( int i = 0; i < properties.Length; i++ )
			{
				if ( DS.TPropertyTagExtensions.IsEquals( properties[ i ].PropertyTag, PropertyTags.UserEntryPoint ) ||
					DS.TPropertyTagExtensions.IsEquals( properties[ i ].PropertyTag, PropertyTags.UserPrivateEntryPoint ) ||
					DS.TPropertyTagExtensions.IsEquals( properties[ i ].PropertyTag, PropertyTags.UserAuxilaryPoint ) )
					userProps.Add( properties[ i ] );
			}

		    // A failure while deleting folders is traced as a warning and does not reach the
		    // per-event catch in _OnRowsDeleted.
		    try
		    {
		        _DeleteEmployeeFolders( userInfo, userProps.ToArray() );
		    }
		    catch ( System.Exception exc )
		    {
		        TraceSources.Main.Instance.TraceWarning( "_ProcessEmployeeDeleted._DeleteEmployeeFolders: " + exc.ToString() );
		    }
		}

		/// <summary>
		/// Builds a readable label, returning false only when no properties were passed and the
		/// DisplayName lookup returned null. The label starts as the quoted OID and becomes the
		/// quoted name followed by the OID in brackets once a DisplayName is found; a passed array
		/// without DisplayName still returns true, with the OID-only label.
		/// </summary>
		private bool _GetUserDisplayName( DS.OID userID, DS.ObjectProperty[] userProps, out string userName )
		{
			bool retVal = true;

			userName = string.Format( "\"{0}\"", DS.OIDExtensions.ToStringRepresentation( userID ) );
			if ( userProps == null )
			{
				userProps = _ObjectDataManager.GetProperties( userID, DS.TPropertyTagExtensions.CreateArray( ObjectPropertyTags.DisplayName ) );
				if ( userProps == null )
					retVal = false;
			}

			if ( userProps != null )
			{
				retVal = true;

				for ( int i = 0; i < userProps.Length; i++ )
				{
					if ( DS.TPropertyTagExtensions.IsEquals( userProps[ i ].PropertyTag, ObjectPropertyTags.DisplayName ) )
					{
						userName = string.Format( "\"{0}\" ({1})",
						                          userProps[ i ].Value.GetstrVal(),
						                          DS.OIDExtensions.ToStringRepresentation( userID ) );
						break;
					}
				}
			}

			return retVal;
		}

		private void _ProcessReferenceDeleted( DS.OID parentOID, DS.TPropertyTag hierarchyTag, DS.OID userID, DS.TValueCategory category )
		{
			// Used for ChildRefDeleted and ChildMoved; the reference is handled only when it
			// leaves the actors dictionary's UserContainer.
			if ( !_IsRemovedEmployee( parentOID, hierarchyTag, category ) )
				return;

			string userInfo;
			bool ret = _GetUserDisplayName(userID, null, out userInfo );
	
			// уведомляем что нужно удалить из пользовательского каталога
			TraceSources.Main.Instance.TraceInformation( Resource.UserReferenceHasBeenRemovedFromUD, userInfo );

			// The trace is written even when the lookup failed, but no clean-up follows, since the
			// user could not be read.
			if ( !ret )
				return;
			
			var attribToRemove = new DS.TPropertyTag[] { PropertyTags.UserEntryPoint,
													  	 PropertyTags.UserPrivateEntryPoint,
													  	 PropertyTags.UserAuxilaryPoint };
			// The folder OIDs are read before any clean-up and are deleted at the end by
			// _DeleteEmployeeFolders.
			DS.ObjectProperty[] props = _ObjectDataManager.GetProperties(userID, attribToRemove );

			TraceSources.Main.Instance.TraceInformation( Resource.ClearingUserReferenceProperties, userInfo );
			
			// Удалим все свойства контейнера, кроме тех которые есть в списке _TagsNotForRemoveChildren
			// Так можно будет подчистить все объекты за раз
			DS.TPropertyTag[][] containerTags = _ObjectDataManager.GetContainerPropertiesTags( DS.OIDExtensions.CreateArray( userID ) );

			if ( containerTags != null && containerTags.Length > 0 )
			{
				// Only one OID is passed, so only the first tag array is used.
				DS.TPropertyTag[] cTags = containerTags[0];
				if ( cTags != null )
				{
					var cTagsCleaned = new List<DS.TPropertyTag>();
					for ( int i = 0; i < cTags.Length; i++ )
					{
						DS.TPropertyTag cTag = cTags[i];

						// Tags in _TagsNotForRemoveChildren stay; every other container property
						// is deleted in one call.
						if ( _TagsNotForRemoveChildren.ContainsKey( cTag ) == false )
							cTagsCleaned.Add( cTag );
					}

					if ( cTagsCleaned.Count != 0 )
						_ObjectDataManager.DeleteProperties( DS.OIDExtensions.CreateArray( userID ),
						                                     DS.TPropertyTagExtensions.CreateArrayOfArrays( cTagsCleaned.ToArray() ) );
				}
			}

			TraceSources.Main.Instance.TraceInformation( Resource.ClearingUserReferencePropertiesDone, userInfo );

			_DeleteEmployeeFolders( userInfo, props );
		}

		/// <summary>
		/// Deletes every object named by an OID-valued property; NULL or non-OID values are
		/// skipped, and if none remain, only the "no folders" message is traced.
		/// </summary>
		private void _DeleteEmployeeFolders( string userName, DS.ObjectProperty[] properties )
		{
			if ( properties == null )
				return;

			var oids = new List<DS.OID>( properties.Length );
			for ( int i = 0; i < properties.Length; i++ )
			{
				if ( properties[ i ].Value.Discriminator == DS.EValueType.OID )
					oids.Add( properties[ i ].Value.GetoidVal() );
			}

			if ( oids.Count != 0 )
			{
				var foldersOID = oids.ToArray();

				// The names are read before DeleteObjects, while the folders can still be read.
				TraceSources.Main.Instance.TraceInformation( Resource.NextFoldersWillBeDeleted, userName, Environment.NewLine, _GetObjectsNames(foldersOID) );
				_ObjectDataManager.DeleteObjects( foldersOID );
				TraceSources.Main.Instance.TraceInformation( Resource.FolderDeletionDone, userName );
			}
			else
				TraceSources.Main.Instance.TraceInformation( Resource.UserHadNotFolders, userName );

			TraceSources.Main.Instance.TraceInformation( Environment.NewLine );
		}
		/// <summary>
		/// Builds a label for each readable object, one per line, with no newline appended after
		/// the final object. A NULL name gives only the quoted OID, otherwise the quoted name and
		/// then the OID in brackets; objects whose properties come back null are left out.
		/// </summary>
		private string _GetObjectsNames(DS.OID[] oids)
		{
			var propTags = DS.TPropertyTagExtensions.CreateArray( ObjectPropertyTags.DisplayName );
			DS.ObjectProperty[][] userProps = _ObjectDataManager.GetProperties( oids, propTags );

			var sb = new StringBuilder();
			for ( int i = 0; i < userProps.Length; i++ )
			{
				DS.ObjectProperty[] props = userProps[i];

				if ( props == null )
					continue;

				string userOID = oids[ i ].ToStringRepresentation();
				string userRepr = ( props[ 0 ].Value.Discriminator == DS.EValueType.NULL_VALUE ) ?
					string.Format( "\"{0}\"", userOID ) : 
					string.Format( "\"{0}\" ({1})", props[ 0 ].Value.GetstrVal(), userOID );
				if ( i == userProps.Length-1 )
					sb.Append( userRepr );
				else
					sb.AppendLine( userRepr );
			}
			return sb.ToString();
		}
		/// <summary>
		/// All four conditions must hold: the category value is present, the container is
		/// UserContainer, the parent is ActorsDictionaryOID, and the category passes
		/// _IsOrInheritedFromEmployee. Because &amp;&amp; short-circuits, the categories manager is
		/// called only when the first three pass.
		/// </summary>
		private bool _IsRemovedEmployee(DS.OID parentOID, DS.TPropertyTag hierarchyTag, DS.TValueCategory category)
		{
			return ( category.Discriminator && Converters.PropertyTag.Equals( hierarchyTag, PropertyTags.UserContainer ) && Converters.OID.Equals( parentOID, Objects.ActorsDictionaryOID ) && _IsOrInheritedFromEmployee(category.GetValueCategory()) );
		}
		#endregion
	}
}
