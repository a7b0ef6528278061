/*
 * Creates or updates user and employee objects from a table whose first row holds column headers
 * and whose later rows hold one user each. The constructor maps header cells to employee property
 * tags, loads every department and builds its slash-separated path, can repair employee numbers
 * from certificate names, and caches existing users by login, employee number and display name.
 * CreateUser runs once per data row: it turns cell text into template, department, position, state
 * and manager OIDs through lazily built name-to-OID dictionaries, then matches an existing user or
 * creates a new one. Each row's outcome lands in result lists that the count properties and
 * CreatedAndUpdatedUsersLog report.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;

using AccessControlManagerModule = Dravodor.JalmeZo.ApplicationServer.AccessControl;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using String = System.String;

#endregion

namespace Dravodor.JalmeZo.FileImport.Plugin.CSV
{
    /// <summary>
    /// Holds the column mapping, lookup caches and per-row outcome lists for one import. The
    /// constructor must run before any CreateUser call, and one instance serves all rows of the
    /// same table, because the caches are updated as users are created.
    /// </summary>
    internal class ImportedUserInfo : Disposable
    {
        // Get business logic 2 interface holders
        #region Interface holders

        internal readonly Dravodor.JalmeZo.ObjectModel.Data.ExternalModules.InterfaceHolder<IBusinessLogic2> BusinessLogic2 =
            new Dravodor.JalmeZo.ObjectModel.Data.ExternalModules.InterfaceHolder<IBusinessLogic2>("Business logic", "Business logic 2");

        #endregion

        #region Private fields

        /// <summary>
        /// Compared with tag.Type in CreateUser to decide how a leftover column's text becomes a
        /// property; columns whose tag type matches none of these three constants are dropped.
        /// </summary>
        private const int StringPropertyType = 0x1E;
        private const int StringArrayPropertyType = 0x101E;
        private const int IntegerPropertyType = 0x3;

        /// <summary>
        /// Maps each recognized property tag to its column index in every row. It is filled once by
        /// _ResolveColumnIndices, and Add throws if two header cells resolve to the same tag.
        /// </summary>
        private readonly Dictionary<DS.TPropertyTag, int> _IndexDictionary = new Dictionary<DS.TPropertyTag, int>();
        /// <summary>
        /// Display name to user OID, compared case-insensitively in the current culture. It is
        /// filled by _GetAllUsers and extended by CreateUser, so later rows match users that
        /// earlier rows created.
        /// </summary>
        private readonly Dictionary<string, DS.OID> _UserNameToOID = new Dictionary<string, DS.OID>(StringComparer.CurrentCultureIgnoreCase);

        /// <summary>
        /// Login to UserInfo for all existing users. It is the second lookup CreateUser tries when
        /// matching a row to an existing user.
        /// </summary>
        private readonly Dictionary<string, UserInfo> _UsersLoginToUserInfo =
            new Dictionary<string, UserInfo>(StringComparer.CurrentCultureIgnoreCase);

        /// <summary>
        /// Employee number to user OID. It is the first lookup CreateUser tries, and it is updated
        /// after each creation.
        /// </summary>
        private readonly Dictionary<string, DS.OID> _UserEmployeeNumberToOID = new Dictionary<string, DS.OID>(StringComparer.CurrentCultureIgnoreCase);
        /// <summary>
        /// The lists below hold one text entry per row outcome; their counts feed the public count
        /// properties and their contents feed CreatedAndUpdatedUsersLog.
        /// </summary>
        private readonly List<string> _UsersWithOutManager = new List<string>();
        private readonly List<string> _CreatedUsers = new List<string>();
        private readonly List<string> _ExistanceUsers = new List<string>();
        private readonly List<string> _UsersWithWrongTemplate = new List<string>();
        private readonly List<string> _UsersWithWrongDepartment = new List<string>();
        /// <summary>
        /// Collects both resource messages for rejected rows and full exception texts. Every entry
        /// counts toward NotCreatedNotUpdatedUsersCount.
        /// </summary>
        private readonly List<string> _GeneralException = new List<string>();
        private readonly List<string> _LogList = new List<string>();
        /// <summary>
        /// All departments with their computed Path and ShortPath. CreateUser searches this list to
        /// resolve the department column.
        /// </summary>
        private readonly List<DepartmentInfo> _DepartmentInfo = new List<DepartmentInfo>();

        /// <summary>
        /// Certificate category used by the employee-number repair and by certificate import. The
        /// constructor replaces it with OID.Unspecified when no such object exists, and CreateUser
        /// then rejects rows that carry a certificate column.
        /// </summary>
        private DS.OID OBTELIX_CERTIF_CATEGORY_ID = OID.FromString("000000044784B9C6B3904345A4CF5AD04B6FF411");

        /// <summary>
        /// Set only when the header contains the employee number column. It makes the constructor
        /// run _FixEmployeeNumbers.
        /// </summary>
        private bool _NeedResolveEmployeeNumber;
        /// <summary>
        /// The whole table: element 0 is the header row, and each element is an ArrayList of cells.
        /// The position dictionary getter scans rows from index 1.
        /// </summary>
        private ArrayList _AllFields;

        private IJalmeZoSession _Session;

        /// <summary>
        /// These four caches stay null until their getter first runs, and are then reused for every
        /// later row.
        /// </summary>
        private Dictionary<string, DS.OID> _EmployeeTemplatesDictionary;
        private Dictionary<string, DS.OID> _EmployeeStatesDictionary;
        private Dictionary<string, DS.OID> _EmployeePositionDictionary;
        private Dictionary<string, DS.OID> _EmployeeManagerDictionary;

        #endregion

        #region Ctor

        /// <summary>
        /// Order matters here. Column indices come first because later steps read _IndexDictionary.
        /// The category existence check must precede _FixEmployeeNumbers, which filters on that
        /// category. The repair must precede _GetAllUsers so the employee-number cache holds the
        /// repaired values.
        /// </summary>
        public ImportedUserInfo(ArrayList allFields, IJalmeZoSession session)
        {
            this._Session = session;
            this._AllFields = allFields;
            // Only the header row is passed; data rows are read later by CreateUser and by the
            // position getter.
            this._ResolveColumnIndices((ArrayList) allFields[0]);
            this.BusinessLogic2.Session = session;
            // The result is not checked here; Dispose uses InterfaceRetrieved to decide whether
            // there is anything to release.
            this.BusinessLogic2.TryGetInterface();
            this._GetAllDepartments();
            if (!session.ObjectDataManager.GetExistance(this.OBTELIX_CERTIF_CATEGORY_ID))
            {
                this.OBTELIX_CERTIF_CATEGORY_ID = OID.Unspecified;
            }
            if (this._NeedResolveEmployeeNumber)
            {
                this._FixEmployeeNumbers();
            }
            this._GetAllUsers();
        }

        /// <summary>
        /// Builds the three user caches from the session's user list. The login cache comes from
        /// UserInfos; the employee number and display name caches come from one batched property
        /// read over Users.
        /// </summary>
        private void _GetAllUsers()
        {
            foreach (var user in this._Session.AccessControlManager.UserManagment.UserInfos)
            {
                // Add throws if two users share a login under the case-insensitive comparer.
                this._UsersLoginToUserInfo.Add(user.Login, user);
            }
            var allUsers = this._Session.AccessControlManager.UserManagment.Users;
            // The result has one row per user, aligned with allUsers by index, and its two slots
            // follow the order of the requested tags.
            var allProperties = this._Session.ObjectDataManager.GetProperties(allUsers,
                Employee.Attributes.EmployeeNumber.Tag, PropertyTags.DisplayName);
            for (int i = 0; i < allProperties.Length; i++)
            {
                // Each slot's tag is checked before its value is read, so a user whose slot holds
                // a different tag is simply left out of that cache.
                if (PropertyTag.Equals(allProperties[i][0].PropertyTag,
                    Employee.Attributes.EmployeeNumber.Tag))
                {
                    var employeeNumber = allProperties[i][0].Value.GetstrVal();
                    // The indexer overwrites, so when two users share a number, the one later in
                    // allUsers wins.
                    this._UserEmployeeNumberToOID[employeeNumber] = allUsers[i];
                }
                if (PropertyTag.Equals(allProperties[i][1].PropertyTag,
                    PropertyTags.DisplayName))
                {
                    var employeeName = allProperties[i][1].Value.GetstrVal();
                    this._UserNameToOID[employeeName] = allUsers[i];
                }
            }
        }

        /// <summary>
        /// Builds two lookups over the employee category's attributes, one by internal Name and one
        /// by DisplayName. Each header cell is then matched by name first and by display name
        /// second. If the category description comes back null, no column is recognized and
        /// _IndexDictionary stays empty.
        /// </summary>
        private void _ResolveColumnIndices(ArrayList columnsNames)
        {
            var categories = this._Session.ObjectDataCategoriesManager.GetCategoryDescriptions(
                new[]
                {
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID
                },
                CategoryDescription.Fields.CategoryOID | CategoryDescription.Fields.DisplayName,
                AttributeDescription.Fields.Name | AttributeDescription.Fields.DisplayName | AttributeDescription.Fields.Tag,
                true);
            if (categories == null)
            {
                return;
            }

            var userNameToIndex = new Dictionary<string, DS.TPropertyTag>(StringComparer.CurrentCultureIgnoreCase);
            var columnNames = new Dictionary<string, DS.TPropertyTag>(StringComparer.CurrentCultureIgnoreCase);
            // Only the first category is read, since exactly one category OID was requested.
            foreach (var attribute in categories[0].Attributes)
            {
                var tag = attribute.Tag;
                {
                    DS.TPropertyTag duplicatedTag;
                    var tagIsDuplicated = false;
                    // When several attributes share a display name, the DisplayName tag keeps the
                    // entry whatever the order. If it comes first, later attributes are skipped
                    // here; if another attribute comes first, the DisplayName tag overwrites it
                    // later, because the stored tag is not the DisplayName tag.
                    if (userNameToIndex.TryGetValue(attribute.DisplayName, out duplicatedTag) &&
                        DS.TPropertyTagExtensions.IsEquals(duplicatedTag, PropertyTags.DisplayName))
                    {
                        tagIsDuplicated = true;
                    }
                    if (!tagIsDuplicated)
                    {
                        userNameToIndex[attribute.DisplayName] = tag;
                    }
                }
                // Internal names are assumed unique; a repeated name would overwrite the earlier
                // tag.
                columnNames[attribute.Name] = tag;
            }

            for (int i = 0; i < columnsNames.Count; i++)
            {
                var columnName = (string) columnsNames[i];
                DS.TPropertyTag tag;
                // A header cell may carry a display name on its first line and an internal name on
                // its second. For example, "Full name\nDisplayName" is tried as DisplayName first
                // and then as "Full name".
                if (columnName.Contains("\n"))
                {
                    // Only the first two lines are used; any further lines are ignored.
                    var parts = columnName.Split('\n');
                    var displayName = parts[0];
                    var name = parts[1];
                    if (columnNames.TryGetValue(name, out tag))
                    {
                        this._IndexDictionary.Add(tag, i);
                    }
                    else if (userNameToIndex.TryGetValue(displayName, out tag))
                    {
                        this._IndexDictionary.Add(tag, i);
                    }
                }
                else
                {
                    // A one-line header is tried against internal names first, so an internal name
                    // wins over an equal display name.
                    if (columnNames.TryGetValue(columnName, out tag))
                    {
                        this._IndexDictionary.Add(tag, i);
                    }
                    else if (userNameToIndex.TryGetValue(columnName, out tag))
                    {
                        this._IndexDictionary.Add(tag, i);
                    }
                }
            }

            // The repair is needed only when the import will match users by employee number.
            if (this._IndexDictionary.ContainsKey(Employee.Attributes.EmployeeNumber.Tag))
            {
                this._NeedResolveEmployeeNumber = true;
            }
        }

        /// <summary>
        /// Из-за ошибки табельных номеров у некоторых пользователей в этой версии в процессе открытия нужно 
        /// проверить все сертификаты и установить правильные значения
        /// </summary>
        private void _FixEmployeeNumbers()
        {
            // users without an employee number
            var certificateRestriction = new ExistRestrictionHelper(Employee.Attributes.EmployeeNumber.Tag);
            // The restriction tree built below selects users that have no employee number and have
            // at least one certificate whose category equals OBTELIX_CERTIF_CATEGORY_ID. It
            // evaluates as AND(NOT(EXIST number), SUB(Certificates, category == id)).
            var r2 = new TableRestrictionHelper(DS.resExist.ConstVal,
                new IRestrictionHelper[]
                {
                    certificateRestriction
                });

            // Negates the existence test, so it selects users lacking an employee number.
            var r3 = new TableRestrictionHelper(DS.resNOT.ConstVal,
                new IRestrictionHelper[]
                {
                    r2
                });

            // certificates of the certificate category
            var r4 = new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, this.OBTELIX_CERTIF_CATEGORY_ID,
                DS.relopEQ.ConstVal);

            // Wraps the category comparison so it can be applied to certificate objects.
            var r5 = new TableRestrictionHelper(DS.resProperty.ConstVal,
                new IRestrictionHelper[]
                {
                    r4
                });

            // Applies the category test to the objects referenced by each user's Certificates
            // property.
            var r6 = new SubRestrictionHelper(PropertyTags.Certificates, r5);

            // users having such certificates
            var r7 = new TableRestrictionHelper(DS.resSubRestriction.ConstVal,
                new IRestrictionHelper[]
                {
                    r6
                });

            // Both conditions must hold for a user to be repaired.
            var r1 = new TableRestrictionHelper(DS.resAND.ConstVal,
                new IRestrictionHelper[]
                {
                    r3, r7
                });

            // Searches the user container of the actors dictionary with the combined restriction
            // and returns matching user OIDs.
            var ret = this._Session.ObjectDataManager.GetChildren(new[]
            {
                AccessControlManagerModule.Schema.Objects.ActorsDictionaryOID
            },
                new[]
                {
                    AccessControlManagerModule.Schema.PropertyTags.UserContainer
                },
                r1, true, true);

            if ((ret == null) || (ret.Length == 0))
            {
                return;
            }

            var users = new List<DS.OID>();
            // Processes users in batches of 100 to bound each property read and write. For
            // example, 250 matches give two full batches inside the loop, and the remaining 50 go
            // through the call after it.
            for (int i = 0; i < ret.Length; i++)
            {
                users.Add(ret[i]);
                if (users.Count >= 100)
                {
                    this._FixEmpoyeeNumberForUsers(users.ToArray());
                    users.Clear();
                }
            }

            // Flushes the last partial batch; it is skipped when the count was an exact multiple
            // of 100.
            if (users.Count > 0)
            {
                this._FixEmpoyeeNumberForUsers(users.ToArray());
            }
        }

        /// <summary>
        /// Sets each user's employee number to the display name of the first object in the user's
        /// Certificates property. Certificate names are read in one batched call and written back
        /// in one batched SetProperties call.
        /// </summary>
        private void _FixEmpoyeeNumberForUsers(DS.OID[] users)
        {
            // Used only as a set of distinct certificate OIDs; its values stay null.
            var oidToCertificateDictionary = new Dictionary<DS.OID, string>(OID.EqualityComparer.Instance);
            // Maps each certificate back to its user. If two users share the same first
            // certificate, the later user in the batch keeps the entry.
            var certOIDToUserOID = new Dictionary<DS.OID, DS.OID>(OID.EqualityComparer.Instance);
            var lastCertificates = this._Session.ObjectDataManager.GetProperties(users, PropertyTags.Certificates);

            for (int j = 0; j < users.Length; j++)
            {
                if (PropertyTag.Equals(lastCertificates[j][0].PropertyTag,
                    PropertyTags.Certificates))
                {
                    // Element 0 of the multi-valued OID list is the certificate whose name becomes
                    // the number.
                    DS.OID lastCertOID = lastCertificates[j][0].Value.GetMVoidVal()[0];
                    oidToCertificateDictionary[lastCertOID] = null;
                    certOIDToUserOID[lastCertOID] = users[j];
                }
            }

            var userList = new List<DS.OID>();
            var prList = new List<DS.ObjectProperty[]>();
            var certOIDs = Sets.GetKeyArray(oidToCertificateDictionary);
            if ((certOIDs != null) && (certOIDs.Length != 0))
            {
                var displayNames = this._Session.ObjectDataManager.GetObjectDisplayNames(certOIDs);
                // displayNames lines up with certOIDs by index, which is how each name is traced
                // back to a user through certOIDToUserOID.
                for (int k = 0; k < displayNames.Length; k++)
                {
                    var name = displayNames[k];
                    // Certificates with a blank name are skipped, so their users keep no employee
                    // number.
                    if (!string.IsNullOrWhiteSpace(name))
                    {
                        var pr = ObjectPropertyBuilder.Create(name, Employee.Attributes.EmployeeNumber.Tag);
                        prList.Add(new[]
                        {
                            pr
                        });
                        var user = certOIDToUserOID[certOIDs[k]];
                        userList.Add(user);
                    }
                }
            }

            // userList and prList are built in the same order, so each user receives exactly the
            // property array added with it.
            this._Session.ObjectDataManager.SetProperties(userList.ToArray(), prList.ToArray());
        }

        /// <summary>
        /// Reads the children of objectOID under tag and maps each child's display name to its OID,
        /// case-insensitively. Blank names are skipped, and when names repeat, the later child
        /// wins. Each lazy dictionary getter uses this.
        /// </summary>
        public Dictionary<string, DS.OID> ResolveDisplayNames(DS.OID objectOID, DS.TPropertyTag tag)
        {
            var child = this._Session.ObjectDataManager.GetChildren(objectOID, tag);
            var displayNames = this._Session.ObjectDataManager.GetObjectDisplayNames(child);
            var dictionary = new Dictionary<string, DS.OID>(StringComparer.CurrentCultureIgnoreCase);
            if ((displayNames.Length != 0) && (displayNames != null))
            {
                for (int i = 0; i < displayNames.Length; i++)
                {
                    var DisplayNames = displayNames[i];
                    if (!string.IsNullOrWhiteSpace(DisplayNames))
                    {
                        dictionary[DisplayNames] = child[i];
                    }
                }
            }
            return dictionary;
        }

        #endregion

        #region Dictionaries

        /// <summary>
        /// Template name to template OID, built on first use from the employee template folder and
        /// then reused for every row.
        /// </summary>
        private Dictionary<string, DS.OID> _GetEmployeeTemplatesDictionary
        {
            get
            {
                if (this._EmployeeTemplatesDictionary != null)
                {
                    return this._EmployeeTemplatesDictionary;
                }

                this._EmployeeTemplatesDictionary =
                    this.ResolveDisplayNames(EmployeeTemplateDictionary.Folder.OID,
                        EmployeeTemplateDictionary.Attributes.Templates.Tag);
                return this._EmployeeTemplatesDictionary;
            }
        }

        /// <summary>
        /// State name to state OID, taken from the documents of the employee state dictionary.
        /// </summary>
        private Dictionary<string, DS.OID> _GetEmployeeStatesDictionary
        {
            get
            {
                if (this._EmployeeStatesDictionary != null)
                {
                    return this._EmployeeStatesDictionary;
                }

                this._EmployeeStatesDictionary =
                    this.ResolveDisplayNames(ExternalModules.BusinessLogic.Schema.Objects.EmployeeStateDictionaryOID,
                        ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag);
                return this._EmployeeStatesDictionary;
            }
        }

        /// <summary>
        /// Position name to position OID, with side effects on first use. The first access scans
        /// the position column of every data row, creates positions that do not exist yet, and
        /// renames existing ones whose stored spelling differs from the table. It is only reached
        /// from CreateUser when the position column exists, which the index lookup below depends
        /// on.
        /// </summary>
        private Dictionary<string, DS.OID> _GetEmployeePositionDictionary
        {
            get
            {
                if (this._EmployeePositionDictionary != null)
                {
                    return this._EmployeePositionDictionary;
                }

                int positionIndex = this._IndexDictionary[ExternalModules.BusinessLogic.Schema.Employee.Attributes.Position.Tag];
                this._EmployeePositionDictionary =
                    this.ResolveDisplayNames(EmployeePositionDictionary.Folder.OID,
                        EmployeePositionDictionary.Attributes.Positions.Tag);

                var listPossitionCouldBeCreated = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
                // Inverse of the position dictionary, used to fetch the exact stored spelling of a
                // position found by case-insensitive lookup.
                var dictOIDtoNameForCheck = new Dictionary<DS.OID, string>(OID.EqualityComparer.Instance);
                foreach (var pos in this._EmployeePositionDictionary)
                {
                    dictOIDtoNameForCheck[pos.Value] = pos.Key;
                }

                var dictPositionIDtoNameForUpdate = new Dictionary<DS.OID, string>(OID.EqualityComparer.Instance);

                // Starts at 1 to skip the header row.
                for (int i = 1; i < this._AllFields.Count; ++i)
                {
                    var position = ((ArrayList) this._AllFields[i])[positionIndex].ToString();
                    if (string.IsNullOrWhiteSpace(position))
                    {
                        continue;
                    }
                    DS.OID employeePositionID;
                    if (!this._EmployeePositionDictionary.TryGetValue(position, out employeePositionID))
                    {
                        // Used as a set, so a missing position that appears in many rows is
                        // created once.
                        listPossitionCouldBeCreated[position] = null;
                    }
                    else
                    {
                        string checkPositionOIDToNameString;
                        if (dictOIDtoNameForCheck.TryGetValue(employeePositionID, out checkPositionOIDToNameString))
                        {
                            // The lookup ignores case but this comparison does not. For example,
                            // stored "Engineer" and cell "ENGINEER" match, and the position is
                            // queued for renaming to "ENGINEER". If several rows spell it
                            // differently, the last row wins.
                            if (checkPositionOIDToNameString != position)
                            {
                                dictPositionIDtoNameForUpdate[employeePositionID] = position;
                            }
                        }
                    }
                }

                if (listPossitionCouldBeCreated.Count > 0)
                {
                    var positionForCreate = Sets.GetKeyArray(listPossitionCouldBeCreated);
                    var newCreatedPosition = this._CreateEmployeePosition(positionForCreate);

                    // Merges newly created positions so the current row and later rows resolve
                    // them without another read.
                    foreach (var p in newCreatedPosition)
                    {
                        this._EmployeePositionDictionary[p.Key] = p.Value;
                    }
                }

                if (dictPositionIDtoNameForUpdate.Count > 0)
                {
                    this._UpdatePositions(dictPositionIDtoNameForUpdate);
                }
                return this._EmployeePositionDictionary;
            }
        }

        /// <summary>
        /// Renames positions through a cloned session while ignoring object locks, so locked
        /// position objects still receive the new display names. Both the clone and the lock scope
        /// are released by the using blocks.
        /// </summary>
        private void _UpdatePositions(Dictionary<DS.OID, string> dictPositionIDtoNameForUpdate)
        {
            using (var session = this._Session.Session.Clone())
            {
                using (session.ObjectDataManager.BeginIgnoreObjectLocks())
                {
                    var oids = new List<DS.OID>();
                    var powList = new List<DS.ObjectProperty[]>();

                    foreach (var pos in dictPositionIDtoNameForUpdate)
                    {
                        var pr = ObjectPropertyBuilder.Create(pos.Value, PropertyTags.DisplayName);
                        oids.Add(pos.Key);
                        powList.Add(new[]
                        {
                            pr
                        });
                    }

                    if (oids.Count > 0)
                    {
                        session.ObjectDataManager.SetProperties(oids.ToArray(), powList.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Creates one position object per name under the position folder, each with a fresh OID,
        /// the position category and the name as display name. It returns name to new OID; empty or
        /// null input returns an empty dictionary without calling the server.
        /// </summary>
        private Dictionary<string, DS.OID> _CreateEmployeePosition(string[] notExistingPositions)
        {
            if ((notExistingPositions == null) || (notExistingPositions.Length == 0))
            {
                return new Dictionary<string, DS.OID>(StringComparer.CurrentCultureIgnoreCase);
            }

            var allProperties = new List<DS.ObjectProperty[]>();
            var allOID = new List<DS.OID>();
            var parents = new List<DS.OID>();
            var dictPositionToOID = new Dictionary<string, DS.OID>(StringComparer.CurrentCultureIgnoreCase);
            var attributes = new List<DS.TPropertyTag>();
            for (int i = 0; i < notExistingPositions.Length; ++i)
            {
                var properties = new List<DS.ObjectProperty>();
                properties.Add(ObjectPropertyBuilder.Create(EmployeePosition.Category.OID, PropertyTags.ObjectCategoryOID));
                properties.Add(ObjectPropertyBuilder.Create(notExistingPositions[i], PropertyTags.DisplayName));
                allProperties.Add(properties.ToArray());
                var oid = OID.NewOID(1);
                allOID.Add(oid);

                // Parent and attribute entries are added only for the first occurrence of a name,
                // while OIDs and properties are added for every element.
                if (!dictPositionToOID.ContainsKey(notExistingPositions[i]))
                {
                    dictPositionToOID.Add(notExistingPositions[i], oid);
                    attributes.Add(EmployeePositionDictionary.Attributes.Positions.Tag);
                    parents.Add(EmployeePositionDictionary.Folder.OID);
                }
            }
            this._Session.ObjectDataManager.CreateObjectsWithOID(parents.ToArray(), attributes.ToArray(),
                allOID.ToArray(), allProperties.ToArray());

            return dictPositionToOID;
        }

        /// <summary>
        /// Maps user display names to user OIDs from the actors dictionary; the manager column is
        /// matched against these names.
        /// </summary>
        private Dictionary<string, DS.OID> _GetEmployeeManagerDictionary
        {
            get
            {
                if (this._EmployeeManagerDictionary != null)
                {
                    return this._EmployeeManagerDictionary;
                }
                this._EmployeeManagerDictionary = this.ResolveDisplayNames(AccessControlManagerModule.Schema.Objects.ActorsDictionaryOID,
                    AccessControlManagerModule.Schema.PropertyTags.UserContainer);
                return this._EmployeeManagerDictionary;
            }
        }

        #endregion

        #region Create

        /// <summary>
        /// Turns one data row into a CsvUser and then creates or updates it. Dedicated columns go
        /// through setters, and any other recognized column becomes an additional property. A row
        /// is abandoned without a change for an unknown template, a department matching zero or
        /// several entries, a certificate column when the category is unspecified, or a new user
        /// without a full name. Unknown positions and states are ignored, and an unknown manager
        /// only flags the row.
        /// </summary>
        public void CreateUser(ArrayList columnsWithUserInfo, AccountOptions accountOptions,
            bool doNotUpdateLoginForExistingUsers)
        {
            // Records which column indices a dedicated setter consumed, so the leftover-column
            // pass below skips them.
            var indexToTag = new Dictionary<int, DS.TPropertyTag>();
            var csvUser = new CsvUser(this._Session);
            csvUser.BusinessLogic2 = this.BusinessLogic2.Interface;
            int index;
            
            if (this._IndexDictionary.TryGetValue(ExternalModules.BusinessLogic.Schema.Employee.Attributes.EmployeeNumber.Tag,
                out index))
            {
                csvUser.SetEmployeeNumber(columnsWithUserInfo[index].ToString(),
                    ExternalModules.BusinessLogic.Schema.Employee.Attributes.EmployeeNumber.Tag);
                // The certificate category is passed whenever the employee number column exists,
                // not only when a certificate column is present.
                csvUser.ObtelixCertificateCategory = this.OBTELIX_CERTIF_CATEGORY_ID;
                indexToTag.Add(index, ExternalModules.BusinessLogic.Schema.Employee.Attributes.EmployeeNumber.Tag);
            }
            if (this._IndexDictionary.TryGetValue(AccessControlManagerModule.Schema.PropertyTags.UserLogin, out index))
            {
                csvUser.SetLogin(columnsWithUserInfo[index].ToString(),
                    AccessControlManagerModule.Schema.PropertyTags.UserLogin);
                indexToTag.Add(index, AccessControlManagerModule.Schema.PropertyTags.UserLogin);
            }
            if (this._IndexDictionary.TryGetValue(PropertyTags.DisplayName, out index))
            {
                csvUser.SetFullName(columnsWithUserInfo[index].ToString(), PropertyTags.DisplayName);
                indexToTag.Add(index, PropertyTags.DisplayName);
            }

            if (this._IndexDictionary.TryGetValue(ExternalModules.BusinessLogic.Schema.Employee.Attributes.Template.Tag,
                out index))
            {
                indexToTag.Add(index, ExternalModules.BusinessLogic.Schema.Employee.Attributes.Template.Tag);
                var template = columnsWithUserInfo[index].ToString();
                DS.OID OIDtemplate;
                // A template name that is not in the dictionary rejects the whole row and records
                // it under wrong templates.
                if (this._GetEmployeeTemplatesDictionary.TryGetValue(template, out OIDtemplate))
                {
                    csvUser.SetTemplate(OIDtemplate, ExternalModules.BusinessLogic.Schema.Employee.Attributes.Template.Tag);
                }
                else
                {
                    this._UsersWithWrongTemplate.Add(csvUser.ToString());
                    return;
                }
            }

            if (this._IndexDictionary.TryGetValue(ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag,
                out index))
            {
                var department = columnsWithUserInfo[index].ToString();
                indexToTag.Add(index, ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag);
                List<DepartmentInfo> foundedDepartment;
                // A value containing "/" is compared with the full path, and anything else with
                // the department's own name, both ignoring case. For example, "Sales/East" must
                // equal a Path. Plain "East" is rejected as ambiguous when two departments named
                // East sit under different parents.
                if (department.Contains("/"))
                {
                    foundedDepartment = this._DepartmentInfo.Where(d => String.Compare(d.Path, department, true) == 0).ToList();                    
                }
                else
                {
                    foundedDepartment = this._DepartmentInfo.Where(d => String.Compare(d.ShortPath, department, true) == 0).ToList();
                }

                if (foundedDepartment.Count == 0)
                {
                    this._UsersWithWrongDepartment.Add(string.Format(Resource.WrongDepartment, csvUser.ToString()));
                    return;
                }
                if (foundedDepartment.Count > 1)
                {
                    this._UsersWithWrongDepartment.Add(string.Format(Resource.WrongFewDepartments, csvUser.ToString()));
                    return;
                }
                csvUser.SetDepartment(foundedDepartment[0].Id, ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag);
            }

            if (this._IndexDictionary.TryGetValue(ExternalModules.BusinessLogic.Schema.Employee.Attributes.Position.Tag,
                out index))
            {
                indexToTag.Add(index, ExternalModules.BusinessLogic.Schema.Employee.Attributes.Position.Tag);
                var position = columnsWithUserInfo[index].ToString();
                DS.OID positionOID;
                // The first access here may create and rename positions for the whole table, not
                // only for this row.
                if (this._GetEmployeePositionDictionary.TryGetValue(position, out positionOID))
                {
                    csvUser.SetPosition(positionOID, ExternalModules.BusinessLogic.Schema.Employee.Attributes.Position.Tag);
                }
            }

            if (this._IndexDictionary.TryGetValue(ExternalModules.BusinessLogic.Schema.Employee.Attributes.State.Tag, out index))
            {
                indexToTag.Add(index, ExternalModules.BusinessLogic.Schema.Employee.Attributes.State.Tag);
                var state = columnsWithUserInfo[index].ToString();
                DS.OID OIDstate;
                // A state name not found leaves csvUser.State unset and does not reject the row.
                if (this._GetEmployeeStatesDictionary.TryGetValue(state, out OIDstate))
                {
                    csvUser.State = OIDstate;
                }
            }

            var userWithOutManager = false;
            if (this._IndexDictionary.TryGetValue(ExternalModules.BusinessLogic.Schema.Employee.Attributes.Manager.Tag,
                out index))
            {
                indexToTag.Add(index, ExternalModules.BusinessLogic.Schema.Employee.Attributes.Manager.Tag);
                var manager = columnsWithUserInfo[index].ToString();
                DS.OID OIDmanager;
                // An unknown manager still lets the user be created or updated; the flag only adds
                // the row to the without-manager list.
                if (this._GetEmployeeManagerDictionary.TryGetValue(manager, out OIDmanager))
                {
                    csvUser.SetManager(OIDmanager, ExternalModules.BusinessLogic.Schema.Employee.Attributes.Manager.Tag);
                }
                else
                {
                    userWithOutManager = true;
                }
            }

            if (this._IndexDictionary.TryGetValue(PropertyTags.Certificates, out index))
            {
                csvUser.ObtelixCertificateCategory = this.OBTELIX_CERTIF_CATEGORY_ID;
                // The category was replaced by Unspecified in the constructor when it did not
                // exist, so such rows are rejected here.
                if (OID.IsEmptyOrUnspecified(csvUser.ObtelixCertificateCategory))
                {
                    this._GeneralException.Add(Resource.WrongCertificateField);
                    return;
                }
                csvUser.SetCertificate(columnsWithUserInfo[index].ToString(), PropertyTags.Certificates);
                indexToTag.Add(index, PropertyTags.Certificates);
            }

            // The password column is recognized by this fixed tag rather than by a schema
            // constant.
            var passwordTag = PropertyTag.FromString("0xF015001E");
            if (this._IndexDictionary.TryGetValue(passwordTag, out index))
            {
                csvUser.SetPassword(columnsWithUserInfo[index].ToString(), passwordTag);
                indexToTag.Add(index, passwordTag);
            }

            // Keeps only the tags whose column index no dedicated setter consumed.
            var tagsToIndex = new Dictionary<DS.TPropertyTag, int>();
            foreach (var pair in this._IndexDictionary)
            {
                if (!indexToTag.ContainsKey(pair.Value))
                {
                    tagsToIndex.Add(pair.Key, pair.Value);
                }
            }
            var tagProperties = new List<DS.ObjectProperty>();
            foreach (var pair in tagsToIndex)
            {
                var tag = pair.Key;
                // A cell that is not a string becomes empty text rather than being converted.
                var value = columnsWithUserInfo[pair.Value] as string;
                if (value == null)
                {
                    value = string.Empty;
                }
                if (tag.Type == StringPropertyType)
                {
                    tagProperties.Add(ObjectPropertyBuilder.Create(value, tag));
                }
                else
                {
                    if (tag.Type == StringArrayPropertyType)
                    {
                        tagProperties.Add(ObjectPropertyBuilder.Create(new[]
                        {
                            value
                        }, tag));
                    }
                    else
                    {
                        // An integer column whose text does not parse is skipped instead of being
                        // written as zero.
                        if (tag.Type == IntegerPropertyType)
                        {
                            int intProperty = 0;
                            if (int.TryParse(value, out intProperty))
                            {
                                tagProperties.Add(ObjectPropertyBuilder.Create(intProperty, tag));
                            } 
                        }
                    }
                }
            }

            if (tagProperties.Count > 0)
            {
                csvUser.AdditionalProperties = tagProperties.ToArray();                
            }

            // Existing users are matched by employee number first, then by login, then by full
            // name; each later lookup runs only while no OID has been found.
            var userOID = OID.Unspecified;
            if (!string.IsNullOrWhiteSpace(csvUser.EmployeeNumber))
            {
                this._UserEmployeeNumberToOID.TryGetValue(csvUser.EmployeeNumber, out userOID);
            }
            UserInfo user;
            if (OID.IsEmptyOrUnspecified(userOID) && !string.IsNullOrWhiteSpace(csvUser.Login) && 
                this._UsersLoginToUserInfo.TryGetValue(csvUser.Login, out user))
            {
                userOID = user.UserOID;
            }
            if (OID.IsEmptyOrUnspecified(userOID) && !string.IsNullOrWhiteSpace(csvUser.FullName))
            {
                this._UserNameToOID.TryGetValue(csvUser.FullName, out userOID);
            }

            try
            {
                if (OID.IsEmptyOrUnspecified(userOID))
                {
                    // A new user needs a full name, which also serves as the login when the row
                    // supplies none.
                    if (string.IsNullOrWhiteSpace(csvUser.FullName))
                    {
                        this._GeneralException.Add(Resource.NoUserNameColumn);
                        return;
                    }
                    if (string.IsNullOrWhiteSpace(csvUser.Login))
                    {
                        csvUser.SetLogin(csvUser.FullName,
                            AccessControlManagerModule.Schema.PropertyTags.UserLogin);
                    }

                    UserInfo userInfo;
                    var oid = csvUser.Create(accountOptions, out userInfo);
                    this._CreatedUsers.Add(csvUser.ToString());
                    // The caches are updated right after creation, so a later row with the same
                    // number, name or login updates this user instead of creating another.
                    if (!string.IsNullOrWhiteSpace(csvUser.EmployeeNumber))
                    {
                        this._UserEmployeeNumberToOID[csvUser.EmployeeNumber] = oid;
                    }
                    if (!string.IsNullOrWhiteSpace(csvUser.FullName))
                    {
                        this._UserNameToOID[csvUser.FullName] = oid;
                    }
                    this._UsersLoginToUserInfo[csvUser.Login] = userInfo;
                }
                else
                {
                    // Clears the row's login before Update when the caller asked not to change
                    // logins of existing users.
                    if (doNotUpdateLoginForExistingUsers)
                    {
                        csvUser.SetLogin(null, AccessControlManagerModule.Schema.PropertyTags.UserLogin);
                    }

                    csvUser.Update(userOID);
                    this._ExistanceUsers.Add(csvUser.ToString());
                }
                // Checked after both branches, so both created and updated users can appear in the
                // without-manager list.
                if (userWithOutManager)
                {
                    this._UsersWithOutManager.Add(csvUser.ToString());
                }
            }
            catch (Exception ex)
            {
                // Records the full exception text and then rethrows, so the caller sees the
                // failure while the log still contains it.
                this._GeneralException.Add(ex.ToString());
                throw;
            }
        }

        public int UsersWithOutManagerCount
        {
            get { return this._UsersWithOutManager.Count; }
        }

        public int CreatedUsersCount
        {
            get { return this._CreatedUsers.Count; }
        }

        public int UpdatedUsersCount
        {
            get { return this._ExistanceUsers.Count; }
        }

        /// <summary>
        /// Sums only the rejected-row lists; users without a manager are not included, because they
        /// were still created or updated.
        /// </summary>
        public int NotCreatedNotUpdatedUsersCount
        {
            get
            {
                return this._UsersWithWrongTemplate.Count + this._UsersWithWrongDepartment.Count +
                       this._GeneralException.Count;
            }
        }

        /// <summary>
        /// The Conditional attribute removes calls to this method from builds without DEBUG, so
        /// _LogList stays empty in those builds.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        private void _Log(string format, params object[] args)
        {
            var str = string.Format(format, args);
            this._LogList.Add(str);
        }

        /// <summary>
        /// Builds the report: one summary line with five counts, then a section per non-empty list.
        /// Entries from the wrong-department and without-manager lists are added as stored, the
        /// general entries get no heading, and debug log lines come last.
        /// </summary>
        public string[] CreatedAndUpdatedUsersLog
        {
            get
            {
                var list = new List<string>();
                var str = string.Format("{0}; {1}; {2}; {3}; {4}",
                    string.Format(Resource.CreatedUsersCount, this._CreatedUsers.Count),
                    string.Format(Resource.UpdatedUsersCount, this._ExistanceUsers.Count),
                    string.Format(Resource.UserCountWithWrongTemplate, this._UsersWithWrongTemplate.Count),
                    string.Format(Resource.UserCountWithWrongDepartment, this._UsersWithWrongDepartment.Count),
                    string.Format(Resource.UserCountWithOutManager, this._UsersWithOutManager.Count));

                list.Add(str);

                if (this._CreatedUsers.Count > 0)
                {
                    list.Add(string.Format(Resource.CreatedUsersCount, this._CreatedUsers.Count));
                    foreach (var cString in this._CreatedUsers)
                    {
                        list.Add(string.Format(Resource.UserCreated, cString));
                    }
                }

                if (this._ExistanceUsers.Count > 0)
                {
                    list.Add(string.Format(Resource.UpdatedUsersCount, this._ExistanceUsers.Count));
                    foreach (var str2 in this._ExistanceUsers)
                    {
                        list.Add(string.Format(Resource.UserUpdated, str2));
                    }
                }

                if (this._UsersWithWrongTemplate.Count > 0)
                {
                    list.Add(string.Format(Resource.UserCountWithWrongTemplate, this._UsersWithWrongTemplate.Count));
                    foreach (var users in this._UsersWithWrongTemplate)
                    {
                        // Template entries hold the plain user text, so they are formatted here;
                        // department entries were already formatted when recorded.
                        list.Add(string.Format(Resource.WrongUserTemplate, users));
                    }
                }

                if (this._UsersWithWrongDepartment.Count > 0)
                {
                    list.Add(string.Format(Resource.UserCountWithWrongDepartment, this._UsersWithWrongDepartment.Count));
                    foreach (var str3 in this._UsersWithWrongDepartment)
                    {
                        list.Add(str3);
                    }
                }

                if (this._UsersWithOutManager.Count > 0)
                {
                    list.Add(string.Format(Resource.UserCountWithOutManager, this._UsersWithOutManager.Count));
                    foreach (var uString in this._UsersWithOutManager)
                    {
                        list.Add(uString);
                    }
                }

                if (this._GeneralException.Count > 0)
                {
                    foreach (string GException in this._GeneralException)
                    {
                        list.Add(GException);
                    }
                }

                if (this._LogList.Count > 0)
                {
                    list.AddRange(this._LogList);
                }

                return list.ToArray();
            }
        }

        /// <summary>
        /// Loads every department with its display name and parent, and throws ArgumentException
        /// when either property is missing. It then computes each full path through
        /// _MakeDepartmentPath.
        /// </summary>
        private void _GetAllDepartments()
        {
            var departments =
                this._Session.ObjectDataManager.GetChildren(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Folder.OID,
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DepartmentDictionary.Attributes.AllDepartments.Tag);

            // Results line up with departments by index, and the two slots follow the requested
            // tag order.
            var departmentTags = this._Session.ObjectDataManager.GetProperties(departments,
                PropertyTags.DisplayName, Department.Attributes.Department.Tag);

            if ((departmentTags != null) && (departmentTags.Length != 0))
            {
                for (int i = 0; i < departmentTags.Length; i++)
                {
                    var department = new DepartmentInfo();
                    department.Id = departments[i];
                    {
                        if (PropertyTag.Equals(departmentTags[i][0].PropertyTag, PropertyTags.DisplayName))
                        {
                            department.Name = departmentTags[i][0].Value.GetstrVal();                            
                        }
                        else
                        {
                            throw new ArgumentException(string.Format(Resource.NoDepartmentDisplayName, OID.ToString(department.Id)));
                        }

                        if (PropertyTag.Equals(departmentTags[i][1].PropertyTag, Department.Attributes.Department.Tag))
                        {
                            department.ParentOID = departmentTags[i][1].Value.GetoidVal();
                        }
                        else
                        {
                            throw new ArgumentException(string.Format(Resource.NoDepartmentProperty, OID.ToString(department.Id)));
                        }
                    }
                    // The empty Path marks the department as not yet computed for
                    // _MakeDepartmentPath.
                    department.Path = "";
                    // ShortPath is the department's own name; CreateUser matches it against values
                    // without "/".
                    department.ShortPath = departmentTags[i][0].Value.GetstrVal();
                    this._DepartmentInfo.Add(department);
                }
            }

            // Runs after all departments are loaded, because path building looks parents up in the
            // complete list.
            foreach (var item in this._DepartmentInfo)
            {
                this._MakeDepartmentPath(item);
            }
        }

        /// <summary>
        /// Recurses into the parent first and then sets item.Path to the parent's path followed by
        /// the item name, so ancestors get their paths filled in along the way. The recursion
        /// stops at a root department or at a department whose path is already set.
        /// </summary>
        void _MakeDepartmentPath(DepartmentInfo item)
        {
            // Already computed, typically as an ancestor of a department processed earlier.
            if (!string.IsNullOrEmpty(item.Path))
            {
                return;
            }
            if (item.IsRoot)
            {
                item.Path = item.Name;
                return;
            }
            // SingleOrDefault throws if two entries share the parent's id, and returns null when
            // the parent is absent from the list.
            var parentInfo = this._DepartmentInfo.Where(d => DS.OIDExtensions.IsEquals(d.Id, item.ParentOID)).SingleOrDefault();
            if (parentInfo == null)
            {                
                throw new Exception(string.Format("Department ID={0}, department parent {1} not found in all departments", DS.OIDExtensions.ToStringRepresentation(item.Id), DS.OIDExtensions.ToStringRepresentation(item.ParentOID)));
            }
            this._MakeDepartmentPath(parentInfo);
            // For example, a root "Company", a child "Sales" and a grandchild "East" give
            // "Company", "Company/Sales" and "Company/Sales/East".
            item.Path = string.Format("{0}/{1}", parentInfo.Path, item.Name);
        }
        #endregion

        /// <summary>
        /// The base class is disposed first. Managed cleanup runs only when disposing is true, and
        /// the business logic holder is disposed only when its interface was actually obtained.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (!disposing)
            {
                return;
            }

            if (this.BusinessLogic2.InterfaceRetrieved)
            {
                BusinessLogic2.Dispose();
            }
        }
    }
}
