/*
 * Applies employee templates to employee objects by reading and writing properties, children and
 * ACLs through the session's ObjectDataManager. _ChangeTemplate is the core: it reads the
 * employee's properties, clears folder references left by a replaced template, and makes sure an
 * entry point and an auxiliary folder exist (via TemplateManager). It then reconciles public and
 * required folder references, syncs roles, and writes every changed employee property in one
 * SetProperties call. UpdateEmployee first reapplies the current template, then copies folder
 * metadata and views from the template's required folders onto employee folders paired by
 * UniqueName. ChangeDepartmentFolders swaps department folder references in the entry point when
 * the department or its folder list changes. Every method shares the _Session and _TemplateManager
 * built in the constructor.
 */
using System;
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

using ObjectProperty = DS.ObjectProperty;

using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.BusinessLogic.BusinessLogic2
{
	#region EmployeeManagement
	
	/// <summary>
	/// InitializeLifetimeService is overridden to return null, which under .NET remoting gives a
	/// remoted instance no lease, so it stays alive until disconnected.
	/// </summary>
	internal class EmployeeManagement : DisposableMarshalByRefObject, IEmployeeManagement
	{
		/// <summary>
		/// Every read and write in this class goes through this session's ObjectDataManager; it is
		/// also handed to _TemplateManager, so both work against the same session.
		/// </summary>
		private Dravodor.JalmeZo.ApplicationServer.ISession _Session;
		private TemplateManager _TemplateManager;
		
		public EmployeeManagement(Dravodor.JalmeZo.ApplicationServer.ISession session)
		{
			_Session = session;
			// Built once per instance; _ChangeTemplate delegates entry point and auxiliary folder
			// creation, public folder references, required folder checks and role sync to it.
			_TemplateManager = new TemplateManager(_Session, CommonObjects.Attributes.EmployeesFoldersRoot.Tag, EmployeeTemplate.Attributes.DefaultEntryPointFolder.Tag, 
				"Unnamed user", Resource.EmployeeManagementEmployeesFoldersRootNotFound, Resource.EmployeeManagementApplyTemplateFallBecauseOfRequiredFolderHasNoUniqueName);
		}
		
		#region IEmployeeManagement
		
		/// <summary>
		/// Passing OID.Unspecified as the template makes _ChangeTemplate keep the employee's
		/// current template and only re-synchronise folders, roles and properties; no optional
		/// roles or public folders are supplied.
		/// </summary>
		public void UpdateTemplate(DS.OID employeeOID, DS.OID employeeCategoryOID)
		{
			using (ExecutionTimeTrace _timeTrace = new ExecutionTimeTrace("Business logic.EmployeeManagement.ChangeTemplate"))
			{
				_ChangeTemplate(employeeOID, employeeCategoryOID, 
					OID.Unspecified, null, null);
			}
		}
		
		/// <summary>
		/// Overload without optional roles: null is passed for them, and the params array becomes
		/// the selected public folders.
		/// </summary>
		public void ChangeTemplate(DS.OID employeeOID, DS.OID employeeCategoryOID, DS.OID templateOID, params DS.OID[] publicFolderOIDs)
		{
			using (ExecutionTimeTrace _timeTrace = new ExecutionTimeTrace("Business logic.EmployeeManagement.ChangeTemplate"))
			{
				_ChangeTemplate(employeeOID, employeeCategoryOID, templateOID, null, publicFolderOIDs);
			}
		}
		
		public void ChangeTemplate(DS.OID employeeOID, DS.OID employeeCategoryOID, DS.OID templateOID, DS.OID[] optionalRoleOIDs, DS.OID[] publicFolderOIDs)
		{
			using (ExecutionTimeTrace _timeTrace = new ExecutionTimeTrace("Business logic.EmployeeManagement.ChangeTemplate with optional roles"))
			{
				_ChangeTemplate(employeeOID, employeeCategoryOID, templateOID, optionalRoleOIDs, publicFolderOIDs);
			}
		}
		
		/// <summary>
		/// Steps run in a fixed order, because later steps reuse earlier results: read employee
		/// properties, drop references from a replaced template, resolve the effective template,
		/// read template properties, ensure the entry point, gather existing references, ensure the
		/// auxiliary folder, reconcile folders, validate roles, and finally write the collected
		/// properties.
		/// </summary>
		public void _ChangeTemplate(DS.OID employeeOID, DS.OID employeeCategoryOID, DS.OID templateOID, DS.OID[] optionalRoleOIDs, DS.OID[] publicFolderOIDs)
		{
			// An empty or unspecified category falls back to the default Employee category, so the
			// comparison at the category step always has a concrete value.
			if (OID.IsEmptyOrUnspecified(employeeCategoryOID))
			{
				employeeCategoryOID = Employee.Category.OID;
			}
			
			#region Получение необходимых свойств пользователя
			
			// Results are read by position: 0 entry point, 1 auxiliary point, 2 display name, 3
			// template, 4 category, 5 private entry point. The code below tells whether a value
			// exists by checking either the returned tag or a VT.ERROR discriminator.
			ObjectProperty[] _props = _Session.ObjectDataManager.GetProperties(employeeOID, 
				PropertyTags.UserEntryPoint, 
				PropertyTags.UserAuxilaryPoint, 
				Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, 
				Employee.Attributes.Template.Tag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, PropertyTags.UserPrivateEntryPoint);
			
			#endregion
			
			#region Удаление ссылок на общие папки сотрудников отдела
			
			// Runs only when a template is already set, differs from the requested one and the
			// employee has an entry folder. An empty or unspecified templateOID means the old
			// template is kept, so it does not count as different here.
			if (PropertyTag.Equals(_props[3].PropertyTag, Employee.Attributes.Template.Tag) 
				&& !OID.IsEmptyOrUnspecified(templateOID)
				&& !OID.Equals(templateOID, _props[3].Value.GetoidVal()) 
				&& PropertyTag.Equals(_props[0].PropertyTag, PropertyTags.UserEntryPoint))
			{
				DS.OID oldTemplateOID = _props[3].Value.GetoidVal();
				
				// Collects the old template's public and department folders into one flat array;
				// their unique names decide which entry point references belong to the old
				// template.
				DS.OID[] oldTemplateFolders = _Session.ObjectDataManager.GetChildren(new DS.OID[] { oldTemplateOID }, 
					new DS.TPropertyTag[] { EmployeeTemplate.Attributes.PublicFolders.Tag, EmployeeTemplate.Attributes.DepartmentFolders.Tag }, 
					default(DS.TableRestriction), true, true);
				
				ObjectProperty[][] folderUniqueNameProperties = _Session.ObjectDataManager.GetProperties(oldTemplateFolders, 
					Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
				
				// Only key membership is used later, so if two old template folders share a
				// UniqueName, the later one simply overwrites the earlier.
				Dictionary<string, DS.OID> folderUniqueNamesMap = new Dictionary<string, DS.OID>();
				
				for (int i = 0; i < folderUniqueNameProperties.Length; i++)
				{
					// One tag was requested, so each row has one property; a folder without a
					// UniqueName comes back with another tag and is skipped.
					ObjectProperty folderUniqueNameProperty = folderUniqueNameProperties[i][0];
					
					if (PropertyTag.Equals(folderUniqueNameProperty.PropertyTag, 
						Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName))
					{
						folderUniqueNamesMap[folderUniqueNameProperty.Value.GetwstrVal()] = oldTemplateFolders[i];
					}
				}
				
				DS.OID entryPointOID = _props[0].Value.GetoidVal();
				
				// Only the entry point's direct Folders children are compared, so deeper folders
				// are never removed here.
				DS.OID[] entryPointFolders = _Session.ObjectDataManager.GetChildren(entryPointOID, Folder.Attributes.Folders.Tag);
				ObjectProperty[][] entryPointFolderUniqueNameProperties = _Session.ObjectDataManager.GetProperties(entryPointFolders,
					Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
				
				List<DS.OID> foldersForRemove = new List<DS.OID>();
				
				for (int i = 0; i < entryPointFolderUniqueNameProperties.Length; i++)
				{
					ObjectProperty folderUniqueNameProperty = entryPointFolderUniqueNameProperties[i][0];
					if (PropertyTag.Equals(folderUniqueNameProperty.PropertyTag, 
						Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName))
					{
						string folderUniqueName = folderUniqueNameProperty.Value.GetwstrVal();
						// Example: the old template has folders named A and B, and the entry point
						// holds A and C; only the entry point's A is removed, and C stays.
						if (folderUniqueNamesMap.ContainsKey(folderUniqueName))
						{
							foldersForRemove.Add(entryPointFolders[i]);
						}
					}
				}
				
				_Session.ObjectDataManager.RemoveChildren(entryPointOID, Folder.Attributes.Folders.Tag, foldersForRemove.ToArray());
			}
			
			#endregion
			
			#region Получение информации об удаляемых/добавляемых свойствах пользователя
			
			// Yields UnspecifiedObjectOID when the employee has no template yet; that value
			// selects the empty TemplateInformation further down.
			DS.OID oldTemplateRootOID = _GetOIDFromProperty(_props[3]);
			
			// From here on, templateOID is the effective template: the requested one, or the
			// current one when none was requested.
			if (OID.IsEmptyOrUnspecified(templateOID))
			{
				templateOID = oldTemplateRootOID;
			}
			
			DS.OID oldEmployeeCategoryOID = _GetOIDFromProperty(_props[4]);
			
			DS.OID[] oidsForTemplates = null;
			
			// When the template is unchanged or none was set, only one template is queried.
			// Otherwise the new one goes first, so propsForTemplates[0] is always the new template
			// and [1] the old.
			if (OID.Equals(templateOID, oldTemplateRootOID) || OID.IsUnspecified(oldTemplateRootOID))
			{
				oidsForTemplates = new DS.OID[] { templateOID };
			}
			else
			{
				oidsForTemplates = new DS.OID[] { templateOID, oldTemplateRootOID };
			}
			
			#endregion
			
			// Column order matters: 0 public folders, 1 required folders, 2 roles, 3 optional
			// roles, 4 default entry point folder. The TemplateInformation constructors below read
			// the columns by that order.
			ObjectProperty[][] propsForTemplates =  _Session.ObjectDataManager.GetProperties(oidsForTemplates, 
				EmployeeTemplate.Attributes.PublicFolders.Tag, 
				EmployeeTemplate.Attributes.RequiredFolders.Tag, 
				EmployeeTemplate.Attributes.Roles.Tag, 
				EmployeeTemplate.Attributes.OptionalRoles.Tag, 
				EmployeeTemplate.Attributes.DefaultEntryPointFolder.Tag);
			
			#region Создание личной (входной) папки
			
			// True only when the new template's fifth column comes back with the property type of
			// DefaultEntryPointFolder, that is, when the template defines a default entry point
			// folder.
			bool useDefaultEntryPointFolder = (propsForTemplates[0][4].PropertyTag.Type == EmployeeTemplate.Attributes.DefaultEntryPointFolder.Tag.Type);
			
			DS.OID employeeEntryPointOID = OID.Unspecified;
			
			// An employee without an entry point gets one only if the template has a default entry
			// point folder; otherwise employeeEntryPointOID stays Unspecified and no entry point
			// setup happens.
			if (_props[0].Value.Discriminator == DS.VT.ERROR)
			{
				if (useDefaultEntryPointFolder)
				{
					employeeEntryPointOID = _TemplateManager.CreateEntryPoint(employeeOID, templateOID, _props[2], true);
				}
			}
			else
			{
				employeeEntryPointOID = _props[0].Value.GetoidVal();
			}
			
			// Runs for both existing and just-created entry points, so the wastebasket link and
			// its ACL are reapplied on every template change.
			if (!OID.IsEmptyOrUnspecified(employeeEntryPointOID))
			{
				_ConfigureEntryPoint(employeeEntryPointOID, employeeOID);
			}
			
			#endregion
			
			#region Получение существующих ссылок на общие папки
			
			// Keys are OIDs of folders already referenced from the entry point; the values are
			// unused. OID.EqualityComparer makes lookups compare OID values.
			Dictionary<DS.OID, object> existingPublicFoldersReferences = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
			
			// Tests the originally read property, not employeeEntryPointOID, so a freshly created
			// entry point is treated as having no references.
			if (_props[0].Value.Discriminator == DS.VT.OID)
			{
				DS.ObjectProperty[] _empProps = _Session.ObjectDataManager.GetProperties(employeeEntryPointOID, Folder.Attributes.Folders.Tag);
				if (_empProps[0].Value.Discriminator == DS.VT.OID_ARRAY)
				{
					Sets.FillDictionary(existingPublicFoldersReferences, _empProps[0].Value.GetMVoidVal(), null);
				}
			}
			
			#endregion
			
			#region Удаление / Добавление личных папок
			
			DS.OID auxilaryFolderOID;
			
			// A missing auxiliary folder is created now, and its OID is queued for the employee at
			// the UserAuxilaryPoint step near the end.
			if (_props[1].Value.Discriminator == DS.VT.ERROR)
			{
				auxilaryFolderOID = _TemplateManager.CreateAuxilaryFolder(_props[2]);
			}
			else
			{
				auxilaryFolderOID = _props[1].Value.GetoidVal();
			}
			
			TemplateManager.TemplateInformation newTemplateInformation = new TemplateManager.TemplateInformation(templateOID, 
				TemplateManager.GetOIDsValue(propsForTemplates[0][0]), 
				TemplateManager.GetOIDsValue(propsForTemplates[0][1]), 
				TemplateManager.GetOIDsValue(propsForTemplates[0][2]), 
				TemplateManager.GetOIDsValue(propsForTemplates[0][3]));
			
			TemplateManager.TemplateInformation oldTemplateInformation = null;
			if (OID.IsUnspecified(oldTemplateRootOID))
			{
				oldTemplateInformation = new TemplateManager.TemplateInformation();
			}
			else
			{
				// If only one template was queried (same template), the old information is built
				// from the same row as the new, so old and new describe the same template.
				oldTemplateInformation = new TemplateManager.TemplateInformation(oldTemplateRootOID, (propsForTemplates.Length == 1 ? propsForTemplates[0] : propsForTemplates[1]));
			}
			
			List<ObjectProperty> propertiesToSet = new List<ObjectProperty>();
			
			// The category is written only when it differs, so an unchanged employee adds nothing
			// here.
			if (!OID.Equals(employeeCategoryOID, oldEmployeeCategoryOID))
			{
				propertiesToSet.Add(ObjectPropertyBuilder.Create(employeeCategoryOID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
			}
			
			if (useDefaultEntryPointFolder)
			{
				// Caller-selected public folders are merged into the new template's list before
				// references are reconciled, so they are treated like template folders.
				if (publicFolderOIDs != null)
				{
					newTemplateInformation.MergeSelectedPublicFolders(publicFolderOIDs);
				}
				
				// Removal runs before addition and both share existingPublicFoldersReferences;
				// AddPublicFolderReferences may also append to propertiesToSet, which is written
				// at the end.
				_TemplateManager.RemovePublicFolderReferences(employeeOID, employeeCategoryOID, 
					oldTemplateInformation.PublicFolders, newTemplateInformation.PublicFolders, existingPublicFoldersReferences, employeeEntryPointOID);
				_TemplateManager.AddPublicFolderReferences(employeeCategoryOID, 
					newTemplateInformation.PublicFolders, existingPublicFoldersReferences, employeeEntryPointOID, propertiesToSet);
				
				// Only a newly created entry point needs recording; an existing one is already
				// stored on the employee.
				if (_props[0].Value.Discriminator == DS.VT.ERROR)
				{
					propertiesToSet.Add(ObjectPropertyBuilder.Create(employeeEntryPointOID, PropertyTags.UserEntryPoint));
				}
				
				// Example: the same template with zero required folders skips validation, while a
				// template switch, or any required folder, triggers it.
				if (!OID.Equals(newTemplateInformation.OID, oldTemplateInformation.OID) || newTemplateInformation.RequiredFolders.Length != 0)
				{
					_TemplateManager.ValidateRequiredFolders(employeeOID, employeeCategoryOID, employeeEntryPointOID, newTemplateInformation, 
						existingPublicFoldersReferences, propertiesToSet);
				}
			}
			else
			{
				// This branch runs when the template has no default entry point folder. All of the
				// old template's folder references are removed, and public folders go to the
				// private entry point instead, if there is one.
				_TemplateManager.RemoveAllFoldersReferences(oldTemplateInformation, employeeOID, employeeCategoryOID, PropertyTags.UserEntryPoint);
				
				if (_props[5].Value.Discriminator == DS.VT.OID)
				{
					// Any exception from AddChildren is swallowed, and the method continues to the
					// template, auxiliary folder and role steps.
					try
					{
						if (newTemplateInformation.PublicFolders != null && newTemplateInformation.PublicFolders.Length != 0)
						{
							_Session.ObjectDataManager.AddChildren(_props[5].Value.GetoidVal(), Folder.Attributes.Folders.Tag, newTemplateInformation.PublicFolders);
						}
					}
					catch
					{}
				}
			}
			
			// The template reference is written only when it changed; when it did not, templateOID
			// equals oldTemplateRootOID, including the UpdateTemplate case.
			if (!OID.Equals(templateOID, oldTemplateRootOID))
			{
				propertiesToSet.Add(ObjectPropertyBuilder.Create(templateOID, Employee.Attributes.Template.Tag));
			}
			
			if (_props[1].Value.Discriminator == DS.VT.ERROR)
			{
				propertiesToSet.Add(ObjectPropertyBuilder.Create(auxilaryFolderOID, PropertyTags.UserAuxilaryPoint));
			}
			
			#endregion
			
			// Roles are synced after all folder work and before the property write;
			// optionalRoleOIDs is null for UpdateTemplate and for the params overload.
			_TemplateManager.ValidateRoles(employeeOID, newTemplateInformation, oldTemplateInformation, optionalRoleOIDs);

			#region Присваивание свойств пользователю
			
			// All queued employee changes go out in one batched call, and the call is skipped when
			// nothing changed.
			if (propertiesToSet.Count != 0)
			{
				_Session.ObjectDataManager.SetProperties(employeeOID, propertiesToSet.ToArray());
			}
			
			#endregion
		}
		
		/// <summary>
		/// Because Employee.Category.OID is passed explicitly, an employee with another category is
		/// switched to the Employee category by the template update.
		/// </summary>
		public void UpdateEmployee(DS.OID employeeOID)
		{
			using (ExecutionTimeTrace _timeTrace = new ExecutionTimeTrace("Business logic.EmployeeManagement.UpdateEmployee"))
			{
				UpdateTemplate(employeeOID, Employee.Category.OID);
				
				// Reread after UpdateTemplate, because that call may have created the entry point
				// or written the template reference.
				ObjectProperty[] employeeProperties = _Session.ObjectDataManager.GetProperties(employeeOID, 
					PropertyTags.UserEntryPoint, Employee.Attributes.Template.Tag);
				
				DS.OID entryPointOID = _GetOIDFromProperty(employeeProperties[0]);
				DS.OID templateOID = _GetOIDFromProperty(employeeProperties[1]);
				
				if (OID.IsUnspecified(entryPointOID))
				{
					return;
				}
				
				if (OID.IsUnspecified(templateOID))
				{
					return;
				}
				
				// One call fetches both hierarchies; the code reads result 0 as the template and
				// result 1 as the entry point, matching the input order.
				ParentAndChildren[] metadataFolders = _Session.ObjectDataManager.GetChildren(
					new DS.OID[] { templateOID, entryPointOID }, 
					new DS.TPropertyTag[] { EmployeeTemplate.Attributes.RequiredFolders.Tag, Folder.Attributes.Folders.Tag }, 
					true);
				
				DS.OID[] templateMetadataFolders = _GetOIDsFromParentAndChildren(metadataFolders[0], 
					EmployeeTemplate.Attributes.RequiredFolders.Tag);
				
				// A template without required folders has nothing to copy, so the method stops
				// after the template update.
				if (templateMetadataFolders == null || templateMetadataFolders.Length == 0)
				{
					return;
				}
				
				DS.OID[] folders = _GetOIDsFromParentAndChildren(metadataFolders[1], 
					Folder.Attributes.Folders.Tag);
				
				if (folders == null || folders.Length == 0)
				{
					return;
				}
				
				// The default entry folder's view settings are copied before the required folder
				// pairing, and independently of it.
				_UpdateEmployeeEntryPoint(entryPointOID, templateOID);
				
				Dictionary<DS.OID, DS.OID> mapOfTemplateMetadataFoldersToEmployeeFolders = new Dictionary<DS.OID, DS.OID>(OID.EqualityComparer.Instance);
				// Pairs each template required folder with the employee's top-level folder that
				// has the same UniqueName, stored as template folder to employee folder.
				_MapOIDsByUniqueNames(templateMetadataFolders, folders, mapOfTemplateMetadataFoldersToEmployeeFolders);
				
				if (mapOfTemplateMetadataFoldersToEmployeeFolders.Count == 0)
				{
					return;
				}
				
				// Example: 3 required folders and 5 employee folders, with 2 names matching; both
				// arrays shrink to the 2 matched OIDs taken from the map.
				if (mapOfTemplateMetadataFoldersToEmployeeFolders.Count != templateMetadataFolders.Length)
				{
					templateMetadataFolders = Sets.GetKeyArray(mapOfTemplateMetadataFoldersToEmployeeFolders);
				}
				
				if (mapOfTemplateMetadataFoldersToEmployeeFolders.Count != folders.Length)
				{
					folders = Sets.GetValueArray(mapOfTemplateMetadataFoldersToEmployeeFolders);
				}
				
				// Both arrays are replaced by the Folders children of the matched folders, so the
				// next mapping pairs one level deeper.
				templateMetadataFolders = _Session.ObjectDataManager.GetChildren(templateMetadataFolders, 
					new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag }, default(DS.TableRestriction), false, true);
				folders = _Session.ObjectDataManager.GetChildren(folders, 
					new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag }, default(DS.TableRestriction), false, true);
				
				// Child pairs are added to the same map, so the arrays rebuilt below hold both the
				// top-level pairs and their child pairs.
				_MapOIDsByUniqueNames(templateMetadataFolders, folders, mapOfTemplateMetadataFoldersToEmployeeFolders);
				
				templateMetadataFolders = Sets.GetKeyArray(mapOfTemplateMetadataFoldersToEmployeeFolders);
				folders = Sets.GetValueArray(mapOfTemplateMetadataFoldersToEmployeeFolders);
				
				// These properties are deleted on each employee folder before copying, so a value
				// missing on the template folder does not linger on the employee folder.
				DS.TPropertyTag[] propertiesToDelete = new DS.TPropertyTag[] 
				{
					_MAPIFolderDocumentTypeMessageClassesTag, 
					_MAPIFolderDocumentTypeNamesTag, 
					_MAPIFolderViewSettingsKeyTag, 
					Folder.Attributes.Views.Tag
				};
				
				// Each row shares the same tag array, one per destination folder.
				DS.TPropertyTag[][] containerTagsToDelete = new DS.TPropertyTag[folders.Length][];
				
				for (int i = 0; i < containerTagsToDelete.Length; i++)
				{
					containerTagsToDelete[i] = propertiesToDelete;
				}
				
				_Session.ObjectDataManager.DeleteProperties(folders, containerTagsToDelete);
				
				List<DS.OID[]> viewsOIDsToCopy = new List<DS.OID[]>(templateMetadataFolders.Length);
				List<DS.OID> viewDestinationFolderOIDs = new List<DS.OID>(templateMetadataFolders.Length);
				List<DS.TPropertyTag> containerTagsToCopy = new List<DS.TPropertyTag>(templateMetadataFolders.Length);
				// Views must stay last in this list: the loop below treats the final column as the
				// Views children and copies every other column as plain properties.
				ObjectProperty[][] metadataFoldersProperties = _Session.ObjectDataManager.GetProperties(templateMetadataFolders, 
					_MAPIFolderDocumentTypeMessageClassesTag, _MAPIFolderDocumentTypeNamesTag, _MAPIFolderViewSettingsKeyTag, 
					_MAPIFolderDisplayName, Folder.Attributes.Views.Tag);
				
				List<ObjectProperty> propertiesToSet = new List<ObjectProperty>();
				
				for (int i = 0; i < metadataFoldersProperties.Length; i++)
				{
					// With five requested tags this index is 4, the Views column.
					int viewsOIDsIndex = metadataFoldersProperties[i].Length - 1;
					if (metadataFoldersProperties[i][viewsOIDsIndex].Value.Discriminator != DS.VT.ERROR)
					{
						viewsOIDsToCopy.Add(metadataFoldersProperties[i][viewsOIDsIndex].Value.GetMVoidVal());
						viewDestinationFolderOIDs.Add(folders[i]);
						containerTagsToCopy.Add(Folder.Attributes.Views.Tag);
					}
					
					// The list is reused across rows; the ToArray copy below stores a separate
					// array, so clearing the list does not affect earlier rows.
					propertiesToSet.Clear();
					
					// Only present values are kept; Views is excluded here because it is copied as
					// child objects further down.
					for (int j = 0; j < viewsOIDsIndex; j++)
					{
						if (metadataFoldersProperties[i][j].Value.Discriminator != DS.VT.ERROR)
						{
							propertiesToSet.Add(metadataFoldersProperties[i][j]);
						}
					}
					
					// Views is never added to the list, so its count is always below the row
					// length, and each row is replaced by its filtered array.
					if (propertiesToSet.Count != metadataFoldersProperties[i].Length)
					{
						metadataFoldersProperties[i] = propertiesToSet.ToArray();
					}
				}
				
				// Row i of metadataFoldersProperties is written to folders[i]; both arrays come
				// from the same map, so positions line up pair by pair.
				_Session.ObjectDataManager.SetProperties(folders, metadataFoldersProperties);
				
				if (viewsOIDsToCopy.Count != 0)
				{
					// Each entry copies one template folder's Views children into the Views
					// container of the paired employee folder.
					_Session.ObjectDataManager.CopyObjects(viewsOIDsToCopy.ToArray(), 
						viewDestinationFolderOIDs.ToArray(), 
						containerTagsToCopy.ToArray(), 
						null);
				}
			}
		}
		
		/// <summary>
		/// Mirrors the template's default entry point folder and its wastebasket onto the
		/// employee's entry point and wastebasket. It first copies the view settings key and
		/// UniqueName, then replaces both folders' Views.
		/// </summary>
		private void _UpdateEmployeeEntryPoint(DS.OID employeeEntryPoints, DS.OID templateEmployee)
		{
			ObjectProperty[] templateEmployeeProperties = _Session.ObjectDataManager.GetProperties(templateEmployee, 
				EmployeeTemplate.Attributes.DefaultEntryPointFolder.Tag);
			
			// Returns when the template has no default entry point folder.
			if (!PropertyTag.Equals(templateEmployeeProperties[0].PropertyTag, 
				EmployeeTemplate.Attributes.DefaultEntryPointFolder.Tag))
			{
				return;
			}
			
			DS.OID templateEmployeeFolderWithViews = templateEmployeeProperties[0].Value.GetoidVal();
			
			ObjectProperty[][] properties = _Session.ObjectDataManager.GetProperties(new DS.OID[] { templateEmployeeFolderWithViews, employeeEntryPoints }, 
				Folder.Attributes.WastebasketFolder.Tag);
			
			// Both folders need a wastebasket, because the work below is done in pairs: entry
			// folder and wastebasket.
			if (!PropertyTag.Equals(properties[0][0].PropertyTag, Folder.Attributes.WastebasketFolder.Tag) || 
				!PropertyTag.Equals(properties[1][0].PropertyTag, Folder.Attributes.WastebasketFolder.Tag))
			{
				return;
			}
			
			DS.OID templateEmployeeWastebasketFolder = properties[0][0].Value.GetoidVal();
			DS.OID employeeWastebasketFolder = properties[1][0].Value.GetoidVal();
			
			ObjectProperty[][] folderParameters = _Session.ObjectDataManager.GetProperties(
				new DS.OID[] { templateEmployeeFolderWithViews, templateEmployeeWastebasketFolder }, 
				_MAPIFolderViewSettingsKeyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
			
			List<ObjectProperty> propertiesToSet = new List<ObjectProperty>();
			
			// Applied only when both template folders carry the key, and the template entry
			// folder's value is then set on both employee folders. The UniqueName step below
			// follows the same rule.
			if (PropertyTag.Equals(_MAPIFolderViewSettingsKeyTag, folderParameters[0][0].PropertyTag) && 
				PropertyTag.Equals(_MAPIFolderViewSettingsKeyTag, folderParameters[1][0].PropertyTag))
			{
				propertiesToSet.Add(folderParameters[0][0]);
			}
			
			if (PropertyTag.Equals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, folderParameters[0][1].PropertyTag) && 
				PropertyTag.Equals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, folderParameters[1][1].PropertyTag))
			{
				propertiesToSet.Add(folderParameters[0][1]);
			}
			
			if (propertiesToSet.Count > 0)
			{
				_Session.ObjectDataManager.SetProperties(new DS.OID[] { employeeEntryPoints, employeeWastebasketFolder }, propertiesToSet.ToArray());
			}
			
			// viewsOIDs holds the template wastebasket's views, and employeeMetadataFolders holds
			// the template entry folder's views.
			DS.OID[] viewsOIDs = _Session.ObjectDataManager.GetChildren(templateEmployeeWastebasketFolder, Folder.Attributes.Views.Tag);
			DS.OID[] employeeMetadataFolders = _Session.ObjectDataManager.GetChildren(templateEmployeeFolderWithViews, Folder.Attributes.Views.Tag);
			
			// The employee folders' current views are deleted first, so the copies replace them
			// instead of adding duplicates.
			DS.OID[] employeeMetadataFoldersViews = _Session.ObjectDataManager.GetChildren(
				new DS.OID[] { employeeEntryPoints, employeeWastebasketFolder }, 
				new DS.TPropertyTag[] { Folder.Attributes.Views.Tag }, 
				default(DS.TableRestriction), 
				true, 
				true);
			
			if (employeeMetadataFoldersViews != null && employeeMetadataFoldersViews.Length > 0)
			{
				_Session.ObjectDataManager.DeleteObjects(employeeMetadataFoldersViews);
			}
			
			// The template entry folder's views go to the employee entry point, and the template
			// wastebasket's views go to the employee wastebasket.
			_Session.ObjectDataManager.CopyObjects(new DS.OID[][] { employeeMetadataFolders, viewsOIDs }, 
				new DS.OID[] { employeeEntryPoints, employeeWastebasketFolder }, 
				new DS.TPropertyTag[] { Folder.Attributes.Views.Tag, Folder.Attributes.Views.Tag }, 
				new DS.TPropertyTag[0]);
		}
		
		/// <summary>
		/// The oid parameter is the employee. Folders named in departmentFoldersUniqueNames are
		/// added from the new department folder, and folders named only by old template department
		/// folders are removed. Candidates come from the new department folder and the previous
		/// department's folder.
		/// </summary>
		public void ChangeDepartmentFolders(DS.OID oid, DS.OID departmentOID, DS.OID oldTemplateOID, params string[] departmentFoldersUniqueNames)
		{
			using (ExecutionTimeTrace _timeTrace = new ExecutionTimeTrace("Business logic.EmployeeManagement.ChangeDepartmentFolders"))
			{
				#region Получение необходимых свойств пользователя и отдела
				
				// Row 0 holds the employee's department, template and entry point; row 1 holds the
				// department's folder.
				ObjectProperty[][] propsArray = _Session.ObjectDataManager.GetProperties(
					new DS.OID[] { oid, departmentOID },
					new DS.TPropertyTag[][] 
					{
						new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Template.Tag, ApplicationServer.AccessControl.Schema.PropertyTags.UserEntryPoint },
						new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Folder.Tag }
					});
				
				DS.OID employeeOldDepartmentOID = _GetOIDFromProperty(propsArray[0][0]);
				DS.OID employeeOldTemplateFolderWithViews = _GetOIDFromProperty(propsArray[0][1]);
				DS.OID entryPointOID = _GetOIDFromProperty(propsArray[0][2]);
				DS.OID departmentFolderOID = _GetOIDFromProperty(propsArray[1][0]);
				
				if (OID.IsUnspecified(entryPointOID))
				{
					return;
				}
				
				DS.OID dest;
				
				// dest is the folder of the employee's previous department: the new department
				// folder if the department is unchanged, Unspecified if there was none, and
				// otherwise read from the old department.
				if (OID.Equals(departmentOID, employeeOldDepartmentOID))
				{
					dest = departmentFolderOID;
				}
				else if (OID.IsUnspecified(employeeOldDepartmentOID))
				{
					dest = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
				}
				else
				{
					dest = _GetOIDFromProperty(_Session.ObjectDataManager.GetProperties(
						employeeOldDepartmentOID, 
						Department.Attributes.Folder.Tag)[0]);
				}
				
				// A null params array becomes empty, so newFolders and the restriction loop still
				// work.
				departmentFoldersUniqueNames = departmentFoldersUniqueNames ?? new string[0];
				
				Dictionary<string, object> removableFolders = new Dictionary<string, object>();
				Dictionary<string, object> newFolders = Sets.CreateDictionary(departmentFoldersUniqueNames);
				
//				ШАГ 1:	ФОРМИРОВАНИЕ КОЛЛЕКЦИЙ <Общих Папок> <удаляемых> и <добавляемых>
				
				TableRestrictionHelper restrictionHelper = new TableRestrictionHelper(0, departmentFoldersUniqueNames.Length);
				
				// One NotEqualsTo condition per requested name; the restriction is applied when
				// listing old template department folders, whose names become removableFolders.
				for (int i = 0; i < departmentFoldersUniqueNames.Length; i++)
				{
					restrictionHelper.Add(new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, departmentFoldersUniqueNames[i], 
						PropertyRestrictionHelper.RelationOperators.NotEqualsTo));
				}
				
				List<DS.OID> oldDepartmentForTemplateFolders = new List<DS.OID>();
				
				// Both the employee's stored template and the caller's oldTemplateOID are
				// searched, and the second is added only when it is a different, specified
				// template.
				if (!OID.IsUnspecified(employeeOldTemplateFolderWithViews))
				{
					oldDepartmentForTemplateFolders.Add(employeeOldTemplateFolderWithViews);
				}
				
				if (!OID.IsUnspecified(oldTemplateOID) && !OID.Equals(oldTemplateOID, employeeOldTemplateFolderWithViews))
				{
					oldDepartmentForTemplateFolders.Add(oldTemplateOID);
				}
				
				if (oldDepartmentForTemplateFolders.Count != 0)
				{
					DS.OID[] templateFolders = _Session.ObjectDataManager.GetChildren(oldDepartmentForTemplateFolders.ToArray(), 
						new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.EmployeeTemplate.Attributes.DepartmentFolders.Tag }, 
						restrictionHelper.GetTableRestriction(), true, true);
					
					if (templateFolders.Length != 0)
					{
						ObjectProperty[][] templateFoldersProperties = _Session.ObjectDataManager.GetProperties(templateFolders, 
							Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
						
						for (int i = 0; i < templateFoldersProperties.Length; i++)
						{
							// Folders without a string UniqueName are ignored.
							if (templateFoldersProperties[i][0].Value.Discriminator == DS.VT.STRING)
							{
								removableFolders[templateFoldersProperties[i][0].Value.GetwstrVal()] = null;
							}
						}
					}
				}
				
				#endregion
				
				// With nothing to add and nothing to remove, no folder lookup is needed.
				if (newFolders.Count == 0 && removableFolders.Count == 0)
				{
					return;
				}
				
				#region Получение общих папок
				
				Dictionary<DS.OID, bool> foldersForWork = new Dictionary<DS.OID, bool>(OID.EqualityComparer.Instance);
				List<DS.OID> requestOIDs = new List<DS.OID>();
				
				if (!OID.IsUnspecified(departmentFolderOID))
				{
					requestOIDs.Add(departmentFolderOID);
				}
				
				if (!OID.IsUnspecified(dest) && !OID.Equals(dest, departmentFolderOID))
				{
					requestOIDs.Add(dest);
				}
				
				if (requestOIDs.Count == 0)
				{
					return;
				}
				
				// Lists the Folders children of the new department folder and of the previous
				// department's folder in one call.
				ParentAndChildren[] departmentFoldersWithViews = _Session.ObjectDataManager.GetChildren(requestOIDs.ToArray(), 
					new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag }, 
					true);
				
				for (int i = 0; i < departmentFoldersWithViews.Length; i++)
				{
					ParentAndChildren.ContainerTagsAndChildren[] containerTagsAndChildrenArray = departmentFoldersWithViews[i].Children;
					if (containerTagsAndChildrenArray == null || containerTagsAndChildrenArray.Length == 0)
					{
						continue;
					}
					
					for (int j = 0; j < containerTagsAndChildrenArray.Length; j++)
					{
						DS.OID[] oids = containerTagsAndChildrenArray[j].OIDs;
						if (oids == null || oids.Length == 0)
						{
							continue;
						}
						
						// True marks folders under the new department folder and false marks
						// folders under the old one. A folder found under both parents keeps the
						// flag from whichever parent is processed last.
						bool isParentOIDEqualsToDepartmentFolderOID = OID.Equals(departmentFoldersWithViews[i].ParentOID, departmentFolderOID);
						for (int k = 0; k < oids.Length; k++)
						{
							foldersForWork[oids[k]] = isParentOIDEqualsToDepartmentFolderOID;
						}
					}
				}
				
				if (foldersForWork.Count == 0)
				{
					return;
				}
				
				#endregion
				
//				ШАГ 2:	Фильтрация общих папок

				#region Фильтрация общих папок
				
				Dictionary<DS.OID, object> foldersToAdd = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
				Dictionary<DS.OID, object> foldersToRemove = new Dictionary<DS.OID, object>(OID.EqualityComparer.Instance);
				
				DS.OID[] folderOIDsForWork = Sets.GetKeyArray(foldersForWork);
				
				ObjectProperty[][] foldersForWorkProperties = _Session.ObjectDataManager.GetProperties(folderOIDsForWork, 
					Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
				
				for (int i = 0; i < foldersForWorkProperties.Length; i++)
				{
					if (foldersForWorkProperties[i][0].Value.Discriminator == DS.VT.STRING)
					{
						string folderUniqueName = foldersForWorkProperties[i][0].Value.GetwstrVal();
						// Folders under the new department folder can be added or removed, and a
						// requested name takes precedence over removal. Folders under the old
						// department's folder can only be removed.
						if (foldersForWork[folderOIDsForWork[i]])
						{
							if (newFolders.ContainsKey(folderUniqueName))
							{
								foldersToAdd[folderOIDsForWork[i]] = null;
							}
							else if (removableFolders.ContainsKey(folderUniqueName))
							{
								foldersToRemove[folderOIDsForWork[i]] = null;
							}
						}
						else
						{
							if (removableFolders.ContainsKey(folderUniqueName))
							{
								foldersToRemove[folderOIDsForWork[i]] = null;
							}
						}
					}
				}
				
				Sets.SubtractInto(foldersToRemove, foldersToAdd);
				
				#endregion
				
//				ШАГ 3:	Изменение ссылок на общие папки
//				
//				- удаляемые папки удаляются из личной папки
//				- добавляемые папки добавляются в личную папку
				
				#region Изменение ссылок на общие папки
				
				if (foldersToRemove.Count != 0)
				{
					// References are removed from the entry point's Folders container; the folder
					// objects themselves are not deleted.
					_Session.ObjectDataManager.RemoveChildren(new DS.OID[] { entryPointOID }, new DS.TPropertyTag[][] { new DS.TPropertyTag[] { 
						Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag } }, 
						new DS.OID[][][] { new DS.OID[][] { Sets.GetKeyArray(foldersToRemove) } });
				}
				
				if (foldersToAdd.Count != 0)
				{
					_Session.ObjectDataManager.AddChildren(new DS.OID[] { entryPointOID }, new DS.TPropertyTag[][] { 
						new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Folders.Tag } }, 
						new DS.OID[][][] { new DS.OID[][] { Sets.GetKeyArray(foldersToAdd) } });
				}
				
				#endregion
			}
		}
		
		/// <summary>
		/// Finds the entry point child folder whose UniqueName matches the current wastebasket's,
		/// points WastebasketFolder at it if needed, and denies the employee DeleteChildren on it.
		/// </summary>
		private void _ConfigureEntryPoint(DS.OID entryPointOID, DS.OID employeeOID)
		{
			ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(entryPointOID, Folder.Attributes.WastebasketFolder.Tag);
			
			if (PropertyTag.Equals(props[0].PropertyTag, Folder.Attributes.WastebasketFolder.Tag))
			{
				DS.OID wastebasketOID = props[0].Value.GetoidVal();
				
				props = _Session.ObjectDataManager.GetProperties(wastebasketOID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
				
				if (PropertyTag.Equals(props[0].PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName))
				{
					TableRestrictionHelper restrictionHelper = new TableRestrictionHelper(4, new IRestrictionHelper[] 
					{
						new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, props[0].Value.GetwstrVal(), 
							PropertyRestrictionHelper.RelationOperators.EqualsTo)
					});
					
					DS.OID[] entryPointFolders = _Session.ObjectDataManager.GetChildren(new DS.OID[] { entryPointOID }, 
						new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag }, restrictionHelper.GetTableRestriction(), default(DS.SortOrderSet), true);
					// Changes are made only when exactly one folder matches; with no match or
					// several matches, the entry point is left as it is.
					if (entryPointFolders.Length == 1)
					{
						if (!OID.Equals(entryPointFolders[0], wastebasketOID))
						{
							_Session.ObjectDataManager.SetProperties(entryPointOID, ObjectPropertyBuilder.Create(entryPointFolders[0], 
								Folder.Attributes.WastebasketFolder.Tag));
						}
						
						// Only DeleteChildren is set, and the ACL.Fields.DeleteChildren mask
						// limits SetACL to that one permission for this employee.
						ACL acl = new ACL();
						acl.DeleteChildren = PermissionState.Denied;
						_Session.ObjectDataManager.AccessControlManager.SetACL(entryPointFolders[0], employeeOID, 
							acl, ACL.Fields.DeleteChildren);
					}
				}
			}
		}
		
		#endregion
		
		#region Helper methods
		
		/// <summary>
		/// Any non-OID value, including a missing property reported as VT.ERROR, maps to
		/// UnspecifiedObjectOID, which callers test with OID.IsUnspecified.
		/// </summary>
		private static DS.OID _GetOIDFromProperty(ObjectProperty property)
		{
			if (property.Value.Discriminator != DS.VT.OID)
			{
				return Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
			}
			
			return property.Value.GetoidVal();
		}
		
		/// <summary>
		/// Returns an empty array, never null, when the value is not an OID array.
		/// </summary>
		private DS.OID[] _GetOIDsFromProperty(ObjectProperty property)
		{
			if (property.Value.Discriminator != DS.VT.OID_ARRAY)
			{
				return new DS.OID[0];
			}
			
			return property.Value.GetMVoidVal();
		}
		
		/// <summary>
		/// Returns the OIDs of the first container whose tag matches, or null when there are no
		/// children or no match; callers check for both null and empty.
		/// </summary>
		private DS.OID[] _GetOIDsFromParentAndChildren(ParentAndChildren source, DS.TPropertyTag neededHierarchyTag)
		{
			if (source.Children == null)
			{
				return null;
			}
			
			for (int i = 0; i < source.Children.Length; i++)
			{
				if (PropertyTag.Equals(source.Children[i].ContainerTag, neededHierarchyTag))
				{
					return source.Children[i].OIDs;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Reads the UniqueNames of keys and values in one GetProperties call by concatenating
		/// them, so positions below keys.Length belong to keys. Existing map entries are kept; a
		/// new pair for the same key overwrites the old one.
		/// </summary>
		private void _MapOIDsByUniqueNames(DS.OID[] keys, DS.OID[] values, Dictionary<DS.OID, DS.OID> map)
		{
			DS.OID[] arrayForSearch = new DS.OID[keys.Length + values.Length];
			Array.Copy(keys, arrayForSearch, keys.Length);
			Array.Copy(values, 0, arrayForSearch, keys.Length, values.Length);
			
			ObjectProperty[][] arrayOfUniqueNames = _Session.ObjectDataManager.GetProperties(arrayForSearch, 
				Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
			
			// Example: keys K1 named Inbox and K2 named Sent, values V1 named Sent and V2 named
			// Other; only K2 to V1 is added. If two keys share a name, the later key wins.
			Dictionary<string, DS.OID> keysWithUniqueNames = new Dictionary<string, DS.OID>(keys.Length);
			for (int i = 0; i < keys.Length; i++)
			{
				if (arrayOfUniqueNames[i][0].Value.Discriminator != DS.VT.ERROR)
				{
					keysWithUniqueNames[arrayOfUniqueNames[i][0].Value.GetwstrVal()] = keys[i];
				}
			}
			
			// Without any named key no value can match, so the lookup pass is skipped.
			if (keysWithUniqueNames.Count == 0)
			{
				return;
			}
			
			for (int i = 0; i < values.Length; i++)
			{
				int arrayIndex = i + keys.Length;
				if (arrayOfUniqueNames[arrayIndex][0].Value.Discriminator != DS.VT.ERROR)
				{
					DS.OID keyOID;
					if (keysWithUniqueNames.TryGetValue(arrayOfUniqueNames[arrayIndex][0].Value.GetwstrVal(), out keyOID))
					{
						map[keyOID] = values[i];
					}
				}
			}
		}
		
		#endregion
		
		#region From MarshalByRefObject

		public override object InitializeLifetimeService()
		{
			return null;
		}
		
		#endregion
		
		#region Constants
		
		/// <summary>
		/// Raw property tags built from integer codes, used for folder metadata by UpdateEmployee
		/// and _UpdateEmployeeEntryPoint; the display name tag is built with FromUInt32.
		/// </summary>
		private static readonly DS.TPropertyTag _MAPIFolderDocumentTypeMessageClassesTag = PropertyTag.FromInt32(0x36E7101E);
		
		private static readonly DS.TPropertyTag _MAPIFolderViewSettingsKeyTag = PropertyTag.FromInt32(0x36E00102);
		
		private static readonly DS.TPropertyTag _MAPIFolderDocumentTypeNamesTag = PropertyTag.FromInt32(0x36E8101E);
		
		private static readonly DS.TPropertyTag _MAPIFolderDisplayName = PropertyTag.FromUInt32(0x3001001E);
		
		#endregion
	}
	
	#endregion
}
