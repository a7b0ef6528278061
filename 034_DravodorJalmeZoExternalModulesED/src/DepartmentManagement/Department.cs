/*
 * Represents one department object as a cache of its properties, together with many lookups of
 * folder and related object IDs stored in the department's attributes. _RequestedProperties
 * decides which tags are loaded, and _DetectProperty copies the two scalar values it tracks into
 * fields. The Name and flag getters call _DetectProperties before they return those fields. Folder
 * getters resolve a tag through _GetFolderIDFromPropertyTag, which turns a missing value into a
 * KeyNotFoundException that names the folder. DepartmentsCache creates instances through
 * _CreateNewObject, and a Discarded instance hands back the cache's current instance for its ID
 * from RequestFreshObject.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using String = System.String;
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components.DepartmentManagement
{
    /// <summary>
    /// Besides the IDepartment members, it carries a Discarded flag for IDiscardable and an empty
    /// Dispose, so disposing an instance releases nothing.
    /// </summary>
    public class Department : ObjectWithOIDPropertiesCache, IDepartment, IDisposable, IDiscardable, IDepartmentInternal
    {
        /// <summary>
        /// Filled only by _DetectProperty, so it stays false when the department has no value for
        /// the registration flag.
        /// </summary>
        protected bool _SendForRegistrationIncomingForExecutionDocuments = false;
        /// <summary>
        /// Filled from DisplayName by _DetectProperty, so it stays empty when the object has no
        /// display name.
        /// </summary>
        protected string _Name = String.Empty;
        public Department(DS.OID departmentID, ISession session)
            : base(departmentID, session)
        {
            // The constructor only traces the ID; no property is read until a getter calls
            // _DetectProperties.
            string sMsg = String.Format(
                "Department.ctor - ID={0}", Converters.OID.ToString(departmentID));
            TraceSources.Main.Instance.TraceInformation(sMsg);
        }
        /// <summary>
        /// Raw tags for the three controllable folders are built from fixed numbers rather than
        /// schema constants, and their getters pass literal names for error messages instead of
        /// resource strings.
        /// </summary>
        static private DS.TPropertyTag CONTROLLABLE_CONTROL_FOLDER_TAG =
            PropertyTag.FromUInt32(2127433472);
        static private DS.TPropertyTag CONTROLLABLE_TO_CONTROL_FOLDER_TAG =
            PropertyTag.FromUInt32(1984171776);
        static private DS.TPropertyTag CONTROLLABLE_TAKEN_OFF_CONTROL_FOLDER_TAG =
            PropertyTag.FromUInt32(1345392384);
        /// <summary>
        /// Builds the tag list to load: DisplayName, the registration flag, and one tag for each
        /// objective attribute of the department category. The tags go into a Set with a tag
        /// comparer, so a tag that appears twice is requested once, and the whole list, including
        /// the categories query, is rebuilt on every read.
        /// </summary>
        protected override DS.TPropertyTag[] _RequestedProperties
        {
            get
            {
                Set<DS.TPropertyTag> result = new Set<DS.TPropertyTag>(
                    PropertyTag.EqualityComparer.Instance);
                result.Add(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);
                result.Add(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Department_EDMS.
                    SendIncomingForExecutionDocumentsForRegistration);
                // When this returns null or an empty array, only the two fixed tags are requested.
                DS.OID[] attributes = _ObjectDataManagement.CategoriesManager.GetObjectiveAttributes(
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID, true);
                if (attributes != null && attributes.Length != 0)
                {
                    // Row i holds the three values of attributes[i] in the order the tags are
                    // listed, and a null row is skipped.
                    DS.ObjectProperty[][] properties = _ObjectDataManagement.GetProperties(attributes,
                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.PropertyId,
                        Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.PropertyType,
                        ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);
                    for (int i = 0; i < attributes.Length; i++)
                    {
                        if (properties[i] != null)
                        {
                            // Each slot is checked against its expected tag before use, so a row
                            // whose values are missing or shifted is ignored rather than misread.
                            if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(
                                Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.
                                PropertyTags.PropertyId, properties[i][0].PropertyTag))
                            {
                                if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(
                                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.
                                    PropertyTags.PropertyType, properties[i][1].PropertyTag))
                                {
                                    if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(
                                        ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName,
                                        properties[i][2].PropertyTag))
                                    {
                                        // A usable tag is assembled from the attribute's stored
                                        // type value and id value; for example, type value T and
                                        // id value P give TPropertyTag(T, P).
                                        DS.TPropertyTag tag = new DS.TPropertyTag(properties[i][1].Value.GetiVal(), properties[i][0].Value.GetiVal());
                                        // Multivalued attributes are left out, so this cache holds
                                        // only single-valued attribute values.
                                        if (!Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMultivalue(tag))
                                        {
                                            result.Add(tag);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return result.ToArray();
            }
        }
        /// <summary>
        /// Matches each property against the two tags it tracks and ignores any other tag; the bool
        /// and string accessors assume the values carry those types.
        /// </summary>
        protected override void _DetectProperty(DS.ObjectProperty property)
        {
            if (PropertyTag.Equals(property.PropertyTag,
                Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Department_EDMS.
                SendIncomingForExecutionDocumentsForRegistration))
            {
                _SendForRegistrationIncomingForExecutionDocuments = property.Value.GetbVal();
            }
            if (PropertyTag.Equals(property.PropertyTag, ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName))
            {
                _Name = property.Value.GetstrVal();
            }
        }
        /// <summary>
        /// Loads the cached properties if needed, then returns _Name.
        /// </summary>
        public string Name
        {
            get
            {
                _DetectProperties();

                return _Name;
            }
        }
        /// <summary>
        /// This explicit interface implementation triggers property loading as a side effect before
        /// it returns ID.
        /// </summary>
        DS.OID IDepartment.ID
        {
            get
            {
                _DetectProperties();
                return this.ID;
            }
        }
        /// <summary>
        /// Each folder getter resolves one department attribute to an OID; when the attribute is
        /// absent, it throws a KeyNotFoundException that carries the given resource name as the
        /// folder's display name.
        /// </summary>
        public DS.OID OutboxFolder
        {
            get
            {
                return _GetFolderIDFromPropertyTag(
                    Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Department_EDMS.OutboxFolder,
                    Resources.OutboxFolder);
            }
        }
        public DS.OID InboxFolder
        {
            get
            {
                return _GetFolderIDFromPropertyTag(
                    Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Department_EDMS.InboxFolder,
                    Resources.InboxFolder);
            }
        }
        public DS.OID InternalFolder
        {
            get
            {
                return _GetFolderIDFromPropertyTag(
                    Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Department_EDMS.InternalFolder,
                    Resources.InternalFolder);
            }
        }
        public DS.OID CitizenRequestsFolder
        {
            get
            {
                return _GetFolderIDFromPropertyTag(
                    Schema.PropertyTags.Department_EDMS.CitizenRequestsFolder,
                    Resources.CitizenRequestsFolder);
            }
        }
        public DS.OID InboxFolderForRegistrationFolder
        {
            get
            {
                return _GetFolderIDFromPropertyTag(
                    Schema.PropertyTags.Department_EDMS.InboxFolderForRegistration,
                    Resources.InboxFolderForRegistration);
            }
        }
        /// <summary>
        /// The literal names here appear only in the error message when the tag has no value.
        /// </summary>
        public DS.OID ControllableControlFolder
        {
            get
            {
                return _GetFolderIDFromPropertyTag(
                    CONTROLLABLE_CONTROL_FOLDER_TAG, "Controllable Control");
            }
        }
        public DS.OID ControllableToControlFolder
        {
            get
            {
                return _GetFolderIDFromPropertyTag(
                    CONTROLLABLE_TO_CONTROL_FOLDER_TAG, "Controllable ToControl");
            }
        }
        public DS.OID ControllableTakenOffControlFolder
        {

            get
            {
                return _GetFolderIDFromPropertyTag(
                    CONTROLLABLE_TAKEN_OFF_CONTROL_FOLDER_TAG, "Controllable TakenOffControl");
            }
        }
        /// <summary>
        /// Reads LinkedEmployee with a separate request on every call instead of through the
        /// property cache.
        /// </summary>
        public DS.OID LinkedUser
        {
            get
            {
                PropertiesRequest request = new PropertiesRequest(this._ObjectID, this._Session.ObjectDataManager,
                    new DS.TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.LinkedEmployee.Tag });
                DS.ObjectProperty linkedEmployee = request[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Attributes.LinkedEmployee.Tag];
                return linkedEmployee.Value.GetoidVal();
            }
        }
        /// <summary>
        /// Each call reads LinkedUser again and then asks the messaging manager for that user's
        /// special inbox folder.
        /// </summary>
        public DS.OID LinkedUserInboxFolder
        {
            get { return _Session.MessagingManager.GetSpecialMessagingFolder(LinkedUser, ApplicationServer.Messaging.SpecialMessagingFolder.Inbox); }
        }
        public DS.OID IncomingToDepartmentOriginal
        {
            get
            {
                return _GetFolderIDFromPropertyTag(
                    Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Department_EDMS.IncomingToDepartment,
                    Resources.IncomingToDepartment);
            }
        }
        public DS.OID IncomingToDepartment
        {
            get
            {
                return _GetFolderIDFromPropertyTag(
                    Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.Department_EDMS.IncomingToDepartment,
                    Resources.IncomingToDepartment);
            }
        }
        /// <summary>
        /// The literal string is the folder name put into the error text when the tag has no value.
        /// </summary>
        public DS.OID NPAProjectsFolder
        {
            get
            {
                return _GetFolderIDFromPropertyTag(Schema.SEV.Integration.NPAProjectsFolder.Tag, "Проекти НПА");
            }
        }
        public DS.OID NPAProjectsFinishedFolder
        {
            get
            {
                return _GetFolderIDFromPropertyTag(Schema.SEV.Integration.NPAProjectsFinishedFolder.Tag, "Проекти НПА\\Завершені");
            }
        }
        /// <summary>
        /// Returns the department named by the CancelariaDepartment attribute; any exception during
        /// the lookup, not only a missing value, makes it fall back to this department's own ID.
        /// </summary>
        public DS.OID CancelariaDepartment
        {
            get
            {
                try
                {
                    return _GetSpecificObjectID(Schema.PropertyTags.Department_EDMS.CancelariaDepartment);
                }
                catch (Exception)
                {
                    return ID;
                }
            }
        }

        public DS.OID FromOthersDepartmentsFolder
        {
            get
            {
                return _GetFolderIDFromPropertyTag(Schema.PropertyTags.Department_EDMS.FromOtherDepartmentsFolder, Resources.FromOtherDepartmentsFolder);
            }
        }
        /// <summary>
        /// Resolves a department-settings attribute through the folder helper, so a missing value
        /// throws KeyNotFoundException just as the folder getters do.
        /// </summary>
        public DS.OID DepartmentToSearchForRelatedDocuments
        {
            get
            {
                return _GetFolderIDFromPropertyTag(Schema.ToNumber.DepartmentSettings.Attributes.DepartmentToSearchForRelatedDocuments.Tag, Resources.DepartmentToSearchForRelatedDocuments);
            }
        }

        #region IDiscardable Members

        private bool _Discarded = false;
        /// <summary>
        /// This class itself never sets the flag; RequestFreshObject reads it to decide whether to
        /// go back to the cache.
        /// </summary>
        public bool Discarded
        {
            get { return _Discarded; }
            set { _Discarded = value; }
        }

        #endregion
        #region IFreshAccess Members

        /// <summary>
        /// A discarded instance is replaced by the one the shared DepartmentsCache returns for the
        /// same ID; otherwise the method returns itself. Getting the cache requires it to exist
        /// already or _Session to be an administrator session.
        /// </summary>
        public object RequestFreshObject()
        {
            if (_Discarded)
            {
                return DepartmentsCache.GetCurrentInstance(_Session).GetDepartment(ID);
            }
            else
            {
                return this;
            }
        }
        /// <summary>
        /// Loads the cached properties if needed, and returns false when the attribute is absent.
        /// </summary>
        public bool SendIncomingForExecutionDocumentsForRegistration
        {
            get
            {
                _DetectProperties();
                return _SendForRegistrationIncomingForExecutionDocuments;
            }
        }

        #endregion


        /// <summary>
        /// Resolves through the folder helper, so an unset value throws KeyNotFoundException naming
        /// Resources.DefaultRegistrator.
        /// </summary>
        public DS.OID DefaultRegistrator
        {
            get { return _GetFolderIDFromPropertyTag(Schema.PropertyTags.Department_EDMS_Autoregistration.DefaultRegistrator, Resources.DefaultRegistrator); }
        }

        /// <summary>
        /// Maps each folder unique name to an attribute tag of the department category, then reads
        /// this department's object ID stored under each tag. It throws ArgumentNullException for a
        /// null array and for an empty one, and KeyNotFoundException when no tags come back at all.
        /// </summary>
        public DS.OID[] GetFolderIDsFromUniqueNames(params string[] folderUniqueNames)
        {
            if (folderUniqueNames == null || folderUniqueNames.Length == 0)
            {
                throw new ArgumentNullException("folderUniqueNames");
            }

            // The joined names are used only in trace messages.
            string namesStr;
            if (folderUniqueNames.Length == 1)
            {
                namesStr = folderUniqueNames[0];
            }
            else
            {
                namesStr = string.Join(";", folderUniqueNames);
            }
            TraceSources.Main.Instance.TraceInformation("Department.GetFolderIDsFromUniqueNames: " + namesStr);

            DS.TPropertyTag[] resultTags = _ObjectDataManagement.CategoriesManager.GetPropertyTags(
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID,
                folderUniqueNames, true);

            if (resultTags != null && resultTags.Length != 0)
            {
                DS.OID[] result = new DS.OID[folderUniqueNames.Length];
                for (int i = 0; i < resultTags.Length; i++)
                {
                    // Each slot is preset to Unspecified, so an invalid tag leaves that value in
                    // its place.
                    result[i] = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                    if (!PropertyTag.IsValid(resultTags[i]))
                    {
                        TraceSources.Main.Instance.TraceError(String.Format("Department.GetFolderIDsFromUniqueNames:  error resultTags[{0}]=={1}", i, DS.TPropertyTagExtensions.ToStringRepresentation(resultTags[i])));
                        continue;
                    }
                    // The value written to result[i] is traced below whatever the lookup produced.
                    this._TryGetSpecificObjectID(resultTags[i], out result[i]);

                    TraceSources.Main.Instance.TraceInformation("Department.GetFolderIDsFromUniqueNames: _TryGetSpecificObjectID for " + DS.TPropertyTagExtensions.ToStringRepresentation(resultTags[i]) + " returns " + DS.OIDExtensions.ToStringRepresentation(result[i]));
                }
                return result;
            }
            TraceSources.Main.Instance.TraceError("Department.GetFolderIDsFromUniqueNames: " + namesStr + " - resultTags empty");
            throw new KeyNotFoundException();
        }


        /// <summary>
        /// Wraps the plural method for a single name and turns an empty or Unspecified result into
        /// KeyNotFoundException, so callers get either a usable OID or an exception.
        /// </summary>
        public DS.OID GetFolderIDFromUniqueName(string folderUniqueName)
        {
            DS.OID result = this.GetFolderIDsFromUniqueNames(folderUniqueName)[0];
            if (Converters.OID.IsEmptyOrUnspecified(result))
            {
                throw new KeyNotFoundException();
            }

            return result;
        }

        /// <summary>
        /// Only KeyNotFoundException is translated. With a non-empty display name, it is replaced
        /// by one whose message is formatted from Resources.FolderWithNameByTagNotFound with the
        /// name, this department's ID and the inner message. With a null or empty name the original
        /// is rethrown, and all other exceptions pass through unchanged.
        /// </summary>
        protected DS.OID _GetFolderIDFromPropertyTag(
            DS.TPropertyTag propTag,
            string folderDisplayNameForError)
        {
            try
            {
                return _GetSpecificObjectID(propTag);
            }
            catch (KeyNotFoundException e)
            {
                if (!String.IsNullOrEmpty(folderDisplayNameForError))
                {
                    throw new KeyNotFoundException(
                        String.Format(
                            Resources.FolderWithNameByTagNotFound,
                            folderDisplayNameForError,
                            DS.OIDExtensions.ToStringRepresentation(ID),
                            e.Message));
                }
                throw;
            }
        }
        /// <summary>
        /// Lists the UserContainer children of the actors dictionary, keeping only objects whose
        /// category is Employee and whose Department attribute equals this department's ID. The
        /// query runs again on every read.
        /// </summary>
        public DS.OID[] Users
        {
            get
            {
                DS.OID[] restrictionObjects = new DS.OID[1];
                DS.TPropertyTag[] restrictionProperties = new DS.TPropertyTag[1];

                restrictionObjects[0] = ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID;
                restrictionProperties[0] = ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer;

                List<IRestrictionHelper> list = new List<IRestrictionHelper>();
                list.Add(new PropertyRestrictionHelper(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Category.OID, Converters.PropertyTag.RELOP_EQ));
                list.Add(new PropertyRestrictionHelper(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Employee.Attributes.Department.Tag, ID, Converters.PropertyTag.RELOP_EQ));
                return _ObjectDataManagement.GetChildren(restrictionObjects, restrictionProperties, new TableRestrictionHelper(Converters.PropertyTag.RES_AND, list.ToArray()).GetTableRestriction());
            }
        }

        /// <summary>
        /// There is nothing to release, so Dispose has no effect.
        /// </summary>
        public void Dispose()
        {

        }

    }
}
