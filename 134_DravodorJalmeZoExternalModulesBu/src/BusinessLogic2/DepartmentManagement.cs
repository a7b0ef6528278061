/*
 * Manages department objects in an object store reached through a session: creating them under a
 * parent, changing their category and template, refreshing them from their template, and removing
 * them. Create and Change read a template's public folders, required folders and default entry
 * point folder, build a TemplateInformation from them, and hand the folder linking to one shared
 * TemplateManager. Each of them gathers the department's properties into a list and writes that
 * list in a single store call at the end. UpdateDepartment runs Change with the template's full
 * public folder list, then relinks entry point subfolders by unique name and recopies views into
 * department folders that match template folders. Remove checks categories, refuses while
 * employees or sub-departments remain, then deletes the entry point folder, the linked user and
 * most container properties before detaching the department from its parents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using SortOrderSet = DS.SortOrderSet;
using Objects = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using OID = DS.OID;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2.EntryPoint;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using CategoryPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.BusinessLogic2
{
    /// <summary>
    /// Derives from MarshalByRefObject, so callers in another application domain reach this
    /// instance by reference. The session and entry point creator given to the constructor are used
    /// by every operation below.
    /// </summary>
    internal abstract class DepartmentManagement : MarshalByRefObject, Dravodor.JalmeZo.BusinessLogic.IDepartmentManagement
    {
        /// <summary>
        /// Built once per instance from the session; Create, Change and _ValidateFoldersReferences
        /// all pass their folder-reference work to it.
        /// </summary>
        private TemplateManager _TemplateManager;
        /// <summary>
        /// Read only by _UpdateView, which compares the returned tag's Type with this tag's Type to
        /// tell whether the department has a value.
        /// </summary>
        private readonly TPropertyTag _DepartmentFolderTag = PropertyTag.FromString("0x360B0F00");
        /// <summary>
        /// Paired with _DepartmentFolderTag in _UpdateView; both values must come back with the
        /// expected type before any view is refreshed.
        /// </summary>
        private readonly TPropertyTag _DepartmentTemplateTag = PropertyTag.FromString("0x360A0F00");
        /// <summary>
        /// Read from template folders in CreateDictionaryFoldersTemplate; its value is one of the
        /// two properties later written onto matching department folders.
        /// </summary>
        private static readonly TPropertyTag _MAPIFolderViewSettingsKeyTag = PropertyTag.FromInt32(0x36DC000A);
        /// <summary>
        /// Protected, so derived classes use the same session as these methods.
        /// </summary>
        protected ISession _Session;
        /// <summary>
        /// Used as a set; only the keys matter and every value is null. Remove strips every
        /// container property of the department except the tags listed here.
        /// </summary>
        private Dictionary<TPropertyTag, object> _TagsNotForRemoveChildren;
        /// <summary>
        /// Called only when the chosen template has a default entry point folder, to create the
        /// department's entry point folder.
        /// </summary>
        private readonly IEntryPointCreator _EntryPointCreator;
        #region Constructors

        /// <summary>
        /// Both arguments are checked before anything is built; a null session or creator throws
        /// ArgumentNullException naming that parameter.
        /// </summary>
        public DepartmentManagement(ISession session, IEntryPointCreator entryPointCreator)
        {
            if (session == null)
                throw new ArgumentNullException("session");
            _Session = session;
            if (entryPointCreator == null)
                throw new System.ArgumentNullException("entryPointCreator");
            _EntryPointCreator = entryPointCreator;
            // Passes the session and a resource message to the TemplateManager; that message is
            // its to use.
            _TemplateManager = new TemplateManager(_Session, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.DepartmentManagementApplyTemplateFallBecauseOfRequiredFolderHasNoUniqueName);
            // The comparer given here decides how tags match when Remove looks them up.
            // AccessControlManager.GetParent runs in Remove after DeleteProperties, and
            // ParentObjectOID is one of the tags kept below.
            _TagsNotForRemoveChildren = new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
            //lock owner
            _TagsNotForRemoveChildren[PropertyTags.LockOwner] = null;
            //entry category
            _TagsNotForRemoveChildren[PropertyTags.ObjectCategoryOID] = null;
            //parent security
            _TagsNotForRemoveChildren[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID] = null;
            //folder security
            _TagsNotForRemoveChildren[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID] = null;
            //entry point folder             
            _TagsNotForRemoveChildren[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Folder.Tag] = null;
            //live department
            _TagsNotForRemoveChildren[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Departments.Tag] = null;
            //linked to employee
            _TagsNotForRemoveChildren[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.LinkedEmployee.Tag] = null;
        }

        #endregion

        #region IDepartmentManagement Members

        /// <summary>
        /// Method creates new department in database
        /// </summary>
        /// <param name="parentOID">OID of the entry point this department will belong</param>
        /// <param name="oid">OID of new department</param>
        /// <param name="categoryOID">OID of department category</param>
        /// <param name="templateOID">OID of department template</param>
        /// <param name="name">name of department</param>
        /// <param name="publicFolderOIDs">list of the optional template's public folders</param>
        public void Create(OID parentOID, OID oid, OID categoryOID, OID templateOID, string name, params OID[] publicFolderOIDs)
        {
            // Times the whole body under this label; the using block disposes the trace even when
            // an exception leaves it.
            using (new ExecutionTimeTrace("Business logic.DepartmentManagement.Create"))
            {
                // A null name and an empty name are both rejected with ArgumentNullException.
                if (string.IsNullOrEmpty(name))
                {
                    throw new ArgumentNullException("name");
                }
                // Builds a restriction that matches objects whose DisplayName equals the requested
                // name, with extra restriction parameters taken from the builder.
                var nameRestriction = new TableRestrictionHelper(DS.resAND.ConstVal,
                    new PropertyRestrictionHelper(PropertyTags.DisplayName, name,
                    DS.relopEQ.ConstVal, RestrictionParametersBuilder.Create(0x00010000)));
                // Only the Departments children of the department dictionary folder are searched,
                // whatever parentOID is.
                OID[] oids = _Session.ObjectDataManager.GetChildren(new[] { Schema.DepartmentDictionary.Folder.OID }, new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Departments.Tag }, nameRestriction, false);
                // Any match aborts here, before an entry point folder or the department object is
                // created.
                if (oids.Length > 0)
                {
                    throw new Exception(Resource.RepetitiveNemes);
                }
                // An empty or unspecified category falls back to the base department category.
                // Change does the same.
                if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(categoryOID))
                {
                    categoryOID = Schema.Department.Category.OID;
                }
                // The order of these tags fixes the indexes used below: 0 public folders, 1
                // required folders, 2 default entry point folder.
                ObjectProperty[] templateProperties = _Session.ObjectDataManager.GetProperties(templateOID,
                    new[] 
                    { 
                        Schema.DepartmentTemplate.Attributes.PublicFolders.Tag, 
                        Schema.DepartmentTemplate.Attributes.RequiredFolders.Tag,
                        Schema.DepartmentTemplate.Attributes.DefaultEntryPointFolder.Tag
                    });
                // A null result means the template object does not exist.
                if (templateProperties == null)
                {
                    throw new ObjectNotExist();
                }

                // True only when the third returned tag has the DefaultEntryPointFolder type, that
                // is, when the template holds a value for it. Otherwise the department is created
                // without an entry point folder or folder references.
                bool createEntryPoint = templateProperties[2].PropertyTag.Type == Schema.DepartmentTemplate.Attributes.DefaultEntryPointFolder.Tag.Type;
                // Holds the template OID and its public and required folder lists; the last two
                // arguments are left null.
                var hf = new TemplateInformation(templateOID, templateProperties[0].GetOIDsValue(), templateProperties[1].GetOIDsValue(),
                    null, null);
                // Collects every property of the new department so that all of them go into the
                // single CreateObjectWithOID call at the end.
                var props = new List<ObjectProperty>();
                if (createEntryPoint)
                {
                    // The entry point folder is created before the department object exists, using
                    // the department OID the caller chose.
                    OID folderOID = _EntryPointCreator.CreateEntryPoint(oid, templateOID, name);
                    // The caller's selected public folders are merged into the template's list
                    // before any references are added, so references cover both.
                    hf.MergeSelectedPublicFolders(publicFolderOIDs);
                    // This map is shared by AddPublicFolderReferences and ValidateRequiredFolders,
                    // which both receive the same props list to add to.
                    var folders = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
                    _TemplateManager.AddPublicFolderReferences(categoryOID, hf.PublicFolders, folders, folderOID, props);
                    // Points the department's Folder property at the new entry point folder.
                    props.Add(ObjectPropertyBuilder.Create(folderOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Folder.Tag));
                    // Required folders are handled after public ones and see the same folders map
                    // that the public folder step filled.
                    _TemplateManager.ValidateRequiredFolders(oid, categoryOID, folderOID, hf, folders, props);
                }
                // Template, display name and category are set whether or not an entry point folder
                // was created.
                props.Add(ObjectPropertyBuilder.Create(templateOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Template.Tag));
                props.Add(ObjectPropertyBuilder.Create(name, PropertyTags.DisplayName));
                props.Add(ObjectPropertyBuilder.Create(categoryOID, PropertyTags.ObjectCategoryOID));
                // A Department back-reference is added only for a sub-department, that is, when
                // the parent is not the dictionary folder itself.
                if (!parentOID.IsEquals(Schema.DepartmentDictionary.Folder.OID))
                {
                    props.Add(ObjectPropertyBuilder.Create(parentOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Department.Tag));
                }
                // Creates the object with the caller's OID inside the parent's Departments
                // container and writes all collected properties in the same call.
                _Session.ObjectDataManager.CreateObjectWithOID(parentOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Departments.Tag, oid, props.ToArray());
            }
        }

        /// <summary>
        /// Method changes department in database
        /// </summary>
        /// <param name="oid">OID of department which will be changed</param>
        /// <param name="categoryOID">OID of department category</param>
        /// <param name="templateOID">OID of department template</param>
        /// <param name="publicFolderOIDs">list of the optional template's public folders</param>
        public void Change(OID oid, OID categoryOID, OID templateOID, params OID[] publicFolderOIDs)
        {
            // Times the whole body; the trace is disposed even if an exception leaves the block.
            using (new ExecutionTimeTrace("Business logic.DepartmentManagement.Change"))
            {
                if (ApplicationServer.Converters.OID.IsEmptyOrUnspecified(categoryOID))
                {
                    categoryOID = Schema.Department.Category.OID;
                }
                // Indexes used below: 0 the entry point folder, 1 the display name, 2 the template
                // currently stored on the department.
                ObjectProperty[] departmentProperties = _Session.ObjectDataManager.GetProperties(oid, new[] 
                { 
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Folder.Tag,
                    PropertyTags.DisplayName,
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Template.Tag
                });
                // A null result means the department does not exist.
                if (departmentProperties == null)
                {
                    throw new ObjectNotExist();
                }
                // Holds the department's current template, or stays unspecified when none is
                // stored.
                OID secondTemplateOID = Objects.UnspecifiedObjectOID;
                if (departmentProperties[2].Value.Discriminator == Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Template.Tag.Type)
                {
                    secondTemplateOID = departmentProperties[2].Value.GetoidVal();
                }
                // Fetches one template when the new and current ones are the same or there is no
                // current one, otherwise new first and current second. Example: new T2, stored T1
                // gives {T2, T1}; new T2, stored T2 gives {T2}.
                OID[] ts = OID.Equals(templateOID, secondTemplateOID) || ApplicationServer.Converters.OID.IsUnspecified(secondTemplateOID) ? new[] { templateOID } : new[] { templateOID, secondTemplateOID };
                ObjectProperty[][] templates = _Session.ObjectDataManager.GetProperties(ts, new[] 
                { 
                    Schema.DepartmentTemplate.Attributes.PublicFolders.Tag, 
                    Schema.DepartmentTemplate.Attributes.RequiredFolders.Tag,
                    Schema.DepartmentTemplate.Attributes.DefaultEntryPointFolder.Tag
                });
                // Whether an entry point is wanted is decided by the new template alone, always
                // found at index 0.
                bool createEntryPoint = templates[0][2].PropertyTag.Type == Schema.DepartmentTemplate.Attributes.DefaultEntryPointFolder.Tag.Type;
                OID folderOID = ApplicationServer.Converters.OID.Unspecified;
                // An error value means the department has no entry point folder yet; one is
                // created only if the new template wants it, named from the display name property.
                if (departmentProperties[0].Value.Discriminator == DS.ptError.ConstVal)
                {
                    if (createEntryPoint)
                    {
                        folderOID = _EntryPointCreator.CreateEntryPoint(oid, templateOID, departmentProperties[1]);
                    }
                }
                else if (departmentProperties[0].PropertyTag.Type == DS.ptOID.ConstVal)
                {
                    folderOID = departmentProperties[0].Value.GetoidVal();
                }
                var newTemplate = new TemplateInformation(templateOID, templates[0][0].GetOIDsValue(), templates[0][1].GetOIDsValue(),
                    null, null);
                TemplateInformation prevTemplate;
                // With no current template the previous template is empty; otherwise it comes from
                // index 1, or from index 0 when both were the same template and only one was
                // fetched.
                if (ApplicationServer.Converters.OID.IsUnspecified(secondTemplateOID))
                {
                    prevTemplate = new TemplateInformation();
                }
                else
                {
                    prevTemplate = new TemplateInformation(secondTemplateOID, templates.Length == 1 ? templates[0] : templates[1]);
                }

                // Holds the subfolders currently under the entry point folder, as keys only; it
                // stays empty when there is no entry point folder.
                var prevFolders = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
                if (!ApplicationServer.Converters.OID.IsEmptyOrUnspecified(folderOID))
                {
                    // Index 0 is safe because exactly one tag is requested.
                    ObjectProperty folderPrevFoldersProperty = _Session.ObjectDataManager.GetProperties(folderOID, new[] { Schema.Folder.Attributes.Folders.Tag })[0];
                    if (folderPrevFoldersProperty.Value.Discriminator == DS.ptmvOID.ConstVal)
                    {
                        // Copies the multi-valued OID list into the dictionary keys; any other
                        // value type leaves the map empty.
                        Sets.FillDictionary(prevFolders, folderPrevFoldersProperty.Value.GetMVoidVal(), null);
                    }
                }
                // Collects changed department properties for the single SetProperties call at the
                // end.
                var departmentProps = new List<ObjectProperty>();
                if (createEntryPoint)
                {
                    // Public folder work is skipped only when null is passed explicitly; a call
                    // with no extra arguments passes an empty array and still runs it.
                    if (publicFolderOIDs != null)
                    {
                        newTemplate.MergeSelectedPublicFolders(publicFolderOIDs);
                        // Removal of old references runs before new ones are added, and both steps
                        // receive the same prevFolders map along with the previous and new public
                        // folder lists.
                        _TemplateManager.RemovePublicFolderReferences(oid, categoryOID,
                            prevTemplate.PublicFolders, newTemplate.PublicFolders, prevFolders, folderOID);
                        _TemplateManager.AddPublicFolderReferences(categoryOID, newTemplate.PublicFolders, prevFolders, folderOID, departmentProps);
                        // Display names are refreshed only when the entry point folder already had
                        // subfolders. The new template's public and required folders are passed
                        // together with those subfolder OIDs.
                        if (prevFolders != null && prevFolders.Count > 0)
                        {
                            var fetched = new List<OID>();
                            if (newTemplate.PublicFolders != null && newTemplate.PublicFolders.Length != 0 )
                                fetched.AddRange(newTemplate.PublicFolders);
                            if (newTemplate.RequiredFolders != null && newTemplate.RequiredFolders.Length != 0 )
                                fetched.AddRange(newTemplate.RequiredFolders);
                            _TemplateManager.UpdateDisplayNames(fetched.ToArray(), Sets.GetKeyArray(prevFolders));
                        }
                    }
                    // The Folder property is written only when it was missing at the start, which
                    // in this branch means the entry point folder was just created.
                    if (departmentProperties[0].Value.Discriminator == DS.ptError.ConstVal)
                    {
                        departmentProps.Add(ObjectPropertyBuilder.Create(folderOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Folder.Tag));
                    }
                    // Required folders are validated when the template changed or the new one
                    // lists any. Example: the same template with an empty required list skips this
                    // step.
                    if (!OID.Equals(newTemplate.OID, prevTemplate.OID) || newTemplate.RequiredFolders.Length != 0 )
                    {
                        _TemplateManager.ValidateRequiredFolders(oid, categoryOID, folderOID, newTemplate, prevFolders, departmentProps);
                    }
                }
                else
                {
                    // The new template wants no entry point folder, so an existing one is deleted
                    // and every reference that came from the previous template is removed.
                    if (departmentProperties[0].Value.Discriminator == DS.ptOID.ConstVal)
                    {
                        _Session.ObjectDataManager.DeleteObjects(departmentProperties[0].Value.GetoidVal());
                    }
                    _TemplateManager.RemoveAllFoldersReferences(prevTemplate, oid, categoryOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Folder.Tag);                    
                }
                // The Template property is written only when it differs from the stored one.
                if (!OID.Equals(templateOID, secondTemplateOID))
                {
                    departmentProps.Add(ObjectPropertyBuilder.Create(templateOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Template.Tag));
                }
                // No store write happens when nothing was collected.
                if (departmentProps.Count != 0)
                {
                    _Session.ObjectDataManager.SetProperties(oid, departmentProps.ToArray());
                }
            }
        }
        /// <summary>
        /// Refreshes a department from its stored template. It returns silently when the department
        /// or template is missing or the template has no public folders, and it throws when the
        /// department has no template set.
        /// </summary>
        public void UpdateDepartment(OID oidDepartment)
        {
            ObjectProperty[] res = _Session.ObjectDataManager.GetProperties(oidDepartment, 
                        new TPropertyTag[]  {Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Template.Tag});
            if (res == null)
                return;
            // The category is always reset to the base department category; the department's own
            // category is not read.
            OID categoryOid = Schema.Department.Category.OID;
            // A returned tag that differs from the requested one means the department has no
            // template value.
            if(!PropertyTag.Equals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Template.Tag, res[0].PropertyTag))
            {
                throw new System.ApplicationException(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.TemplateNotSetDepartment);
            }
            OID templateOid = res[0].Value.GetoidVal();
            ObjectProperty[] resTemp = _Session.ObjectDataManager.GetProperties(templateOid,
                                        new TPropertyTag[] { Schema.DepartmentTemplate. Attributes.PublicFolders.Tag });
            if (resTemp == null)
                return;
            // A template without a PublicFolders value ends the refresh before Change runs.
            if (!PropertyTag.Equals(Schema.DepartmentTemplate.Attributes.PublicFolders.Tag, 
                resTemp[0].PropertyTag))
            {
                return;
            }
            // Every public folder of the template is passed as selected, so Change relinks the
            // full list.
            OID[] selectedPublicFolderOID = resTemp[0].Value.GetMVoidVal();
            Change(oidDepartment, categoryOid, templateOid, selectedPublicFolderOID);
            ObjectProperty[] folderRes = _Session.ObjectDataManager.GetProperties(oidDepartment,
                        new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Folder.Tag });
            // The folder is read again after Change, since Change may have created or deleted the
            // entry point folder.
            if (folderRes != null && folderRes[0].Value.Discriminator == DS.ptOID.ConstVal)
            {
                _ValidateFoldersReferences(oidDepartment, categoryOid,
                    folderRes[0].Value.GetoidVal());
            }
            // Views are refreshed last, after the folder links are in place.
            _UpdateView(oidDepartment);
        }

        /// <summary>
        /// removes all forms that where copy from department template
        /// and replace then for new one from template
        /// </summary>
        /// <param name="department"></param>
        private void _UpdateView(OID department)
        {                       
            // Reads with the tags parsed from strings in the fields rather than the schema tags
            // used elsewhere.
            ObjectProperty[] departmentProperties = _Session.ObjectDataManager.GetProperties(department, 
                new TPropertyTag[] { _DepartmentFolderTag, _DepartmentTemplateTag });
            // Returns when the department is missing or either value did not come back with the
            // expected type.
            if (departmentProperties == null || departmentProperties[0].PropertyTag.Type != _DepartmentFolderTag.Type
                || departmentProperties[1].PropertyTag.Type != _DepartmentTemplateTag.Type)
            {
                return;
            }

            OID departmentFolder = departmentProperties[0].Value.GetoidVal();
            OID templateOID = departmentProperties[1].Value.GetoidVal();
            //get department folders
            OID[] deptFolders = _Session.ObjectDataManager.GetChildren(new[] { departmentFolder }, 
                new[] { Schema.Folder.Attributes.Folders.Tag }, default(DS.TableRestriction))  ;
            // No subfolders means nothing to match, so the template is not read.
            if (deptFolders.Length == 0)
                return;
            //get folders from template
            Dictionary<string, ObjectProperty[]> templateFoldersNameProp;
            Dictionary<string, OID[]> oidsViews;  
            // Builds two maps keyed by template folder unique name: the properties to copy, and
            // the views to copy.
            CreateDictionaryFoldersTemplate(templateOID, out templateFoldersNameProp, out oidsViews);
          
            ObjectProperty[][] folderProperties = _Session.ObjectDataManager.GetProperties(deptFolders, new[] 
            { 
               CategoryPropertyTags.UniqueName
            });
            string fullName;
            //select folders that have same name as form from template
            List<OID> foldersForDelete = new List<OID>();
            List<ObjectProperty[]> propsFolders = new List<ObjectProperty[]>();
            List<OID[]> views = new List<OID[]>();
            List<TPropertyTag> propertyTag = new List<TPropertyTag>(); 
            // folderProperties is aligned with deptFolders by index. The four lists grow together,
            // one entry per matched folder, and SetProperties and CopyObjects rely on that
            // alignment.
            for(int i = 0; i < folderProperties.Length; i++)
            {
                if(folderProperties[i] != null && 
                    folderProperties[i][0].Value.Discriminator == DS.ptUnicodeString.ConstVal)
                {
                    fullName = folderProperties[i][0].Value.GetwstrVal();
                    // Example: if deptFolders[3] has unique name X and X is in the template map,
                    // then entry 0 of each list is deptFolders[3], X's two properties, X's views
                    // and the Views tag.
                    if(templateFoldersNameProp.ContainsKey(fullName))
                    {
                        foldersForDelete.Add(deptFolders[i]);
                        propsFolders.Add(templateFoldersNameProp[fullName]);
                        views.Add(oidsViews[fullName]);
                        propertyTag.Add(Schema.Folder.Attributes.Views.Tag);
                    }
                }
            }
            //delete forms copy from department template
            if(foldersForDelete.Count > 0)
            {
                // All Views children of every matched folder are fetched and deleted in one call,
                // before the fresh copies are made.
                OID[] childrenForDelete = _Session.ObjectDataManager.GetChildren(foldersForDelete.ToArray(),
                    new[] { Schema.Folder.Attributes.Views.Tag }, default(DS.TableRestriction)); 
                if (childrenForDelete != null && childrenForDelete.Length != 0)
                    _Session.ObjectDataManager.DeleteObjects(childrenForDelete);  
                                
            }
            //change props and copy forms from template
            _Session.ObjectDataManager.SetProperties(foldersForDelete.ToArray(), propsFolders.ToArray());
            // Copies each template folder's views into the matching department folder under the
            // Views tag.
            _Session.ObjectDataManager.CopyObjects(views.ToArray(), foldersForDelete.ToArray(), propertyTag.ToArray(), null); 
        }

        /// <summary>
        /// fill Dictionary where key is unique name and have
        ///  properties of folder and Dictionary of subtemplates 
        /// for copy
        /// </summary>
        /// <param name="template">
        /// oid of forms template
        /// </param>
        /// <param name="templateFoldersNameProp">
        /// out for Dicationary
        /// </param>
        /// <param name="oidsViews">
        /// out for Dicationary
        /// </param>
        private void CreateDictionaryFoldersTemplate(OID template,
            out Dictionary<string, ObjectProperty[]> templateFoldersNameProp,
            out Dictionary<string, OID[]> oidsViews)
        {
            // Both maps are created fresh on each call and end up with the same keys.
            templateFoldersNameProp = new Dictionary<string, ObjectProperty[]>();
            oidsViews = new Dictionary<string, OID[]>();
            //get forms template
            OID[] mapiFolders = _Session.ObjectDataManager.GetChildren(template,
                Schema.DepartmentTemplate.Attributes.RequiredFolders.Tag);
            OID[] subfoldersMapi = _Session.ObjectDataManager.GetChildren(mapiFolders,
                new[] { Schema.Folder.Attributes.Folders.Tag}, default(DS.TableRestriction));
            List<OID> elements = new List<OID>();
            for(int i = 0; i < mapiFolders.Length; i++)
            {
                elements.Add(mapiFolders[i]);
            }
            for(int i = 0; i < subfoldersMapi.Length; i++)
            {
                elements.Add(subfoldersMapi[i]);
            }
             // The order of prop is also the order of props below, so prop[i] is the folder
             // described by props[i].
             OID[] prop = elements.ToArray();
            //get props of folders
            ObjectProperty[][] props = _Session.ObjectDataManager.GetProperties(prop, new[]
            {
                CategoryPropertyTags.UniqueName,
                _MAPIFolderViewSettingsKeyTag,
                PropertyTags.DisplayName
            });
            //fill Dictionary for quick data access
            OID[] childs;
            string fullName;
            for(int i = 0; i < props.Length; i++)
            {
                // A folder is used only when all three properties came back with the requested
                // tags.
                if(props[i] != null && PropertyTag.Equals(props[i][0].PropertyTag, CategoryPropertyTags.UniqueName) &&
                    PropertyTag.Equals(props[i][1].PropertyTag, _MAPIFolderViewSettingsKeyTag) &&
                    PropertyTag.Equals(props[i][2].PropertyTag, PropertyTags .DisplayName ))
                {
                    fullName = props[i][0].Value.GetwstrVal();
                    // The first folder with a given unique name wins and later ones are ignored,
                    // so a required folder takes priority over a subfolder with the same name.
                    if (!templateFoldersNameProp.ContainsKey(fullName))
                    {
                        // Keeps only view settings and display name; these are the properties
                        // _UpdateView writes onto matching department folders.
                        templateFoldersNameProp.Add(fullName, new ObjectProperty[] { props[i][1], props[i][2] });
                        // One GetChildren call is made for each kept folder, to list its views.
                        childs = _Session.ObjectDataManager.GetChildren(prop[i], Schema.Folder.Attributes.Views.Tag);
                        oidsViews.Add(fullName, childs);
                       
                    }
                }
            }

        }
        /// <summary>
        /// Link folders from template to all folders in department.        
        /// </summary>
        /// <param name="departmentOID">oid of department</param>
        /// <param name="departamentCategoryOID">oid of department category</param>        
        /// <param name="departmentEntryPointOID">oid of entry point folder department</param>
        private void _ValidateFoldersReferences(OID departmentOID, OID departamentCategoryOID, OID departmentEntryPointOID)
        {
            // Returns when the entry point folder does not exist.
            ObjectProperty[] entryPoint = _Session.ObjectDataManager.GetProperties(departmentEntryPointOID,
                                            new TPropertyTag[] { Schema.Folder.Attributes.Folders.Tag });
            if (entryPoint == null)
                return;
            // Stays empty when the folder has no Folders value, in which case no names are mapped.
            OID[] oids = new OID[0];
            if (entryPoint[0].Value.Discriminator == DS.ptmvOID.ConstVal)
                oids = entryPoint[0].Value.GetMVoidVal();
           
            ObjectProperty[][] props = _Session.ObjectDataManager.GetProperties(oids,
                                            new TPropertyTag[] { CategoryPropertyTags.UniqueName });
            Dictionary<string, OID> folderObjects = new Dictionary<string, OID>();
            // Maps unique name to subfolder OID; when two subfolders share a name, the later one
            // overwrites the earlier one, and error values are skipped.
            for (int i = 0; i < props.Length; i++)
            {
                if(props[i][0].PropertyTag.Type != DS.ptError.ConstVal)
                    folderObjects[props[i][0].Value.GetwstrVal()] = oids[i];

            }
            List<ObjectProperty> departProps = new List<ObjectProperty>();
            // The TemplateManager adds reference properties from the name map into departProps;
            // the department is written only if any were added.
            _TemplateManager.AddFoldersReferences(departamentCategoryOID, departProps, folderObjects);
            if(departProps.Count != 0)
                _Session.ObjectDataManager.SetProperties(departmentOID, departProps.ToArray());
        }
        /// <summary>
        /// Method removes department from database
        /// </summary>
        /// <param name="parentOID">OID of the entry point department belongs</param>
        /// <param name="oid">OID of department which will be removed</param>
        public void Remove(OID parentOID, OID oid)
        {
            // Times the whole removal; the trace is disposed even if one of the checks below
            // throws.
            using (new ExecutionTimeTrace("Business logic.DepartmentManagement.Remove"))
            {
                // Categories come back in request order: result[0] is the parent's and result[1]
                // the department's.
                OID[] result = _Session.ObjectDataManager.CategoriesManager.GetObjectsCategory(
                    new[] { parentOID, oid });
                // The object must be a department, or of a category that inherits from department.
                if (!_IsCategoryValid(result[1], Schema.Department.Category.OID))
                {
                    throw new System.ArgumentException(
                        string.Format(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.DepartmentManagementRemovingObjectIsNotDepartment, ApplicationServer.Converters.OID.ToString(oid)));
                }
                // The parent may be a department or the department dictionary, directly or by
                // inheritance.
                if (!_IsCategoryValid(result[0], Schema.Department.Category.OID, Schema.DepartmentDictionary.Category.OID))
                {
                    throw new System.ArgumentException(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.DepartmentManagementRemovingParentIsNotDepartment);
                }
                // Throws while any employee still refers to this department directly; false
                // selects the single-department message.
                ThrowIfContainsEmployees(false, oid);
                // Only direct sub-departments are checked; any of them blocks removal and their
                // names are listed in the error.
                OID[] subDepartments = _Session.ObjectDataManager.GetChildren(
                    new[] { oid }, new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Departments.Tag }, default(DS.TableRestriction), false);
                if (subDepartments.Length != 0)
                {
                    _ThrowForSubDepartments(subDepartments);
                }
                // A one-element array, so the batch store calls below can be used.
                var oids = new[] { oid };
                ObjectProperty[][] entryPointProperties = _Session.ObjectDataManager.GetProperties(oids, new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Folder.Tag });
                var folders = new Dictionary<OID, object>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
                // Collects the entry point folder OID so that it can be deleted in one call; a
                // department without one skips the delete.
                for (int i = 0; i < entryPointProperties.Length; i++)
                {
                    if (entryPointProperties[i] != null 
                        && entryPointProperties[i][0].Value.Discriminator == DS.ptOID.ConstVal)
                    {                       
                        folders[entryPointProperties[i][0].Value.GetoidVal()] = null;
                    }
                }
                if (folders.Count != 0)
                {
                   OID[] foldersDelete = Sets.GetKeyArray(folders);
                   _Session.ObjectDataManager.DeleteObjects(foldersDelete); 
                }

                // When the department has a linked employee, that user is deleted through access
                // control.
                ObjectProperty[] linkedEmployeeProperty = _Session.ObjectDataManager.GetProperties(oid, new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.LinkedEmployee.Tag });
                if (linkedEmployeeProperty != null && linkedEmployeeProperty.Length != 0 &&
                    DS.TPropertyTagExtensions.IsEquals(linkedEmployeeProperty[0].PropertyTag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.LinkedEmployee.Tag))
                {
                    OID linkedOID = linkedEmployeeProperty[0].Value.GetoidVal();
                    _Session.AccessControlManager.UserManagment.Delete(linkedOID);
                }

                // Each object's container tags are filtered against _TagsNotForRemoveChildren. The
                // list is cleared on each pass and ToArray stores a separate copy per object.
                var tagsOfDeleting = _Session.ObjectDataManager.GetContainerPropertiesTags(oids);
                  var hoho = new List<TPropertyTag>();
                  for (int i = 0; i < tagsOfDeleting.Length; i++)
                  {
                      hoho.Clear();
                      foreach (var attribute in tagsOfDeleting[i])
                      {
                          if(!_TagsNotForRemoveChildren.ContainsKey(attribute))
                          {
                              hoho.Add(attribute);
                          }
                      }
                      tagsOfDeleting[i] = hoho.ToArray();
                  }
                  //security, entry point, lock owner
                  _Session.ObjectDataManager.DeleteProperties(oids, tagsOfDeleting);
                  // The access-control parent decides which container the department is removed
                  // from: the dictionary folder, or a parent whose category is or inherits from
                  // department. Both cases use the same Departments tag.
                  OID parentSecurity = _Session.ObjectDataManager.AccessControlManager.GetParent(oid);
                  if (OID.Equals(parentSecurity, Schema.DepartmentDictionary.Folder.OID))
                  {
                      _Session.ObjectDataManager.RemoveChild(parentSecurity, Schema.DepartmentDictionary.Attributes.Departments.Tag, oid);
                  }
                  else
                  {
                      OID parentSecCategory = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(parentSecurity);
                      if(_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(parentSecCategory, Schema.Department.Category.OID))
                      {
                          _Session.ObjectDataManager.RemoveChild(parentSecurity, Schema.DepartmentDictionary.Attributes.Departments.Tag, oid);
                      }                                                     
                  }
             
                // If the object still exists after being detached, it is also removed from the
                // dictionary's AllDepartments list.
                if(_Session.ObjectDataManager.GetExistance(oid))
                {
                    _Session.ObjectDataManager.RemoveChild(Schema.DepartmentDictionary.Folder.OID, 
                        Schema.DepartmentDictionary.Attributes.AllDepartments.Tag, oid);    
                }    
                
            }
        }
        


        /// <summary>
        /// Does nothing for null or empty input; otherwise it always throws an ArgumentException
        /// listing the departments' names.
        /// </summary>
        private void _ThrowForSubDepartments(OID[] departmentOIDs)
        {
            if (departmentOIDs == null || departmentOIDs.Length == 0)
                return;
            string displayNames = _GetDisplayNamesList(departmentOIDs, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.DepartmentManagementDepartmentWithOID);
            throw new ArgumentException(
                string.Format(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.DepartmentManagementDepartmentStillInDepartment, displayNames));
        }

        /// <summary>
        /// Queries the users container of the actors dictionary for objects whose
        /// Employee.Department equals any given OID, sorted by display name, then keeps only those
        /// in the employee category.
        /// </summary>
        private void ThrowIfContainsEmployees(bool downLevel, params OID[] oids)
        {
            var propertySort = new PropertySort();
            propertySort.SetPropertyTag(PropertyTags.DisplayName);
            OID[] oidsInDepartment = _Session.ObjectDataManager.GetChildren(new[] 
                { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID },
                new[] { Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer },
                _GenerateRestriction(Schema.Employee.Attributes.Department.Tag, oids).GetTableRestriction(),
                new SortOrderSet(0, 0, new[] { new SortOrder(propertySort, DS.TABLE_SORT_ASCEND.ConstVal) }));
            if (oidsInDepartment.Length != 0)
            {
                // The result is aligned with oidsInDepartment, so index i tells whether
                // oidsInDepartment[i] belongs to the employee category; true is passed as the last
                // argument.
                bool[] isEmployeeCategory = _Session.ObjectDataManager.CategoriesManager
                    .AreObjectsBelongToCategory(oidsInDepartment, Schema.Employee.Category.OID, true);
                var employeesOIDs = new List<OID>(isEmployeeCategory.Length);
                for (int i = 0; i < isEmployeeCategory.Length; i++)
                {
                    if (isEmployeeCategory[i])
                    {
                        employeesOIDs.Add(oidsInDepartment[i]);
                    }
                }
                if (employeesOIDs.Count != 0)
                {
                    string displayNames = _GetDisplayNamesList(employeesOIDs.ToArray(), Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.DepartmentManagementEmployeeWithOID);
                    // downLevel chooses between the two resource messages for the same list of
                    // names.
                    throw new System.ArgumentException(
                        string.Format(downLevel? Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.DepartmentManagementEmployeesStillInDepartments:
                        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Resource.DepartmentManagementEmployeesStillInDepartment, displayNames));
                }
            }
        }

        /// <summary>
        /// Builds one entry per existing object: an 8-bit string display name followed by a
        /// newline, or otherwise the given format filled with the OID text. Objects with no
        /// properties are skipped, and empty input gives an empty string.
        /// </summary>
        private string _GetDisplayNamesList(OID[] oidsToGetDisplayName, string defaultFormatName)
        {
            if (oidsToGetDisplayName == null || oidsToGetDisplayName.Length == 0)
                return string.Empty;
            ObjectProperty[][] departmentDisplayName = _Session.ObjectDataManager.GetProperties(oidsToGetDisplayName,
                new[] { PropertyTags.DisplayName });
            StringBuilder displayNames = new StringBuilder();
            for (int i = 0; i < departmentDisplayName.Length; i++)
            {
                if (departmentDisplayName[i] != null)
                {
                    ObjectProperty tagValue = departmentDisplayName[i][0];
                    if (tagValue.Value.Discriminator == DS.ptString8.ConstVal)
                    {
                        displayNames.Append(tagValue.Value.GetstrVal() + Environment.NewLine);
                    }
                    else
                    {
                        displayNames.AppendFormat(defaultFormatName, ApplicationServer.Converters.OID.ToString(oidsToGetDisplayName[i]));
                    }
                }
            }
            return displayNames.ToString();
        }


        /// <summary>
        /// Combines one equality test per OID with OR, sized to the number of OIDs. Example: two
        /// OIDs A and B give tag == A OR tag == B.
        /// </summary>
        private static TableRestrictionHelper _GenerateRestriction(TPropertyTag tag, params OID[] values)
        {
            TableRestrictionHelper restrictionHelper = new TableRestrictionHelper(DS.resOR.ConstVal, values.Length);
            foreach (OID value in values)
            {
                restrictionHelper.Add(new PropertyRestrictionHelper(tag, value, DS.relopEQ.ConstVal));
            }
            return restrictionHelper;
        }
        /// <summary>
        /// An unspecified category is never valid. An exact match in the list returns before any
        /// store call; otherwise inheritance is checked for each candidate in order.
        /// </summary>
        private bool _IsCategoryValid(OID categoryOID, params OID[] validCategoryOIDs)
        {
            if (ApplicationServer.Converters.OID.IsUnspecified(categoryOID))
            {
                return false;
            }
            else if(_ContainsOID(validCategoryOIDs, categoryOID))
            {
                return true;
            }
            foreach (OID validCategoryOID in validCategoryOIDs)
            {
                if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoryOID, validCategoryOID))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// A linear scan that compares with OID.Equals rather than by reference.
        /// </summary>
        private bool _ContainsOID(IList<OID> oids, OID oid)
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

        #endregion

        #region IDepartmentManagement Members

        /// <summary>
        /// Initializes a lifetime service object to control the lifetime policy for this instance.
        /// </summary>
        /// <returns>
        /// An object of type <see cref="T:System.Runtime.Remoting.Lifetime.ILease"/> used to control the
        /// lifetime policy for this instance. This is the current lifetime service object for this instance
        /// if one exists; otherwise, a new lifetime service object initialized to
        /// the value of the <see cref="P:System.Runtime.Remoting.Lifetime.LifetimeServices.LeaseManagerPollTime"/>
        /// property.
        /// </returns>
        /// <exception cref="T:System.Security.SecurityException">The immediate caller does not have infrastructure permission.
        /// </exception>
        /// <PermissionSet>
        ///   <IPermission class="System.Security.Permissions.SecurityPermission,
        /// mscorlib, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="Infrastructure"/>
        /// </PermissionSet>
        public override object InitializeLifetimeService()
        {
            // Returning null here gives the remoted object an infinite lease, so it is not
            // released when a lease runs out.
            return null;
        }

        #endregion        
    }
}
