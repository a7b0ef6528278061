/*
 * Applies employee templates to employee objects and keeps their folder trees in step with them,
 * all through the session's object data manager. _ChangeTemplate is the core: it reads the
 * employee, loads the new and old templates, finds or creates the entry point folder, and passes
 * the folder and role work to TemplateManager. Employee properties are gathered in one list and
 * written with a single SetProperties call at the end. UpdateEmployee reapplies the current
 * template, then copies folder settings and views from the template's required folders onto the
 * matching entry point folders, matched by unique name. ChangeDepartmentFolders adds and removes
 * department folder links under the entry point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts = System.Diagnostics.Contracts;

using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

using TL = Dravodor.TemplateLibrary;

using APP = Dravodor.JalmeZo.ApplicationServer;
using BLL = Dravodor.JalmeZo.BusinessLogic;

using PropertyBuilder = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2
{
    /// <summary>
    /// Employee management service held by reference across application domains; every read and
    /// write goes through the session passed to the constructor.
    /// </summary>
    internal class EmployeeManagement : TL.DisposableMarshalByRefObject, BLL.IEmployeeManagement
    {
        /// <summary>
        /// Session whose ObjectDataManager does every property, child and ACL operation here.
        /// </summary>
        private APP.ISession _Session;
        /// <summary>
        /// Helper that handles public folder references, required folders and roles for
        /// _ChangeTemplate.
        /// </summary>
        private TemplateManager _TemplateManager;
        /// <summary>
        /// Used by _ChangeTemplate to build a new entry point when the employee has none and no
        /// home folder is found.
        /// </summary>
        private EntryPoint.IEntryPointCreator _EntryPointCreator;
        /// <summary>
        /// Looked up first by _ChangeTemplate to reuse an existing home folder instead of creating
        /// a new entry point.
        /// </summary>
        private EntryPoint.IEntryPointFind _EntryPointFind;

        /// <summary>
        /// Throws ArgumentNullException for any null argument. The TemplateManager gets the same
        /// session and a resource text.
        /// </summary>
        public EmployeeManagement(APP.ISession session, EntryPoint.IEntryPointFind entryPointFind, EntryPoint.IEntryPointCreator entryPointCreator)
        {
            _Session = session ?? throw new ArgumentNullException("session");
            _EntryPointFind = entryPointFind ?? throw new ArgumentNullException("entryPointFind");
            _EntryPointCreator = entryPointCreator ?? throw new ArgumentNullException("entryPointCreator");
            _TemplateManager = new TemplateManager(_Session, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.EmployeeManagementApplyTemplateFallBecauseOfRequiredFolderHasNoUniqueName);
        }

        /// <summary>
        /// Reapplies the employee's current template: an unspecified template OID makes
        /// _ChangeTemplate keep the stored one. Null optional roles and null public folders mean no
        /// selected folders are merged in.
        /// </summary>
        public void UpdateTemplate(DS.OID employeeOID, DS.OID employeeCategoryOID)
        {
            _ChangeTemplate(employeeOID, employeeCategoryOID, APP.Converters.OID.Unspecified, null, null);
        }

        /// <summary>
        /// Switches to templateOID with an optional list of chosen public folders and no optional
        /// roles.
        /// </summary>
        public void ChangeTemplate(DS.OID employeeOID, DS.OID employeeCategoryOID, DS.OID templateOID, params DS.OID[] publicFolderOIDs)
        {
            _ChangeTemplate(employeeOID, employeeCategoryOID, templateOID, null, publicFolderOIDs);
        }
        public void ChangeTemplate(DS.OID employeeOID, DS.OID employeeCategoryOID, DS.OID templateOID, DS.OID[] optionalRoleOIDs, DS.OID[] publicFolderOIDs)
        {
            _ChangeTemplate(employeeOID, employeeCategoryOID, templateOID, optionalRoleOIDs, publicFolderOIDs);
        }

        /// <summary>
        /// Unspecified arguments fall back: an empty category becomes the default employee
        /// category, and an unspecified template becomes the employee's current template. Folder
        /// removal for the old template runs before any addition for the new one. All employee
        /// property changes are collected and written once at the end, and only when there are
        /// some.
        /// </summary>
        public void _ChangeTemplate(DS.OID employeeOID, DS.OID employeeCategoryOID, DS.OID templateOID, DS.OID[] optionalRoleOIDs, DS.OID[] publicFolderOIDs)
        {
            // Example: UpdateTemplate called with an empty category writes the default employee
            // category if the stored category differs.
            if (APP.Converters.OID.IsEmptyOrUnspecified(employeeCategoryOID))
            {
                employeeCategoryOID = Schema.Employee.Category.OID;
            }

            APP.ObjectDataManagment.IObjectDataManager dataManager = _Session.ObjectDataManager;
            // Later code reads these rows by position: 0 is the entry point, 2 the display name, 3
            // the template, 4 the category and 5 the private entry point. The order of tags here
            // must not change.
            DS.ObjectProperty[] employeeProperties =
                dataManager.GetProperties(employeeOID,
                    APP.AccessControl.Schema.PropertyTags.UserEntryPoint,
                    APP.AccessControl.Schema.PropertyTags.UserAuxilaryPoint,
                    APP.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                    Schema.Employee.Attributes.Template.Tag,
                    APP.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,
                    APP.AccessControl.Schema.PropertyTags.UserPrivateEntryPoint);

            // This runs only when the employee already has a stored template and an entry point,
            // and a different template is requested. Its job is to unlink the folders that came
            // from the old template.
            if (APP.Converters.PropertyTag.Equals(employeeProperties[3].PropertyTag, Schema.Employee.Attributes.Template.Tag)
                && !APP.Converters.OID.IsEmptyOrUnspecified(templateOID)
                && !APP.Converters.OID.Equals(templateOID, employeeProperties[3].Value.GetoidVal())
                && APP.Converters.PropertyTag.Equals(employeeProperties[0].PropertyTag, APP.AccessControl.Schema.PropertyTags.UserEntryPoint))
            {
                DS.OID oldTemplateOID = employeeProperties[3].Value.GetoidVal();
                // Both the public and department folders of the old template are collected, so
                // both kinds are unlinked from the entry point.
                DS.TPropertyTag[] tags = new DS.TPropertyTag[] { Schema.EmployeeTemplate.Attributes.PublicFolders.Tag, Schema.EmployeeTemplate.Attributes.DepartmentFolders.Tag };
                DS.OID[] employeeTemplateChildren = dataManager.GetChildren(new DS.OID[] { oldTemplateOID }, tags, default(DS.TableRestriction));
                DS.ObjectProperty[][] employeeTemplateChildrenProperties = dataManager.GetProperties(employeeTemplateChildren, APP.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
                // Keys are unique names and only their presence is tested. With duplicate names,
                // the later child overwrites the earlier one, which does not change the outcome.
                Dictionary<string, DS.OID> uniqueNameMap = new Dictionary<string, DS.OID>();
                for (int i = 0; i < employeeTemplateChildrenProperties.Length; i++)
                {
                    DS.ObjectProperty prop = employeeTemplateChildrenProperties[i][0];
                    if (APP.Converters.PropertyTag.Equals(prop.PropertyTag, APP.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName))
                    {
                        uniqueNameMap[prop.Value.GetwstrVal()] = employeeTemplateChildren[i];
                    }
                }

                DS.OID userEntryPoint = employeeProperties[0].Value.GetoidVal();
                // The entry point's direct child folders are compared by unique name with the old
                // template's folders. Example: if the old template has "Shared" and "Sales" and
                // the entry point holds "Shared" and "Mine", only "Shared" is removed.
                DS.OID[] entryPointFolderChildren = dataManager.GetChildren(userEntryPoint, Schema.Folder.Attributes.Folders.Tag);
                DS.ObjectProperty[][] entryPointFolderChildrenProperties = dataManager.GetProperties(entryPointFolderChildren, APP.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
                List<DS.OID> removeChildrenList = new List<DS.OID>();
                for (int i = 0; i < entryPointFolderChildrenProperties.Length; i++)
                {
                    DS.ObjectProperty prop = entryPointFolderChildrenProperties[i][0];
                    if (APP.Converters.PropertyTag.Equals(prop.PropertyTag, APP.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName))
                    {
                        string uqName = prop.Value.GetwstrVal();
                        if (uniqueNameMap.ContainsKey(uqName))
                        {
                            removeChildrenList.Add(entryPointFolderChildren[i]);
                        }
                    }
                }
                // Only the links are removed from the entry point's Folders list. The folders
                // themselves are not deleted here.
                dataManager.RemoveChildren(userEntryPoint, Schema.Folder.Attributes.Folders.Tag, removeChildrenList.ToArray());
            }

            // This is UnspecifiedObjectOID when the employee has no template OID stored, and that
            // value drives the branches below.
            DS.OID oldEmployeeTemplateOID = _GetOIDFromProperty(employeeProperties[3]);
            if (APP.Converters.OID.IsEmptyOrUnspecified(templateOID))
            {
                templateOID = oldEmployeeTemplateOID;
            }
            DS.OID oldEmployeeCategoryOID = _GetOIDFromProperty(employeeProperties[4]);
            DS.OID[] templateOIDs;
            // Loads one template when nothing changes or there was no old template, otherwise two.
            // Example: new T2 and old T1 give [T2, T1], so row 0 is always the new template and
            // row 1 the old one.
            if (APP.Converters.OID.Equals(templateOID, oldEmployeeTemplateOID) || APP.Converters.OID.IsUnspecified(oldEmployeeTemplateOID))
            {
                templateOIDs = new DS.OID[] { templateOID };
            }
            else
            {
                templateOIDs = new DS.OID[] { templateOID, oldEmployeeTemplateOID };
            }
            DS.ObjectProperty[][] allEmployeeTempateProperties = dataManager.GetProperties(templateOIDs,
                Schema.EmployeeTemplate.Attributes.PublicFolders.Tag,
                Schema.EmployeeTemplate.Attributes.RequiredFolders.Tag,
                Schema.EmployeeTemplate.Attributes.Roles.Tag,
                Schema.EmployeeTemplate.Attributes.OptionalRoles.Tag,
                Schema.EmployeeTemplate.Attributes.DefaultEntryPointFolder.Tag);

            // Row 0, column 4 is the new template's DefaultEntryPointFolder. It comes back with
            // its declared type only when the template defines one, and only then are entry points
            // created and folders linked.
            bool createEntryPoint = allEmployeeTempateProperties[0][4].PropertyTag.Type == Schema.EmployeeTemplate.Attributes.DefaultEntryPointFolder.Tag.Type;

            DS.OID employeeEntryPoint = APP.Converters.OID.Unspecified;
            // An error value instead of an OID means the employee has no entry point stored yet.
            if (employeeProperties[0].Value.Discriminator == DS.ptError.ConstVal)
            {
                if (createEntryPoint)
                {
                    DS.OID homeFolderOID = _EntryPointFind.FindUserHomeFolder(employeeOID);
                    // An existing home folder is reused. A new entry point is built from the
                    // employee, the template and the display name property only when no home
                    // folder is found.
                    if (homeFolderOID.IsEmptyOrUnspecified())
                    {
                        employeeEntryPoint = _EntryPointCreator.CreateEntryPoint(employeeOID, templateOID, employeeProperties[2]);
                    }
                    else
                    {
                        employeeEntryPoint = homeFolderOID;
                    }
                }
            }
            else
            {
                employeeEntryPoint = employeeProperties[0].Value.GetoidVal();
            }

            // Runs for both new and existing entry points. It sets the wastebasket and its access
            // rights before folders are linked.
            if (!APP.Converters.OID.IsEmptyOrUnspecified(employeeEntryPoint))
            {
                _ConfigureEntryPoint(employeeEntryPoint, employeeOID);
            }

            Dictionary<DS.OID, object> employeeEntryPointFoldersDictionary = new Dictionary<DS.OID, object>(APP.Converters.OID.EqualityComparer.Instance);
            // Existing links are read only for an entry point that was already stored. A newly
            // found or created one starts with an empty set.
            if (employeeProperties[0].Value.Discriminator == DS.ptOID.ConstVal)
            {
                DS.ObjectProperty employeeEntryPointProperty = dataManager.GetProperties(employeeEntryPoint, Schema.Folder.Attributes.Folders.Tag)[0];
                if (employeeEntryPointProperty.Value.Discriminator == DS.ptmvOID.ConstVal)
                {
                    TL.Sets.FillDictionary(employeeEntryPointFoldersDictionary, employeeEntryPointProperty.Value.GetMVoidVal());
                }
            }

            // Columns 0 to 3 of the new template's row are public folders, required folders, roles
            // and optional roles, in the tag order of the GetProperties call above.
            TemplateInformation employeeTemplateInformation = new TemplateInformation(
                templateOID,
                OIDsFromProp.GetOIDsValue(allEmployeeTempateProperties[0][0]),
                OIDsFromProp.GetOIDsValue(allEmployeeTempateProperties[0][1]),
                OIDsFromProp.GetOIDsValue(allEmployeeTempateProperties[0][2]),
                OIDsFromProp.GetOIDsValue(allEmployeeTempateProperties[0][3]));

            TemplateInformation oldTemplateInformation = null;
            // An empty TemplateInformation stands for "no previous template", so the remove steps
            // below have nothing to take away.
            if (APP.Converters.OID.IsUnspecified(oldEmployeeTemplateOID))
            {
                oldTemplateInformation = new TemplateInformation();
            }
            else
            {
                // With a single row the old template equals the new one, so row 0 is reused.
                oldTemplateInformation = new TemplateInformation(oldEmployeeTemplateOID, (allEmployeeTempateProperties.Length == 1) ? allEmployeeTempateProperties[0] : allEmployeeTempateProperties[1]);
            }

            List<DS.ObjectProperty> propertiesForEmployee = new List<DS.ObjectProperty>();
            if (!APP.Converters.OID.Equals(employeeCategoryOID, oldEmployeeCategoryOID))
            {
                propertiesForEmployee.Add(PropertyBuilder.Create(employeeCategoryOID, APP.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
            }

            if (createEntryPoint)
            {
                // Folders the caller chose are merged into the template's public folders before
                // the references are compared.
                if (publicFolderOIDs != null)
                {
                    employeeTemplateInformation.MergeSelectedPublicFolders(publicFolderOIDs);
                }
                // Folders of the old template that are not in the new set are removed first. The
                // new set is then added against the same folder dictionary, and new employee
                // properties may be appended to propertiesForEmployee.
                _TemplateManager.RemovePublicFolderReferences(employeeOID, employeeCategoryOID, oldTemplateInformation.PublicFolders, employeeTemplateInformation.PublicFolders, employeeEntryPointFoldersDictionary, employeeEntryPoint);

                _TemplateManager.AddPublicFolderReferences(employeeCategoryOID, employeeTemplateInformation.PublicFolders, employeeEntryPointFoldersDictionary, employeeEntryPoint, propertiesForEmployee);

                // A newly found or created entry point is stored on the employee in the final
                // SetProperties call.
                if (employeeProperties[0].Value.Discriminator == DS.ptError.ConstVal)
                {
                    propertiesForEmployee.Add(PropertyBuilder.Create(employeeEntryPoint, APP.AccessControl.Schema.PropertyTags.UserEntryPoint));
                }
                // Required folders are checked again when the template changed or when the new
                // template lists any, so an unchanged template without required folders skips
                // this.
                if (!APP.Converters.OID.Equals(employeeTemplateInformation.OID, oldTemplateInformation.OID) || employeeTemplateInformation.RequiredFolders.Length > 0)
                {
                    _TemplateManager.ValidateRequiredFolders(employeeOID, employeeCategoryOID, employeeEntryPoint, employeeTemplateInformation, employeeEntryPointFoldersDictionary, propertiesForEmployee);
                }
            }
            else
            {
                // The new template defines no default entry point: every folder reference of the
                // old template is taken off the entry point. The new public folders go under the
                // private entry point instead, if the employee has one.
                _TemplateManager.RemoveAllFoldersReferences(oldTemplateInformation, employeeOID, employeeCategoryOID, APP.AccessControl.Schema.PropertyTags.UserEntryPoint);
                if (employeeProperties[5].Value.Discriminator == DS.ptOID.ConstVal)
                {
                    // Any exception thrown by AddChildren is caught and dropped, so the template,
                    // role and property updates below still run.
                    try
                    {
                        if (employeeTemplateInformation.PublicFolders != null
                            && employeeTemplateInformation.PublicFolders.Length > 0)
                        {
                            dataManager.AddChildren(employeeProperties[5].Value.GetoidVal(),
                            Schema.Folder.Attributes.Folders.Tag,
                            employeeTemplateInformation.PublicFolders);
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // The template property is written only when it actually changes, which keeps
            // UpdateTemplate from rewriting the same value.
            if (!APP.Converters.OID.Equals(templateOID, oldEmployeeTemplateOID))
            {
                propertiesForEmployee.Add(PropertyBuilder.Create(templateOID, Schema.Employee.Attributes.Template.Tag));
            }
            // Roles are reconciled between the old and new template in every case, using the
            // caller's optional roles, which may be null.
            _TemplateManager.ValidateRoles(employeeOID, employeeTemplateInformation, oldTemplateInformation, optionalRoleOIDs);

            if (propertiesForEmployee.Count > 0)
            {
                _Session.ObjectDataManager.SetProperties(employeeOID, propertiesForEmployee.ToArray());
            }
        }

        /// <summary>
        /// First reapplies the current template with the default employee category. It then copies
        /// folder settings from the template's required folders onto the entry point folders with
        /// the same unique names. It returns early without changes when there is no entry point, no
        /// template, no required folders, no entry point children or no name match.
        /// </summary>
        public void UpdateEmployee(DS.OID employeeOID)
        {
            UpdateTemplate(employeeOID, Schema.Employee.Category.OID);

            DS.ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(
                employeeOID,
                APP.AccessControl.Schema.PropertyTags.UserEntryPoint,
                Schema.Employee.Attributes.Template.Tag);

            DS.OID employeeEntryPointID = _GetOIDFromProperty(props[0]);
            DS.OID employeeTemplateID = _GetOIDFromProperty(props[1]);
            if (APP.Converters.OID.IsUnspecified(employeeEntryPointID))
            {
                return;
            }
            if (APP.Converters.OID.IsUnspecified(employeeTemplateID))
            {
                return;
            }

            // One batched call for both parents. Index 0 is read as the template and index 1 as
            // the entry point, so the code relies on the results coming back in the order of the
            // parent OIDs.
            APP.ObjectDataManagment.ParentAndChildren[] templateResults = _Session.ObjectDataManager.GetChildren(
                new DS.OID[] { employeeTemplateID, employeeEntryPointID }, 
                new DS.TPropertyTag[] { Schema.EmployeeTemplate.Attributes.RequiredFolders.Tag, Schema.Folder.Attributes.Folders.Tag },
                true);

            DS.OID[] requiredFolders = _GetOIDsFromParentAndChildren(templateResults[0], Schema.EmployeeTemplate.Attributes.RequiredFolders.Tag);
            if (requiredFolders == null || requiredFolders.Length == 0)
            {
                return;
            }
            DS.OID[] entryPointChildren = _GetOIDsFromParentAndChildren(templateResults[1], Schema.Folder.Attributes.Folders.Tag);
            if (entryPointChildren == null || entryPointChildren.Length == 0)
            {
                return;
            }
            // Brings the employee's wastebasket in line with the template's before folder settings
            // are copied.
            _UpdateEmployeeEntryPoint(employeeEntryPointID, employeeTemplateID);

            Dictionary<DS.OID, DS.OID> sourceMap = new Dictionary<DS.OID, DS.OID>(APP.Converters.OID.EqualityComparer.Instance);
            // Maps each required folder to the entry point child with the same unique name. Keys
            // are template folders and values are employee folders.
            _MapOIDsByUniqueNames(requiredFolders, entryPointChildren, sourceMap);
            if (sourceMap.Count == 0)
            {
                return;
            }
            // When not every folder matched, the arrays are cut down to the matched pairs so the
            // next GetChildren calls only cover them.
            if (sourceMap.Count != requiredFolders.Length)
            {
                requiredFolders = TL.Sets.GetKeyArray(sourceMap);
            }
            if (sourceMap.Count != entryPointChildren.Length)
            {
                entryPointChildren = TL.Sets.GetValueArray(sourceMap);
            }
            // Goes one level deeper on both sides. The second mapping adds the subfolder pairs to
            // the same sourceMap, so it ends up holding both the top level and the first level of
            // subfolders.
            requiredFolders = _Session.ObjectDataManager.GetChildren(requiredFolders, new DS.TPropertyTag[] { Schema.Folder.Attributes.Folders.Tag }, default(DS.TableRestriction), false);
            entryPointChildren = _Session.ObjectDataManager.GetChildren(entryPointChildren, new DS.TPropertyTag[] { Schema.Folder.Attributes.Folders.Tag }, default(DS.TableRestriction), false);
            _MapOIDsByUniqueNames(requiredFolders, entryPointChildren, sourceMap);
            // Rebuilt from the same map, so the two arrays must line up by index:
            // requiredFolders[i] is the source for entryPointChildren[i].
            requiredFolders = TL.Sets.GetKeyArray(sourceMap);
            entryPointChildren = TL.Sets.GetValueArray(sourceMap);


            // The same four tags are cleared on every target first. A setting missing on the
            // source folder then ends up missing on the target too, instead of keeping an old
            // value.
            DS.TPropertyTag[] propertyTagsToDelete = new DS.TPropertyTag[] { _MAPIFolderDocumentTypeMessageClassesTag, _MAPIFolderDocumentTypeNamesTag, _MAPIFolderViewSettingsKeyTag, Schema.Folder.Attributes.Views.Tag };
            DS.TPropertyTag[][] tagsToDelete = new DS.TPropertyTag[entryPointChildren.Length][];
            for (int i = 0; i < tagsToDelete.Length; i++)
            {
                tagsToDelete[i] = propertyTagsToDelete;
            }
            _Session.ObjectDataManager.DeleteProperties(entryPointChildren, tagsToDelete);

            List<DS.OID[]> viewsToCopyOIDs = new List<DS.OID[]>(requiredFolders.Length);
            List<DS.OID> viewsToCopyTargetOIDs = new List<DS.OID>(requiredFolders.Length);
            List<DS.TPropertyTag> viewsToCopyTags = new List<DS.TPropertyTag>(requiredFolders.Length);


            // Views must stay last. The loop below treats the final column as the multi-valued
            // Views list and the columns before it as plain properties to copy.
            DS.TPropertyTag[] propertyTagsToGetForRequiredFolders = new DS.TPropertyTag[]
            {
                _MAPIFolderDocumentTypeMessageClassesTag,
                _MAPIFolderDocumentTypeNamesTag,
                _MAPIFolderViewSettingsKeyTag,
                _MAPIFolderDisplayName,
                Schema.Folder.Attributes.Views.Tag,
            };
            DS.ObjectProperty[][] requiredFolderProperties = _Session.ObjectDataManager.GetProperties(requiredFolders, propertyTagsToGetForRequiredFolders);
            List<DS.ObjectProperty> filteredProperties = new List<DS.ObjectProperty>();
            for (int i = 0; i < requiredFolderProperties.Length; i++)
            {
                // Views are not set as a property. Their OIDs are queued so that CopyObjects
                // creates copies under the target's Views tag.
                int indexOfLastProperty = requiredFolderProperties[i].Length - 1;
                if (requiredFolderProperties[i][indexOfLastProperty].Value.Discriminator != DS.ptError.ConstVal)
                {
                    viewsToCopyOIDs.Add(requiredFolderProperties[i][indexOfLastProperty].Value.GetMVoidVal());
                    viewsToCopyTargetOIDs.Add(entryPointChildren[i]);
                    viewsToCopyTags.Add(Schema.Folder.Attributes.Views.Tag);
                }
                filteredProperties.Clear();
                // The loop stops before the Views column, so the filtered row is always shorter
                // than the original. Each row is replaced by its non-error plain properties.
                for (int j = 0; j < indexOfLastProperty; j++)
                {
                    if (requiredFolderProperties[i][j].Value.Discriminator != DS.ptError.ConstVal)
                    {
                        filteredProperties.Add(requiredFolderProperties[i][j]);
                    }
                }
                if (filteredProperties.Count != requiredFolderProperties[i].Length)
                {
                    requiredFolderProperties[i] = filteredProperties.ToArray();
                }
            }
            // Rows line up with entryPointChildren, so each target gets the filtered properties of
            // its matching source folder.
            _Session.ObjectDataManager.SetProperties(entryPointChildren, requiredFolderProperties);
            if (viewsToCopyOIDs.Count > 0)
            {
                _Session.ObjectDataManager.CopyObjects(viewsToCopyOIDs.ToArray(), viewsToCopyTargetOIDs.ToArray(), viewsToCopyTags.ToArray());
            }
        }

        /// <summary>
        /// Makes the employee's wastebasket copy the display name, unique name and category of the
        /// wastebasket in the template's default entry point folder. It returns without change if
        /// the template has no default folder or either side has no wastebasket property.
        /// </summary>
        private void _UpdateEmployeeEntryPoint(DS.OID employeeEntryPointID, DS.OID employeeTemplateID)
        {
            DS.ObjectProperty[] templateDefaultFolderProperty = _Session.ObjectDataManager.GetProperties(employeeTemplateID, Schema.EmployeeTemplate.Attributes.DefaultEntryPointFolder.Tag);
            if (!templateDefaultFolderProperty[0].PropertyTag.IsEquals(Schema.EmployeeTemplate.Attributes.DefaultEntryPointFolder.Tag))
            {
                return;
            }
            DS.OID templateDefaultFolder = templateDefaultFolderProperty[0].Value.GetoidVal();
            // Row 0 is the template side and row 1 the employee side. The same order is used for
            // the detail read below.
            DS.ObjectProperty[][] wastebasketProperties = _Session.ObjectDataManager.GetProperties(new DS.OID[] { templateDefaultFolder, employeeEntryPointID }, Schema.Folder.Attributes.WastebasketFolder.Tag);
            if (!wastebasketProperties[0][0].PropertyTag.IsEquals(Schema.Folder.Attributes.WastebasketFolder.Tag)
                || !wastebasketProperties[1][0].PropertyTag.IsEquals(Schema.Folder.Attributes.WastebasketFolder.Tag))
            {
                return;
            }
            DS.OID templateWastebasketOID = wastebasketProperties[0][0].Value.GetoidVal();
            DS.OID employeeWastebasketOID = wastebasketProperties[1][0].Value.GetoidVal();

            DS.ObjectProperty[][] wastebasketPropertiesDetail = _Session.ObjectDataManager.GetProperties(
                new DS.OID[] { templateWastebasketOID, employeeWastebasketOID },
                APP.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                APP.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName,
                APP.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID);

            // A value stays null or unspecified when its tag does not come back. A missing
            // template value is then never copied.
            string templateDisplayName = null;
            if (wastebasketPropertiesDetail[0][0].PropertyTag.IsEquals(APP.ObjectDataManagment.Schema.PropertyTags.DisplayName))
            {
                templateDisplayName = wastebasketPropertiesDetail[0][0].Value.GetstrVal();
            }
            string templateUniqueName = null;
            if (wastebasketPropertiesDetail[0][1].PropertyTag.IsEquals(APP.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName))
            {
                templateUniqueName = wastebasketPropertiesDetail[0][1].Value.GetwstrVal();
            }
            DS.OID templateCategory = APP.Converters.OID.Unspecified;
            if (wastebasketPropertiesDetail[0][2].PropertyTag.IsEquals(APP.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID))
            {
                templateCategory = wastebasketPropertiesDetail[0][2].Value.GetoidVal();
            }
            string displayName = null;
            if (wastebasketPropertiesDetail[1][0].PropertyTag.IsEquals(APP.ObjectDataManagment.Schema.PropertyTags.DisplayName))
            {
                displayName = wastebasketPropertiesDetail[1][0].Value.GetstrVal();
            }
            string uniqueName = null;
            if (wastebasketPropertiesDetail[1][1].PropertyTag.IsEquals(APP.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName))
            {
                uniqueName = wastebasketPropertiesDetail[1][1].Value.GetwstrVal();
            }
            DS.OID category = APP.Converters.OID.Unspecified;
            if (wastebasketPropertiesDetail[1][2].PropertyTag.IsEquals(APP.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID))
            {
                category = wastebasketPropertiesDetail[1][2].Value.GetoidVal();
            }

            List<DS.ObjectProperty> propertiesToSet = new List<DS.ObjectProperty>();
            // A property is written only when the template has a non-blank value that differs from
            // the employee's. Example: template "Trash" and employee blank gives a write; both
            // "Trash" gives none.
            if (!String.IsNullOrWhiteSpace(templateDisplayName))
            {
                if (String.IsNullOrWhiteSpace(displayName) || displayName != templateDisplayName)
                {
                    propertiesToSet.Add(PropertyBuilder.Create(templateDisplayName, APP.ObjectDataManagment.Schema.PropertyTags.DisplayName));
                }
            }
            if (!String.IsNullOrWhiteSpace(templateUniqueName))
            {
                if (String.IsNullOrWhiteSpace(uniqueName) || uniqueName != templateUniqueName)
                {
                    propertiesToSet.Add(PropertyBuilder.Create(templateUniqueName, APP.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName));
                }
            }

            if (!APP.Converters.OID.IsEmptyOrUnspecified(templateCategory) && !APP.Converters.OID.Equals(templateCategory, category))
            {
                propertiesToSet.Add(PropertyBuilder.Create(templateCategory, APP.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID));
            }

            // All changed values go in one SetProperties call on the employee's wastebasket.
            if (propertiesToSet.Count > 0)
            {
                _Session.ObjectDataManager.SetProperties(employeeWastebasketOID, propertiesToSet.ToArray());
            }
        }

        /// <summary>
        /// Reworks the department folder links under the employee's entry point. Folders named in
        /// departmentFoldersUniqueNames are linked from the target department's folder. Other
        /// department folder names from the current or old template are unlinked from both the
        /// target and the previous department folder. It returns with no change when there is no
        /// entry point or nothing to add or remove.
        /// </summary>
        public void ChangeDepartmentFolders(DS.OID oid, DS.OID departmentOID, DS.OID oldTemplateOID, params string[] departmentFoldersUniqueNames)
        {
            using (APP.ExecutionTimeTrace trace = new APP.ExecutionTimeTrace("Business logic.EmployeeManagement.ChangeDepartmentFolders"))
            {
                // Row 0 holds the employee's department, template and entry point. Row 1 holds the
                // Folder of departmentOID, which the code names newDepartment.
                DS.ObjectProperty[][] properties = _Session.ObjectDataManager.GetProperties(
                    new DS.OID[] { oid, departmentOID },
                    new DS.TPropertyTag[][] { new DS.TPropertyTag[] {
                    Schema.Employee.Attributes.Department.Tag,
                    Schema.Employee.Attributes.Template.Tag,
                    APP.AccessControl.Schema.PropertyTags.UserEntryPoint
                },
                    new DS.TPropertyTag[] {
                    Schema.Department.Attributes.Folder.Tag
                } });

                DS.OID employeeCurrentDepartment = _GetOIDFromProperty(properties[0][0]);
                DS.OID employeeCurrentTemplate = _GetOIDFromProperty(properties[0][1]);
                DS.OID employeeEntryPoint = _GetOIDFromProperty(properties[0][2]);
                DS.OID newDepartment = _GetOIDFromProperty(properties[1][0]);
                if (APP.Converters.OID.IsUnspecified(employeeEntryPoint))
                {
                    return;
                }

                DS.OID departmentFolders;
                // If the department is unchanged, the previous folder is the same as the target's.
                // If the employee had no department, there is none. Otherwise the current
                // department's Folder is read.
                if (APP.Converters.OID.Equals(departmentOID, employeeCurrentDepartment))
                {
                    departmentFolders = newDepartment;
                }
                else if (APP.Converters.OID.IsUnspecified(employeeCurrentDepartment))
                {
                    departmentFolders = APP.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                }
                else
                {
                    departmentFolders = _GetOIDFromProperty(_Session.ObjectDataManager.GetProperties(employeeCurrentDepartment, Schema.Department.Attributes.Folder.Tag)[0]);
                }

                if (departmentFoldersUniqueNames == null)
                {
                    departmentFoldersUniqueNames = new string[0];
                }
                Dictionary<string, object> departmentFoldersDictionary = new Dictionary<string, object>();
                Dictionary<string, object> newDepartmentFolders = TL.Sets.CreateDictionary(departmentFoldersUniqueNames);
                // The restriction ANDs one not-equal test per requested name, so GetChildren
                // returns only the template department folders that were not requested. Their
                // names become the ones to unlink.
                APP.Converters.Restrictions.TableRestrictionHelper tableRestrictionHelper = new APP.Converters.Restrictions.TableRestrictionHelper(DS.resAND.ConstVal, departmentFoldersUniqueNames.Length);
                for (int i = 0; i < departmentFoldersUniqueNames.Length; i++)
                {
                    tableRestrictionHelper.Add(new APP.Converters.Restrictions.PropertyRestrictionHelper(APP.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, departmentFoldersUniqueNames[i], DS.relopNE.ConstVal));
                }
                List<DS.OID> templateOIDsToGetDepartmentFolders = new List<DS.OID>();
                if (!APP.Converters.OID.IsUnspecified(employeeCurrentTemplate))
                {
                    templateOIDsToGetDepartmentFolders.Add(employeeCurrentTemplate);
                }
                // The old template is also searched when it differs, so folders from a template
                // that was just replaced are found as well.
                if (!APP.Converters.OID.IsUnspecified(oldTemplateOID) && !APP.Converters.OID.Equals(oldTemplateOID, employeeCurrentTemplate))
                {
                    templateOIDsToGetDepartmentFolders.Add(oldTemplateOID);
                }

                if (templateOIDsToGetDepartmentFolders.Count > 0)
                {
                    DS.OID[] currentTemplateDepartmentFolders = _Session.ObjectDataManager.GetChildren(templateOIDsToGetDepartmentFolders.ToArray(), new DS.TPropertyTag[] { Schema.EmployeeTemplate.Attributes.DepartmentFolders.Tag }, tableRestrictionHelper.GetTableRestriction());
                    if (currentTemplateDepartmentFolders.Length > 0)
                    {
                        DS.ObjectProperty[][] tempDepartmentFolders = _Session.ObjectDataManager.GetProperties(currentTemplateDepartmentFolders, APP.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
                        for (int i = 0; i < tempDepartmentFolders.Length; i++)
                        {
                            // Only Unicode string names are taken, and duplicate names from both
                            // templates collapse into one key.
                            if (tempDepartmentFolders[i][0].Value.Discriminator == DS.ptUnicodeString.ConstVal)
                            {
                                departmentFoldersDictionary[tempDepartmentFolders[i][0].Value.GetwstrVal()] = null;
                            }
                        }
                    }
                }

                if (newDepartmentFolders.Count == 0 && departmentFoldersDictionary.Count == 0)
                {
                    return;
                }

                Dictionary<DS.OID, bool> employeeDepartmentFolders = new Dictionary<DS.OID, bool>(APP.Converters.OID.EqualityComparer.Instance);

                List<DS.OID> oidsToGetDepartmentFolders = new List<DS.OID>();
                // Each department folder is queried at most once, even when the target and
                // previous folders are the same OID.
                if (!APP.Converters.OID.IsUnspecified(newDepartment))
                {
                    oidsToGetDepartmentFolders.Add(newDepartment);
                }
                if (!APP.Converters.OID.IsUnspecified(departmentFolders) && !APP.Converters.OID.Equals(departmentFolders, newDepartment))
                {
                    oidsToGetDepartmentFolders.Add(departmentFolders);
                }
                if (oidsToGetDepartmentFolders.Count == 0)
                {
                    return;
                }

                APP.ObjectDataManagment.ParentAndChildren[] parentAndChildren = _Session.ObjectDataManager.GetChildren(oidsToGetDepartmentFolders.ToArray(), new[] { Schema.Folder.Attributes.Folders.Tag }, true);
                for (int i = 0; i < parentAndChildren.Length; i++)
                {
                    APP.ObjectDataManagment.ParentAndChildren.ContainerTagsAndChildren[] containerTagsAndChildren = parentAndChildren[i].Children;
                    if (containerTagsAndChildren != null && containerTagsAndChildren.Length > 0)
                    {
                        for (int j = 0; j < containerTagsAndChildren.Length; j++)
                        {
                            DS.OID[] oidsToAddToDictionary = containerTagsAndChildren[j].OIDs;
                            if (oidsToAddToDictionary != null && oidsToAddToDictionary.Length > 0)
                            {
                                // true marks children of the target department's folder and false
                                // those of the previous one. If a folder is a child of both, the
                                // last parent processed sets the flag.
                                bool isCurrent = APP.Converters.OID.Equals(parentAndChildren[i].ParentOID, newDepartment);

                                for (int k = 0; k < oidsToAddToDictionary.Length; k++)
                                {
                                    employeeDepartmentFolders[oidsToAddToDictionary[k]] = isCurrent;
                                }
                            }
                        }
                    }
                }

                if (employeeDepartmentFolders.Count == 0)
                {
                    return;
                }

                Dictionary<DS.OID, object> foldersToCreate = new Dictionary<DS.OID, object>(APP.Converters.OID.EqualityComparer.Instance);
                Dictionary<DS.OID, object> foldersToDelete = new Dictionary<DS.OID, object>(APP.Converters.OID.EqualityComparer.Instance);

                DS.OID[] folderOIDs = TL.Sets.GetKeyArray(employeeDepartmentFolders);
                DS.ObjectProperty[][] folderProperties = _Session.ObjectDataManager.GetProperties(folderOIDs, APP.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
                for (int i = 0; i < folderProperties.Length; i++)
                {
                    if (folderProperties[i][0].Value.Discriminator == DS.ptUnicodeString.ConstVal)
                    {
                        string uniqueName = folderProperties[i][0].Value.GetwstrVal();
                        // Example: requested {"A"} and template names to unlink {"B"}. Target
                        // children named A are linked, target children named B are unlinked, and
                        // previous-department children named B are unlinked. Any other name is
                        // left alone.
                        if (employeeDepartmentFolders[folderOIDs[i]])
                        {
                            if (newDepartmentFolders.ContainsKey(uniqueName))
                            {
                                foldersToCreate[folderOIDs[i]] = null;
                            }
                            else if (departmentFoldersDictionary.ContainsKey(uniqueName))
                            {
                                foldersToDelete[folderOIDs[i]] = null;
                            }
                        }
                        else if (departmentFoldersDictionary.ContainsKey(uniqueName))
                        {
                            foldersToDelete[folderOIDs[i]] = null;
                        }
                    }
                }

                // The two sets are combined with TL.Sets.SubtractInto before any change is
                // applied.
                TL.Sets.SubtractInto(foldersToDelete, foldersToCreate);

                if (foldersToDelete.Count > 0)
                {
                    // Removals run before additions on the entry point's Folders list.
                    _Session.ObjectDataManager.RemoveChildren(new DS.OID[] { employeeEntryPoint }, new DS.TPropertyTag[][] { new DS.TPropertyTag[] { Schema.Folder.Attributes.Folders.Tag } }, new DS.OID[][][] { new DS.OID[][] { TL.Sets.GetKeyArray(foldersToDelete) } });
                }
                if (foldersToCreate.Count > 0)
                {
                    _Session.ObjectDataManager.AddChildren(new DS.OID[] { employeeEntryPoint }, new DS.TPropertyTag[][] { new DS.TPropertyTag[] { Schema.Folder.Attributes.Folders.Tag } }, new DS.OID[][][] { new DS.OID[][] { TL.Sets.GetKeyArray(foldersToCreate) } });
                }
            }
        }

        /// <summary>
        /// Applied to an entry point that has a wastebasket with a unique name. The restriction
        /// puts a NOT around an equality test on that unique name, and the rest runs only when
        /// exactly one child folder matches. That folder becomes the WastebasketFolder if it
        /// differs. The employee then gets an ACL on it that denies DeleteChildren, and the field
        /// mask lists which ACL fields the call sets.
        /// </summary>
        private void _ConfigureEntryPoint(DS.OID entryPointOID, DS.OID employeeOID)
        {
            DS.ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(entryPointOID, Schema.Folder.Attributes.WastebasketFolder.Tag);
            if (APP.Converters.PropertyTag.Equals(props[0].PropertyTag, Schema.Folder.Attributes.WastebasketFolder.Tag))
            {
                DS.OID wastebasketFolder = props[0].Value.GetoidVal();
                props = _Session.ObjectDataManager.GetProperties(wastebasketFolder, APP.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
                if (APP.Converters.PropertyTag.Equals(props[0].PropertyTag, APP.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName))
                {
                    APP.Converters.Restrictions.TableRestrictionHelper helper = new APP.Converters.Restrictions.TableRestrictionHelper(
                        DS.resNOT.ConstVal,
                        new APP.Converters.Restrictions.PropertyRestrictionHelper(APP.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, props[0].Value.GetwstrVal(), DS.relopEQ.ConstVal));
                    DS.OID[] folders = _Session.ObjectDataManager.GetChildren(new DS.OID[] { entryPointOID }, new DS.TPropertyTag[] { Schema.Folder.Attributes.Folders.Tag }, helper.GetTableRestriction());
                    if (folders.Length == 1)
                    {
                        if (!APP.Converters.OID.Equals(folders[0], wastebasketFolder))
                        {
                            _Session.ObjectDataManager.SetProperties(entryPointOID, new DS.ObjectProperty[] { PropertyBuilder.Create(folders[0], Schema.Folder.Attributes.WastebasketFolder.Tag) });
                        }
                        APP.ObjectDataManagment.AccessControl.ACL acl = new APP.ObjectDataManagment.AccessControl.ACL()
                        {
                            DeleteChildren = APP.ObjectDataManagment.AccessControl.PermissionState.Denied,
                        };
                        _Session.ObjectDataManager.AccessControlManager.SetACL(folders[0], employeeOID, acl, (APP.ObjectDataManagment.AccessControl.ACL.Fields.Read | APP.ObjectDataManagment.AccessControl.ACL.Fields.Modify | APP.ObjectDataManagment.AccessControl.ACL.Fields.Delete | APP.ObjectDataManagment.AccessControl.ACL.Fields.ModifyAccessRights | APP.ObjectDataManagment.AccessControl.ACL.Fields.ChangeOwner | APP.ObjectDataManagment.AccessControl.ACL.Fields.Delegate | APP.ObjectDataManagment.AccessControl.ACL.Fields.CreateChildren | APP.ObjectDataManagment.AccessControl.ACL.Fields.DeleteChildren));
                    }
                }
            }
        }

        /// <summary>
        /// Any value that is not an OID, such as the error value for a missing property, becomes
        /// UnspecifiedObjectOID, and callers test for it with IsUnspecified.
        /// </summary>
        private static DS.OID _GetOIDFromProperty(DS.ObjectProperty property)
        {
            if (property.Value.Discriminator != DS.ptOID.ConstVal)
            {
                return APP.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
            }
            return property.Value.GetoidVal();
        }

        /// <summary>
        /// Returns an empty array instead of null when the value is not a multi-valued OID.
        /// </summary>
        private DS.OID[] _GetOIDsFromProperty(DS.ObjectProperty property)
        {
            if (property.Value.Discriminator != DS.ptmvOID.ConstVal)
            {
                return new DS.OID[0];
            }
            return property.Value.GetMVoidVal();
        }

        /// <summary>
        /// Returns null both when there are no children and when the tag is absent. Callers treat
        /// null and empty the same way.
        /// </summary>
        private DS.OID[] _GetOIDsFromParentAndChildren(APP.ObjectDataManagment.ParentAndChildren source, DS.TPropertyTag neededHierarchyTag)
        {
            if (source.Children == null)
            {
                return null;
            }
            for (int i = 0; i < source.Children.Length; i++)
            {
                if (APP.Converters.PropertyTag.Equals(source.Children[i].ContainerTag, neededHierarchyTag))
                {
                    return source.Children[i].OIDs;
                }
            }
            return null;
        }

        /// <summary>
        /// One batched GetProperties call covers keys and then values, so rows below keys.Length
        /// belong to keys and the rest to values. Entries are added to the existing map without
        /// clearing it. Example: keys [K1 "Inbox", K2 "Docs"] and values [V1 "Docs"] add K2 to V1.
        /// </summary>
        private void _MapOIDsByUniqueNames(DS.OID[] keys, DS.OID[] values, Dictionary<DS.OID, DS.OID> map)
        {
            DS.OID[] oids = new DS.OID[keys.Length + values.Length];
            Array.Copy(keys, oids, keys.Length);
            Array.Copy(values, 0, oids, keys.Length, values.Length);

            DS.ObjectProperty[][] uniqueNameProperties = _Session.ObjectDataManager.GetProperties(oids, APP.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);

            // With duplicate names among the keys, the later key wins. Keys without a readable
            // name are skipped.
            Dictionary<string, DS.OID> uniqueNamesMap = new Dictionary<string, DS.OID>(keys.Length);
            for (int i = 0; i < keys.Length; i++)
            {
                if (uniqueNameProperties[i][0].Value.Discriminator != DS.ptError.ConstVal)
                {
                    uniqueNamesMap[uniqueNameProperties[i][0].Value.GetwstrVal()] = keys[i];
                }
            }

            if (uniqueNamesMap.Count == 0)
            {
                return;
            }
            for (int i = 0; i < values.Length; i++)
            {
                int propIndex = i + keys.Length;
                DS.OID key;
                if (uniqueNameProperties[propIndex][0].Value.Discriminator != DS.ptError.ConstVal &&
                    uniqueNamesMap.TryGetValue(uniqueNameProperties[propIndex][0].Value.GetwstrVal(), out key))
                {
                    map[key] = values[i];
                }
            }
        }
        /// <summary>
        /// A null lease keeps this remoting object alive for the lifetime of its application domain
        /// instead of letting it expire.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        /// <summary>
        /// Fixed folder property tags built from numeric values, used only by UpdateEmployee to
        /// clear and copy folder settings.
        /// </summary>
        private static readonly DS.TPropertyTag _MAPIFolderDocumentTypeMessageClassesTag = APP.Converters.PropertyTag.FromInt32(921112606);
        private static readonly DS.TPropertyTag _MAPIFolderViewSettingsKeyTag = APP.Converters.PropertyTag.FromInt32(920649986);
        private static readonly DS.TPropertyTag _MAPIFolderDocumentTypeNamesTag = APP.Converters.PropertyTag.FromInt32(921178142);
        private static readonly DS.TPropertyTag _MAPIFolderDisplayName = APP.Converters.PropertyTag.FromUInt32(0x3001001E);
    }
}
