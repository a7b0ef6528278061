/*
 * Imports a flat list of department records into the directory as a tree of department objects.
 * CreateDepartments splits the list into groups, each starting at a main-department record.
 * _PrepareHierarhy links each group's records to parents by matching code prefixes. The records
 * left without a parent are created under the root for creation by the recursive
 * _CreateDepartmentInJalmeZo. Records that already exist by ID, or by name under the target
 * parent, are not created again, but their children are still processed; CreateDepartments must
 * run first because it caches the default template's public folders.
 */
using System.Collections.Generic;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.VelveLin.Address.Converters;
using Dravodor.JalmeZo.VelveLin.FMSchema.BusinessLogic.Department;
using Dravodor.JalmeZo.VelveLin;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.GalviNor.Provider;
using DS;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.DepartmentImporter.Plugin
{
    class DepartmentCreator
    {
        /// <summary>
        /// Written into the PhoneNotes attribute of each newly created main department.
        /// </summary>
        private const string MAIN_DEPARTMENT_MARK = "Main department";
        /// <summary>
        /// Progress share per record: 100 divided by the number of records passed to
        /// CreateDepartments, so 4 records give 25 each.
        /// </summary>
        private double _PersentStep;
        /// <summary>
        /// Grows only when a department is actually created, so it stays below 100 when some
        /// records already exist.
        /// </summary>
        private double _Progress;
        /// <summary>
        /// When true, each created department also gets an address prefix, but only if both account
        /// managers were supplied.
        /// </summary>
        private bool _CreatePrefix;


        private IBusinessLogic2 _BusinessLogic;
        private IJalmeZoSession _Session;
        private DS.OID _DepartmentTemplate;
        /// <summary>
        /// Filled by CreateDepartments and reused for every record without its own template; null
        /// before that or when the template has no public folders.
        /// </summary>
        private DS.OID[] _DepartmentTemplatePublicFolders;
        private DS.OID _RootForCreation;
        private Dravodor.FUIS.ActionProgress.INotificatable _ActionNotificable;
        private IAccountManager2 _AccountManager2;
        private IAccountManager  _AccountManager;

        /// <summary>
        /// Adds one step to the running progress and shows the department name; does nothing when
        /// no notification target was given.
        /// </summary>
        private void _FireDepartmentCreated(DepartmentInfo info)
        {
            if (_ActionNotificable != null)
            {
                _Progress += _PersentStep;
                _ActionNotificable.Description = info.Name;
                _ActionNotificable.Progress = _Progress;
            }
        }

        public bool CreatePrefix 
        {
            get
            {
                return _CreatePrefix;
            }
            set
            {
                _CreatePrefix = value;
            }
        }

        public DepartmentCreator(IJalmeZoSession session, DS.OID departmentTemplate, DS.OID rootForCreation,
                                 Dravodor.FUIS.ActionProgress.INotificatable actionNotificable, IAccountManager accountManager, 
                                 IAccountManager2 accountManager2)
        {
            _ActionNotificable = actionNotificable;
            _RootForCreation = rootForCreation;
            _DepartmentTemplate = departmentTemplate;
            _Session = session;
            // The business logic interface is looked up by module name once per creator, and the
            // explicit cast throws if the module returns another type.
            _BusinessLogic = (IBusinessLogic2)_Session.ExternalModuleManager.GetExternalModuleInterface("Бизнес-логика", "Business logic 2");
            _AccountManager2 = accountManager2;
            _AccountManager = accountManager;
        }

        /// <summary>
        /// Links one group's records into a tree, with parent as the group's main department or
        /// null, then creates the top records of the group.
        /// </summary>
        private void _PrepareHierarhy(DepartmentInfo parent, DepartmentInfo[] infos)
        {
            Dictionary<string, DepartmentInfo> firstLevelDepartments = new Dictionary<string, DepartmentInfo>();
            Dictionary<string, DepartmentInfo> departmentDictionary = new Dictionary<string, DepartmentInfo>();

     

            // The first pass indexes records by normalized code for parent lookup and treats every
            // record as first-level until a parent is found; with duplicate keys the later record
            // wins.
            for (int i = 0; i < infos.Length; i++)
            {
                DepartmentInfo info = infos[i];
                departmentDictionary[info.CodeNormalized] = info;
                firstLevelDepartments[info.Code] = info;
            }

            for (int i = 0; i < infos.Length; i++)
            {
                DepartmentInfo info = infos[i];
                if (info != parent)
                {
                    string[] codeParts = info.GetCodeParts();
                    string fullCode = string.Empty;
                    DepartmentInfo parsedParent = parent;

                    // The code parts are joined without a separator and each prefix is looked up,
                    // with the last match winning, so the longest matching prefix gives the
                    // parent. For example, parts A, B, C look up "A", "AB" and "ABC", and if
                    // records exist for "A" and "AB", the parent is "AB". The reference check
                    // keeps a record from adopting itself.
                    for (int j = 0 ; j < codeParts.Length; j++)
                    {
                        string code = codeParts[j];
                        fullCode += code;
                        DepartmentInfo parentDepartment;
                        if (departmentDictionary.TryGetValue(fullCode, out parentDepartment) && parentDepartment != info)
                        {
                            parsedParent = parentDepartment; 
                        }
                    }
                    // With no prefix match the group's main department becomes the parent; in a
                    // leading group with no main department parsedParent stays null and the record
                    // stays first-level.
                    if (parsedParent != null)
                    {
                        parsedParent.SubDepartments[info.Code] = info;
                        if (firstLevelDepartments.ContainsKey(info.Code))
                        {
                            firstLevelDepartments.Remove(info.Code);
                        }
                    }
                    
                    
                }
            }

            // What remains, including the main department itself, is created under the root, and
            // nested records are reached through the SubDepartments recursion.
            foreach (var item in firstLevelDepartments)
            {
                DepartmentInfo info = item.Value;
                _CreateDepartmentInJalmeZo(_RootForCreation, info);
            }
            
        }

        /// <summary>
        /// Searches the parent's Departments children with a content restriction on the display
        /// name and returns the first hit, with Unspecified in foundID when there is none.
        /// </summary>
        private bool _FindByName(DS.OID parent, string name, out DS.OID foundID)
        {
            foundID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            bool result = false;
            PropertyRestrictionHelper nameRestriction = new PropertyRestrictionHelper(PropertyTags.DisplayName, name, RelOp.RES_CONTENT);
            TableRestrictionHelper tableRestriction = new TableRestrictionHelper(MapiPropTag.MAPI_CONTAINER_CONTENTS, new IRestrictionHelper[] { nameRestriction});

            DS.OID[] foundObjectIDs = _Session.ObjectDataManager.GetChildren(new DS.OID[]{ parent }, new TPropertyTag[]{ Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Attributes.Departments.Tag}, tableRestriction, true, true);

            if (foundObjectIDs != null && foundObjectIDs.Length > 0)
            {
                result = true;
                foundID = foundObjectIDs[0];
            }

            return result;
            
        }

        private DS.OID[] _GetDepartmentPublicFolderOIDs(DS.OID templateDepartment)
        {
            DS.OID[] publicFolders = null;
           
            // Fetches only the PublicFolders attribute of the template and returns null when it is
            // absent.
            using(IObjectHolder holder = _Session.OpenObject(templateDepartment, (IAttributeDescriptionHolder[])null))
            {
                ((IFetchedAttributes)holder).ReSetFetchedAttributes(new TPropertyTag[] { DepartmentTemplate.Attributes.PublicFolders.Tag });
                IObjectPropertyHolder publicFoldersHolder = holder[DepartmentTemplate.Attributes.PublicFolders.Tag];
                if (publicFoldersHolder.Exists)
                {
                    publicFolders = publicFoldersHolder.OIDs;
                }
            }
            return publicFolders;
        }

        public void _CreateDepartmentInJalmeZo(DS.OID parent, DepartmentInfo info)
        {
            DS.OID DepartmentTemplate = info.Template;
            DS.OID[] localPublicFolders = null;

            // A record without its own template uses the default one with the cached folders;
            // otherwise the folders are read from the record's template on every call.
            if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(DepartmentTemplate))
            {
                DepartmentTemplate = _DepartmentTemplate;
                localPublicFolders = _DepartmentTemplatePublicFolders;
            }
            else
            {
                localPublicFolders = _GetDepartmentPublicFolderOIDs(DepartmentTemplate);
            }

            // An object with this ID that already exists is left untouched, and only its
            // subdepartments are processed.
            if (!_Session.ObjectDataManager.GetExistance(info.ID))
            {
                DS.OID foundID;
                bool existInBase = _FindByName(parent, info.Name, out foundID);
                if (existInBase)
                {
                    // Taking over the found ID makes the subdepartments below be created under the
                    // existing object instead of a duplicate.
                    info.ID = foundID;
                }
                else
                {
                    _FireDepartmentCreated(info);

                    // The department is created with no public folders, and the following Change
                    // assigns the template's folders to the new object.
                    _BusinessLogic.DepartmentManagement.Create(parent, info.ID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID, DepartmentTemplate, info.Name, new DS.OID[0]);
                    _BusinessLogic.DepartmentManagement.Change(info.ID, Department.Category.OID, DepartmentTemplate, localPublicFolders);

                    if (info.MainDepartment)
                    {
                        using (IObjectHolder holder = _Session.OpenObject(info.ID, (IAttributeDescriptionHolder[])null))
                        {
                            IObjectPropertyHolder stringHolder = holder[Contacts.Attributes.PhoneNotes.Tag];
                            stringHolder.StringValue = MAIN_DEPARTMENT_MARK;
                            holder.SaveChanges();
                        }
                    }



                    // The address prefix is built from the account name made from the department
                    // name, joined to the parent's prefix or to the account manager's host.
                    if (_CreatePrefix && _AccountManager != null && _AccountManager2 != null) 
                    {
                        ObjectProperty[] prefix = _Session.ObjectDataManager.GetProperties(parent, new TPropertyTag[] { ObjectWithGalviNorAddressPrefix.Attributes.PrefixGalviNorAddress.Tag });
                        string hostAdress = string.Empty;
                        string valueAcount = _AccountManager.MakeValidGalviNorAccountName(info.Name);
                        // Only a single string value is used as the parent's prefix; any other
                        // shape falls back to the host address.
                        if (prefix != null && prefix.Length == 1 && prefix[0].Value.Discriminator == PropVariantDiscriminator.LPCWSTR)
                        {
                            hostAdress = prefix[0].Value.GetstrVal();
                        }
                        string resultFMAdress = string.Empty;
                        if (string.IsNullOrEmpty(hostAdress))
                        {
                            // Without a parent prefix the address is combined at organisation
                            // level from the account manager's host.
                            resultFMAdress = GalviNorAddressBuilder.CombaineMaxLevel(_AccountManager.HostAddress, valueAcount, Dravodor.GalviNor.Provider.RouteLevel.ORG);
                        }
                        else
                        {
                            resultFMAdress = GalviNorAddressBuilder.CombaineMaxLevel(hostAdress, valueAcount, RouteLevel.OU);
                        }

                        // An empty old prefix is passed, and the new address applies to this one
                        // department only.
                        _AccountManager2.ChangeAddressPrefix(string.Empty, resultFMAdress, new DS.OID[] { info.ID });
                       

                    }



                }
            }

            // Recursion runs for every record, whether created, found by name or already existing,
            // with info.ID as the parent.
            foreach (var item in info.SubDepartments)
            {
                _CreateDepartmentInJalmeZo(info.ID, item.Value);
            }
        }

        public void CreateDepartments(DepartmentInfo[] infos)
        {
            // The default template's public folders are read once here and reused by
            // _CreateDepartmentInJalmeZo, so that method needs this call to run first.
            _DepartmentTemplatePublicFolders = _GetDepartmentPublicFolderOIDs(_DepartmentTemplate);

            // An empty array gives an infinite step, but then no group is formed and nothing is
            // reported.
            _PersentStep = 100.0 / infos.Length;
            DepartmentInfo parent = null;
            List<DepartmentInfo> infosForHierarhy = new List<DepartmentInfo>();
            // Each main-department record starts a new group that includes itself. For example,
            // [X, M1, a, b, M2, c] with M1 and M2 main gives [X] with no parent, [M1, a, b] under
            // M1 and [M2, c] under M2.
            for (int i = 0 ; i < infos.Length ; i++)
            {
                DepartmentInfo info = infos[i];

                if (info.MainDepartment)
                {
                    if (parent != null)
                    {
                        _PrepareHierarhy(parent, infosForHierarhy.ToArray());
                        infosForHierarhy = new List<DepartmentInfo>();
                        parent = info;
                    }
                    else
                    {
                        // Records before the first main department form a group of their own with
                        // a null parent.
                        if (infosForHierarhy.Count > 0)
                        {
                            _PrepareHierarhy(null, infosForHierarhy.ToArray());
                            infosForHierarhy = new List<DepartmentInfo>();
                        }
                        parent = info;
                    }
                }

                infosForHierarhy.Add(info);
            }

            // The final group is never flushed inside the loop, so it is processed here.
            if (infosForHierarhy.Count > 0)
            {
                _PrepareHierarhy(parent, infosForHierarhy.ToArray());
            }

        }
    }
}
