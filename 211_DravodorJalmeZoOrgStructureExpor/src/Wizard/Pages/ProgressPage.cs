/*
 * Exports an organisation structure to an XML file and imports it back into a session. Perform
 * chooses the direction from the wizard's IsImport flag. Export reads the user, position and
 * department dictionaries into a UsersAndDepartmentsCollection, with departments as a recursive
 * tree, and writes it with XmlSerializer. Import reads that file and recreates the objects in this
 * order: departments (parents before children), then positions, then users. Delegation rights are
 * set in a single call at the very end. Progress runs from 1 to 50 for departments and from 50
 * upward for users, using the shared progressStep field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Schema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.ActionProgress;
using Dravodor.FUIS.Wizard.Blocks;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ExternalModules;
using DS;
using OID = DS.OID;
using String = System.String;
using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using Employee = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee;
using EmployeeTemplate = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.EmployeeTemplate;

namespace Dravodor.JalmeZo.OrgStructureExport.Plugin.Wizard.Pages
{
    /// <summary>
    /// Страницах с результатом работы
    /// </summary>
    public class ProgressPage : ActionsPage, IAction
    {
        #region Atrributes and properties

        /// <summary>
        /// Holds designer components; Dispose releases them only when the container was created.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Set by Perform from Master; both the export and import paths read FileName from it, so
        /// Perform must run before either of them.
        /// </summary>
        private OrgStructureExportWizard _Wizard;

        private IJalmeZoSession _JalmeZoSession;
        /// <summary>
        /// Obtained at the start of _DeserializationXML; _RestoreDepartment and the user loop
        /// depend on it being set first.
        /// </summary>
        private IBusinessLogic2 _BusinessLogic;

        /// <summary>
        /// Cache of folder unique names keyed by employee template OID, kept for the life of the
        /// page so each template is queried once. Empty folder lists are not cached (see
        /// _GetFoldersUniqueNames).
        /// </summary>
        private Dictionary<OID, string[]> _FoldersUniqueNames = new Dictionary<OID, string[]>();
        /// <summary>
        /// Cache of public folder OIDs keyed by employee template OID; a template whose lookup
        /// returned null is cached as null too.
        /// </summary>
        private Dictionary<OID, OID[]> _DepartmentPublicFolders = new Dictionary<OID, OID[]>();

        public readonly TPropertyTag EmployeeFolder = PropertyTag.FromUInt32(0x665F0040);
        /// <summary>
        /// Tag under which the collected acting actors of each imported user are written in the
        /// final SetProperties call of the import.
        /// </summary>
        public TPropertyTag DelegateRight           = PropertyTag.FromUInt32(0x361E0040);

        /// <summary>
        /// Fixed dictionary identifiers. Export opens them to read employees, departments and
        /// positions. Import uses the department and position dictionaries as parents of the
        /// objects it creates.
        /// </summary>
        public static readonly OID UserDictionaryOID       = ApplicationServer.Converters.OID.FromString("00000000BDA8D091A0AD462B8264065C6FFB760A");
        public static readonly OID DepartmentDictionaryOID = ApplicationServer.Converters.OID.FromString("00000000F2D25111C72C4CC290187F45BD552F1B");
        public static readonly OID PositionDictionaryOID   = ApplicationServer.Converters.OID.FromString("00000000B2D76CF7005F4487BB1029939C938A50");
        /// <summary>
        /// Assigned as the object category of every position created during import.
        /// </summary>
        public static readonly OID PositionCategoryOID     = ApplicationServer.Converters.OID.FromString("000000041B100714620C4563A98E20F689B02FDA");

        /// <summary>
        /// Attribute names passed to ReSetFetchedAttributes and to the holder indexer; the names
        /// must match the indexer keys or the values are not fetched.
        /// </summary>
        public const string DISPLAY_NAME               = "Display name";
        public const string IDENTIFIER                 = "Identifier";
        public const string DEP_PROP_DEPARTMENTS       = "Departments";
        public const string DEP_PROP_CANCELARIADEPARTMENT  = "CancelariaDepartment";
        public const string TEMPLATE                   = "Template";

        public const string USR_PROP_LOGIN           = "Login";
        /// <summary>
        /// Same text as TEMPLATE; the export code uses the literal "Template" rather than either
        /// constant.
        /// </summary>
        public const string USR_PROP_TEMPLATE        = "Template";
        public const string USR_PROP_POSITION        = "Position";
        public const string USR_PROP_DEPARTMENT      = "Department";
        public const string USR_PROP_EMPLOYEES       = "Employees";
        public const string USR_PROP_ACTING_ACTORS   = "Acting actors";

        public const string POS_PROP_POSITIONS       = "Positions";
        
        /// <summary>
        /// Root object of the XML file. Departments are stored as a tree, while users and positions
        /// are flat lists that refer to other objects only through OID strings.
        /// </summary>
        [Serializable]
        public class UsersAndDepartmentsCollection
        {
            public List<Department> AllDepartments = new List<Department>();
            public List<User> AllUsers = new List<User>();
            public List<Position> AllPositions = new List<Position>();

            /// <summary>
            /// Counts every descendant of dept but not dept itself. Example: a department with 3
            /// children, each having 1 child, gives 3 + (1 + 0) * 3 = 6.
            /// </summary>
            private int _CountOfDepartment(Department dept)
            {
                int count = dept.Departments.Count;
                for (int i = 0; i < dept.Departments.Count; i++)
                {
                    count += _CountOfDepartment(dept.Departments[i]);
                }

                return count;
            }

            /// <summary>
            /// Counts every department in the tree exactly once: the roots are counted here and
            /// their descendants by _CountOfDepartment. Two roots, one of them holding the 6
            /// descendants above, give 2 + 6 = 8. Import uses this both for the empty-file check
            /// and for the progress step.
            /// </summary>
            public int GetCountOfDepartmens()
            {
                int count = AllDepartments.Count;
                for (int i = 0; i < AllDepartments.Count; i++)
                {
                    count += _CountOfDepartment(AllDepartments[i]);
                }

                return count;
            }
        }

        /// <summary>
        /// One node of the department tree. OID fields are marked XmlIgnore, and their AsString
        /// properties carry them through XML instead.
        /// </summary>
        public class Department
        {
            public string DisplayName = "";
            [XmlIgnore]
            public OID CancelariaDepartment = Schema.Objects.UnspecifiedObjectOID;
            [XmlIgnore]
            public OID TemplateDepartment = Schema.Objects.UnspecifiedObjectOID;
            [XmlIgnore]
            public OID Identifier = Schema.Objects.UnspecifiedObjectOID;
            /// <summary>
            /// Child departments, restored recursively with this department's Identifier as their
            /// parent.
            /// </summary>
            public List<Department> Departments = new List<Department>();

            /// <summary>
            /// XmlSerializer writes and reads this string, and the setter parses it back into
            /// CancelariaDepartment during import.
            /// </summary>
            public string CancelariaDepartmentAsString
            {
                get
                {
                    return ApplicationServer.Converters.OID.ToString(CancelariaDepartment);
                }
                set
                {
                    CancelariaDepartment = ApplicationServer.Converters.OID.FromString(value);
                }
            }
            public string TemplateDepartmentAsString
            {
                get
                {
                    return ApplicationServer.Converters.OID.ToString(TemplateDepartment);
                }
                set
                {
                    TemplateDepartment = ApplicationServer.Converters.OID.FromString(value);
                }
            }
            public string IdentifierAsString
            {
                get
                {
                    return ApplicationServer.Converters.OID.ToString(Identifier);
                }
                set
                {
                    Identifier = ApplicationServer.Converters.OID.FromString(value);
                }
            }
        }

        /// <summary>
        /// Flat record of one employee. Template, Position and Department stay UnspecifiedObjectOID
        /// when the source object lacked them.
        /// </summary>
        public class User
        {
            public string DisplayName = "";
            public string Login = "";
            [XmlIgnore]
            public OID Identifier = Schema.Objects.UnspecifiedObjectOID;
            [XmlIgnore]
            public OID Template = Schema.Objects.UnspecifiedObjectOID;
            [XmlIgnore] 
            public OID Position = Schema.Objects.UnspecifiedObjectOID;
            [XmlIgnore] 
            public OID Department = Schema.Objects.UnspecifiedObjectOID;
            /// <summary>
            /// OIDs read from the "Acting actors" attribute; import writes them under DelegateRight
            /// once every user has been processed.
            /// </summary>
            [XmlIgnore]
            public List<OID> ActingActors = new List<OID>();

            public string IdentifierAsString
            {
                get
                {
                    return ApplicationServer.Converters.OID.ToString(Identifier);
                }
                set
                {
                    Identifier = ApplicationServer.Converters.OID.FromString(value);
                }
            }
            public string TemplateAsString
            {
                get
                {
                    return ApplicationServer.Converters.OID.ToString(Template);
                }
                set
                {
                    Template = ApplicationServer.Converters.OID.FromString(value);
                }
            }
            public string PositionAsString
            {
                get
                {
                    return ApplicationServer.Converters.OID.ToString(Position);
                }
                set
                {
                    Position = ApplicationServer.Converters.OID.FromString(value);
                }
            }
            public string DepartmentAsString
            {
                get
                {
                    return ApplicationServer.Converters.OID.ToString(Department);
                }
                set
                {
                    Department = ApplicationServer.Converters.OID.FromString(value);
                }
            }
            /// <summary>
            /// The setter appends the parsed OIDs to the existing list rather than replacing it; on
            /// a freshly constructed User the result is the same.
            /// </summary>
            public String[] ActingActorsAsString
            {
                get
                {
                    return ApplicationServer.Converters.OID.ToStrings(ActingActors.ToArray());
                }
                set
                {
                    OID[] oidsArray = ApplicationServer.Converters.OID.FromStrings(value);
                    for (int i = 0; i < oidsArray.Length; i++)
                    {
                        ActingActors.Add(oidsArray[i]);
                    }
                }
            }
        }

        /// <summary>
        /// A position is carried only by name and identifier; import recreates it with the fixed
        /// PositionCategoryOID.
        /// </summary>
        public class Position
        {
            public string DisplayName = "";
            [XmlIgnore]
            public OID Identifier = Schema.Objects.UnspecifiedObjectOID;

            public string IdentifierAsString
            {
                get
                {
                    return ApplicationServer.Converters.OID.ToString(Identifier);
                }
                set
                {
                    Identifier = ApplicationServer.Converters.OID.FromString(value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Keeps the session used for all reads and writes. The wizard and business logic are
        /// resolved later, when Perform and the import run.
        /// </summary>
        public ProgressPage(IJalmeZoSession jalmeZoSession)
        {
            InitializeComponent();

            _JalmeZoSession = jalmeZoSession;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ProgressPage";
            this.ResumeLayout(false);
        }
        #endregion

        #region IAction Members

        public string Description { get { return Resource.Action; } }

        public void BeginTransaction() { }

        private int progressStep;
        /// <summary>
        /// Runs the whole export or import synchronously. The transaction methods around it do
        /// nothing, so objects already created stay in place if the import throws partway.
        /// </summary>
        public void Perform(INotificatable actionProgressNotificatable)
        {
            _Wizard = Master as OrgStructureExportWizard;
            // Import reports progress through actionProgressNotificatable; export reports nothing.
            if (_Wizard.IsImport)
            {
                _DeserializationXML(actionProgressNotificatable);
            }
            else
            {
                _SerializationXML();
            }

        }

        public void CommitTransaction() { }

        public void RollbackTransaction() { }

        #endregion

        /// <summary>
        /// Builds a Department from a holder and recurses into its "Departments" children, so the
        /// returned node holds the complete subtree. CancelariaDepartment is copied only when the
        /// attribute exists. Children are read from the container in batches of 10 until a batch
        /// comes back empty, and null holders are skipped.
        /// </summary>
        Department _CreateTreeOfDepartments(IObjectHolder dictDepartments)
        {
            Department treeOfDepartment = new Department();
            // Attributes must be refetched before the indexer reads them below.
            dictDepartments.ReSetFetchedAttributes(new string[] { DEP_PROP_DEPARTMENTS, DISPLAY_NAME, DEP_PROP_CANCELARIADEPARTMENT, IDENTIFIER, TEMPLATE });
            treeOfDepartment.DisplayName = dictDepartments[Schema.PropertyTags.DisplayName].StringValue;
            treeOfDepartment.Identifier = dictDepartments.Id;
            treeOfDepartment.TemplateDepartment = dictDepartments[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Template.Tag].OID;
            if (dictDepartments[PropertyTags.Department_EDMS.CancelariaDepartment].Exists)
            {
                treeOfDepartment.CancelariaDepartment = dictDepartments[PropertyTags.Department_EDMS.CancelariaDepartment].OID;
            }

            IObjectPropertyHolder attribute = dictDepartments[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.Departments.Tag];
            if (attribute != null && attribute.Exists)
            { 
                IObjectContainer childDepartments = attribute.OpenChildrenObjectsContainer();
                    
                 IObjectHolder[] arrayOfObjectHolders = null;
                    
                 // QueryObjects returns successive batches; a zero-length array ends the loop.
                 while ((arrayOfObjectHolders = childDepartments.QueryObjects(10, false)).Length != 0)
                 {
                     for (int i = 0; i < arrayOfObjectHolders.Length; i++)
                     {
                         if (arrayOfObjectHolders[i] != null)
                         {
                             treeOfDepartment.Departments.Add(_CreateTreeOfDepartments(arrayOfObjectHolders[i]));
                         }
                     }   
                 }
            }
            return treeOfDepartment;
        }

        /// <summary>
        /// Reads all employees, then all positions, then the department tree, and serialises them
        /// into one XML file. An existing file at _Wizard.FileName is overwritten because append is
        /// false.
        /// </summary>
        private void _SerializationXML()
        {
            UsersAndDepartmentsCollection usersAndDepartmentsCollection = new UsersAndDepartmentsCollection();

            // Employees are read in batches of 10 from the user dictionary's "Employees"
            // container.
            using (IObjectHolder userDictionary = _JalmeZoSession.OpenObject(UserDictionaryOID))
            {
                userDictionary.ReSetFetchedAttributes(new string[] { USR_PROP_EMPLOYEES });
                IObjectPropertyHolder attribute = userDictionary[USR_PROP_EMPLOYEES];
                if (attribute != null)
                {
                    IObjectContainer container = attribute.OpenChildrenObjectsContainer();
                    IObjectHolder[] arrayOfObjectHolders = null;
                    while ((arrayOfObjectHolders = container.QueryObjects(10, false)).Length != 0)
                    {
                        for (int i = 0; i < arrayOfObjectHolders.Length; i++)
                        {
                            User user = new User();
                            arrayOfObjectHolders[i].ReSetFetchedAttributes(new string[] {DISPLAY_NAME, USR_PROP_LOGIN, IDENTIFIER, "Template", USR_PROP_POSITION, USR_PROP_DEPARTMENT, USR_PROP_ACTING_ACTORS});
                            user.DisplayName = arrayOfObjectHolders[i][DISPLAY_NAME].StringValue;
                            user.Login = arrayOfObjectHolders[i][USR_PROP_LOGIN].StringValue;
                            user.Identifier = arrayOfObjectHolders[i][IDENTIFIER].OID;
                            // Optional references are copied only when present, so absent ones
                            // stay UnspecifiedObjectOID and import skips them.
                            if (arrayOfObjectHolders[i]["Template"].Exists)
                            {
                                user.Template = arrayOfObjectHolders[i]["Template"].OID;
                            }
                            if (arrayOfObjectHolders[i][USR_PROP_POSITION].Exists)
                            {
                                user.Position = arrayOfObjectHolders[i][USR_PROP_POSITION].OID;
                            }
                            if (arrayOfObjectHolders[i][USR_PROP_DEPARTMENT].Exists)
                            {
                                user.Department = arrayOfObjectHolders[i][USR_PROP_DEPARTMENT].OID;
                            }
                            if (arrayOfObjectHolders[i][USR_PROP_ACTING_ACTORS].Exists)
                            {
                                OID[] arrayOfDelegateUsers = arrayOfObjectHolders[i][USR_PROP_ACTING_ACTORS].OIDs;
                                for (int j = 0; j < arrayOfDelegateUsers.Length; j++)
                                {
                                    user.ActingActors.Add(arrayOfDelegateUsers[j]);
                                }
                            }

                            usersAndDepartmentsCollection.AllUsers.Add(user);
                        }
                    }
                }
            }

            using (IObjectHolder positionDictionary = _JalmeZoSession.OpenObject(PositionDictionaryOID))
            {
                positionDictionary.ReSetFetchedAttributes(new string[] {POS_PROP_POSITIONS});
                IObjectPropertyHolder attribute = positionDictionary[POS_PROP_POSITIONS];

                if (attribute != null)
                {
                    IObjectContainer container = attribute.OpenChildrenObjectsContainer();
                    IObjectHolder[] arrayOfObjectHolders = null;
                    while ((arrayOfObjectHolders = container.QueryObjects(10, false)).Length != 0)
                    {
                        for (int i = 0; i < arrayOfObjectHolders.Length; i++)
                        {
                            Position position = new Position();
                            arrayOfObjectHolders[i].ReSetFetchedAttributes(new string[] { DISPLAY_NAME, IDENTIFIER });
                            position.DisplayName = arrayOfObjectHolders[i][DISPLAY_NAME].StringValue;
                            position.Identifier = arrayOfObjectHolders[i][IDENTIFIER].OID;

                            usersAndDepartmentsCollection.AllPositions.Add(position);
                        }
                    }
                }
            }

            // Only top-level departments of the dictionary are walked here;
            // _CreateTreeOfDepartments collects their descendants.
            using (IObjectHolder userDictionary = _JalmeZoSession.OpenObject(DepartmentDictionaryOID))
            {
                userDictionary.ReSetFetchedAttributes(new string[] { DEP_PROP_DEPARTMENTS });
                IObjectPropertyHolder attribute = userDictionary[DEP_PROP_DEPARTMENTS];

                if (attribute.Exists)
                {
                    IObjectContainer container = attribute.OpenChildrenObjectsContainer();

                    IObjectHolder[] arrayOfObjectHolders = null;
                    while ((arrayOfObjectHolders = container.QueryObjects(10, false)).Length != 0)
                    {
                        for (int i = 0; i < arrayOfObjectHolders.Length; i++)
                        {
                            if (arrayOfObjectHolders[i] != null)
                            {
                                usersAndDepartmentsCollection.AllDepartments.Add(_CreateTreeOfDepartments(arrayOfObjectHolders[i]));
                            }
                        }
                    }
                }
            }
            
            // Public fields and AsString properties are written; XmlIgnore OID fields appear only
            // through their string forms.
            XmlSerializer xs = new XmlSerializer(typeof(UsersAndDepartmentsCollection));

            using (TextWriter tw = new StreamWriter(_Wizard.FileName, false))
            {
                xs.Serialize(tw, usersAndDepartmentsCollection);
                tw.Close();
            }
        }

        /// <summary>
        /// Creates dept under parentOID if it has an identifier and no object with that identifier
        /// exists yet. It then restores the children under dept.Identifier, sets the cancelaria
        /// reference and advances progress by one step. Existing departments are not recreated, but
        /// their children are still visited and the cancelaria reference is still written.
        /// </summary>
        private void _RestoreDepartment(Department dept, OID parentOID, INotificatable actionProgressNotificatable)
        {
            actionProgressNotificatable.Description = Resource.CreateDepartment + dept.DisplayName;
            if (!ApplicationServer.Converters.OID.IsEmptyOrUnspecified(dept.Identifier) && !_JalmeZoSession.ObjectDataManager.GetExistance(dept.Identifier))
            {
                // Create is followed by Change so the new department also receives the public
                // folders of its template.
                _BusinessLogic.DepartmentManagement.Create(parentOID, dept.Identifier, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID, dept.TemplateDepartment, dept.DisplayName);
                _BusinessLogic.DepartmentManagement.Change(dept.Identifier, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID, dept.TemplateDepartment, DepartmentPublicFolderOIDs(dept.TemplateDepartment));
            }

            // Children are restored after the parent has been created, so their parent OID already
            // exists.
            if (dept.Departments.Count > 0)
            {
                for (int i = 0; i < dept.Departments.Count; i++)
                {
                    _RestoreDepartment(dept.Departments[i], dept.Identifier, actionProgressNotificatable);
                }
            }

            // Runs after the recursion, so any department in this subtree that the reference names
            // has already been created.
            List<ObjectProperty> attributesToSet = new List<ObjectProperty>();

            if (!ApplicationServer.Converters.OID.IsEmptyOrUnspecified(dept.CancelariaDepartment))
            {
                attributesToSet.Add(ObjectPropertyBuilder.Create(dept.CancelariaDepartment, PropertyTags.Department_EDMS.CancelariaDepartment));
            }

            if (attributesToSet.Count != 0)
            {
                _JalmeZoSession.ObjectDataManager.SetProperties(dept.Identifier, attributesToSet.ToArray());
            }

            // One step per department. With 7 departments the step is 49 / 7 = 7, ending near 1 +
            // 49 = 50. With more than 49 departments the integer division gives 0.
            actionProgressNotificatable.Progress += progressStep;
        }

        /// <summary>
        /// Reads the PublicFolders attribute of a department template. The multi-valued OID list is
        /// returned only when the first property has type ptmvOID; otherwise the result is null.
        /// </summary>
        private OID[] DepartmentPublicFolderOIDs(OID templateDepartment)
        {
            OID[] publicFolders = null;

            ObjectProperty[] properties = _JalmeZoSession.ObjectDataManager.GetProperties(templateDepartment, ExternalModules.BusinessLogic.Schema.DepartmentTemplate.Attributes.PublicFolders.Tag);
            if (properties[0].PropertyTag.Type == DS.ptmvOID.ConstVal)
            {
                publicFolders = properties[0].Value.GetMVoidVal();
            }
            return publicFolders;
        }

        /// <summary>
        /// Loads the XML file and recreates departments, positions and users whose identifiers are
        /// set and not yet present. Objects that already exist are skipped. Each created user gets
        /// a password and a template, and, where the referenced objects exist, a department and a
        /// position.
        /// </summary>
        private void _DeserializationXML(INotificatable actionProgressNotificatable)
        {
            UsersAndDepartmentsCollection usersAndDepartmentsCollection;
            XmlSerializer xs = new XmlSerializer(typeof(UsersAndDepartmentsCollection));

            using (FileStream fs = File.Open(_Wizard.FileName, FileMode.Open, FileAccess.Read))
            {
                usersAndDepartmentsCollection = (UsersAndDepartmentsCollection)xs.Deserialize(fs);
            }

            // A file with no departments, users or positions is rejected before any object is
            // created.
            if (usersAndDepartmentsCollection.GetCountOfDepartmens() == 0 && usersAndDepartmentsCollection.AllUsers.Count == 0 && usersAndDepartmentsCollection.AllPositions.Count == 0)
            {
                throw new Exception(Resource.FileDoesntContainAnyElements);
            }

            // The business logic module is looked up by name and cast; _RestoreDepartment and the
            // user loop use it for templates and folders.
            _BusinessLogic = (IBusinessLogic2)_JalmeZoSession.ExternalModuleManager.GetExternalModuleInterface("Бизнес-логика", "Business logic 2");

            actionProgressNotificatable.Progress = 1;

            // Departments share the 1 to 50 range. Without departments, progress jumps straight to
            // 50.
            if (usersAndDepartmentsCollection.GetCountOfDepartmens() != 0)
            {
                progressStep = 49/usersAndDepartmentsCollection.GetCountOfDepartmens();
            }
            else
            {
                actionProgressNotificatable.Progress = 50;
            }

            for (int i = 0; i < usersAndDepartmentsCollection.AllDepartments.Count; i++)
            {
                // Only top-level departments have their template checked before restoring; nested
                // departments are not checked here.
                if (!_JalmeZoSession.ObjectDataManager.GetExistance(usersAndDepartmentsCollection.AllDepartments[i].TemplateDepartment))
                {
                    throw new Exception(String.Format(Resource.DepartmentTemplateDoesntExist,
                                                      usersAndDepartmentsCollection.AllDepartments[i].
                                                          TemplateDepartment));
                }

                _RestoreDepartment(usersAndDepartmentsCollection.AllDepartments[i], DepartmentDictionaryOID, actionProgressNotificatable);
            }

            // Positions are created directly in the position dictionary's Positions attribute with
            // their original OID, display name and the position category. They do not advance
            // progress.
            for (int i = 0; i < usersAndDepartmentsCollection.AllPositions.Count; i++)
            {
                actionProgressNotificatable.Description = Resource.CreatePosition + usersAndDepartmentsCollection.AllPositions[i].DisplayName;
                if (!ApplicationServer.Converters.OID.IsEmptyOrUnspecified(usersAndDepartmentsCollection.AllPositions[i].Identifier))
                {
                    if (!_JalmeZoSession.ObjectDataManager.GetExistance(usersAndDepartmentsCollection.AllPositions[i].Identifier))
                    {
                        List<ObjectProperty> attributesToSet = new List<ObjectProperty>();
                        attributesToSet.Add(ObjectPropertyBuilder.Create(usersAndDepartmentsCollection.AllPositions[i].DisplayName, Schema.PropertyTags.DisplayName));
                        attributesToSet.Add(ObjectPropertyBuilder.Create(PositionCategoryOID, Schema.PropertyTags.ObjectCategoryOID));
                        _JalmeZoSession.ObjectDataManager.CreateObjectWithOID(PositionDictionaryOID, EmployeePositionDictionary.Attributes.Positions.Tag, usersAndDepartmentsCollection.AllPositions[i].Identifier, attributesToSet.ToArray());
                    }
                }
            }

            // Users take the range from 50 upward. With 4 users the step is 50 / 4 = 12, so
            // progress ends at 98. With more than 50 users the step is 0.
            actionProgressNotificatable.Progress = 50;
            if (usersAndDepartmentsCollection.AllUsers.Count != 0)
            {
                progressStep = 50/usersAndDepartmentsCollection.AllUsers.Count;
            }

            // Collected during the loop and written in one SetProperties call after it. The acting
            // actors a user names are other users, and at that point every user in the file has
            // been processed.
            List<OID> delegateActingActor;
            List<ObjectProperty[]> attributesToSetAtTheEnd;

            delegateActingActor = new List<OID>();
            attributesToSetAtTheEnd = new List<ObjectProperty[]>();

            for (int i = 0; i < usersAndDepartmentsCollection.AllUsers.Count; i++)
            {
                actionProgressNotificatable.Description = Resource.CreateUser + usersAndDepartmentsCollection.AllUsers[i].DisplayName;
                if (!ApplicationServer.Converters.OID.IsEmptyOrUnspecified(usersAndDepartmentsCollection.AllUsers[i].Identifier))
                {
                    if (!_JalmeZoSession.ObjectDataManager.GetExistance(usersAndDepartmentsCollection.AllUsers[i].Identifier))
                    {
                        // Creates the account and sets its password. The Resource.UserPassword
                        // text is encrypted with the RSA key the password changer supplies, using
                        // PKCS#1 v1.5 padding since the OAEP argument is false.
                        UserInfo userInfo = new UserInfo();
                        userInfo.Login = usersAndDepartmentsCollection.AllUsers[i].Login;
                        userInfo.FullName = usersAndDepartmentsCollection.AllUsers[i].DisplayName;
                        userInfo.UserOID = usersAndDepartmentsCollection.AllUsers[i].Identifier;
                        
                        List<OID> delegateUsers = usersAndDepartmentsCollection.AllUsers[i].ActingActors;
                        if (delegateUsers.Count != 0)
                        {
                            attributesToSetAtTheEnd.Add(new[] { ObjectPropertyBuilder.Create(delegateUsers.ToArray(), DelegateRight) });
                            delegateActingActor.Add(userInfo.UserOID);
                        }

                        _JalmeZoSession.AccessControlManager.UserManagment.Create(userInfo);

                        using (IPasswordChanger passwordChanger = _JalmeZoSession.AccessControlManager.UserManagment.ChangePassword(usersAndDepartmentsCollection.AllUsers[i].Identifier))
                        {
                            using (RSACryptoServiceProvider RSAProvider = (RSACryptoServiceProvider)RSA.Create(passwordChanger.ScramblingAlgorithmName))
                            {
                                RSAProvider.FromXmlString(passwordChanger.ScramblingKeyXmlString);
                                passwordChanger.ScrambledPassword = RSAProvider.Encrypt(Encoding.UTF8.GetBytes(Resource.UserPassword), false);
                            }
                        }

                        // Public folders are passed to ChangeTemplate only when the template has
                        // any; otherwise the overload without folders is used.
                        OID[] deptPublicfolders = _GetDepartmentPublicFolders(usersAndDepartmentsCollection.AllUsers[i].Template);
                        if (deptPublicfolders != null && deptPublicfolders.Length > 0)
                        {
                            _BusinessLogic.EmployeeManagement.ChangeTemplate(usersAndDepartmentsCollection.AllUsers[i].Identifier, Employee.Category.OID, usersAndDepartmentsCollection.AllUsers[i].Template, deptPublicfolders);
                        }
                        else
                        {
                            _BusinessLogic.EmployeeManagement.ChangeTemplate(usersAndDepartmentsCollection.AllUsers[i].Identifier, Employee.Category.OID, usersAndDepartmentsCollection.AllUsers[i].Template);
                        }

                        List<ObjectProperty> attributesToSet = new List<ObjectProperty>();
                        // Department and position are linked only when they are set and already
                        // exist, for example created earlier in this import.
                        if (!ApplicationServer.Converters.OID.IsEmptyOrUnspecified(usersAndDepartmentsCollection.AllUsers[i].Department) && _JalmeZoSession.ObjectDataManager.GetExistance(usersAndDepartmentsCollection.AllUsers[i].Department))
                        {
                            attributesToSet.Add(ObjectPropertyBuilder.Create(usersAndDepartmentsCollection.AllUsers[i].Department, Employee.Attributes.Department.Tag));
                        }
                        if (!ApplicationServer.Converters.OID.IsEmptyOrUnspecified(usersAndDepartmentsCollection.AllUsers[i].Position) && _JalmeZoSession.ObjectDataManager.GetExistance(usersAndDepartmentsCollection.AllUsers[i].Position))
                        {
                            attributesToSet.Add(ObjectPropertyBuilder.Create(usersAndDepartmentsCollection.AllUsers[i].Position, Employee.Attributes.Position.Tag));
                        }

                        _JalmeZoSession.ObjectDataManager.SetProperties(usersAndDepartmentsCollection.AllUsers[i].Identifier, attributesToSet.ToArray());

                        // Department folders are assigned only when the template lists folders
                        // with unique names.
                        string[] folders = _GetFoldersUniqueNames(usersAndDepartmentsCollection.AllUsers[i].Template);
                        if (folders != null && folders.Length > 0)
                        {
                            _BusinessLogic.EmployeeManagement.ChangeDepartmentFolders(usersAndDepartmentsCollection.AllUsers[i].Identifier, usersAndDepartmentsCollection.AllUsers[i].Department, usersAndDepartmentsCollection.AllUsers[i].Template, folders);
                        }
                    }
                }

                // Advances for every user, including users that were skipped.
                actionProgressNotificatable.Progress += progressStep;
            }

            _JalmeZoSession.ObjectDataManager.SetProperties(delegateActingActor.ToArray(), attributesToSetAtTheEnd.ToArray());
        }

        /// <summary>
        /// Returns the children of the template's PublicFolders attribute, querying the session
        /// once per template and caching the result, null included.
        /// </summary>
        private OID[] _GetDepartmentPublicFolders(OID userTemplateOID)
        {
            OID[] publicFolders;
            if (!_DepartmentPublicFolders.TryGetValue(userTemplateOID, out publicFolders))
            {
                publicFolders = _JalmeZoSession.ObjectDataManager.GetChildren(userTemplateOID, EmployeeTemplate.Attributes.PublicFolders.Tag);
                _DepartmentPublicFolders[userTemplateOID] = publicFolders;
            }

            return publicFolders;
        }

        /// <summary>
        /// Returns the UniqueName values of the template's DepartmentFolders children, keeping only
        /// values of Unicode string type. Results are cached per template. A template without
        /// folders returns null uncached, so it is queried again on the next call.
        /// </summary>
        private string[] _GetFoldersUniqueNames(OID userTemplateOID)
        {
            string[] uniqueNames;
            if (!_FoldersUniqueNames.TryGetValue(userTemplateOID, out uniqueNames))
            {
                OID[] folders = _JalmeZoSession.ObjectDataManager.GetChildren(userTemplateOID, EmployeeTemplate.Attributes.DepartmentFolders.Tag);
                if (folders == null || folders.Length < 1)
                {
                    return null;
                }
                
                // One property array per folder, in the order of folders; only the first property
                // of each is inspected.
                ObjectProperty[][] allFolders = _JalmeZoSession.ObjectDataManager.GetProperties(folders, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
                if (allFolders != null)
                {
                    List<String> listOfUniqueNames = new List<string>();
                    for (int i = 0; i < allFolders.Length; i++)
                    {
                        if (allFolders[i][0].PropertyTag.Type == DS.ptUnicodeString.ConstVal)
                        {
                            listOfUniqueNames.Add(allFolders[i][0].Value.GetwstrVal());
                        }
                    }

                    // Folders whose UniqueName is not a Unicode string are left out, so the array
                    // can be shorter than folders.
                    uniqueNames = listOfUniqueNames.ToArray();
                    _FoldersUniqueNames[userTemplateOID] = uniqueNames;
                }
            }

            return uniqueNames;
        }

    }
}
