/*
 * Imports employee accounts from a table whose first row holds column headers and whose later rows
 * each describe one user. The constructor maps header columns to Employee attribute tags, loads
 * all departments, fills employee numbers from certificate names when an employee number column
 * exists, and then caches existing users by employee number, login and display name. The caches
 * are built last so they see the numbers the fix wrote. CreateUser takes one data row: it resolves
 * template, department, position and manager by name, then finds a matching user to update or
 * creates a new one through CsvUser, recording the outcome in lists. The count properties and
 * CreatedAndUpdatedUsersLog report those lists, and ClearInterfaceSession detaches the session
 * from the business logic holder.
 */
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using static Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;
using static Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.Import {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using TemplateLibrary;
    using OID = DS.OID;
    using OIDHelper = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
    using String = System.String;
    using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

    internal class ImportedUserInfo {
        /// <summary>
        /// Category of the certificate objects, used by the employee number fix and by the
        /// certificate column; the constructor replaces it with Unspecified when no object with
        /// this OID exists on the server.
        /// </summary>
        private readonly OID OBTELIX_CERTIF_CATEGORY_ID = OIDHelper.FromString("000000044784B9C6B3904345A4CF5AD04B6FF411");
        /// <summary>
        /// Set by _ResolveColumnIndices when a column maps to the employee number attribute, and
        /// read once in the constructor to decide whether _FixEmployeeNumbers runs.
        /// </summary>
        private bool _NeedResolveEmployeeNumber = false;

        /// <summary>
        /// The constructor gives this holder the session and tries to fetch the interface;
        /// CreateUser hands the fetched interface to every CsvUser it builds.
        /// </summary>
        internal readonly InterfaceHolder<Dravodor.JalmeZo.BusinessLogic.IBusinessLogic2> BusinessLogic2 =
            new InterfaceHolder<Dravodor.JalmeZo.BusinessLogic.IBusinessLogic2>("Business logic", "Business logic 2");

        /// <summary>
        /// Whole imported table: element 0 is the header row, and each later element is an
        /// ArrayList of cell values in column order.
        /// </summary>
        private ArrayList _AllFields;
        /// <summary>
        /// Attribute tag to column index. A column adds at most one entry, so no index appears
        /// twice, which CreateUser relies on when it records used indexes.
        /// </summary>
        private Dictionary<TPropertyTag, int> _IndexDictionary = new Dictionary<TPropertyTag, int>();
        /// <summary>
        /// Display name to user OID, case-insensitive; when two users share a name the one read
        /// later wins. New users are added here too, so a later row with the same name updates
        /// instead of creating again.
        /// </summary>
        private Dictionary<string, OID> _UserNameToOID = new Dictionary<string, OID>(StringComparer.CurrentCultureIgnoreCase);
        private Dictionary<string, UserInfo> _UsersLoginToUserInfo = new Dictionary<string, UserInfo>(StringComparer.CurrentCultureIgnoreCase);
        /// <summary>
        /// Employee number to user OID, case-insensitive, filled from the server and then from
        /// users created during the import.
        /// </summary>
        private Dictionary<string, OID> _UserEmployeeNumberToOID = new Dictionary<string, OID>(StringComparer.CurrentCultureIgnoreCase);
        /// <summary>
        /// Outcome lists read by the count properties and the log. Created, updated, wrong-template
        /// and no-manager entries hold user.ToString(); department entries are already formatted
        /// messages, and general entries hold resource messages or exception text.
        /// </summary>
        private List<string> _UsersWithOutManager = new List<string>();
        private List<string> _CreatedUsers = new List<string>();
        private List<string> _ExistanceUsers = new List<string>();
        private List<string> _UsersWithWrongTemplate = new List<string>();
        private List<string> _UsersWithWrongDepartment = new List<string>();
        private List<string> _GeneralException = new List<string>();
        private IJalmeZoSession _Session;

        public ImportedUserInfo(ArrayList allFields, IJalmeZoSession session) {
            _Session = session;
            _AllFields = allFields;
            // Must run before the employee number check below, because it is what sets
            // _NeedResolveEmployeeNumber.
            _ResolveColumnIndices((ArrayList)allFields[0]);
            BusinessLogic2.Session = session;
            BusinessLogic2.TryGetInterface();
            _GetAllDepartments();
            // Checked before _FixEmployeeNumbers because that method's restriction compares
            // against this category OID.
            if (session.ObjectDataManager.GetExistance(OBTELIX_CERTIF_CATEGORY_ID) == false) {
                OBTELIX_CERTIF_CATEGORY_ID = OIDHelper.Unspecified;
            }

            if (_NeedResolveEmployeeNumber) {
                _FixEmployeeNumbers();
            }

            // Runs after the fix so that numbers written from certificate names are present in the
            // employee number cache.
            _GetAllUsers();
        }

        /// <summary>
        /// Fills the three user caches from the server: logins from the user infos, and employee
        /// numbers and display names read in one GetProperties call over the user list.
        /// </summary>
        private void _GetAllUsers() {
            var usersInfo = _Session.AccessControlManager.UserManagment.UserInfos;
            foreach (var u in usersInfo) {
                // Add throws ArgumentException if two logins compare equal ignoring case, which
                // would stop the constructor.
                _UsersLoginToUserInfo.Add(u.Login, u);
            }

            var users = _Session.AccessControlManager.UserManagment.Users;
            var resPropertiesFrom = _Session.ObjectDataManager.GetProperties(users, new TPropertyTag[] {
                Employee.Attributes.EmployeeNumber.Tag,
                PropertyTags.DisplayName
            });
            // Rows are taken as aligned with users, with employee number in slot 0 and display
            // name in slot 1 as requested. A slot whose tag differs from the requested one is
            // skipped, so that user is absent only from that cache.
            for (int i = 0; i < resPropertiesFrom.Length; i++) {
                if (PropertyTag.Equals(resPropertiesFrom[i][0].PropertyTag, Employee.Attributes.EmployeeNumber.Tag)) {
                    var employeeNumber = resPropertiesFrom[i][0].Value.GetstrVal();
                    _UserEmployeeNumberToOID[employeeNumber] = users[i];
                }

                if (PropertyTag.Equals(resPropertiesFrom[i][1].PropertyTag, PropertyTags.DisplayName)) {
                    var displayName = resPropertiesFrom[i][1].Value.GetstrVal();
                    _UserNameToOID[displayName] = users[i];
                }
            }
        }

        /// <summary>
        /// Maps each header column to an Employee attribute tag by comparing the header with
        /// attribute names and display names. The result feeds _IndexDictionary, which every later
        /// step uses to find cells.
        /// </summary>
        private void _ResolveColumnIndices(ArrayList columnsNames) {
            var categories = _Session.ObjectDataManager.CategoriesManager.GetCategoryDescriptions(
                new OID[] {Employee.Category.OID}, (CategoryDescription.Fields)1503, (AttributeDescription.Fields)1535,
                true);
            // With no category description nothing is mapped: every column is ignored and
            // _NeedResolveEmployeeNumber stays false.
            if (categories == null) {
                return;
            }

            var attributesByTag = new Dictionary<string, TPropertyTag>(StringComparer.CurrentCultureIgnoreCase);
            var attributesByNames = new Dictionary<string, TPropertyTag>(StringComparer.CurrentCultureIgnoreCase);

            // attributesByTag is keyed by display name, attributesByNames by attribute name. For a
            // shared name, the later attribute replaces the earlier one.
            foreach (AttributeDescription ad in categories[0].Attributes) {
                var tag = ad.Tag;
                var setNew = false;
                TPropertyTag oldTag;
                // When a display name is already held by the DisplayName tag, it is kept and later
                // attributes with that display name are not stored, so a header matching it maps
                // to DisplayName.
                if (attributesByTag.TryGetValue(ad.DisplayName, out oldTag)) {
                    if (oldTag.IsEquals(PropertyTags.DisplayName)) {
                        setNew = true;
                    }
                }
                if (!setNew) {
                    attributesByTag[ad.DisplayName] = tag;
                }

                attributesByNames[ad.Name] = tag;
            }

            // A header "X\nY" is tried first as attribute name Y, then as display name X; a header
            // without a newline is tried as name, then display name. Unmatched columns are
            // ignored, and a second column that maps to an already mapped tag makes Add throw
            // ArgumentException.
            for (var index = 0; index < columnsNames.Count; index++) {
                var item = (string)columnsNames[index];
                if (item.Contains('\n')) {
                    var values = item.Split('\n');
                    var valueDisplayName = values[0];
                    var valueName = values[1];
                    TPropertyTag tag;
                    if (attributesByNames.TryGetValue(valueName, out tag)) {
                        _IndexDictionary.Add(tag, index);
                    } else if (attributesByTag.TryGetValue(valueDisplayName, out tag)) {
                        _IndexDictionary.Add(tag, index);
                    }
                } else {
                    TPropertyTag tag;
                    if (attributesByNames.TryGetValue(item, out tag)) {
                        _IndexDictionary.Add(tag, index);
                    } else if (attributesByTag.TryGetValue(item, out tag)) {
                        _IndexDictionary.Add(tag, index);
                    }
                }
            }

            // Any mapped employee number column, even an empty one, turns on the certificate-based
            // fix in the constructor.
            if (_IndexDictionary.ContainsKey(Employee.Attributes.EmployeeNumber.Tag)) {
                _NeedResolveEmployeeNumber = true;
            }
        }

        /// <summary>
        /// Finds users through a restriction and, in batches of 100, sets each one's employee
        /// number from the display name of its first certificate.
        /// </summary>
        private void _FixEmployeeNumbers() {
            // The restriction is nested from the inside out: an existence test on the employee
            // number, a category comparison against the certificate category, a sub-restriction
            // over the Certificates property, and table restrictions whose numeric codes are
            // passed as they stand.
            var exisitngEmployeeNumbers = new ExistRestrictionHelper(Employee.Attributes.EmployeeNumber.Tag);
            var restrictionForObtelixCertificates = new TableRestrictionHelper(8, exisitngEmployeeNumbers);
            var notExistingEmployeeNumbers = new TableRestrictionHelper(2, restrictionForObtelixCertificates);
            var categoryRestrictionForObtelix = new PropertyRestrictionHelper(
                PropertyTags.ObjectCategoryOID,
                this.OBTELIX_CERTIF_CATEGORY_ID,
                4);
            var restrictionForEmployeeCategory = new TableRestrictionHelper(4, categoryRestrictionForObtelix);
            var subRestriction = new SubRestrictionHelper(PropertyTags.Certificates, restrictionForEmployeeCategory);
            var restrictionForAllUsers = new TableRestrictionHelper(9, subRestriction);
            var composedRestriction = new TableRestrictionHelper(0, notExistingEmployeeNumbers, restrictionForAllUsers);
            //Define filter tables for obtelix checking
            var users = this._Session.ObjectDataManager.GetChildren(
                new OID[] {ActorsDictionaryOID},
                new TPropertyTag[] {UserContainer},
                composedRestriction,
                true,
                true);
            // With no matching users, nothing is written.
            if ((users == null) || (users.Length == 0)) {
                return;
            }

            var usersWithHasObtelixSertificates = new List<OID>();
            // Batches keep each GetProperties and SetProperties call to at most 100 users; for
            // example, 250 users give calls with 100, 100 and the final 50 after the loop.
            for (int i = 0; i < users.Length; i++) {
                usersWithHasObtelixSertificates.Add(users[i]);
                if (usersWithHasObtelixSertificates.Count >= 100) {
                    _FixEmpoyeeNumberForUsers(usersWithHasObtelixSertificates.ToArray());
                    usersWithHasObtelixSertificates.Clear();
                }
            }

            if (usersWithHasObtelixSertificates.Count > 0) {
                _FixEmpoyeeNumberForUsers(usersWithHasObtelixSertificates.ToArray());
            }
        }

        /// <summary>
        /// Writes, for each user in the batch, the display name of the first certificate as that
        /// user's employee number.
        /// </summary>
        private void _FixEmpoyeeNumberForUsers(OID[] users) {
            var aNumbersAndCertificates = new Dictionary<OID, string>(OIDHelper.EqualityComparer.Instance);
            var uNumbersAndCertificates = new Dictionary<OID, OID>(OIDHelper.EqualityComparer.Instance);
            var props = _Session.ObjectDataManager.GetProperties(users, PropertyTags.Certificates);
            for (var i = 0; i < users.Length; i++) {
                // Users whose Certificates property did not come back are skipped. Only the first
                // certificate is used, and if two users share that certificate, the later user is
                // the one kept for it.
                if (PropertyTag.Equals(props[i][0].PropertyTag, PropertyTags.Certificates)) {
                    var certificates = props[i][0].Value.GetMVoidVal();
                    var certificate = certificates[0];
                    aNumbersAndCertificates[certificate] = null;
                    uNumbersAndCertificates[certificate] = users[i];
                }
            }

            var employeeOIDs = new List<OID>();
            var employeeNumbers = new List<ObjectProperty[]>();
            var certificateIDs = aNumbersAndCertificates.GetKeyArray();
            if ((certificateIDs != null) && certificateIDs.Length > 0) {
                // The names are indexed in the same order as certificateIDs, which is how each
                // name finds its user below.
                var namesofCertificates = _Session.ObjectDataManager.GetObjectDisplayNames(certificateIDs);
                for (int i = 0; i < namesofCertificates.Length; i++) {
                    var certificateName = namesofCertificates[i];
                    // A blank certificate name leaves that user out of the write, so its employee
                    // number is not changed.
                    if (!String.IsNullOrWhiteSpace(certificateName)) {
                        ObjectProperty op = ObjectPropertyBuilder.Create(certificateName,
                            Employee.Attributes.EmployeeNumber.Tag);
                        employeeNumbers.Add(new ObjectProperty[] {op});
                        OID userOid = uNumbersAndCertificates[(certificateIDs[i])];
                        employeeOIDs.Add(userOid);
                    }
                }
            }

            // One SetProperties call for the whole batch, with OIDs and property rows in matching
            // positions.
            _Session.ObjectDataManager.SetProperties(employeeOIDs.ToArray(), employeeNumbers.ToArray());
        }

        /// <summary>
        /// Maps the display names of the children stored under tag on objectOID to their OIDs,
        /// case-insensitively. Blank names are skipped, and when two children share a name the
        /// later one wins.
        /// </summary>
        public Dictionary<string, OID> ResolveDisplayNames(OID objectOID, TPropertyTag tag) {
            var templateOIDs = _Session.ObjectDataManager.GetChildren(objectOID, tag);
            var templatesNames = _Session.ObjectDataManager.GetObjectDisplayNames(templateOIDs);
            var d = new Dictionary<string, OID>(StringComparer.CurrentCultureIgnoreCase);
            if (templatesNames.Length == 0 || templatesNames == null) {
            } else {
                for (int i = 0; i < templatesNames.Length; i++) {
                    string templateName = templatesNames[i];
                    if (string.IsNullOrWhiteSpace(templateName)) {
                    } else {
                        d[templateName] = templateOIDs[i];
                    }
                }
            }

            return d;
        }

        private Dictionary<string, OID> _EmployeeTemplatesDictionary;

        /// <summary>
        /// Loaded on first use and cached; later calls return the same dictionary, so templates
        /// added on the server during the import are not seen.
        /// </summary>
        private Dictionary<string, OID> _GetEmployeeTemplatesDictionary {
            get {
                if (_EmployeeTemplatesDictionary != null) {
                    return _EmployeeTemplatesDictionary;
                }

                _EmployeeTemplatesDictionary = ResolveDisplayNames(EmployeeTemplateDictionary.Folder.OID,
                    EmployeeTemplateDictionary.Attributes.Templates.Tag);
                return _EmployeeTemplatesDictionary;
            }
        }

        private Dictionary<string, OID> _EmployeePositionDictionary;

        /// <summary>
        /// On first use, loads positions by display name, creates positions named in the import
        /// that do not exist, and renames existing positions whose spelling differs from the rows,
        /// then caches the result.
        /// </summary>
        private Dictionary<string, OID> _GetEmployeePositionDictionary {
            get {
                if (_EmployeePositionDictionary != null) {
                    return _EmployeePositionDictionary;
                }

                // Only reached from CreateUser after the Position column was found, so the key is
                // present.
                var posIdx = _IndexDictionary[Employee.Attributes.Position.Tag];

                _EmployeePositionDictionary = ResolveDisplayNames(EmployeePositionDictionary.Folder.OID,
                    EmployeePositionDictionary.Attributes.Positions.Tag);
                var notexisting = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);

                // Reverse map from position OID to the name stored on the server, used below to
                // detect spelling differences.
                var positionsNamesByID = new Dictionary<OID, string>(OIDHelper.EqualityComparer.Instance);
                foreach (var ep in _EmployeePositionDictionary) {
                    positionsNamesByID[ep.Value] = ep.Key;
                }

                //Узнать, надо ли изменение
                var needUpdateForPositionId = new Dictionary<OID, string>(OIDHelper.EqualityComparer.Instance);
                // Scans every data row, starting at 1 to skip the header, so all positions the
                // import needs are handled in this single first call.
                for (int i = 1; i < _AllFields.Count; i++) {
                    var columns = (ArrayList)_AllFields[i];
                    var rowPosition = columns[posIdx].ToString();
                    if (String.IsNullOrWhiteSpace(rowPosition)) {
                        continue;
                    }

                    OID oidPosition;
                    if (!_EmployeePositionDictionary.TryGetValue(rowPosition, out oidPosition)) {
                        notexisting[rowPosition] = null;
                        continue;
                    }

                    string positionName;
                    if (positionsNamesByID.TryGetValue(oidPosition, out positionName)) {
                        // The dictionary lookup ignores case but this comparison does not. For
                        // example, a server name "manager" and a row value "Manager" match, and
                        // the position is queued for renaming to "Manager"; if several rows
                        // differ, the last row's spelling is used.
                        if (positionName != rowPosition) {
                            needUpdateForPositionId[oidPosition] = rowPosition;
                        }
                    }
                }

                // Names are collected in a case-insensitive dictionary, so each missing position
                // is created once however many rows mention it.
                if (notexisting.Count > 0) {
                    //Создать несуществующие должности
                    var notExistingPositions = notexisting.GetKeyArray();
                    foreach (var ep in _CreateEmployeePosition(notExistingPositions)) {
                        _EmployeePositionDictionary[ep.Key] = ep.Value;
                    }
                }

                if (needUpdateForPositionId.Count > 0) {
                    _UpdatePositions(needUpdateForPositionId);
                }

                return _EmployeePositionDictionary;
            }
        }

        /// <summary>
        /// Sets the DisplayName of each given position OID to the new name, using a cloned session
        /// with object locks ignored while writing.
        /// </summary>
        private void _UpdatePositions(Dictionary<OID, string> dictPositionIDtoNameForUpdate) {
            // Both the cloned session and the lock-ignoring scope are disposed at the end of their
            // using blocks.
            using (var session = _Session.Session.Clone()) {
                using (var ignoreLocks = session.ObjectDataManager.BeginIgnoreObjectLocks()) {
                    var posOIDs = new List<OID>();
                    var objPropValues = new List<ObjectProperty[]>();
                    foreach (var p in dictPositionIDtoNameForUpdate) {
                        ObjectProperty op =
                            ObjectPropertyBuilder.Create(p.Value, PropertyTags.DisplayName);
                        posOIDs.Add(p.Key);
                        objPropValues.Add(new ObjectProperty[] {op});
                    }

                    if (posOIDs.Count > 0) {
                        session.ObjectDataManager.SetProperties(posOIDs.ToArray(), objPropValues.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Creates one EmployeePosition object per name under the position folder's Positions list
        /// and returns the name-to-OID map of the new objects. Empty or null input returns an empty
        /// map and creates nothing.
        /// </summary>
        private Dictionary<string, OID> _CreateEmployeePosition(string[] notExistingPositions) {
            if ((notExistingPositions == null) || (notExistingPositions.Length == 0)) {
                return new Dictionary<string, OID>(StringComparer.CurrentCultureIgnoreCase);
            }

            var inputProperties = new List<ObjectProperty[]>();
            var OIDs = new List<OID>();
            var Parents = new List<OID>();
            var result = new Dictionary<string, OID>(StringComparer.CurrentCultureIgnoreCase);
            List<TPropertyTag> parentTags = new List<TPropertyTag>();
            for (int i = 0; i < notExistingPositions.Length; i++) {
                List<ObjectProperty> props = new List<ObjectProperty>();
                props.Add(
                    ObjectPropertyBuilder.Create(EmployeePosition.Category.OID, PropertyTags.ObjectCategoryOID));
                props.Add(ObjectPropertyBuilder.Create(notExistingPositions[i], PropertyTags.DisplayName));
                inputProperties.Add(props.ToArray());
                // The OID is chosen here, before creation, so the result map can be built without
                // reading anything back from the server.
                var newEmployeeOID = OIDHelper.NewOID(1);
                OIDs.Add(newEmployeeOID);
                // The only caller passes the keys of a case-insensitive dictionary, so the names
                // it sends are already distinct.
                if (result.ContainsKey(notExistingPositions[i])) {
                    continue;
                }

                result.Add(notExistingPositions[i], newEmployeeOID);
                parentTags.Add(EmployeePositionDictionary.Attributes.Positions.Tag);
                Parents.Add(EmployeePositionDictionary.Folder.OID);
            }

            // A single call creates all objects; the parent, tag, OID and property arrays are read
            // by position.
            _Session.ObjectDataManager.CreateObjectsWithOID(Parents.ToArray(), parentTags.ToArray(), OIDs.ToArray(),
                inputProperties.ToArray());
            return result;
        }

        private Dictionary<string, OID> _EmployeeManagerDictionary;

        /// <summary>
        /// Manager names are matched against the display names of all users under the actors
        /// dictionary, loaded once and cached.
        /// </summary>
        private Dictionary<string, OID> _GetEmployeeManagerDictionary {
            get {
                if (_EmployeeManagerDictionary != null) {
                    return _EmployeeManagerDictionary;
                }

                _EmployeeManagerDictionary = ResolveDisplayNames(ActorsDictionaryOID, UserContainer);
                return _EmployeeManagerDictionary;
            }
        }

        /// <summary>
        /// All departments with their names and built paths, filled by _GetAllDepartments in the
        /// constructor and searched by CreateUser.
        /// </summary>
        private List<DepartmentInfo> _DepartmentInfo = new List<DepartmentInfo>();

        /// <summary>
        /// Handles one data row: fills a CsvUser from the mapped columns, then updates the matching
        /// existing user or creates a new one. A wrong template or department, a missing name or a
        /// missing certificate category ends the row early with a log entry and no write.
        /// </summary>
        public void CreateUser(ArrayList columnsWithUserInfo, AccountOptions accountOptions,
            bool doNotUpdateLoginForExistingUsers) {
            // Column index to tag for every column consumed by a dedicated setter; the remaining
            // mapped columns become additional properties.
            var usedIndexes = new Dictionary<int, TPropertyTag>();
            var user = new CsvUser(_Session);
            user.BusinessLogic2 = this.BusinessLogic2.Interface;
            int index;
            if (_IndexDictionary.TryGetValue(Employee.Attributes.EmployeeNumber.Tag, out index)) {
                user.SetEmployeeNumber(columnsWithUserInfo[index].ToString(),
                    Employee.Attributes.EmployeeNumber.Tag);
                user.ObtelixCertificateCategory = this.OBTELIX_CERTIF_CATEGORY_ID;
                usedIndexes.Add(index, Employee.Attributes.EmployeeNumber.Tag);
            }

            if (_IndexDictionary.TryGetValue(UserLogin, out index)) {
                user.SetLogin(columnsWithUserInfo[index].ToString(), UserLogin);
                usedIndexes.Add(index, UserLogin);
            }

            if (_IndexDictionary.TryGetValue(PropertyTags.DisplayName, out index)) {
                user.SetFullName(columnsWithUserInfo[index].ToString(), PropertyTags.DisplayName);
                usedIndexes.Add(index, PropertyTags.DisplayName);
            }

            string templateDisplayName;
            // The template check comes before the department, position and manager steps, so a
            // wrong template stops the row before any of them run.
            if (_IndexDictionary.TryGetValue(Employee.Attributes.Template.Tag, out index)) {
                usedIndexes.Add(index, Employee.Attributes.Template.Tag);
                templateDisplayName = columnsWithUserInfo[index].ToString();
                OID templateOID;
                if (_GetEmployeeTemplatesDictionary.TryGetValue(templateDisplayName, out templateOID) == false) {
                    _UsersWithWrongTemplate.Add(user.ToString());
                    return;
                }

                user.SetTemplate(templateOID, Employee.Attributes.Template.Tag);
            }

            if (_IndexDictionary.TryGetValue(Employee.Attributes.Department.Tag, out index)) {
                var path = columnsWithUserInfo[index].ToString();
                usedIndexes.Add(index, Employee.Attributes.Department.Tag);
                List<DepartmentInfo> depInfo;
                // A value containing "/" is compared with the full path, otherwise with the
                // department's own name, both ignoring case. For example, "Root/Sales" matches
                // only that path, while "Sales" matches every department named Sales.
                if (path.Contains("/")) depInfo = _DepartmentInfo.Where(d => String.Compare(d.Path, path, true) == 0).ToList();
                else depInfo = _DepartmentInfo.Where(d => String.Compare(d.ShortPath, path, true) == 0).ToList();
                if (depInfo.Count == 0) {
                    _UsersWithWrongDepartment.Add(string.Format(Resource.WrongDepartment, user.ToString()));
                    return;
                }

                // An ambiguous short name rejects the row instead of choosing a department; a full
                // path gives a unique match.
                if (depInfo.Count > 1) {
                    _UsersWithWrongDepartment.Add(string.Format(Resource.WrongFewDepartments, user.ToString()));
                    return;
                }

                user.SetDepartment(depInfo[0].Id, Employee.Attributes.Department.Tag);
            }

            string positionName;
            if (_IndexDictionary.TryGetValue(Employee.Attributes.Position.Tag, out index)) {
                usedIndexes.Add(index, Employee.Attributes.Position.Tag);
                positionName = columnsWithUserInfo[index].ToString();
                OID posOid;
                // The first lookup also creates missing positions, so a non-blank value normally
                // finds an OID; an unmatched value leaves the position unset without an error.
                if (_GetEmployeePositionDictionary.TryGetValue(positionName, out posOid)) {
                    user.SetPosition(posOid, Employee.Attributes.Position.Tag);
                }
            }

            bool hasNoManagers = false;
            string managerName;
            if (_IndexDictionary.TryGetValue(Employee.Attributes.Manager.Tag, out index)) {
                usedIndexes.Add(index, Employee.Attributes.Manager.Tag);
                managerName = columnsWithUserInfo[index].ToString();
                OID managerOid;
                // A missing manager does not reject the row; the user is still written and then
                // listed among users without a manager.
                if (_GetEmployeeManagerDictionary.TryGetValue(managerName, out managerOid) == false) {
                    hasNoManagers = true;
                } else {
                    user.SetManager(managerOid, Employee.Attributes.Manager.Tag);
                }
            }

            if (_IndexDictionary.TryGetValue(PropertyTags.Certificates, out index)) {
                user.ObtelixCertificateCategory = this.OBTELIX_CERTIF_CATEGORY_ID;
                // The certificate category was cleared in the constructor when it does not exist
                // on the server. Such a row is rejected.
                if (OIDHelper.IsEmptyOrUnspecified(user.ObtelixCertificateCategory)) {
                    _GeneralException.Add(Resource.WrongCertificateField);
                    return;
                }

                user.SetCertificate(columnsWithUserInfo[index].ToString(), PropertyTags.Certificates);
                usedIndexes.Add(index, PropertyTags.Certificates);
            }

            // The password column is found by a fixed tag parsed from its string form.
            TPropertyTag passwordPropertyTag = PropertyTag.FromString("0xF015001E");
            if (_IndexDictionary.TryGetValue(passwordPropertyTag, out index)) {
                user.SetPassword(columnsWithUserInfo[index].ToString(), passwordPropertyTag);
                usedIndexes.Add(index, passwordPropertyTag);
            }

            // Gathers mapped columns not used above, so any other Employee attribute in the header
            // is also written.
            var additionalProperties = new Dictionary<TPropertyTag, int>();
            foreach (var ip in _IndexDictionary) {
                if (usedIndexes.ContainsKey(ip.Value)) {
                    continue;
                }

                additionalProperties.Add(ip.Key, ip.Value);
            }

            var addProps = new List<ObjectProperty>();
            foreach (var ip in additionalProperties) {
                try {
                    // Only single strings, string arrays of one element and integers are
                    // supported, identified by the low property-type code. Other types are
                    // ignored. The integer case converts the cell value, so a cell that cannot be
                    // read as an integer throws and is discarded by the empty catch.
                    if (ip.Key.Type == 0x001E) {
                        addProps.Add(ObjectPropertyBuilder.Create(columnsWithUserInfo[ip.Value].ToString(), ip.Key));
                    } else if (ip.Key.Type == 0x101E) {
                        addProps.Add(ObjectPropertyBuilder.Create(new string[] { columnsWithUserInfo[ip.Value].ToString() }, ip.Key));
                    } else if (ip.Key.Type == 0x0003) {
                        addProps.Add(ObjectPropertyBuilder.Create(Convert.ToInt32(columnsWithUserInfo[ip.Value]), ip.Key));
                    }
                } catch{}
            }

            if (addProps.Count > 0) {
                user.AdditionalProperties = addProps.ToArray();
            }

            // An existing user is looked for by employee number first, then by login, then by
            // display name; the first match wins.
            OID userOID = OIDHelper.Unspecified;

            if (!String.IsNullOrWhiteSpace(user.EmployeeNumber)) {
                _UserEmployeeNumberToOID.TryGetValue(user.EmployeeNumber, out userOID);
            }

            if (OIDHelper.IsEmptyOrUnspecified(userOID)) {
                if (!String.IsNullOrWhiteSpace(user.Login)) {
                    UserInfo ui;
                    if (_UsersLoginToUserInfo.TryGetValue(user.Login, out ui)) {
                        userOID = ui.UserOID;
                    }
                }
            }

            if (OIDHelper.IsEmptyOrUnspecified(userOID)) {
                if (!String.IsNullOrWhiteSpace(user.FullName)) {
                    _UserNameToOID.TryGetValue(user.FullName, out userOID);
                }
            }

            try {
                if (OIDHelper.IsEmptyOrUnspecified(userOID)) {
                    // A new user needs a display name. Without it the row is logged as a general
                    // error and counted as neither created nor updated.
                    if (String.IsNullOrWhiteSpace(user.FullName)) {
                        _GeneralException.Add(Resource.NoUserNameColumn);
                        return;
                    }

                    // With no login column or a blank login, the display name is used as the new
                    // login.
                    if (String.IsNullOrWhiteSpace(user.Login)) {
                        user.SetLogin(user.FullName, UserLogin);
                    }

                    var createdUserOID = user.Create(accountOptions, out UserInfo userInfo);
                    _CreatedUsers.Add(user.ToString());
                    // The caches are updated so that a later row for the same person, matched by
                    // employee number, login or name, updates this user.
                    if (!String.IsNullOrWhiteSpace(user.EmployeeNumber)) {
                        _UserEmployeeNumberToOID[user.EmployeeNumber] = createdUserOID;
                    }

                    if (!String.IsNullOrWhiteSpace(user.FullName)) {
                        _UserNameToOID[user.FullName] = createdUserOID;
                    }

                    _UsersLoginToUserInfo[user.Login] = userInfo;
                } else {
                    // For existing users the row's login is replaced with null before Update when
                    // the caller asks that logins are kept.
                    if (doNotUpdateLoginForExistingUsers) {
                        user.SetLogin(null, UserLogin);
                    }

                    user.Update(userOID);
                    _ExistanceUsers.Add(user.ToString());
                }

                if (hasNoManagers) {
                    _UsersWithOutManager.Add(user.ToString());
                }
            } catch (Exception e) {
                _GeneralException.Add(e.ToString());
                throw;
            }
        }

        public int UsersWithOutManagerCount {get { return _UsersWithOutManager.Count; }}
        public int CreatedUsersCount {get { return _CreatedUsers.Count; }}
        public int UpdatedUsersCount { get { return _ExistanceUsers.Count; } }
        /// <summary>
        /// Sums the wrong-template, wrong-department and general entries; users without a manager
        /// are not included here because they were created or updated.
        /// </summary>
        public int NotCreatedNotUpdatedUsersCount {get { return _UsersWithWrongTemplate.Count + _UsersWithWrongDepartment.Count + _GeneralException.Count; } }
        /// <summary>
        /// Возвращает лог импорта
        /// </summary>
        public string[] CreatedAndUpdatedUsersLog {
            // Builds the log as a summary line with five counts, followed by one section per
            // non-empty outcome list. General errors come last, without a header, and are not part
            // of the summary counts.
            get {
                var log = new List<string>();
                var countReport = String.Format("{0}; {1}; {2}; {3}; {4}",
                    String.Format(Resource.CreatedUsersCount, _CreatedUsers.Count),
                    String.Format(Resource.UpdatedUsersCount,_ExistanceUsers.Count),
                    String.Format(Resource.UserCountWithWrongTemplate,_UsersWithWrongTemplate.Count),
                    String.Format(Resource.UserCountWithWrongDepartment,_UsersWithWrongDepartment.Count),
                    String.Format(Resource.UserCountWithOutManager,_UsersWithOutManager.Count));
                log.Add(countReport);
                if (_CreatedUsers.Count > 0) {
                    log.Add(String.Format(Resource.CreatedUsersCount, _CreatedUsers.Count));
                    foreach (var u in _CreatedUsers) {
                        log.Add(String.Format(Resource.UserCreated, u));
                    }
                }

                if (_ExistanceUsers.Count > 0) {
                    log.Add(String.Format(Resource.UpdatedUsersCount, _ExistanceUsers.Count));
                    foreach (var u in _ExistanceUsers) {
                        log.Add(String.Format(Resource.UserUpdated, u));
                    }
                }

                if (_UsersWithWrongTemplate.Count > 0) {
                    log.Add(String.Format(Resource.UserCountWithWrongTemplate, _UsersWithWrongTemplate.Count));
                    foreach (var u in _UsersWithWrongTemplate) {
                        log.Add(String.Format(Resource.WrongUserTemplate, u));
                    }
                }

                // Department and no-manager entries are added as stored; department entries were
                // already formatted when recorded.
                if (_UsersWithWrongDepartment.Count > 0) {
                    log.Add(String.Format(Resource.UserCountWithWrongDepartment, _UsersWithWrongDepartment.Count));
                    foreach (var u in _UsersWithWrongDepartment) {
                        log.Add(u);
                    }
                }

                if (_UsersWithOutManager.Count > 0) {
                    log.Add(String.Format(Resource.UserCountWithOutManager, _UsersWithOutManager.Count));
                    foreach (var u in _UsersWithOutManager) {
                        log.Add(u);
                    }
                }

                if (_GeneralException.Count > 0) {
                    foreach (var c in _GeneralException) {
                        log.Add(c);
                    }
                }

                return log.ToArray();
            }
        }

        /// <summary>
        /// Loads every department with its display name and parent, then builds the full path of
        /// each. A department missing either property throws ArgumentException, which aborts the
        /// constructor.
        /// </summary>
        private void _GetAllDepartments() {
            var ids = _Session.ObjectDataManager.GetChildren(DepartmentDictionary.Folder.OID, DepartmentDictionary.Attributes.AllDepartments.Tag);
            var props = _Session.ObjectDataManager.GetProperties(ids, PropertyTags.DisplayName, Department.Attributes.Department.Tag);
            if ((props != null) && (props.Length > 0)) {
                for (int i = 0; i < props.Length; i++) {
                    var d = new DepartmentInfo();
                    d.Id = ids[i];
                    if (PropertyTag.Equals(props[i][0].PropertyTag, PropertyTags.DisplayName))
                        d.Name = props[i][0].Value.GetstrVal();
                    else throw new ArgumentException(String.Format(Resource.NoDepartmentDisplayName, OIDHelper.ToString(d.Id)));

                    if (PropertyTag.Equals(props[i][1].PropertyTag, Department.Attributes.Department.Tag))
                        d.ParentOID = props[i][1].Value.GetoidVal();
                    else throw new ArgumentException(String.Format(Resource.NoDepartmentProperty, OIDHelper.ToString(d.Id)));

                    // An empty Path marks the department as not yet built for _MakeDepartmentPath;
                    // ShortPath keeps the bare name for matching values without "/".
                    d.Path = "";
                    d.ShortPath = props[i][0].Value.GetstrVal();
                    _DepartmentInfo.Add(d);
                }
            }

            // The paths are built after all departments are loaded, because a parent may appear
            // later in the list than its child.
            foreach (var item in _DepartmentInfo) {
                _MakeDepartmentPath(item);
            }
        }

        /// <summary>
        /// Builds the parent's path first and then sets the item's path to the parent's path
        /// followed by the item's name. A department whose path is already set is left as it is. A
        /// parent that is not among the loaded departments throws. A path that loops through
        /// parents would recurse without end.
        /// </summary>
        private void _MakeDepartmentPath(DepartmentInfo item) {
            if (!String.IsNullOrEmpty(item.Path)) return;
            if (item.IsRoot) {
                item.Path = item.Name;
                return;
            }
            // SingleOrDefault also throws if two loaded departments share the parent's Id.
            var parent = _DepartmentInfo.Where(d => d.Id.IsEquals(item.ParentOID)).SingleOrDefault();
            if (parent == null) {
                var errorMessage = String.Format("Department ID={0}, department parent {1} not found in all departments", item.Id.ToStringRepresentation(),
                    item.ParentOID.ToStringRepresentation());
                throw new Exception(errorMessage);
            }

            // The root's own name is added in front of a direct child's name, so a department
            // under the root is written as "root/child".
            _MakeDepartmentPath(parent);
            item.Path = String.Format("{0}/{1}", parent.Path, item.Name);
        }

        /// <summary>
        /// Detaches the session from the business logic holder only when the interface was fetched.
        /// </summary>
        public void ClearInterfaceSession() {
            if (this.BusinessLogic2.InterfaceRetrieved) this.BusinessLogic2.Session = null;
        }
    }
}
