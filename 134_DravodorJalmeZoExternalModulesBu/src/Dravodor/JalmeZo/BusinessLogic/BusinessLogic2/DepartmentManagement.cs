/*
 * Manages department objects kept in the session's object store: it creates them with a display
 * name unique among departments under the department dictionary folder, re-applies or switches
 * their template, refreshes folder views from the template, and removes them. Create and Change
 * read the template's public, required and default entry point folder properties and hand folder
 * work to the TemplateManager built in the constructor. Both collect property values in a list
 * that is written with one create or SetProperties call. UpdateDepartment runs Change, then
 * re-adds folder references and copies template views into matching department folders. Remove
 * checks categories and refuses while employees or subdepartments remain. It then deletes the
 * entry point folder and the linked user, strips every property not in the preserved set, and
 * detaches the object from its parent.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2;
using System.Text;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.TemplateLibrary;
using Resource = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource;

namespace Dravodor.JalmeZo.BusinessLogic.BusinessLogic2
{
    /// <summary>
    /// Derives from MarshalByRefObject so callers in another application domain work with a proxy;
    /// InitializeLifetimeService below keeps that remote instance alive.
    /// </summary>
    internal abstract class DepartmentManagement : MarshalByRefObject, IDepartmentManagement
    {
        /// <summary>
        /// Read from template folders in CreateDictionaryFoldersTemplate and copied onto department
        /// folders with the same unique name.
        /// </summary>
        private static readonly DS.TPropertyTag _MAPIFolderViewSettingsKeyTag
            = PropertyTag.FromInt32(0x36E00102);

        /// <summary>
        /// Owns entry point creation and folder reference bookkeeping for Create, Change and
        /// _ValidateFoldersReferences; it is built with the session, so it always uses the same
        /// store as this class.
        /// </summary>
        private TemplateManager _TemplateManager;
        /// <summary>
        /// Read together with _DepartmentTemplateTag by _UpdateView; if either comes back with a
        /// different tag type, the view refresh is skipped.
        /// </summary>
        private readonly DS.TPropertyTag _DepartmentFolderTag =
            PropertyTag.FromString("0x360B0F00");
        private readonly DS.TPropertyTag _DepartmentTemplateTag =
            PropertyTag.FromString("0x360A0F00");
        /// <summary>
        /// Every store call goes through this session's ObjectDataManager or AccessControlManager.
        /// </summary>
        protected ISession _Session;

        /// <summary>
        /// Used as a set (all values are null) of tags that Remove leaves on the department while
        /// deleting every other property; keys are compared with PropertyTag.EqualityComparer, not
        /// by reference.
        /// </summary>
        private Dictionary<DS.TPropertyTag, object> _TagsNotForRemoveChildren;

        public DepartmentManagement(ISession session)
        {
            _Session = session;
            // The manager is told the root under which department folders live, which template
            // attribute names the entry point folder, a fallback name, and the two messages it
            // raises when the root is missing or a required folder has no unique name.
            _TemplateManager = new TemplateManager(_Session,
                CommonObjects.Attributes.DepartmentsFoldersRoot.Tag,
                DepartmentTemplate.Attributes.DefaultEntryPointFolder.Tag,
                "Unnamed department",
                Resource.DepartmentManagementDepartmentFoldersRootNotFound,
                Resource.DepartmentManagementApplyTemplateFallBecauseOfRequiredFolderHasNoUniqueName);

            _TagsNotForRemoveChildren = new Dictionary<DS.TPropertyTag, object>(
                PropertyTag.EqualityComparer.Instance);
            // The tags kept on removal: lock owner, category, access-control parent and owner,
            // plus the department's folder, subdepartment and linked employee links, which the
            // later steps of Remove still read or remove.
            _TagsNotForRemoveChildren[DS.PropertyTags.LockOwner] = null;
            _TagsNotForRemoveChildren[DS.PropertyTags.ObjectCategoryOID] = null;
            _TagsNotForRemoveChildren[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID] = null;
            _TagsNotForRemoveChildren[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID] = null;
            _TagsNotForRemoveChildren[Department.Attributes.Folder.Tag] = null;
            _TagsNotForRemoveChildren[Department.Attributes.Departments.Tag] = null;
            _TagsNotForRemoveChildren[Department.Attributes.LinkedEmployee.Tag] = null;
        }

        /// <summary>
        /// Creates a department with the caller-supplied oid under parentOID; templateOID must name
        /// an existing template, and publicFolderOIDs are the public folders chosen in addition to
        /// the template's.
        /// </summary>
        public void Create(DS.OID parentOID, DS.OID oid, DS.OID categoryOID, DS.OID templateOID,
            string name, params DS.OID[] publicFolderOIDs)
        {
            // The trace spans the whole method, so the measured time includes every store round
            // trip below.
            using(var trace = new ExecutionTimeTrace("Business logic.DepartmentManagement.Create"))
            {
            // An empty name also raises ArgumentNullException, not only a null one.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            // Matches display names with equality that ignores case, so "Sales" and "SALES" count
            // as the same name.
            TableRestrictionHelper restriction = new TableRestrictionHelper(
                DS.resAND.ConstVal,
                new IRestrictionHelper[] { new PropertyRestrictionHelper(DS.PropertyTags.DisplayName,
                      name, PropertyRestrictionHelper.RelationType.Equal,
                      RestrictionParametersBuilder.Create(
                      RestrictionParameters.RestrictionFlagIgnoreCase))});

            // The duplicate check looks under the department dictionary folder rather than under
            // parentOID; any match throws before anything is written.
            DS.OID[] childs = _Session.ObjectDataManager.GetChildren(
                new DS.OID[] { DepartmentDictionary.Folder.OID },
                new DS.TPropertyTag[] { Department.Attributes.Departments.Tag },
                restriction, false, true);

            if (childs.Length > 0)
            {
                throw new Exception(Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.Resource.RepetitiveNemes);
            }

            // An empty or unspecified category falls back to the base department category.
            if (OID.IsEmptyOrUnspecified(categoryOID))
            {
                categoryOID = Department.Category.OID;
            }

            // The three tags are requested in a fixed order, and the indices 0, 1 and 2 used below
            // depend on that order.
            DS.ObjectProperty[] templateProperties = _Session.ObjectDataManager.GetProperties(
                templateOID,
                new DS.TPropertyTag[] { DepartmentTemplate.Attributes.PublicFolders.Tag,
                    DepartmentTemplate.Attributes.RequiredFolders.Tag,
                    DepartmentTemplate.Attributes.DefaultEntryPointFolder.Tag});
            if (templateProperties == null)
            {
                throw new DS.ObjectNotExist();
            }
            // Folders are only built when the third returned property carries the default entry
            // point attribute's type; otherwise the department gets no Folder link.
            bool hasEntryPoint = templateProperties[2].PropertyTag.Type
                == DepartmentTemplate.Attributes.DefaultEntryPointFolder.Tag.Type;

            // Holds the template's own public and required folder lists; the two trailing
            // arguments are passed as null.
            TemplateManager.TemplateInformation templateInformation = new TemplateManager.TemplateInformation(
                templateOID,
                TemplateManager.GetOIDsValue(templateProperties[0]),
                TemplateManager.GetOIDsValue(templateProperties[1]),
                null, null);

            List<DS.ObjectProperty> props = new List<DS.ObjectProperty>();

            if (hasEntryPoint)
            {
                // The entry point folder is created before the department object exists, using the
                // department's oid and name.
                DS.OID entryPointOID = _TemplateManager.CreateEntryPoint(oid, templateOID, name, false);
                // Adds the caller's selected public folders to the template's list before
                // references are added.
                templateInformation.MergeSelectedPublicFolders(publicFolderOIDs);

                // Used as an OID set: AddPublicFolderReferences fills it, and
                // ValidateRequiredFolders then receives it with those folders already present, so
                // the two calls must stay in this order.
                Dictionary<DS.OID, object> createdPublicFolders = new Dictionary<DS.OID, object>(
                    OID.EqualityComparer.Instance);
                _TemplateManager.AddPublicFolderReferences(
                    categoryOID, templateInformation.PublicFolders, createdPublicFolders, entryPointOID, props);
                // Links the department to its new entry point folder through the Folder attribute.
                props.Add(ObjectPropertyBuilder.Create(entryPointOID, Department.Attributes.Folder.Tag));
                _TemplateManager.ValidateRequiredFolders(oid, categoryOID, entryPointOID,
                    templateInformation, createdPublicFolders, props);
            }

            // Template, display name and category are written in every case, whether or not the
            // template has an entry point.
            props.Add(ObjectPropertyBuilder.Create(templateOID, Department.Attributes.Template.Tag));
            props.Add(ObjectPropertyBuilder.Create(name, DS.PropertyTags.DisplayName));
            props.Add(ObjectPropertyBuilder.Create(categoryOID, DS.PropertyTags.ObjectCategoryOID));
            // The Department back-link is only set for subdepartments; a department placed
            // directly in the dictionary folder has none.
            if (DS.OIDExtensions.IsEquals(parentOID, DepartmentDictionary.Folder.OID) == false)
            {
                props.Add(ObjectPropertyBuilder.Create(parentOID, Department.Attributes.Department.Tag));
            }
            // The department and all collected properties are created in one call, attached to
            // parentOID's Departments list.
            _Session.ObjectDataManager.CreateObjectWithOID(parentOID, Department.Attributes.Departments.Tag, oid, props.ToArray());
            }
        }

        /// <summary>
        /// Re-applies a template to an existing department; a null publicFolderOIDs skips the
        /// public folder sync, while an empty array syncs to the template's own list.
        /// </summary>
        public void Change(DS.OID oid, DS.OID categoryOID, DS.OID templateOID,
            params DS.OID[] publicFolderOIDs)
        {
            using(var trace = new ExecutionTimeTrace("Business logic.DepartmentManagement.Change"))
            {
            if (OID.IsEmptyOrUnspecified(categoryOID))
            {
                categoryOID = Department.Category.OID;
            }

            // Indices below follow this order: 0 is the Folder link, 1 is the display name, 2 is
            // the current template.
            DS.ObjectProperty[] departmentProperties = _Session.ObjectDataManager.GetProperties(oid,
                new DS.TPropertyTag[] { Department.Attributes.Folder.Tag,
                    DS.PropertyTags.DisplayName, Department.Attributes.Template.Tag });
            if (departmentProperties == null)
            {
                throw new DS.ObjectNotExist();
            }

            // Stays unspecified when the department has no template value of the expected type.
            DS.OID oldTemplateOID = DS.Objects.UnspecifiedObjectOID;
            if (departmentProperties[2].Value.Discriminator
                == Department.Attributes.Template.Tag.Type)
            {
                oldTemplateOID = departmentProperties[2].Value.GetoidVal();
            }

            DS.OID[] templateOIDs;
            // Only one template is fetched when the template is unchanged or there was none; e.g.
            // old T1 and new T2 fetch {T2, T1}, while T1 to T1 fetches {T1}.
            if (OID.Equals(templateOID, oldTemplateOID) || OID.IsUnspecified(oldTemplateOID))
            {
                templateOIDs = new DS.OID[] { templateOID };
            }
            else
            {
                templateOIDs = new DS.OID[] { templateOID, oldTemplateOID };
            }

            DS.ObjectProperty[][] templateProperties = _Session.ObjectDataManager
                .GetProperties(templateOIDs,
                new DS.TPropertyTag[] {
                    DepartmentTemplate.Attributes.PublicFolders.Tag,
                    DepartmentTemplate.Attributes.RequiredFolders.Tag,
                    DepartmentTemplate.Attributes.DefaultEntryPointFolder.Tag});

            // Row 0 is always the new template, so the entry point decision follows the new
            // template only.
            bool hasEntryPoint = templateProperties[0][2].PropertyTag.Type
                == DepartmentTemplate.Attributes.DefaultEntryPointFolder.Tag.Type;

            DS.OID entryPoint = OID.Unspecified;
            // A Folder value with the Char discriminator means the department has no folder object
            // linked yet; a new entry point is then created only when the new template has one,
            // named from the display name property.
            if (departmentProperties[0].Value.Discriminator
                == DS.ObjectProperty.Tags.Types.Char)
            {
                if (hasEntryPoint)
                {
                    entryPoint = _TemplateManager.CreateEntryPoint(oid, templateOID,
                        departmentProperties[1], false);
                }
            }
            else if (departmentProperties[0].PropertyTag.Type == DS.ObjectProperty.Tags.Types.Object)
            {
                // An existing entry point folder is reused as it is.
                entryPoint = departmentProperties[0].Value.GetoidVal();
            }


            TemplateManager.TemplateInformation templateInformation = new TemplateManager.TemplateInformation(
                templateOID,
                TemplateManager.GetOIDsValue(templateProperties[0][0]),
                TemplateManager.GetOIDsValue(templateProperties[0][1]),
                null, null);

            TemplateManager.TemplateInformation oldTemplateInformation;
            if (OID.IsUnspecified(oldTemplateOID))
            {
                // A department without a template compares against an empty TemplateInformation,
                // so nothing is removed on its behalf.
                oldTemplateInformation = new TemplateManager.TemplateInformation();
            }
            else
            {
                // With a single fetched row, the old template equals the new one, so row 0 serves
                // for both.
                oldTemplateInformation = new TemplateManager.TemplateInformation(
                    oldTemplateOID,
                    templateProperties.Length == 1 ? templateProperties[0] : templateProperties[1]);
            }

            // OID set of the entry point's current subfolders, passed to the reference calls so
            // existing folders are matched rather than created again.
            Dictionary<DS.OID, object> departmentFolders = new Dictionary<DS.OID, object>(
                OID.EqualityComparer.Instance);

            if (OID.IsEmptyOrUnspecified(entryPoint) == false)
            {
                DS.ObjectProperty departmentSubFolders = _Session.ObjectDataManager.GetProperties(
                    entryPoint, new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag })[0];
                // Left empty when the entry point has no Folders value of the multiple-OID type.
                if (departmentSubFolders.Value.Discriminator == DS.ObjectProperty.Tags.Types.MultipleOIDs)
                {
                    Sets.FillDictionary(departmentFolders, departmentSubFolders.Value.GetMVoidVal(), null);
                }
            }

            List<DS.ObjectProperty> props = new List<DS.ObjectProperty>();

            if (hasEntryPoint)
            {
                if (publicFolderOIDs != null)
                {
                    // References from the old public folders are removed before the new list is
                    // added, both against the same departmentFolders set.
                    templateInformation.MergeSelectedPublicFolders(publicFolderOIDs);
                    _TemplateManager.RemovePublicFolderReferences(
                        oid, categoryOID, oldTemplateInformation.PublicFolders,
                        templateInformation.PublicFolders, departmentFolders, entryPoint);
                    _TemplateManager.AddPublicFolderReferences(
                        categoryOID, templateInformation.PublicFolders,
                        departmentFolders, entryPoint, props);
                }
                // The Folder link is only written when the entry point was just created above; an
                // existing link is left untouched.
                if (departmentProperties[0].Value.Discriminator
                    == DS.ObjectProperty.Tags.Types.Char)
                {
                    props.Add(ObjectPropertyBuilder.Create(entryPoint,
                                  Department.Attributes.Folder.Tag));
                }
                // Required folders are checked when the template changed or the new template lists
                // any; an unchanged template with no required folders skips the call.
                if (!OID.Equals(templateInformation.OID, oldTemplateInformation.OID)
                    || templateInformation.RequiredFolders.Length != 0)
                {
                    _TemplateManager.ValidateRequiredFolders(oid, categoryOID, entryPoint,
                                                             templateInformation, departmentFolders, props);
                }
            }
            else
            {
                // The new template has no entry point, so an existing entry point folder object is
                // deleted and every folder reference from the old template is removed.
                if (departmentProperties[0].Value.Discriminator == DS.ObjectProperty.Tags.Types.Object)
                {
                    _Session.ObjectDataManager.DeleteObjects(
                        new DS.OID[] { departmentProperties[0].Value.GetoidVal() });
                }
                _TemplateManager.RemoveAllFoldersReferences(oldTemplateInformation,
                    oid, categoryOID, Department.Attributes.Folder.Tag);
            }
            // The Template attribute is only rewritten when it actually changes.
            if (!OID.Equals(templateOID, oldTemplateOID))
            {
                props.Add(ObjectPropertyBuilder.Create(templateOID,
                                                       Department.Attributes.Template.Tag));
            }

            // Nothing is written when no step produced a property.
            if (props.Count != 0)
            {
                _Session.ObjectDataManager.SetProperties(oid, props.ToArray());
            }
            }
        }

        /// <summary>
        /// Re-applies the department's current template, selecting all its public folders, then
        /// refreshes folder references and views. It returns silently when the department or the
        /// template's public folder list is missing, but throws when the department has no
        /// template.
        /// </summary>
        public void UpdateDepartment(DS.OID oidDepartment)
        {
            DS.ObjectProperty[] departmentTemplatePropertyValue = _Session.ObjectDataManager
                .GetProperties(oidDepartment,
                new DS.TPropertyTag[] { Department.Attributes.Template.Tag });
            if (departmentTemplatePropertyValue == null)
            {
                return;
            }

            // The base department category is always used here, whatever category the department
            // really has.
            DS.OID categoryOID = Department.Category.OID;

            if (PropertyTag.Equals(Department.Attributes.Template.Tag, departmentTemplatePropertyValue[0].PropertyTag) == false)
            {
                throw new ApplicationException(Resource.TemplateNotSetDepartment);
            }

            DS.OID templateOID = departmentTemplatePropertyValue[0].Value.GetoidVal();
            DS.ObjectProperty[] templatePropertiesValue = _Session.ObjectDataManager.GetProperties(templateOID,
                new DS.TPropertyTag[] { DepartmentTemplate.Attributes.PublicFolders.Tag });
            if (templatePropertiesValue == null)
            {
                return;
            }

            if (PropertyTag.Equals(DepartmentTemplate.Attributes.PublicFolders.Tag,
                templatePropertiesValue[0].PropertyTag) == false)
            {
                return;
            }

            // Every public folder listed by the template is passed as selected.
            DS.OID[] selectedPublicFolders = templatePropertiesValue[0].Value.GetMVoidVal();

            // The template is unchanged, so Change only syncs public folders and checks required
            // folders when the template lists any.
            Change(oidDepartment, categoryOID, templateOID, selectedPublicFolders);
            // The department's entry point folder is passed to _ValidateFoldersReferences.
            DS.ObjectProperty[] departmentFolderValue = _Session.ObjectDataManager.GetProperties(oidDepartment,
                new DS.TPropertyTag[] { Department.Attributes.Folder.Tag });
            if (departmentFolderValue != null
                && departmentFolderValue[0].Value.Discriminator == DS.ObjectProperty.Tags.Types.Object)
            {
                // Runs only when the department ends up with a folder object, which Change may
                // have just created.
                _ValidateFoldersReferences(oidDepartment, categoryOID, departmentFolderValue[0].Value.GetoidVal());
            }
            _UpdateView(oidDepartment);
        }

        /// <summary>
        /// Copies view settings, display names and views from template folders onto the
        /// department's folders that share a unique name; it returns early when either tag is
        /// missing or the folder has no subfolders.
        /// </summary>
        private void _UpdateView(DS.OID department)
        {
            DS.ObjectProperty[] views = _Session.ObjectDataManager.GetProperties(
                                                                    department,
                                                                    new DS.TPropertyTag[] { _DepartmentFolderTag, _DepartmentTemplateTag });
            if (views == null ||
                views[0].PropertyTag.Type != _DepartmentFolderTag.Type ||
                views[1].PropertyTag.Type != _DepartmentTemplateTag.Type)
            {
                return;
            }
            DS.OID folder = views[0].Value.GetoidVal();
            DS.OID template = views[1].Value.GetoidVal();
            // Only direct children of the folder under the Folders attribute are considered.
            DS.OID[] oidsFoldersDep = _Session.ObjectDataManager.GetChildren(new DS.OID[] { folder },
                                                                             new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag });
            if (oidsFoldersDep.Length == 0)
            {
                return;
            }
            Dictionary<string, DS.ObjectProperty[]> templateFoldersNameProp = new Dictionary<string, DS.ObjectProperty[]>();
            Dictionary<string, DS.OID[]> oidsViews = new Dictionary<string, DS.OID[]>();
            // Builds both maps, keyed by unique name, from the template's required folders and
            // their direct subfolders.
            CreateDictionaryFoldersTemplate(template, out templateFoldersNameProp, out oidsViews);
            DS.ObjectProperty[][] properties = _Session.ObjectDataManager.GetProperties(oidsFoldersDep,
                                                                                        new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName });
            string uniqueName;
            List<DS.OID> folderForUpdates = new List<DS.OID>();
            List<DS.ObjectProperty[]> valuesForSetProps = new List<DS.ObjectProperty[]>();
            List<DS.OID[]> viewOIDsForCopyObjects = new List<DS.OID[]>();
            List<DS.TPropertyTag> tagForDeletingObject = new List<DS.TPropertyTag>();
            for (int i = 0; i < properties.Length; i++)
            {
                // Rows are aligned with oidsFoldersDep by index; folders without a wide-string
                // unique name are skipped.
                if (properties[i] != null && properties[i][0].Value.Discriminator == DS.ObjectProperty.Tags.Types.WChar) //department folder who has uniqueName
                {
                    uniqueName = properties[i][0].Value.GetwstrVal();
                    // The four lists grow together, so index k in each refers to the same
                    // department folder and template folder.
                    if (templateFoldersNameProp.ContainsKey(uniqueName)) //template folder has folder
                    {
                        folderForUpdates.Add(oidsFoldersDep[i]);
                        valuesForSetProps.Add(templateFoldersNameProp[uniqueName]);
                        viewOIDsForCopyObjects.Add(oidsViews[uniqueName]);
                        tagForDeletingObject.Add(Folder.Attributes.Views.Tag);
                    }
                }
            }
            if (folderForUpdates.Count > 0)
            {
                // Existing views of the matched folders are deleted first, so the copy below
                // replaces them instead of adding to them.
                DS.OID[] viewsForDelete = _Session.ObjectDataManager.GetChildren(folderForUpdates.ToArray(), new DS.TPropertyTag[]
                                                                                 { Folder.Attributes.Views.Tag },
                                                                                 default(DS.TableRestriction), true, true);
                if (viewsForDelete != null && viewsForDelete.Length != 0)
                {
                    _Session.ObjectDataManager.DeleteObjects(viewsForDelete);
                }
            }
            // Each matched folder receives the view settings and display name of its template
            // folder, matched by position in the two arrays.
            _Session.ObjectDataManager.SetProperties(folderForUpdates.ToArray(), valuesForSetProps.ToArray());
            // Copies the template folder's views into the matching department folder under the
            // Views attribute; the arrays line up index by index as built above.
            _Session.ObjectDataManager.CopyObjects(viewOIDsForCopyObjects.ToArray(), folderForUpdates.ToArray(),
                                                   tagForDeletingObject.ToArray(), null);
        }

        /// <summary>
        /// Fills two maps keyed by unique name: the view settings and display name to copy, and the
        /// view objects of that template folder. Only required folders and their direct subfolders
        /// are included, and the first folder seen with a given name wins.
        /// </summary>
        void CreateDictionaryFoldersTemplate(DS.OID template, out Dictionary<string, DS.ObjectProperty[]> templateFoldersNameProp, out Dictionary<string, DS.OID[]> oidsViews)
        {
            templateFoldersNameProp = new Dictionary<string, DS.ObjectProperty[]>();
            oidsViews = new Dictionary<string, DS.OID[]>();
            DS.OID[] requiredFolders = _Session.ObjectDataManager.GetChildren(template,
                DepartmentTemplate.Attributes.RequiredFolders.Tag);
            // Only one level of subfolders below the required folders is collected.
            DS.OID[] folders = _Session.ObjectDataManager.GetChildren(requiredFolders,
                new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag });

            // Required folders are listed before their subfolders, so a required folder wins over
            // a subfolder with the same unique name.
            List<DS.OID> foldersAndRequiredFolders = new List<DS.OID>();
            for (int i = 0; i < requiredFolders.Length; i++)
            {
                foldersAndRequiredFolders.Add(requiredFolders[i]);
            }
            for (int i = 0; i < folders.Length; i++)
            {
                foldersAndRequiredFolders.Add(folders[i]);
            }

            DS.ObjectProperty[][] templatePropertiesValue = _Session.ObjectDataManager.GetProperties(foldersAndRequiredFolders.ToArray(),
                       new DS.TPropertyTag[] {Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, _MAPIFolderViewSettingsKeyTag, DS.PropertyTags.DisplayName});
            // Rows are aligned with foldersAndRequiredFolders, which is why index i also picks the
            // folder whose views are read.
            for (int i = 0; i < templatePropertiesValue.Length; i++)
            {
                // A folder is used only when all three properties come back with their requested
                // tags.
                if (templatePropertiesValue[i] != null
                    && PropertyTag.Equals(templatePropertiesValue[i][0].PropertyTag, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName)
                    && PropertyTag.Equals(templatePropertiesValue[i][1].PropertyTag, _MAPIFolderViewSettingsKeyTag)
                    && PropertyTag.Equals(templatePropertiesValue[i][2].PropertyTag, DS.PropertyTags.DisplayName))
                {
                    string currentFolderName = templatePropertiesValue[i][0].Value.GetwstrVal();
                    if (!templateFoldersNameProp.ContainsKey(currentFolderName))
                    {
                        templateFoldersNameProp.Add(currentFolderName,
                            new DS.ObjectProperty[] { templatePropertiesValue[i][1], templatePropertiesValue[i][2] });
                        // Views are read with one store call per accepted folder.
                        DS.OID[] currentOIDViews =
                            _Session.ObjectDataManager.GetChildren(foldersAndRequiredFolders[i], Folder.Attributes.Views.Tag);
                        oidsViews.Add(currentFolderName, currentOIDViews);
                    }
                }
            }
        }

        /// <summary>
        /// Maps the entry point's subfolders by unique name and lets the template manager add the
        /// matching folder references to the department; nothing is written when no reference
        /// results.
        /// </summary>
        private void _ValidateFoldersReferences(DS.OID departmentOID,
            DS.OID departamentCategoryOID, DS.OID departmentEntryPointOID)
        {
            DS.ObjectProperty[] folderValue = _Session.ObjectDataManager.GetProperties(departmentEntryPointOID,
                new DS.TPropertyTag[] { Folder.Attributes.Folders.Tag });
            if (folderValue == null)
            {
                return;
            }
            // Starts empty, so an entry point without a multiple-OID Folders value yields no
            // subfolders.
            DS.OID[] folders = new DS.OID[0];
            if (folderValue[0].Value.Discriminator == DS.ObjectProperty.Tags.Types.MultipleOIDs)
            {
                folders = folderValue[0].Value.GetMVoidVal();
            }

            DS.ObjectProperty[][] foldersAttributesValues
                = _Session.ObjectDataManager.GetProperties(folders,
                      new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName });

            Dictionary<string, DS.OID> subFolders = new Dictionary<string, DS.OID>();
            for (int i = 0; i < foldersAttributesValues.Length; i++)
            {
                // Subfolders whose unique name comes back with the Char type are skipped; for
                // repeated names the later folder overwrites the earlier one.
                if (foldersAttributesValues[i][0].PropertyTag.Type != DS.ObjectProperty.Tags.Types.Char)
                {
                    subFolders[foldersAttributesValues[i][0].Value.GetwstrVal()] = folders[i];
                }
            }

            List<DS.ObjectProperty> props = new List<DS.ObjectProperty>();
            _TemplateManager.AddFoldersReferences(departamentCategoryOID, props, subFolders);
            if (props.Count != 0)
            {
                _Session.ObjectDataManager.SetProperties(departmentOID, props.ToArray());
            }
        }

        /// <summary>
        /// Removes a department; oid must be a department or a derived category, and parentOID a
        /// department or the department dictionary. It throws while employees or subdepartments
        /// still belong to it.
        /// </summary>
        public void Remove(DS.OID parentOID, DS.OID oid)
        {
            using(var trace = new ExecutionTimeTrace("Business logic.DepartmentManagement.Remove"))
            {
            // Categories come back in request order: index 0 is the parent, index 1 is the
            // department.
            DS.OID[] categories = _Session.ObjectDataManager.CategoriesManager
                .GetObjectsCategory(new DS.OID[] { parentOID, oid });
            if (!_IsCategoryValid(categories[1], Department.Category.OID))
            {
                throw new ArgumentException(string.Format(
                        Resource.DepartmentManagementRemovingObjectIsNotDepartment,
                        OID.ToString(oid)));
            }
            if (!_IsCategoryValid(categories[0], Department.Category.OID,
                DepartmentDictionary.Category.OID))
            {
                throw new ArgumentException(Resource
                    .DepartmentManagementRemovingParentIsNotDepartment);
            }
            // Employees are checked before subdepartments, so a department holding both reports
            // the employees first.
            ThrowIfContainsEmployees(false, oid);

            DS.OID[] subdepartmentOIDs = _Session.ObjectDataManager.GetChildren(
                new DS.OID[] { oid },
                new DS.TPropertyTag[] { Department.Attributes.Departments.Tag },
                default(DS.TableRestriction), false, true);
            // Any direct subdepartment stops the removal with a message listing their names.
            if (subdepartmentOIDs.Length != 0)
            {
                _ThrowForSubDepartments(subdepartmentOIDs);
            }

            // A one-element array, so the batch calls and loops below handle just this department.
            DS.OID[] departmentOIDs = new DS.OID[] { oid };
            DS.ObjectProperty[][] properties = _Session.ObjectDataManager.GetProperties(departmentOIDs,
                new DS.TPropertyTag[] { Department.Attributes.Folder.Tag });
            Dictionary<DS.OID, object> folders = new Dictionary<DS.OID, object>(
                OID.EqualityComparer.Instance);
            for (int i = 0; i < properties.Length; i++)
            {
                if (properties[i] != null &&
                    properties[i][0].Value.Discriminator == DS.ObjectProperty.Tags.Types.Object)
                {
                    folders[properties[i][0].Value.GetoidVal()] = null;
                }
            }
            if (folders.Count != 0)
            {
                // The department's entry point folder is deleted before its own properties are
                // stripped.
                _Session.ObjectDataManager.DeleteObjects(Sets.GetKeyArray(folders));
            }

            // Removing departments should remove employees belongs to department.
            DS.ObjectProperty[] employeeEMailAccounts = _Session.ObjectDataManager
                .GetProperties(oid, new DS.TPropertyTag[] { Department.Attributes.LinkedEmployee.Tag });
            // The linked employee is removed through the user management of access control, not
            // through the object store.
            if (employeeEMailAccounts != null && employeeEMailAccounts.Length > 0
                && DS.TPropertyTagExtensions.IsEquals(employeeEMailAccounts[0].PropertyTag, Department.Attributes.LinkedEmployee.Tag))
            {
                DS.OID eMailAccount = employeeEMailAccounts[0].Value.GetoidVal();
                _Session.AccessControlManager.UserManagment.Delete(eMailAccount);
            }

            // Remove all properties except default.
            DS.TPropertyTag[][] allTags = _Session.ObjectDataManager.GetContainerPropertiesTags(
                departmentOIDs);
            List<DS.TPropertyTag> tagsForRemove = new List<DS.TPropertyTag>();
            for (int i = 0; i < allTags.Length; i++)
            {
				// The buffer is reused for each row; ToArray copies it, so earlier rows are not
				// changed by the next Clear.
				tagsForRemove.Clear();
                foreach(var tag in allTags[i])
                {
                    if(!_TagsNotForRemoveChildren.ContainsKey(tag))
                    {
                        tagsForRemove.Add(tag);
                    }
                }
                allTags[i] = tagsForRemove.ToArray();
            }
            // Deletes every tag except those in _TagsNotForRemoveChildren, which keeps the parent,
            // owner and link data the next steps read.
            _Session.ObjectDataManager.DeleteProperties(departmentOIDs, allTags);


            // The parent is taken from access control, not from the parentOID argument.
            DS.OID parent = _Session.ObjectDataManager.AccessControlManager.GetParent(oid);
            if (OID.Equals(parent, DepartmentDictionary.Folder.OID))
            {
                _Session.ObjectDataManager.RemoveChild(parent,
                    DepartmentDictionary.Attributes.Departments.Tag, oid);
            }
            else
            {
                DS.OID parentCategory = _Session.ObjectDataManager.CategoriesManager
                    .GetObjectCategory(parent);
                // A department parent is detached through the same Departments tag as the
                // dictionary; any other parent category leaves the link in place.
                if (_Session.ObjectDataManager.CategoriesManager
                    .IsOrInheritedFrom(parentCategory, Department.Category.OID))
                {
                    _Session.ObjectDataManager.RemoveChild(parent,
                        DepartmentDictionary.Attributes.Departments.Tag, oid);
                }
            }
            // The dictionary's AllDepartments entry is only removed while the object still exists.
            if (_Session.ObjectDataManager.GetExistance(oid))
            {
                _Session.ObjectDataManager.RemoveChild(
                    DepartmentDictionary.Folder.OID,
                    DepartmentDictionary.Attributes.AllDepartments.Tag, oid);
            }
            }
        }

        /// <summary>
        /// Raises an ArgumentException listing the display names of the given departments; an empty
        /// or null list returns without throwing.
        /// </summary>
        private void _ThrowForSubDepartments(DS.OID[] departmentOIDs)
        {
            if (departmentOIDs == null || departmentOIDs.Length == 0)
            {
                return;
            }
            string displayNames = _GetDisplayNamesList(departmentOIDs,
                Resource.DepartmentManagementDepartmentWithOID);
            throw new ArgumentException(
                string.Format(Resource.DepartmentManagementDepartmentStillInDepartment, displayNames));
        }

        /// <summary>
        /// Looks for users in the actors dictionary whose employee Department attribute equals any
        /// of the given OIDs, keeps only those in the employee category, and throws listing their
        /// names. downLevel picks the plural message; Remove passes false.
        /// </summary>
        private void ThrowIfContainsEmployees(bool downLevel, params DS.OID[] oids)
        {
            DS.PropertySort ps = new DS.PropertySort();
            ps.SetPropertyTag(DS.PropertyTags.DisplayName);
            // Results are sorted ascending by display name, so the names in the message come out
            // in that order.
            DS.OID[] children = _Session.ObjectDataManager.GetChildren(
                new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID },
                new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer },
                _GenerateRestriction(
                    Employee.Attributes.Department.Tag, oids)
                    .GetTableRestriction(), new DS.SortOrderSet(0, 0,
                        new DS.SortOrder[] { new DS.SortOrder(ps,
                            DS.PSortOrderEnum.SortOrderAscend) }), true);
            if (children.Length != 0)
            {
                bool[] result = _Session.ObjectDataManager.CategoriesManager
                    .AreObjectsBelongToCategory(children, Employee.Category.OID, true);
                // result is aligned with children, so index i selects the matching user.
                var filteredChildrens = new List<DS.OID>(result.Length);
                for (int i = 0; i < result.Length; i++)
                {
                    if (result[i])
                    {
                        filteredChildrens.Add(children[i]);
                    }
                }
                if (filteredChildrens.Count != 0)
                {
                    string displayNames = _GetDisplayNamesList(filteredChildrens.ToArray(),
                        Resource.DepartmentManagementEmployeeWithOID);
                    throw new ArgumentException(
                        string.Format(downLevel ? Resource
                                .DepartmentManagementEmployeesStillInDepartments : Resource.DepartmentManagementEmployeesStillInDepartment, displayNames));
                }
            }
        }

        /// <summary>
        /// Returns one line per object: its string display name, or the default format filled with
        /// the OID text; objects with no returned row are left out, and an empty input gives an
        /// empty string.
        /// </summary>
        private string _GetDisplayNamesList(DS.OID[] oidsToGetDisplayName, string defaultFormatName)
        {
            if (oidsToGetDisplayName == null || oidsToGetDisplayName.Length == 0)
            {
                return string.Empty;
            }
            DS.ObjectProperty[][] props = _Session.ObjectDataManager.GetProperties(
                oidsToGetDisplayName, new DS.TPropertyTag[] { DS.PropertyTags.DisplayName });
            StringBuilder displayNames = new StringBuilder();
            for (int i = 0; i < props.Length; i++)
            {
                if (props[i] != null)
                {
                    DS.ObjectProperty prop = props[i][0];
                    // The fallback format is appended without an added newline, unlike the display
                    // name branch.
                    if (prop.Value.Discriminator == DS.ObjectProperty.Tags.Types.String)
                    {
                        displayNames.Append(prop.Value.GetstrVal() + Environment.NewLine);
                    }
                    else
                    {
                        displayNames.AppendFormat(defaultFormatName, OID.ToString(oidsToGetDisplayName[i]));
                    }
                }
            }
            return displayNames.ToString();
        }

        /// <summary>
        /// Builds an OR of equality tests on one tag, e.g. values {A, B} gives tag == A OR tag ==
        /// B.
        /// </summary>
        private static TableRestrictionHelper _GenerateRestriction(DS.TPropertyTag tag, params DS.OID[] values)
        {
            TableRestrictionHelper restriction = new TableRestrictionHelper(
                DS.resOR.ConstVal, values.Length);
            foreach (DS.OID item in values)
            {
                restriction.Add(new PropertyRestrictionHelper(tag, item,
                    PropertyRestrictionHelper.RelationType.Equal));
            }
            return restriction;
        }

        /// <summary>
        /// Accepts a category that is in the list. Otherwise the fallback accepts categoryOID
        /// when it inherits from one of the listed ones.
        /// </summary>
        private bool _IsCategoryValid(DS.OID categoryOID, params DS.OID[] validCategoryOIDs)
        {
            // An unspecified category is rejected before the list is searched.
            if (OID.IsUnspecified(categoryOID))
            {
                return false;
            }
            // An exact match returns without any store call; only otherwise does each listed
            // category cost an inheritance lookup.
            if (_ContainsOID(validCategoryOIDs, categoryOID))
            {
                return true;
            }
            else
            {
                foreach (DS.OID validCategoryOID in validCategoryOIDs)
                {
                    if (_Session.ObjectDataManager.CategoriesManager
                        .IsOrInheritedFrom(categoryOID, validCategoryOID))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Linear search using OID.Equals, so OIDs are compared by value rather than by reference.
        /// </summary>
        private bool _ContainsOID(IList<DS.OID> oids, DS.OID oid)
        {
            for (int i = 0; i < oids.Count; i++)
            {
                if (OID.Equals(oids[i], oid))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returning null gives the remoted instance an unlimited lease, so the remoting runtime
        /// does not disconnect it for idleness.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
