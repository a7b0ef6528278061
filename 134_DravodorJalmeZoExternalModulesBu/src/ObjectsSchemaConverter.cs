/*
 * Converts objects stored under an older document-type schema into categories and attributes of a
 * newer one, and rebuilds the dictionary filter that lists document types. Convert runs a fixed
 * chain of private steps. It resolves categories and property tags by name, reads a stored
 * conversion version, unlocks objects, then turns document types, templates, folders, fields and
 * internal dictionaries into categories, attributes and retargeted references. After that it
 * retargets documents and templates, deletes replaced objects and the deprecated schema,
 * recategorizes dictionaries, writes the version and emits a log. The steps share instance
 * dictionaries: old-to-new OID maps, sets of OIDs to delete or move to a trash container, and
 * per-object log messages that are formatted only at the end. DeployObjects is a separate public
 * step that reshapes the dictionary hierarchy, using the existence flags read by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.IO;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using StreamCopy = Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy;
using SortOrderSet = DS.SortOrderSet;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Resources;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using System.Runtime.Remoting.Messaging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
using OID = DS.OID;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using Categories = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using VersionControl = Dravodor.JalmeZo.ApplicationServer.VersionControl;
using AccessControl = Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic
{
    /// <summary>
    /// Holds all the state of one conversion run in instance fields that nothing clears, so each
    /// run needs a fresh instance.
    /// </summary>
    internal class ObjectsSchemaConverter
    {
        /// <summary>
        /// Collects the log lines for one object. ObjectId is a format string whose {0} receives
        /// the object's own identifier text and whose {1} receives the identifier of
        /// AdditionalParameter when that is specified; see _WriteConvertationLog.
        /// </summary>
        private class ObjectMessagesInfo
        {
            public string ObjectId;
            /// <summary>
            /// Left unspecified, this makes _WriteConvertationLog format the header with a single
            /// argument, so a header that contains {1} must come with a real OID here.
            /// </summary>
            public OID AdditionalParameter = Objects.UnspecifiedObjectOID;
            /// <summary>
            /// Messages are appended in call order and concatenated without separators when the log
            /// is written.
            /// </summary>
            public List<ObjectMessage> Messages = new List<ObjectMessage>();

            public ObjectMessagesInfo(string objectId)
            {
                ObjectId = objectId;

                return;
            }

            public ObjectMessagesInfo(string objectId, OID parameter)
            {
                ObjectId = objectId;
                AdditionalParameter = parameter;

                return;
            }

            public ObjectMessagesInfo(string objectId, string message, params object[] parameters)
            {
                ObjectId = objectId;

                Messages.Add(new ObjectMessage(message, parameters));

                return;
            }

            /// <summary>
            /// Sets both the header and the extra OID and starts the list with one message. The
            /// other constructors differ only in which of these parts they fill.
            /// </summary>
            public ObjectMessagesInfo(string objectId, OID objectIdParameter, string message, params object[] parameters)
            {
                ObjectId = objectId;
                AdditionalParameter = objectIdParameter;

                Messages.Add(new ObjectMessage(message, parameters));

                return;
            }

            /// <summary>
            /// One deferred log message. Its formatting waits until the end because OID parameters
            /// are turned into display-name text only after all names are known.
            /// </summary>
            public struct ObjectMessage
            {
                public string Format;
                /// <summary>
                /// An empty array means Format is appended verbatim, without string.Format, so
                /// escaped braces in such a format stay doubled.
                /// </summary>
                public object[] Parameters;

                public ObjectMessage(string format, object[] parameters)
                {
                    Format = format;
                    Parameters = parameters;

                    return;
                }
            }
        }

        /// <summary>
        /// Session whose ObjectDataManager, CategoryManager and CategoryDeployer perform every read
        /// and write of this class.
        /// </summary>
        private SessionHolder _SSH;

        /// <summary>
        /// Filled once by the constructor. _DocumentTypesDictionaryFilterExists is later cleared by
        /// _CompleteDeployObjects whenever it deletes the filter, which makes that method recreate
        /// it.
        /// </summary>
        private bool _DocumentTypesDictionaryExists;
        private bool _DocumentTypesDictionaryFilterExists;
        private bool _FieldsDictionaryExists;
        private bool _CommonObjectsExists;

        /// <summary>
        /// Filled by position in _Initialize, which Convert runs first. Every later step relies on
        /// these values.
        /// </summary>
        private OID _DocumentCategoryOID;
        private OID _DocumentTypeCategoryOID;
        private OID _DocumentTypesDictionaryCategoryOID;
        private OID _DocumentTemplateCategoryOID;
        private OID _FieldCategoryOID;
        private OID _MAPICategoryOID;
        private OID _FolderCategoryOID;
        private OID _CommonObjectsCategoryOID;

        /// <summary>
        /// Assigned only when the category lookup returns exactly one tag. Otherwise it keeps its
        /// default value, which _GetInternalDictionaryOIDs tests with IsEmpty and IsContainerTag
        /// before using it.
        /// </summary>
        private TPropertyTag _InternalDictionaryHierarchyTag;
        /// <summary>
        /// The default container tag of the document-type category. It becomes the container tag of
        /// every category created for a converted document type.
        /// </summary>
        private TPropertyTag _DocumentHierarchyTag;
        private TPropertyTag _DocumentTypeHierarchyTag;

        private TPropertyTag _DocumentTypeSubdocumentsVisibleTag;
        private TPropertyTag _DocumentTypeRegistrationEnabledTag;
        private TPropertyTag _DocumentTypeSearchPriorityTag;
        private TPropertyTag _DocumentTypeScriptBodyTag;
        private TPropertyTag _DocumentTypeTemplatesHierarchyTag;
        private TPropertyTag _DocumentTypeFieldsHierarchyTag;

        private TPropertyTag _DocumentTypeFieldsCardSettingsSwitchTag;
        private TPropertyTag _DocumentTypePublicFieldsCardSettingsTag;
        private TPropertyTag _DocumentTypePersonalFieldsCardSettingsTag;

        private TPropertyTag _DocumentTemplateIDTag;
        private TPropertyTag _DocumentTemplateBodyTag;
        private TPropertyTag _DocumentTemplateDocumentTypeTag;

        private TPropertyTag _FolderDocumentTypesTag;

        /// <summary>
        /// Null until _ConvertDocumentTypes gets past its early returns. It then maps each message
        /// class string, which may be empty, to the new category created for that type.
        /// _ConvertFolders, _CreateFields and _ConvertDocumentsAndTemplates resolve classes through
        /// it.
        /// </summary>
        private Dictionary<string, OID> _MessageClassToOIDMap;

        /// <summary>
        /// Old document-type or internal-dictionary object OID mapped to the category that replaces
        /// it. Fields use it to redirect their view categories to the new categories.
        /// </summary>
        private Dictionary<OID, OID> _OldOIDToNewOIDMap = new Dictionary<OID, OID>(Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Used as a set, with null values. Conversion adds the old objects it replaces,
        /// _CreateFields takes a container back out when one of its fields fails, and
        /// _DeleteUselessObjects deletes whatever is left in one call.
        /// </summary>
        private Dictionary<OID, Object> _OIDsToDelete = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Set of old document types, and containers of failed fields, that are kept instead of
        /// deleted. _DeleteUselessObjects moves them into a newly created container.
        /// </summary>
        private Dictionary<OID, Object> _OIDsToMoveToTrash = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Keys are tags whose Type has been set to 0, so a lookup must zero the type as well, as
        /// _GetFieldUniqueNameByTag does.
        /// </summary>
        private Dictionary<TPropertyTag, string> _FieldTagToUniqueNames = new Dictionary<TPropertyTag, string>(Converters.PropertyTag.EqualityComparer.Instance);
        /// <summary>
        /// Folder OID mapped to the category of the last recognized message class in that folder's
        /// list. ObjectReference fields take their view category from it.
        /// </summary>
        private Dictionary<OID, OID> _FolderOIDsToViewCategoryOIDs = new Dictionary<OID, OID>(Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// Stays 0 until read. A value of 1 or more means a previous run completed, and then
        /// _UnlockAllObjects, _ConvertDocumentTypes and _ConvertDocumentsAndTemplates return at
        /// once.
        /// </summary>
        private int _ConvertationVersion;
        /// <summary>
        /// Fixed OID of the object that stores the conversion version under the service
        /// dictionaries.
        /// </summary>
        private OID _ConvertationVersionOID = Converters.OID.FromString("000000001C37ADA6782047262367FECBDEADDF01");
        private OID _ConvertationVersionCategoryOID;
        /// <summary>
        /// _Initialize overwrites this tag with the one found by the name "Version" before any read
        /// or write. Both the read and the write throw if the resolved tag is invalid.
        /// </summary>
        private TPropertyTag _ConvertationVersionTag = new TPropertyTag(0x3, 0x7b);

        /// <summary>
        /// A stored filter whose Version property is below this number is deleted and rebuilt. For
        /// example, a stored 0 is less than 1, so the filter is recreated and then stamped with 1.
        /// </summary>
        private const int DOCUMENTS_TYPES_DICTIONARY_FILTER_VERSION = 1;
        /// <summary>
        /// One entry per logged object, filled by _AddObjectLogMessage and rendered by
        /// _WriteConvertationLog.
        /// </summary>
        private Dictionary<OID, ObjectMessagesInfo> _OIDToObjectMessageInfos = new Dictionary<OID, ObjectMessagesInfo>(Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Display names read while converting. _GetObjectId prefers them when it renders OIDs in
        /// the log.
        /// </summary>
        private Dictionary<OID, string> _OIDToDisplayNames = new Dictionary<OID, string>(Converters.OID.EqualityComparer.Instance);
        /// <summary>
        /// Set of OIDs whose display names are not known yet. Their names are read in one batch in
        /// _WriteConvertationLog, but only if any log messages exist.
        /// </summary>
        private Dictionary<OID, string> _OIDToLazyGetDisplayNames = new Dictionary<OID, string>(Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// Passes the unspecified OID as the extra parameter, so this object's log header is
        /// formatted with one argument.
        /// </summary>
        private void _AddObjectLogMessage(OID oid, string objectId, string message, params object[] parameters)
        {
            _AddObjectLogMessage(oid, objectId, Objects.UnspecifiedObjectOID, message, parameters);

            return;
        }

        /// <summary>
        /// The first call for an OID fixes that object's header and extra parameter. Later calls
        /// for the same OID only append a message, and their objectId and objectIdParamter are
        /// ignored.
        /// </summary>
        private void _AddObjectLogMessage(OID oid, string objectId, OID objectIdParamter, string message, params object[] parameters)
        {
            ObjectMessagesInfo messagesInfo;

            if (!_OIDToObjectMessageInfos.TryGetValue(oid, out messagesInfo))
            {
                _OIDToObjectMessageInfos[oid] = messagesInfo = new ObjectMessagesInfo(objectId, objectIdParamter);
            }

            messagesInfo.Messages.Add(new ObjectMessagesInfo.ObjectMessage(message, parameters));

            return;
        }

        /// <summary>
        /// Asks for the existence of four fixed objects in one batch. The result is positional, so
        /// the flags below must follow the order of the array.
        /// </summary>
        public ObjectsSchemaConverter(SessionHolder serverSessionHolder)
        {
            _SSH = serverSessionHolder;

            bool[] existance = _SSH.ObjectDataManager.GetExistance(new OID[] {
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DocumentTypesDictionaryOID,
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DocumentTypesDictionaryFilterOID,
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.FieldsDictionaryOID,
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.CommonObjectsOID
            });

            _DocumentTypesDictionaryExists = existance[0];
            _DocumentTypesDictionaryFilterExists = existance[1];
            _FieldsDictionaryExists = existance[2];
            _CommonObjectsExists = existance[3];

            return;
        }

        /// <summary>
        /// The order matters. _Initialize supplies the tags and categories every later step uses,
        /// and _ConvertDocumentTypes builds the message-class map that
        /// _ConvertDocumentsAndTemplates needs. Deletion follows all conversions because the
        /// conversions read the old objects. The version is written near the end, so an exception
        /// in an earlier step leaves the stored version unchanged.
        /// </summary>
        public void Convert()
        {
            using (ExecutionTimeTrace trace = new ExecutionTimeTrace("ObjectsSchemaDeployer.Deploy"))
            {
                try
                {
                    _Initialize();

                    _ReadConvertationVersion();

                    _UnlockAllObjects();

                    _ConvertDocumentTypes();

                    _ConvertDocumentsAndTemplates();

                    _DeleteUselessObjects();

                    _CompleteDeployObjects();

                    _WriteConvertationVersion();

                    _WriteConvertationLog();
                }
                catch (Exception ex)
                {
                    // The full exception text goes to the trace, and `throw;` then rethrows the
                    // exception with its original stack trace.
                    trace.WriteLine(ex.ToString());

                    throw;
                }
            }
        }

        /// <summary>
        /// Takes three parallel arrays. An object is moved to its new category when its current
        /// category is unspecified or equals the expected old one. An object already placed in some
        /// other category is left as it is.
        /// </summary>
        private void _ValidateObjectCategories(OID[] objectOIDs, OID[] oldCategoryOIDs, OID[] newCategoryOIDs)
        {
            OID[] categoryOIDs = _SSH.ObjectDataManager.CategoriesManager.GetObjectsCategory(objectOIDs);
            List<OID> recategorizeOIDs = new List<OID>(objectOIDs.Length);
            List<OID> newCategories = new List<OID>(objectOIDs.Length);

            for (int i = 0; i < categoryOIDs.Length; ++i)
            {
                if (Converters.OID.IsUnspecified(categoryOIDs[i]) ||
                    Converters.OID.Equals(categoryOIDs[i], oldCategoryOIDs[i]))
                {
                    recategorizeOIDs.Add(objectOIDs[i]);
                    newCategories.Add(newCategoryOIDs[i]);
                }
            }

            // The category change is skipped when no object qualified.
            if (recategorizeOIDs.Count != 0)
            {
                _SSH.CategoryManager.SetObjectCategories(recategorizeOIDs.ToArray(), newCategories.ToArray());
            }

            return;
        }

        /// <summary>
        /// Заменяет категории у документов на те, которые должны быть при новой схеме
        /// </summary>
        private void _CompleteDeployObjects()
        {
            // Both dictionaries were created with the generic object category (see DeployObjects)
            // and are moved to their specific categories here. An object that already has another
            // category keeps it.
            _ValidateObjectCategories(new OID[] 
            { 
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DocumentTypesDictionaryOID, 
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.CommonObjectsOID
            },
            new OID[] 
            {
                Categories.Schema.Categories.CategoryObjectOID,
                Categories.Schema.Categories.CategoryObjectOID
            },
            new OID[] 
            {
                _DocumentTypesDictionaryCategoryOID,
                _CommonObjectsCategoryOID
            });

            // Reads the Version property of the dictionary filter. A null result skips the version
            // check altogether.
            ObjectProperty[] convertTag = _SSH.ObjectDataManager.GetProperties(
                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DocumentTypesDictionaryFilterOID,
                new TPropertyTag[] { VersionControl.Schema.PropertyTags.Version });

            if (convertTag != null)
            {
                bool update = false;

                // A returned tag other than Version means the property is missing, and the filter
                // is then treated as outdated.
                if (TPropertyTagExtensions.IsEquals(
                    convertTag[0].PropertyTag,
                    VersionControl.Schema.PropertyTags.Version))
                {
                    // For example, a stored 0 is below the current 1, so the filter is rebuilt. A
                    // stored 1 or higher keeps it.
                    if (convertTag[0].Value.GetlVal() < DOCUMENTS_TYPES_DICTIONARY_FILTER_VERSION)
                    {
                        update = true;
                    }
                }
                else
                {
                    update = true;
                }

                if (update)
                {
                    _SSH.ObjectDataManager.DeleteObjects(new OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DocumentTypesDictionaryFilterOID });

                    // Clearing the flag makes the block at the end of this method recreate the
                    // filter.
                    _DocumentTypesDictionaryFilterExists = false;
                }
            }

            // A filter with a current version is still checked for its shape. Its container tag
            // must be the document-type hierarchy tag, and its sources must include the categories
            // storage without processing children. Any mismatch deletes it so it is rebuilt.
            if (_DocumentTypesDictionaryFilterExists)
            {
                FilterInfo filterInfo = _SSH.ObjectDataManager.VirtualContainersManager.GetFilterInfo(
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DocumentTypesDictionaryFilterOID);

                if (!PropertyTag.Equals(filterInfo.ContainerTag, _DocumentTypeHierarchyTag))
                {
                    _DocumentTypesDictionaryFilterExists = false;
                }
                else
                {
                    bool processedCategories = false;

                    // A matching source with ProcessChildren set invalidates the filter, and a
                    // later source cannot set the flag back.
                    foreach (FilterSource source in filterInfo.Sources)
                    {
                        if (Converters.OID.Equals(Categories.Schema.Objects.CategoriesStorageOID, source.SourceOID))
                        {
                            processedCategories = true;
                            if (source.ProcessChildren)
                            {
                                _DocumentTypesDictionaryFilterExists = false;
                            }
                        }
                    }

                    if (!processedCategories)
                    {
                        _DocumentTypesDictionaryFilterExists = false;
                    }
                }

                if (!_DocumentTypesDictionaryFilterExists)
                {
                    _SSH.ObjectDataManager.DeleteObjects(new OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DocumentTypesDictionaryFilterOID });
                }
            }

            if (!_DocumentTypesDictionaryFilterExists)
            {
                // A single OR clause selects objects whose ObjectCategoryOID equals
                // Schema.DocumentType.Category.OID. The filter reads the categories storage
                // without children and shows the result under the document types dictionary
                // through the document-type hierarchy tag.
                TableRestrictionHelper restriction = new TableRestrictionHelper(
                    DS.resOR.ConstVal,
                    new IRestrictionHelper[] 
                    {
                        new PropertyRestrictionHelper(
                            PropertyTags.ObjectCategoryOID,
                            Schema.DocumentType.Category.OID,
                            DS.relopEQ.ConstVal)
                    });

                _SSH.ObjectDataManager.VirtualContainersManager.CreateFilter(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DocumentTypesDictionaryOID,
                    new FilterInfo(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DocumentTypesDictionaryFilterOID, Resource.DocumentTypesFilterName, _DocumentTypeHierarchyTag,
                        new RestrictionContent(RestrictionContent.RestrictionFormat.Table, restriction.GetTableRestriction()), new FilterSource[] { new FilterSource(Categories.Schema.Objects.CategoriesStorageOID, false) }));

                // The version is stamped on the new filter so that the next run's check keeps it.
                ObjectProperty filterVersionProperty = ObjectPropertyBuilder.Create(DOCUMENTS_TYPES_DICTIONARY_FILTER_VERSION, VersionControl.Schema.PropertyTags.Version);
                _SSH.ObjectDataManager.SetProperties(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DocumentTypesDictionaryFilterOID, new ObjectProperty[] { filterVersionProperty });
            }

            return;
        }

        /// <summary>
        /// Переносит (и поэтому для JalmeZo 2.5 и JalmeZo 2.6 это можно запускать только раз) справочник типов документов
        /// и общие объекты в справочники и переименовывает
        /// </summary>
        public void DeployObjects()
        {
            // Moves the service dictionaries object from the system dictionaries to the root
            // through the object hierarchy tag. The arrays are parallel: source parents, their
            // tags, destination parents, their tags, and the children to move for each pair.
            _SSH.ObjectDataManager.MoveChildren(
                new OID[] { Objects.SystemDictionariesOID },
                new TPropertyTag[] { PropertyTags.ObjectHierarchy },
                new OID[] { Objects.RootObjectOID },
                new TPropertyTag[] { PropertyTags.ObjectHierarchy },
                new OID[][] { new OID[] { Objects.ServiceDictionariesOID } });

            // Unlinks the actors dictionary from the service dictionaries.
            _SSH.ObjectDataManager.RemoveChildren(
                new OID[] { Objects.ServiceDictionariesOID },
                new TPropertyTag[][] { new TPropertyTag[] { PropertyTags.ObjectHierarchy } },
                new OID[][][] { new OID[][] { new OID[] { AccessControl.Schema.Objects.ActorsDictionaryOID } } });

            // An existing document types dictionary is linked under the service dictionaries
            // before it is unlinked from the system dictionaries.
            if (_DocumentTypesDictionaryExists)
            {
                _SSH.ObjectDataManager.AddChildren(new OID[] { Objects.ServiceDictionariesOID },
                    new TPropertyTag[][] { new TPropertyTag[] { PropertyTags.ObjectHierarchy } },
                    new OID[][][] { new OID[][] { new OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DocumentTypesDictionaryOID } } });

                _SSH.ObjectDataManager.RemoveChildren(
                    new OID[] { Objects.SystemDictionariesOID },
                    new TPropertyTag[][] { new TPropertyTag[] { PropertyTags.ObjectHierarchy } },
                    new OID[][][] { new OID[][] { new OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DocumentTypesDictionaryOID } } });
            }

            // A missing dictionary is created with its fixed OID and a display name directly under
            // the service dictionaries.
            if (!_DocumentTypesDictionaryExists)
            {
                _SSH.ObjectDataManager.CreateObjectWithOID(
                    Objects.ServiceDictionariesOID,
                    PropertyTags.ObjectHierarchy,
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DocumentTypesDictionaryOID,
                    new ObjectProperty[] {
                        ObjectPropertyBuilder.Create(Resource.DocumentTypes, PropertyTags.DisplayName),
                    });
            }

            // The validator is given the expected common objects object: a child of the root with
            // the generic object category and a display name. EqualityOrInheritance accepts an
            // existing object whose category equals or derives from that category.
            // _CompleteDeployObjects later replaces this generic category with the specific one.
            using (IValidator validator = _SSH.ObjectDataManager.CreateDataValidator())
            {
                validator.CategoryValidationMode = CategoryValidationMode.EqualityOrInheritance;
                validator.PropertiesValidationMode = PropertiesValidationMode.AtObjectCreation;

                validator.AddValidatableObjects(new ObjectData[] { 
                    new ObjectData(
                        Objects.RootObjectOID,
                        PropertyTags.ObjectHierarchy,
                        Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.CommonObjectsOID,
                        Categories.Schema.Categories.CategoryObjectOID,
                        new ObjectProperty[] {
                            ObjectPropertyBuilder.Create(Resource.CommonObjectsDisplayName, PropertyTags.DisplayName) 
                        })
                });

                validator.Validate();
            }

            return;
        }

        /// <summary>
        /// Важно разделить. Сначала удаляем объекты (в том числе и программным способом), и только потом
        /// удаляем старую схему. Потому что при удалении объектов бухгалтерия может запрашивать имена полей
        /// </summary>
        private void _DeleteUselessObjects()
        {
            // The fields dictionary is deleted only if it existed when the constructor ran.
            if (_FieldsDictionaryExists)
            {
                _OIDsToDelete[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.FieldsDictionaryOID] = null;
            }

            // A single batched delete covers everything collected during conversion: old document
            // types, old fields, internal dictionaries and their meta-container.
            if (_OIDsToDelete.Count != 0)
            {
                _SSH.ObjectDataManager.DeleteObjects(Sets.GetKeyArray(_OIDsToDelete));
            }

            // The manifest resource name must match the full name of the embedded file, because
            // GetManifestResourceStream returns null for an unknown name. The same base name is
            // used to open the resource manager that goes with it.
            using (StreamEx reader = new StreamExWrapper(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.DeprecatedSchema.xml")))
            {
                TraceSources.Main.Instance.TraceVerbose(Resource.DeletingUnusedSchema);

                using (ResourceManager resourceManager = new ResourceManager("Dravodor.JalmeZo.ExternalModules.BusinessLogic.DeprecatedSchema",
                    System.Reflection.Assembly.GetExecutingAssembly()))
                {
                    // The deprecated schema is imported with the third argument false. The
                    // existing comment above explains why this comes after the objects are
                    // deleted.
                    _SSH.CategoryDeployer.Import(reader, resourceManager, false);
                }

                TraceSources.Main.Instance.TraceVerbose(Resource.DeletingUnusedSchemaOver);
            }

            // A new container under the service dictionaries is created on each run that has
            // unconverted types. Those types are then moved into it from the document types
            // dictionary through the document-type hierarchy tag.
            if (_OIDsToMoveToTrash.Count != 0)
            {
                OID logObjectsContainer = _SSH.ObjectDataManager.CreateObject(Objects.ServiceDictionariesOID,
                    PropertyTags.ObjectHierarchy,
                    new ObjectProperty[] { ObjectPropertyBuilder.Create(Resource.ObjectsNotconvertingByBusinesslogic, PropertyTags.DisplayName) });

                _SSH.ObjectDataManager.MoveChildren(new OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DocumentTypesDictionaryOID },
                    new TPropertyTag[] { _DocumentTypeHierarchyTag },
                    new OID[] { logObjectsContainer }, new TPropertyTag[] { PropertyTags.ObjectHierarchy },
                    new OID[][] { Sets.GetKeyArray(_OIDsToMoveToTrash) });
            }

            return;
        }

        /// <summary>
        /// Makes sure a version-holder object with the version category is described to the
        /// validator, then reads its version. If the first result flag is false,
        /// _ConvertationVersion keeps its initial 0 and the conversions run.
        /// </summary>
        private void _ReadConvertationVersion()
        {
            if (!PropertyTag.IsValid(_ConvertationVersionTag))
            {
                throw new ApplicationException(Resource.CategoryVersionIsInvalidOrNotFound);
            }

            using (IValidator validator = _SSH.ObjectDataManager.CreateDataValidator())
            {
                validator.CategoryValidationMode = CategoryValidationMode.EqualityOrInheritance;
                validator.PropertiesValidationMode = PropertiesValidationMode.AtObjectCreation;

                validator.AddValidatableObjects(new ObjectData[] {
                    new ObjectData(
                        Objects.ServiceDictionariesOID,
                        PropertyTags.ObjectHierarchy,
                        _ConvertationVersionOID,
                        _ConvertationVersionCategoryOID,
                        new ObjectProperty[] {
                            ObjectPropertyBuilder.Create(Resource.BusinessObjectsConvertation, PropertyTags.DisplayName)
                        })
                });

                if (validator.ValidateWithObjectCreationResults()[0])
                {
                    ObjectProperty convertationVersion = _SSH.ObjectDataManager.GetProperties(
                        _ConvertationVersionOID, new TPropertyTag[] { _ConvertationVersionTag })[0];

                    // A missing property comes back under a different tag, and that case counts as
                    // version 0.
                    if (!PropertyTag.Equals(convertationVersion.PropertyTag, _ConvertationVersionTag))
                    {
                        _ConvertationVersion = 0;
                    }
                    else
                    {
                        _ConvertationVersion = convertationVersion.Value.GetlVal();
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Always writes 1, whatever version was read, so every later run skips the one-time
        /// conversion steps.
        /// </summary>
        private void _WriteConvertationVersion()
        {
            if (!PropertyTag.IsValid(_ConvertationVersionTag))
            {
                throw new ApplicationException(Resource.CategoryVersionIsInvalidOrNotFound);
            }

            _ConvertationVersion = 1;

            _SSH.ObjectDataManager.SetProperties(
                _ConvertationVersionOID,
                new ObjectProperty[] { ObjectPropertyBuilder.Create(_ConvertationVersion, _ConvertationVersionTag) });

            return;
        }

        /// <summary>
        /// Runs only before the first conversion. GetLockObjectsInfo returns the locked objects
        /// together with their users, and only the objects are passed on to be unlocked.
        /// </summary>
        private void _UnlockAllObjects()
        {
            if (_ConvertationVersion >= 1)
            {
                return;
            }

            OID[] objectsToUnlock, userToUnlock;

            _SSH.ObjectDataManager.GetLockObjectsInfo(out objectsToUnlock, out userToUnlock);

            if (objectsToUnlock.Length != 0)
            {
                _SSH.ObjectDataManager.UnlockObjects(objectsToUnlock);
            }

            return;
        }

        /// <summary>
        /// FindCategories returns one OID per name in the same order, so the names and the index++
        /// assignments below must stay in step.
        /// </summary>
        private void _Initialize()
        {
            OID[] categoryOIDs = _SSH.ObjectDataManager.CategoriesManager.FindCategories(
                new string[] { 
                "JalmeZo.Business logic.Document type dictionary", 
                "JalmeZo.Business logic.Document", 
                "JalmeZo.Business logic.Document type", 
                "JalmeZo.Business logic.Document template", 
                "JalmeZo.Business logic.Document type field", 
                "Метасправочник внутренних справочников",
                "MAPI.00020329-0000-0000-C000-000000000046",
                "JalmeZo.Business logic.Folder",
                "JalmeZo.Business logic.Business objects convertation version",
                "JalmeZo.Business logic.Common objects"
            });

            int index = 0;

            _DocumentTypesDictionaryCategoryOID = categoryOIDs[index++];
            _DocumentCategoryOID = categoryOIDs[index++];
            _DocumentTypeCategoryOID = categoryOIDs[index++];
            _DocumentTemplateCategoryOID = categoryOIDs[index++];
            _FieldCategoryOID = categoryOIDs[index++];

            // The sixth result, the meta-dictionary category, goes to the local mapiOID and is
            // used only to look up the internal-dictionary hierarchy tag. The seventh result goes
            // to _MAPICategoryOID.
            OID mapiOID = categoryOIDs[index++];
            _MAPICategoryOID = categoryOIDs[index++];
            _FolderCategoryOID = categoryOIDs[index++];
            _ConvertationVersionCategoryOID = categoryOIDs[index++];
            _CommonObjectsCategoryOID = categoryOIDs[index++];

            // Each inner name array belongs to the category at the same position, and
            // properties[i][j] is the tag for name j of category i. The nine document-type names
            // must keep the order of the assignments that follow.
            TPropertyTag[][] properties = _SSH.CategoryManager.GetPropertyTags(new OID[] {
                _DocumentTypesDictionaryCategoryOID,
                _DocumentTypeCategoryOID,
                _DocumentTemplateCategoryOID,
                mapiOID,
                _FolderCategoryOID,
                _ConvertationVersionCategoryOID
            }, new string[][] { 
                new string[] { "Document types" },
                new string[] {
                    "Show attachments", 
                    "Registration enabled", 
                    "Search priority", 
                    "Script body", 
                    "Templates", 
                    "Fields",
                    "Fields card settings switch",
                    "Public fields card settings",
                    "Personal fields card settings"
                },
                new string[] {
                    "Identifier", 
                    "Body",
                    "Document type"
                },
                new string[] { "Метасправочник внутренних справочников.Внутренний справочник" },
                new string[] { "Document types available to create" },
                new string[] { "Version" }
            }, false);

            _DocumentTypeHierarchyTag = properties[0][0];
            _DocumentTypeSubdocumentsVisibleTag = properties[1][0];
            _DocumentTypeRegistrationEnabledTag = properties[1][1];
            _DocumentTypeSearchPriorityTag = properties[1][2];
            _DocumentTypeScriptBodyTag = properties[1][3];
            _DocumentTypeTemplatesHierarchyTag = properties[1][4];
            _DocumentTypeFieldsHierarchyTag = properties[1][5];
            _DocumentTypeFieldsCardSettingsSwitchTag = properties[1][6];
            _DocumentTypePublicFieldsCardSettingsTag = properties[1][7];
            _DocumentTypePersonalFieldsCardSettingsTag = properties[1][8];

            _DocumentTemplateIDTag = properties[2][0];
            _DocumentTemplateBodyTag = properties[2][1];
            _DocumentTemplateDocumentTypeTag = properties[2][2];

            // The meta-dictionary category or its tag may be missing. In that case the tag is left
            // unassigned and internal dictionaries are not converted.
            if (properties[3] != null && properties[3].Length == 1)
            {
                _InternalDictionaryHierarchyTag = properties[3][0];
            }

            _FolderDocumentTypesTag = properties[4][0];

            _ConvertationVersionTag = properties[5][0];

            // Reads only the DefaultCategoryContainer field of the document-type category
            // description.
            _DocumentHierarchyTag = _SSH.CategoryManager.GetCategoryDescriptions(new OID[] { _DocumentTypeCategoryOID },
                CategoryDescription.Fields.DefaultCategoryContainer, AttributeDescription.Fields.None, false)[0].DefaultCategoryContainer;

            return;
        }

        /// <summary>
        /// Конвертирует старую схему документов (_DEPRECATED_) в новую
        /// </summary>
        private void _ConvertDocumentTypes()
        {
            // Runs only before the first conversion and only while the document types dictionary
            // exists. Otherwise _MessageClassToOIDMap stays null and the document and template
            // step does nothing.
            if (_ConvertationVersion >= 1)
            {
                return;
            }

            if (!_SSH.ObjectDataManager.GetExistance(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DocumentTypesDictionaryOID))
            {
                return;
            }

            TraceSources.Main.Instance.TraceVerbose(Resource.DocumentTypesConvertation);

            // Builds the unique-name map from the attributes of the MAPI category, with each tag's
            // Type set to 0. A name starting with "{" is used only when no other name shares the
            // tag. For example, with "{x}" and "Subject" on the same tag id the map keeps
            // "Subject", and with only "{x}" it keeps "{x}".
            OID[] fieldOIDs = _SSH.CategoryManager.GetAttributes(_MAPICategoryOID, false);

            if (fieldOIDs.Length != 0)
            {
                AttributeDescription[] attributeDescriptions = _SSH.CategoryManager.GetAttributeDescriptions(fieldOIDs,
                    AttributeDescription.Fields.Name | AttributeDescription.Fields.Tag);

                Dictionary<TPropertyTag, string> fieldTagToStandardName = new Dictionary<TPropertyTag, string>(PropertyTag.EqualityComparer.Instance);

                for (int i = 0; i < attributeDescriptions.Length; ++i)
                {
                    if (attributeDescriptions[i].Name != null && !PropertyTag.IsEmpty(attributeDescriptions[i].Tag))
                    {
                        attributeDescriptions[i].Tag.Type = 0;

                        if (attributeDescriptions[i].Name.StartsWith("{"))
                        {
                            fieldTagToStandardName[attributeDescriptions[i].Tag] = attributeDescriptions[i].Name;
                        }
                        else
                        {
                            _FieldTagToUniqueNames[attributeDescriptions[i].Tag] = attributeDescriptions[i].Name;
                        }
                    }
                }

                foreach (KeyValuePair<TPropertyTag, string> pair in fieldTagToStandardName)
                {
                    if (!_FieldTagToUniqueNames.ContainsKey(pair.Key))
                    {
                        _FieldTagToUniqueNames[pair.Key] = pair.Value;
                    }
                }
            }

            // Lists the dictionary's children through the document-type hierarchy tag, but
            // excludes children whose parent is the categories storage. That leaves out the
            // categories which the filter shows inside the same dictionary.
            OID[] documentTypeOIDs = _SSH.ObjectDataManager.GetChildren(new OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Objects.DocumentTypesDictionaryOID },
                new TPropertyTag[] { _DocumentTypeHierarchyTag },
                new TableRestrictionHelper(DS.resOR.ConstVal,
                    new IRestrictionHelper[] {
                        new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ParentObjectOID, Categories.Schema.Objects.CategoriesStorageOID, DS.relopNE.ConstVal)
                    }).GetTableRestriction());

            if (documentTypeOIDs.Length != 0)
            {
                // Positions in this sample are used as fixed indices below: 0 name, 1 message
                // class, 2 to 5 simple settings, 6 templates and 7 fields.
                TPropertyTag[] documentTypeSample = new TPropertyTag[] 
                { 
                    PropertyTags.DisplayName,
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PropertyTags.MessageClassTag,
                    _DocumentTypeSubdocumentsVisibleTag, 
                    _DocumentTypeRegistrationEnabledTag, 
                    _DocumentTypeSearchPriorityTag, 
                    _DocumentTypeScriptBodyTag,
                    _DocumentTypeTemplatesHierarchyTag,
                    _DocumentTypeFieldsHierarchyTag
                };

                ObjectProperty[][] documentTypes = _SSH.ObjectDataManager.GetProperties(documentTypeOIDs, documentTypeSample);

                List<ObjectProperty[]> documentTypePropertiesUpdate = new List<ObjectProperty[]>(documentTypeOIDs.Length);
                List<OID> templateOIDs = new List<OID>();
                List<OID> newDocumentTypeOIDsForTemplates = new List<OID>();
                List<OID[]> templateOIDsForEachDocumentType = new List<OID[]>();
                List<OID> newDocumentTypeOIDs = new List<OID>(documentTypeOIDs.Length);
                List<int> convertedDocumentTypeIndices = new List<int>(documentTypeOIDs.Length);
                Dictionary<OID, int> fieldOIDsToIndices = new Dictionary<OID, int>(Converters.OID.EqualityComparer.Instance);

                string[] displayNames = new string[documentTypeOIDs.Length];
                string[] designationNames = new string[documentTypeOIDs.Length];

                // First pass over the types. Only types that have a message class get names. A
                // type without a display name gets a generated name and a log entry. The
                // designation name is the message class, or the display name when the class is an
                // empty string.
                for (int i = 0; i < documentTypeOIDs.Length; ++i)
                {
                    if (documentTypes[i] != null && PropertyTag.Equals(documentTypes[i][1].PropertyTag, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PropertyTags.MessageClassTag))
                    {
                        string messageClass = documentTypes[i][1].Value.GetstrVal();

                        if (PropertyTag.Equals(documentTypes[i][0].PropertyTag, PropertyTags.DisplayName))
                        {
                            displayNames[i] = documentTypes[i][0].Value.GetstrVal();
                            _OIDToDisplayNames[documentTypeOIDs[i]] = displayNames[i];
                        }
                        else
                        {
                            displayNames[i] = string.Format(Resource.AnyDocumentTypeName, messageClass);
                            _AddObjectLogMessage(documentTypeOIDs[i], Resource.DocumentType, Resource.WithoutNameWillBeCalled, displayNames[i]);
                        }

                        designationNames[i] = messageClass.Length != 0 ? messageClass : displayNames[i];
                    }
                }

                // The result is parallel to designationNames. A non-empty entry means a category
                // with that name already exists.
                OID[] foundDesignationNameOIDs = _SSH.CategoryManager.FindCategories(designationNames);

                _MessageClassToOIDMap = new Dictionary<string, OID>(documentTypeOIDs.Length);

                List<OID> documentTypeSourceOIDs = new List<OID>();

                for (int i = 0; i < documentTypeOIDs.Length; ++i)
                {
                    // A type with no returned row gets an array of the sample's length so that it
                    // can be indexed like the others.
                    if (documentTypes[i] == null)
                    {
                        documentTypes[i] = new ObjectProperty[documentTypeSample.Length];
                    }

                    // A type without a message class string is not converted. It is logged and
                    // kept in the trash set.
                    if (documentTypes[i][1].Value.Discriminator != Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PropertyTags.MessageClassTag.Type)
                    {
                        _AddObjectLogMessage(documentTypeOIDs[i], Resource.DocumentType,
                            Resource.DocumentSentToContainer);
                        _OIDsToMoveToTrash[documentTypeOIDs[i]] = null;
                    }
                    else
                    {
                        // On a name clash a fresh OID string is appended to both names. For
                        // example, "Invoice" becomes "Invoice" followed by the new OID text.
                        if (!Converters.OID.IsEmptyOrUnspecified(foundDesignationNameOIDs[i]))
                        {
                            string postfix = Converters.OID.ToString(Converters.OID.NewOID());
                            _AddObjectLogMessage(documentTypeOIDs[i], Resource.DocumentType, Resource.DocumentWillBeRenamed,
                                designationNames[i] + postfix, designationNames[i]);

                            designationNames[i] += postfix;
                            displayNames[i] += postfix;
                        }

                        // The new category is not abstract and uses the document hierarchy tag as
                        // its container. Its category is the document-type category and its parent
                        // is the document category.
                        CategoryDescription categoryDescription = new CategoryDescription(
                            designationNames[i],
                            displayNames[i],
                            null,
                            false,
                            _DocumentHierarchyTag,
                            Categories.Schema.Categories.AttributeDisplayNameOID,
                            Objects.UnspecifiedObjectOID,
                            _DocumentTypeCategoryOID);

                        categoryDescription.ParentCategoryOIDs = new OID[] { _DocumentCategoryOID };

                        OID newOID = _SSH.CategoryManager.CreateCategory(categoryDescription,
                            CategoryDescription.Fields.ParentCategoryOIDs | CategoryDescription.Fields.CategoryCategoryOID,
                            AttributeDescription.Fields.None);

                        // When slot 5 holds discriminator 10 with this error code instead of a
                        // value, the script body is copied by stream. A readable body is copied
                        // with the other properties below.
                        if (documentTypes[i][5].Value.Discriminator == 10 &&
                            documentTypes[i][5].Value.GetlErr() == unchecked((int)0x80040305))
                        {
                            _CopyBinaryProperty(documentTypeOIDs[i], newOID, _DocumentTypeScriptBodyTag);
                        }

                        // These four lists and documentTypePropertiesUpdate each grow by exactly
                        // one entry per converted type, so later loops index them together.
                        // newDocumentTypeOIDs holds the old object OIDs, and
                        // documentTypeSourceOIDs holds the new category OIDs.
                        documentTypeSourceOIDs.Add(newOID);
                        newDocumentTypeOIDs.Add(documentTypeOIDs[i]);
                        convertedDocumentTypeIndices.Add(i);
                        // Keyed by message class. When two types share a class, both get
                        // categories, but the later one replaces the earlier in this map.
                        _MessageClassToOIDMap[documentTypes[i][1].Value.GetstrVal()] = newOID;
                        _OldOIDToNewOIDMap[documentTypeOIDs[i]] = newOID;

                        // A setting is carried over only when its discriminator matches its tag
                        // type, that is, when the value is present and typed as expected.
                        List<ObjectProperty> properties = new List<ObjectProperty>();

                        if (documentTypes[i][2].Value.Discriminator == _DocumentTypeSubdocumentsVisibleTag.Type)
                        {
                            properties.Add(documentTypes[i][2]);
                        }
                        if (documentTypes[i][3].Value.Discriminator == _DocumentTypeRegistrationEnabledTag.Type)
                        {
                            properties.Add(documentTypes[i][3]);
                        }
                        if (documentTypes[i][4].Value.Discriminator == _DocumentTypeSearchPriorityTag.Type)
                        {
                            properties.Add(documentTypes[i][4]);
                        }
                        if (documentTypes[i][5].Value.Discriminator == _DocumentTypeScriptBodyTag.Type)
                        {
                            properties.Add(documentTypes[i][5]);
                        }

                        documentTypePropertiesUpdate.Add(properties.ToArray());

                        // Every template listed under the old type has its document-type property
                        // set to the new category. It is also recorded so that it can be moved
                        // under that category further down.
                        if (documentTypes[i][6].Value.Discriminator == _DocumentTypeTemplatesHierarchyTag.Type)
                        {
                            OID[] templates = documentTypes[i][6].Value.GetMVoidVal();

                            ObjectProperty[][] templatesPropertiesUpdate = new ObjectProperty[templates.Length][];

                            ObjectProperty documentTypePropertyUpdate = ObjectPropertyBuilder.Create(newOID,
                                _DocumentTemplateDocumentTypeTag);

                            for (int j = 0; j < templates.Length; ++j)
                            {
                                templatesPropertiesUpdate[j] = new ObjectProperty[] { documentTypePropertyUpdate };
                            }

                            _SSH.ObjectDataManager.SetProperties(templates, templatesPropertiesUpdate);

                            templateOIDs.Add(documentTypeOIDs[i]);
                            newDocumentTypeOIDsForTemplates.Add(newOID);
                            templateOIDsForEachDocumentType.Add(templates);
                        }

                        // Collects each distinct field OID. A field shared by several types
                        // appears once, and its placeholder value 0 is replaced by an array index
                        // later on.
                        if (documentTypes[i][7].Value.Discriminator == _DocumentTypeFieldsHierarchyTag.Type)
                        {
                            OID[] fields = documentTypes[i][7].Value.GetMVoidVal();

                            for (int j = 0; j < fields.Length; j++)
                            {
                                fieldOIDsToIndices[fields[j]] = 0;
                            }
                        }

                        // Marked for deletion. _CreateFields moves the type to the trash set
                        // instead if one of its fields cannot be converted.
                        _OIDsToDelete[documentTypeOIDs[i]] = null;
                    }
                }

                // Each old type is paired with its new category and its own template list, and the
                // templates hierarchy tag is used on both sides of the move.
                if (templateOIDs.Count != 0)
                {
                    TPropertyTag[] templateChildrenTags = new TPropertyTag[templateOIDs.Count];

                    for (int i = 0; i < templateChildrenTags.Length; ++i)
                    {
                        templateChildrenTags[i] = _DocumentTypeTemplatesHierarchyTag;
                    }

                    _SSH.ObjectDataManager.MoveChildren(
                        templateOIDs.ToArray(),
                        templateChildrenTags,
                        newDocumentTypeOIDsForTemplates.ToArray(),
                        templateChildrenTags,
                        templateOIDsForEachDocumentType.ToArray());
                }

                OID[] documentTypeSourceOIDsArray = documentTypeSourceOIDs.ToArray();

                // Writes the carried-over settings to all new categories in one call. The rows
                // align with documentTypeSourceOIDsArray.
                if (documentTypeSourceOIDsArray.Length != 0)
                {
                    _SSH.ObjectDataManager.SetProperties(documentTypeSourceOIDsArray, documentTypePropertiesUpdate.ToArray());
                }

                // Must follow the type loop, which fills _MessageClassToOIDMap, and precede field
                // creation, which reads the folder-to-category map that _ConvertFolders fills.
                _ConvertFolders();

                Dictionary<OID, object> internalDictionaryFieldOIDs = _GetInternalDictionaryOIDs();

                if (fieldOIDsToIndices.Count != 0)
                {
                    // Replaces each placeholder with the field's position, so that row k of
                    // fieldProperties belongs to fieldOIDsArray[k].
                    OID[] fieldOIDsArray = Sets.GetKeyArray(fieldOIDsToIndices);

                    for (int i = 0; i < fieldOIDsArray.Length; ++i)
                    {
                        fieldOIDsToIndices[fieldOIDsArray[i]] = i;
                    }

                    ObjectProperty[][] fieldProperties = _GetFieldProperties(fieldOIDsArray);
                    List<AttributeDescription> lazyCreateFields = new List<AttributeDescription>();
                    // Maps an old field to the first attribute created for it. When an old field
                    // is used by a second container, a new attribute is still created, and the
                    // repeat is only traced.
                    Dictionary<OID, OID> processedFieldOIDs = new Dictionary<OID, OID>(fieldOIDsToIndices.Count,
                        Converters.OID.EqualityComparer.Instance);

                    // Document-type mode, with a non-null deferral list. A field whose view
                    // category is an old object that has not been converted is put on
                    // lazyCreateFields instead of being created.
                    for (int i = 0; i < newDocumentTypeOIDs.Count; ++i)
                    {
                        _CreateFields(documentTypeSourceOIDsArray[i], newDocumentTypeOIDs[i], documentTypes[convertedDocumentTypeIndices[i]][7].Value,
                            fieldProperties, fieldOIDsToIndices, processedFieldOIDs, lazyCreateFields);
                    }

                    // Sorts the view categories of deferred fields. Those found among the internal
                    // dictionaries are converted. For the others, AreCategories decides: an entry
                    // reported as Corresponding is converted as well.
                    if (lazyCreateFields.Count != 0)
                    {
                        Dictionary<OID, object> lazyConvertInternalDictionaryOIDs = 
                            new Dictionary<OID, object>(lazyCreateFields.Count, Converters.OID.EqualityComparer.Instance);

                        Dictionary<OID, object> tempInternalDictionaryOIDsToConvert =
                            new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);

                        for (int i = 0; i < lazyCreateFields.Count; ++i)
                        {
                            if (!internalDictionaryFieldOIDs.ContainsKey(lazyCreateFields[i].ViewCategoryOID))
                            {
                                tempInternalDictionaryOIDsToConvert[lazyCreateFields[i].ViewCategoryOID] = null;
                            }
                            else
                            {
                                lazyConvertInternalDictionaryOIDs[lazyCreateFields[i].ViewCategoryOID] = null;
                            }
                        }

                        if (tempInternalDictionaryOIDsToConvert.Count != 0)
                        {
                            OID[] oidsToCheck = Sets.GetKeyArray(tempInternalDictionaryOIDsToConvert);
                            ObjectCorrespondence[] oidCategories = _SSH.CategoryManager.AreCategories(oidsToCheck);

                            for (int i = 0; i < oidCategories.Length; ++i)
                            {
                                if (oidCategories[i] == ObjectCorrespondence.Corresponding)
                                {
                                    lazyConvertInternalDictionaryOIDs[oidsToCheck[i]] = null;
                                }
                            }
                        }

                        ObjectProperty[][] oldDictionaryProperties = null;
                        OID[] lazyConvertedDictionaryOIDs = null;
                        Dictionary<OID, object> fieldOIDsToLazyConvert = null;

                        if (lazyConvertInternalDictionaryOIDs.Count != 0)
                        {
                            lazyConvertedDictionaryOIDs = Sets.GetKeyArray(lazyConvertInternalDictionaryOIDs);

                            // Creates the new categories, records old to new in
                            // _OldOIDToNewOIDMap, and returns the union of the field OIDs of the
                            // converted dictionaries.
                            _CreateInternalDictionaries(lazyConvertedDictionaryOIDs, out oldDictionaryProperties,
                                out fieldOIDsToLazyConvert);
                        }

                        for (int i = 0; i < lazyCreateFields.Count; ++i)
                        {
                            // While deferred, AttributeOID carried the old field OID, so this
                            // variable holds that OID. It is then reset to unspecified so that
                            // CreateAttribute assigns a new one.
                            OID oldFieldViewCategoryOID = lazyCreateFields[i].AttributeOID;

                            AttributeDescription attributeDescription = lazyCreateFields[i];

                            attributeDescription.AttributeOID = Objects.UnspecifiedObjectOID;
                            // A deferred field waits until its internal dictionary has been turned
                            // into a category. Its view category is then switched to that new
                            // category.
                            // A view category that was never converted falls back to the field's
                            // own category, as in internal dictionary mode.
                            OID newViewCategoryOID;
                            attributeDescription.ViewCategoryOID = _OldOIDToNewOIDMap.TryGetValue(attributeDescription.ViewCategoryOID, out newViewCategoryOID) ?
                                newViewCategoryOID : attributeDescription.ContainedCategoryOID;

                            OID newFieldOID = _SSH.CategoryManager.CreateAttribute(attributeDescription.ParentCategoryOID,
                                attributeDescription,
                                AttributeDescription.Fields.Name | AttributeDescription.Fields.Tag |
                                AttributeDescription.Fields.Format | AttributeDescription.Fields.ViewCategoryOID);

                            OID processedOID;

                            // The same first-creation bookkeeping as in _CreateFields, keyed by
                            // the old field OID.
                            if (processedFieldOIDs.TryGetValue(oldFieldViewCategoryOID, out processedOID))
                            {
                                TraceSources.DocumentTypesConverter.Instance.TraceVerbose(
                                    Resource.CreatedFieldInsteadOfReference,
                                    Converters.OID.ToString(processedOID),
                                    Converters.OID.ToString(attributeDescription.ParentCategoryOID),
                                    Converters.OID.ToString(newFieldOID));
                            }
                            else
                            {
                                processedFieldOIDs[oldFieldViewCategoryOID] = newFieldOID;
                            }
                        }

                        // Fields of the converted dictionaries that are not known yet get rows
                        // appended after the existing ones. For example, with 5 rows and two new
                        // fields, the fields get indices 5 and 6 and the array grows to 7.
                        if (lazyConvertInternalDictionaryOIDs.Count != 0)
                        {
                            List<OID> lazyCreateFieldConversionIndices = new List<OID>();

                            foreach (KeyValuePair<OID, object> pair in fieldOIDsToLazyConvert)
                            {
                                if (!fieldOIDsToIndices.ContainsKey(pair.Key))
                                {
                                    fieldOIDsToIndices[pair.Key] = fieldProperties.Length + lazyCreateFieldConversionIndices.Count;

                                    lazyCreateFieldConversionIndices.Add(pair.Key);
                                }
                            }

                            ObjectProperty[][] lazyConvertedFieldProperties = _GetFieldProperties(lazyCreateFieldConversionIndices.ToArray());

                            int oldLength = fieldProperties.Length;
                            Array.Resize(ref fieldProperties, fieldProperties.Length + lazyConvertedFieldProperties.Length);
                            Array.Copy(lazyConvertedFieldProperties, 0, fieldProperties, oldLength, lazyConvertedFieldProperties.Length);

                            // Internal-dictionary mode, with a null list. Unresolved view
                            // categories fall back at once instead of being deferred. Row i of
                            // oldDictionaryProperties belongs to lazyConvertedDictionaryOIDs[i],
                            // and slot 2 of that row holds its fields.
                            for (int i = 0; i < lazyConvertedDictionaryOIDs.Length; ++i)
                            {
                                _CreateFields(_OldOIDToNewOIDMap[lazyConvertedDictionaryOIDs[i]], lazyConvertedDictionaryOIDs[i],
                                    oldDictionaryProperties[i][2].Value, fieldProperties, fieldOIDsToIndices, processedFieldOIDs,
                                    null);
                            }
                        }
                    }
                }

                // Copies the sample properties plus Abstract, Format and UniqueName from each old
                // type to the new category at the same position.
                TPropertyTag[] documentTypeFixedProperties = new List<TPropertyTag>(documentTypeSample) 
                {
                    Categories.Schema.PropertyTags.Abstract,
                    Categories.Schema.PropertyTags.Format,
                    Categories.Schema.PropertyTags.UniqueName
                }.ToArray();

                OID[] oldDocumentTypeOIDs = newDocumentTypeOIDs.ToArray();

                _SSH.ObjectDataManager.CopyProperties(oldDocumentTypeOIDs, 
                    documentTypeSourceOIDsArray, documentTypeFixedProperties);

                // Every objective attribute of the document-type category except the fields and
                // templates tags is treated as a child container. The children found under those
                // tags are copied to the new categories.
                OID[] oldDocumentTypeDescriptionOIDs = _SSH.CategoryManager.GetObjectiveAttributes(_DocumentTypeCategoryOID, false);
                Dictionary<TPropertyTag, object> fieldAndTemplateTags = new Dictionary<TPropertyTag, object>();
                fieldAndTemplateTags.Add(_DocumentTypeFieldsHierarchyTag, null);
                fieldAndTemplateTags.Add(_DocumentTypeTemplatesHierarchyTag, null);
                AttributeDescription[] oldDocumentTypeDescriptions = _SSH.CategoryManager.GetAttributeDescriptions(
                    oldDocumentTypeDescriptionOIDs, AttributeDescription.Fields.Tag);

                List<TPropertyTag> childTags = new List<TPropertyTag>(oldDocumentTypeDescriptions.Length);
                Dictionary<TPropertyTag, int> tagToIndices = new Dictionary<TPropertyTag, int>(PropertyTag.EqualityComparer.Instance);

                for (int i = 0; i < oldDocumentTypeDescriptions.Length; ++i)
                {
                    if (!fieldAndTemplateTags.ContainsKey(oldDocumentTypeDescriptions[i].Tag))
                    {
                        tagToIndices[oldDocumentTypeDescriptions[i].Tag] = childTags.Count;
                        childTags.Add(oldDocumentTypeDescriptions[i].Tag);
                    }
                }

                if (childTags.Count != 0)
                {
                    ParentAndChildren[] childUnits = _SSH.ObjectDataManager.GetChildren(
                        oldDocumentTypeOIDs, childTags.ToArray(), true);
                    Dictionary<TPropertyTag, object> childTagsExists = new Dictionary<TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);

                    // Maps each old parent to its child OIDs for each tag. childTagsExists keeps
                    // the distinct tags that actually had children.
                    Dictionary<OID, Dictionary<TPropertyTag, OID[]>> parentToChildMap =
                        new Dictionary<OID, Dictionary<TPropertyTag, OID[]>>(Converters.OID.EqualityComparer.Instance);

                    for (int i = 0; i < childUnits.Length; ++i)
                    {
                        if (childUnits[i].Children != null)
                        {
                            for (int j = 0; j < childUnits[i].Children.Length; ++j)
                            {
                                Dictionary<TPropertyTag, OID[]> tagDependences;

                                if (!parentToChildMap.TryGetValue(childUnits[i].ParentOID, out tagDependences))
                                {
                                    tagDependences = new Dictionary<TPropertyTag, OID[]>(PropertyTag.EqualityComparer.Instance);
                                    parentToChildMap.Add(childUnits[i].ParentOID, tagDependences);
                                }

                                childTagsExists[childUnits[i].Children[j].ContainerTag] = null;
                                tagDependences[childUnits[i].Children[j].ContainerTag] = childUnits[i].Children[j].OIDs;
                            }
                        }
                    }

                    // Rebuilt from the parallel lists so that each old parent found in the
                    // children query can be mapped to its category.
                    Dictionary<OID, OID> oldOIDToNewOIDMap = new Dictionary<OID, OID>(documentTypeSourceOIDsArray.Length, 
                        Converters.OID.EqualityComparer.Instance);

                    for (int i = 0; i < documentTypeSourceOIDsArray.Length; ++i)
                    {
                        oldOIDToNewOIDMap[newDocumentTypeOIDs[i]] = documentTypeSourceOIDsArray[i];
                    }

                    // Makes one CopyObjects call per tag, covering every parent that has children
                    // under it. The copies go under the new category with the same tag, and the
                    // originals stay under the old type.
                    foreach (KeyValuePair<TPropertyTag, object> pair in childTagsExists)
                    {
                        List<OID> parentOIDs = new List<OID>(parentToChildMap.Count);
                        List<OID[]> childOIDsArray = new List<OID[]>(parentToChildMap.Count);
                        List<TPropertyTag> currentChildTags = new List<TPropertyTag>(parentToChildMap.Count);

                        foreach (KeyValuePair<OID, Dictionary<TPropertyTag, OID[]>> pair2 in parentToChildMap)
                        {
                            OID[] child;

                            if (pair2.Value.TryGetValue(pair.Key, out child))
                            {
                                parentOIDs.Add(oldOIDToNewOIDMap[pair2.Key]);
                                currentChildTags.Add(pair.Key);
                                childOIDsArray.Add(child);
                            }
                        }

                        if (parentOIDs.Count > 0)
                        {
                            _SSH.ObjectDataManager.CopyObjects(childOIDsArray.ToArray(),
                                                               parentOIDs.ToArray(),
                                                               currentChildTags.ToArray(),
                                                               null);
                        }
                    }
                }
            }

            TraceSources.Main.Instance.TraceVerbose(Resource.DocumentTypeConvertationFinished);

            return;
        }

        /// <summary>
        /// Opens the source for reading and the destination with CreateAndReadWrite, then copies in
        /// 131072-byte chunks. SetLength then cuts any longer old content of the destination down
        /// to the source length.
        /// </summary>
        private void _CopyBinaryProperty(OID sourceOID, OID destinationOID, TPropertyTag tag)
        {
            using (Stream source = _SSH.ObjectDataManager.UpdateBinaryStream(sourceOID, tag, BinaryStreamAccessMode.Read))
            {
                using (Stream destination = _SSH.ObjectDataManager.UpdateBinaryStream(destinationOID, tag, BinaryStreamAccessMode.CreateAndReadWrite))
                {
                    StreamCopy.Perform(source, destination, 131072);
                    destination.SetLength(source.Length);
                }
            }
        }

        /// <summary>
        /// The order of the returned row is fixed, and _CreateFields reads it by position: 0
        /// message class, 1 name, 2 description, 3 tag, 4 type, 5 used dictionary, 6 used folder.
        /// </summary>
        private ObjectProperty[][] _GetFieldProperties(OID[] fieldOIDs)
        {
            return _SSH.ObjectDataManager.GetProperties(
                fieldOIDs, 
                new TPropertyTag[] 
                { 
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PropertyTags.MessageClassTag, 
                    PropertyTags.DisplayName,
                    PropertyTags.Description,
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PropertyTags.FieldTagTag,
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PropertyTags.FieldTypeTag,
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PropertyTags.FieldUsedDictionaryTag,
                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PropertyTags.FieldUsedFolderTag
                });
        }

        /// <summary>
        /// Creates the attributes of one new container from the fields of the old one. With a
        /// non-null lazyCreateFields (document-type mode), fields whose view category is not
        /// converted are deferred, and the attribute category is the field category. With null
        /// (internal-dictionary mode), such fields fall back at once, and the generic attribute
        /// category is used.
        /// </summary>
        private void _CreateFields(OID containerOID, OID oldContainerOID, PropertyValue fieldOIDsPropertyValue, ObjectProperty[][] fieldProperties,
            Dictionary<OID, int> fieldOIDToIndices, Dictionary<OID, OID> processedFieldOIDs, List<AttributeDescription> lazyCreateFields)
        {
            // A container without a well-typed fields value gets no attributes.
            if (fieldOIDsPropertyValue.Discriminator != _DocumentTypeFieldsHierarchyTag.Type)
            {
                return;
            }

            string logPrefix = lazyCreateFields == null ? Resource.AssistInnerDictionary : Resource.AssistDocumentType;

            OID[] fieldOIDs = fieldOIDsPropertyValue.GetMVoidVal();
            // Counts unnamed fields per container, so they are numbered 1, 2 and so on within each
            // call.
            int unnamedFieldIndex = 1;

            for (int i = 0; i < fieldOIDs.Length; i++)
            {
                OID processedFieldOID;
                // Left at its default when the field has not been created before. A non-empty
                // value means this is a repeat.
                processedFieldOIDs.TryGetValue(fieldOIDs[i], out processedFieldOID);
                // The indexer throws for an unknown field, so callers must register every field
                // OID in fieldOIDToIndices first.
                int fieldIndex = fieldOIDToIndices[fieldOIDs[i]];

                string displayName;

                if (fieldProperties[fieldIndex] != null && PropertyTag.Equals(fieldProperties[fieldIndex][1].PropertyTag,
                    PropertyTags.DisplayName))
                {
                    displayName = fieldProperties[fieldIndex][1].Value.GetstrVal();
                    _OIDToDisplayNames[fieldOIDs[i]] = displayName;
                }
                else
                {
                    displayName = string.Format(Resource.FieldWithoutName, unnamedFieldIndex++);
                }

                // A field with no tag is skipped. Its whole container is moved from the delete set
                // to the trash set, and the field itself is not marked for deletion.
                if (fieldProperties[fieldIndex] == null || fieldProperties[fieldIndex][3].Value.Discriminator != Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PropertyTags.FieldTagTag.Type)
                {
                    _OIDsToDelete.Remove(oldContainerOID);
                    _OIDsToMoveToTrash[oldContainerOID] = null;
                    _AddObjectLogMessage(fieldOIDs[i], string.Format("Поле {{0}} {0} {{1}}: ", logPrefix), oldContainerOID, Resource.NotHaveTagWillBeSent);
                }
                else
                {
                    // The tag is stored as an int. An invalid tag gets the same treatment as a
                    // missing one, and its numeric value goes into the log.
                    TPropertyTag fieldTag = PropertyTag.FromInt32(fieldProperties[fieldIndex][3].Value.GetlVal());

                    if (!PropertyTag.IsValid(fieldTag))
                    {
                        _OIDsToDelete.Remove(oldContainerOID);
                        _OIDsToMoveToTrash[oldContainerOID] = null;
                        _AddObjectLogMessage(fieldOIDs[i], string.Format(Resource.Field_Params, logPrefix),
                                             oldContainerOID, Resource.InvalidTad_Sending,PropertyTag.ToInt32(fieldTag));
                    }
                    else
                    {
                        int fieldTypeNumber = fieldProperties[fieldIndex][4].Value.Discriminator == Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PropertyTags.FieldTypeTag.Type ?
                            fieldProperties[fieldIndex][4].Value.GetlVal() : 0;
                        //Прямой кастинг критичен, т.к. он еще используется и в AttributeFormat :(
                        if (!Converters.AttributeFormat.IsValid((AttributeFormat)fieldTypeNumber))
                        {
                            if (fieldTypeNumber == 1202)
                            {//проверяем, может ли преобразоваться устаревший формат в новый
                                // For example, 1202 becomes ObjectReferences. Any other number
                                // that fails IsValid becomes 0, and its format is then derived
                                // from the tag type.
                                fieldTypeNumber = (int)AttributeFormat.ObjectReferences;
                            }
                            else
                            {//невалидный тип, тогда подбираем UNSPECIFIED, а формат можем определить по типу тега.
                                fieldTypeNumber = 0;
                            }
                        }

                        string fieldMessageClass = fieldProperties[fieldIndex][0].Value.Discriminator == Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PropertyTags.MessageClassTag.Type ?
                            fieldProperties[fieldIndex][0].Value.GetstrVal() : null;

                        // A container field without a message class is only logged. Processing
                        // continues, and the switch below then falls back to the document
                        // category.
                        if (fieldTypeNumber == (int)AttributeFormat.ObjectContainer && fieldMessageClass == null)
                        {
                            _AddObjectLogMessage(fieldOIDs[i], string.Format(Resource.FieldAttachedDocuments, logPrefix),
                                                 oldContainerOID, Resource.MAPIMessageClassMissed);
                        }
                        // A field with format 0 and tag type 7936 cannot be converted, and its
                        // container goes to the trash set.
                        if (fieldTypeNumber == 0 && fieldTag.Type == 7936)
                        {
                            _OIDsToDelete.Remove(oldContainerOID);
                            _OIDsToMoveToTrash[oldContainerOID] = null;
                            _AddObjectLogMessage(fieldOIDs[i], string.Format(Resource.MVField, logPrefix), oldContainerOID, Resource.ContainInvalidFormat);
                        }
                        else
                        {
                            // Takes the unique name registered for this tag id in the MAPI
                            // category, or the display name when there is none.
                            string actualUniqueName = _GetFieldUniqueNameByTag(fieldTag, displayName);
                            OID fieldOrContainerCategoryOID = Converters.OID.Empty;
                            OID viewCategoryOID = Converters.OID.Empty;
                            OID referenceFolderOID = Converters.OID.Empty;
                            bool lazyCreateField = false;

                            switch ((AttributeFormat)fieldTypeNumber)
                            {
                                case AttributeFormat.ObjectParent:
                                case AttributeFormat.ObjectContainer:
                                    {
                                        string fieldDescription = fieldTypeNumber ==
                                            (int)AttributeFormat.ObjectParent ? Resource.ParentObject : Resource.AttachedObjects;

                                        // Parent and container fields take their category from the
                                        // message-class map, falling back to the document
                                        // category. The view category comes from the used
                                        // dictionary: a converted one is redirected, an
                                        // unconverted non-empty one is deferred or falls back to
                                        // the field category, and a missing one is replaced by the
                                        // field category.
                                        OID messageClassOID;

                                        if (fieldMessageClass != null &&
                                            _MessageClassToOIDMap.TryGetValue(fieldMessageClass, out messageClassOID))
                                        {
                                            fieldOrContainerCategoryOID = messageClassOID;
                                        }
                                        else
                                        {
                                            _AddObjectLogMessage(fieldOIDs[i], string.Format(Resource.AssistField_Params1, fieldDescription, logPrefix),
                                                                 containerOID, Resource.ContainInvalidMAPIMessageClass);

                                            fieldOrContainerCategoryOID = _DocumentCategoryOID;
                                        }

                                        if (fieldProperties[fieldIndex][5].Value.Discriminator == Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PropertyTags.FieldUsedDictionaryTag.Type)
                                        {
                                            viewCategoryOID = fieldProperties[fieldIndex][5].Value.GetoidVal();

                                            if (_OldOIDToNewOIDMap.TryGetValue(viewCategoryOID, out messageClassOID))
                                            {
                                                viewCategoryOID = messageClassOID;
                                            }
                                            else if (!Converters.OID.IsEmptyOrUnspecified(viewCategoryOID))
                                            {
                                                if (lazyCreateFields == null)
                                                {
                                                    _AddObjectLogMessage(fieldOIDs[i], string.Format(Resource.AssistFiledInnerDictionary, fieldDescription),
                                                        containerOID, Resource.ContainInconveribleObject, viewCategoryOID);

                                                    viewCategoryOID = fieldOrContainerCategoryOID;
                                                }
                                                else
                                                {
                                                    lazyCreateField = true;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            viewCategoryOID = fieldOrContainerCategoryOID;
                                            _AddObjectLogMessage(fieldOIDs[i], string.Format(Resource.AssistField_Params1, fieldDescription, logPrefix),
                                                                 containerOID, Resource.NotContainUsingDictionary);
                                        }
                                    }
                                    break;
                                // A single reference reads its folder from slot 5, the used
                                // dictionary. Its view category is the one recorded for that
                                // folder. For an unknown folder it is the document category, and
                                // the folder's name is fetched for the log.
                                case AttributeFormat.ObjectReference:
                                    if (fieldProperties[fieldIndex][5].Value.Discriminator == Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PropertyTags.FieldUsedDictionaryTag.Type)
                                    {
                                        referenceFolderOID = fieldProperties[fieldIndex][5].Value.GetoidVal();
                                    }
                                    else
                                    {
                                        _AddObjectLogMessage(fieldOIDs[i], string.Format(Resource.AssistField_ReferenceParams, logPrefix),
                                                             containerOID, Resource.NotContainUsingDictionarySmall);
                                    }

                                    if (!_FolderOIDsToViewCategoryOIDs.TryGetValue(referenceFolderOID, out viewCategoryOID))
                                    {
                                        if (!Converters.OID.IsEmptyOrUnspecified(referenceFolderOID))
                                        {
                                            _AddObjectLogMessage(fieldOIDs[i], string.Format(Resource.AssistField_ReferenceParams, logPrefix),
                                                                 containerOID, Resource.DocumentTypeMissed_Instructions, referenceFolderOID);
                                            _OIDToLazyGetDisplayNames[referenceFolderOID] = null;
                                        }

                                        viewCategoryOID = _DocumentCategoryOID;
                                    }
                                    else
                                    {
                                        _AddObjectLogMessage(fieldOIDs[i], string.Format(Resource.AssistField_ReferenceParams, logPrefix),
                                                             containerOID, Resource.ViewCategoryInstructions, viewCategoryOID);
                                        _OIDToLazyGetDisplayNames[viewCategoryOID] = null;
                                    }

                                    fieldOrContainerCategoryOID = _DocumentCategoryOID;
                                    break;
                                // A multiple reference reads its view category from slot 5 and its
                                // folder from slot 6. Unresolved view categories fall back to the
                                // document category in internal-dictionary mode.
                                case AttributeFormat.ObjectReferences:
                                    if (fieldProperties[fieldIndex][5].Value.Discriminator == Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PropertyTags.FieldUsedDictionaryTag.Type)
                                    {
                                        viewCategoryOID = fieldProperties[fieldIndex][5].Value.GetoidVal();
                                        OID newMessageClassOID;

                                        if (_OldOIDToNewOIDMap.TryGetValue(viewCategoryOID, out newMessageClassOID))
                                        {
                                            viewCategoryOID = newMessageClassOID;
                                        }
                                        else if (!Converters.OID.IsEmptyOrUnspecified(viewCategoryOID))
                                        {
                                            if (lazyCreateFields == null)
                                            {
                                                _AddObjectLogMessage(fieldOIDs[i], Resource.AssistFieldReferences_InnerDictionary,
                                                    containerOID, Resource.ContainInconvertibleObject_SetDocumentType, viewCategoryOID);
                                                viewCategoryOID = _DocumentCategoryOID;
                                            }
                                            else
                                            {
                                                lazyCreateField = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        viewCategoryOID = _DocumentCategoryOID;
                                        _AddObjectLogMessage(fieldOIDs[i], string.Format(Resource.AssistFieldReference_Params, logPrefix),
                                                             containerOID, Resource.NotContainUsingDictionary_Document);
                                    }

                                    if (fieldProperties[fieldIndex][6].Value.Discriminator == Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PropertyTags.FieldUsedFolderTag.Type)
                                    {
                                        referenceFolderOID = fieldProperties[fieldIndex][6].Value.GetoidVal();
                                    }
                                    else
                                    {
                                        _AddObjectLogMessage(fieldOIDs[i], string.Format(Resource.AssistFieldReference_Params, logPrefix),
                                                             containerOID, Resource.NotContainUsingFolder);
                                    }

                                    fieldOrContainerCategoryOID = _DocumentCategoryOID;
                                    break;
                                // A field without a format gets the format that matches its tag
                                // type, and the chosen format is logged.
                                case (AttributeFormat)0:
                                    fieldTypeNumber = (int)Converters.AttributeFormat.GetFormatByTagType(fieldTag.Type);
                                    _AddObjectLogMessage(fieldOIDs[i], string.Format(Resource.Field_Params, logPrefix),
                                                         containerOID, Resource.NotContain_SampleGenerationFormat, (AttributeFormat)fieldTypeNumber);
                                    break;
                            }
                            // The description is used only when slot 2 is typed as a string
                            // description. Otherwise it is null.
                            AttributeDescription newFieldDescription = new AttributeDescription(
                                actualUniqueName,
                                displayName,
                                fieldProperties[fieldIndex][2].Value.Discriminator == PropertyTags.Description.Type ?
                                    fieldProperties[fieldIndex][2].Value.GetstrVal() : null,
                                true,
                                fieldTag,
                                fieldTypeNumber,
                                fieldOrContainerCategoryOID,
                                viewCategoryOID,
                                referenceFolderOID,
                                containerOID,
                                Objects.UnspecifiedObjectOID,
                                lazyCreateFields == null ? Categories.Schema.Categories.CategoryAttributeOID : _FieldCategoryOID);

                            // A deferred field stores its old OID in AttributeOID so that the
                            // later pass can record it in processedFieldOIDs.
                            if (lazyCreateField && lazyCreateFields != null)
                            {
                                newFieldDescription.AttributeOID = fieldOIDs[i];
                                lazyCreateFields.Add(newFieldDescription);
                            }
                            else
                            {
                                OID newFieldsOID = _SSH.CategoryManager.CreateAttribute(containerOID, newFieldDescription,
                                    AttributeDescription.Fields.Name | AttributeDescription.Fields.Tag |
                                    AttributeDescription.Fields.Format | AttributeDescription.Fields.ViewCategoryOID);

                                if (!Converters.OID.IsEmptyOrUnspecified(processedFieldOID))
                                {
                                    TraceSources.DocumentTypesConverter.Instance.TraceVerbose(
                                        Resource.CreatedFieldInsteadOfReference,
                                        Converters.OID.ToString(processedFieldOID),
                                        Converters.OID.ToString(containerOID),
                                        Converters.OID.ToString(newFieldsOID));
                                }
                                else
                                {
                                    processedFieldOIDs[fieldOIDs[i]] = newFieldsOID;
                                }
                            }
                            // The old field is marked for deletion whether its attribute was
                            // created now or deferred.
                            _OIDsToDelete[fieldOIDs[i]] = null;
                        }
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Finds folders of the folder category that have the fixed message-classes tag. Recognized
        /// classes are written back as a list of categories. Unrecognized ones are logged, and a
        /// folder without any recognized class is not updated.
        /// </summary>
        private void _ConvertFolders()
        {
            TPropertyTag folderMessageClassesTag = PropertyTag.FromUInt32(0xF01A101E);

            OID[] folderOIDs = _SSH.ObjectDataManager.GetObjectsInContainers(null,
                new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] {
                    new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, _FolderCategoryOID, DS.relopEQ.ConstVal),
                    new ExistRestrictionHelper(folderMessageClassesTag)
                }).GetTableRestriction(), default(SortOrderSet));

            if (folderOIDs.Length == 0)
            {
                return;
            }

            ObjectProperty[][] folderMessageClassesProperties = _SSH.ObjectDataManager.GetProperties(folderOIDs, new TPropertyTag[] { folderMessageClassesTag });

            List<OID> folderOIDsToUpdate = new List<OID>(folderOIDs.Length);
            List<ObjectProperty[]> folderMessageProperties = new List<ObjectProperty[]>(folderOIDs.Length);

            Dictionary<OID, List<string>> validFolderMessageClasses = new Dictionary<OID, List<string>>(Converters.OID.EqualityComparer.Instance);

            for (int i = 0; i < folderOIDs.Length; ++i)
            {
                if (folderMessageClassesProperties[i] != null && folderMessageClassesProperties[i][0].Value.Discriminator ==
                    folderMessageClassesTag.Type)
                {
                    string[] messageClasses = folderMessageClassesProperties[i][0].Value.GetMVstrVal();
                    List<OID> validMessageClassCategories = new List<OID>(messageClasses.Length);

                    for (int j = 0; j < messageClasses.Length; ++j)
                    {
                        OID messageClassCategoryOID;

                        if (!_MessageClassToOIDMap.TryGetValue(messageClasses[j], out messageClassCategoryOID))
                        {
                            List<string> classes;

                            if (!validFolderMessageClasses.TryGetValue(folderOIDs[i], out classes))
                            {
                                validFolderMessageClasses[folderOIDs[i]] = classes = new List<string>();
                            }

                            classes.Add(messageClasses[j]);
                        }
                        else
                        {
                            validMessageClassCategories.Add(messageClassCategoryOID);

                            // When a folder has several recognized classes, the last one decides
                            // the folder's view category.
                            _FolderOIDsToViewCategoryOIDs[folderOIDs[i]] = messageClassCategoryOID;
                        }
                    }

                    if (validMessageClassCategories.Count != 0)
                    {
                        folderOIDsToUpdate.Add(folderOIDs[i]);
                        folderMessageProperties.Add(new ObjectProperty[] { 
                        ObjectPropertyBuilder.Create(validMessageClassCategories.ToArray(), _FolderDocumentTypesTag) });
                    }
                }
            }

            if (validFolderMessageClasses.Count != 0)
            {
                OID[] folderOIDs2 = Sets.GetKeyArray(validFolderMessageClasses);

                ObjectProperty[][] foldersProperties = _SSH.ObjectDataManager.GetProperties(folderOIDs2, new TPropertyTag[] { PropertyTags.DisplayName });

                for (int i = 0; i < folderOIDs2.Length; ++i)
                {
                    if (PropertyTag.Equals(foldersProperties[i][0].PropertyTag, PropertyTags.DisplayName))
                    {
                        _OIDToDisplayNames[folderOIDs2[i]] = foldersProperties[i][0].Value.GetstrVal();
                    }
                }

                foreach (KeyValuePair<OID, List<string>> pair in validFolderMessageClasses)
                {
                    List<string> messageClasses = pair.Value;
                    // A folder's list exists only after a class was added to it, so index 0 is
                    // present. The classes are joined as "a, b, c".
                    StringBuilder discribeMessageClasses = new StringBuilder(messageClasses[0]);

                    for (int j = 1; j < messageClasses.Count; ++j)
                    {
                        discribeMessageClasses.AppendFormat(", {0}", messageClasses[j]);
                    }

                    // The singular or plural message is chosen by the count, and the folder's name
                    // is fetched later for the log header.
                    _AddObjectLogMessage(pair.Key, Resource.AssistFolder, 
                        (messageClasses.Count == 1 ? Resource.DocumentTypeCouldntbeConverted_UnknownMAPIClass :
                        Resource.DocumentTypesCouldntbeConverted_UnknownMAPIClass) + discribeMessageClasses.ToString());
                    _OIDToLazyGetDisplayNames[pair.Key] = null;
                }
            }

            if (folderOIDsToUpdate.Count != 0)
            {
                _SSH.ObjectDataManager.SetProperties(folderOIDsToUpdate.ToArray(), folderMessageProperties.ToArray());
            }

            return;
        }

        /// <summary>
        /// The fixed meta-container is added to the delete set whether or not it exists. An empty
        /// set is returned when the container is missing or the hierarchy tag is empty or not a
        /// container tag.
        /// </summary>
        private Dictionary<OID, object> _GetInternalDictionaryOIDs()
        {
            OID internalDictionaryMetaContainerOID = Converters.OID.FromString("0000000000000006000000000000000000000000");
            _OIDsToDelete[internalDictionaryMetaContainerOID] = null;

            if (!_SSH.ObjectDataManager.GetExistance(internalDictionaryMetaContainerOID) || 
                PropertyTag.IsEmpty(_InternalDictionaryHierarchyTag) || !PropertyTag.IsContainerTag(_InternalDictionaryHierarchyTag))
            {
                return new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);
            }

            OID[] internalDictionaryOIDs = _SSH.ObjectDataManager.GetChildren(new OID[] { internalDictionaryMetaContainerOID }, 
                new TPropertyTag[] { _InternalDictionaryHierarchyTag }, default(TableRestriction));

            Dictionary<OID, object> internalDictionaryfieldOIDs = new Dictionary<OID, object>(internalDictionaryOIDs.Length, Converters.OID.EqualityComparer.Instance);

            for (int i = 0; i < internalDictionaryOIDs.Length; ++i)
            {
                internalDictionaryfieldOIDs[internalDictionaryOIDs[i]] = null;
            }

            return internalDictionaryfieldOIDs;
        }

        /// <summary>
        /// Creates an abstract category for each dictionary, with no container tag and the generic
        /// object category as its parent. Each name is made unique the same way as for document
        /// types. Old to new is recorded, and the old dictionary is marked for deletion.
        /// </summary>
        private void _CreateInternalDictionaries(OID[] internalDictionaryOIDsToConvert,
            out ObjectProperty[][] oldInternalDictionaryProperties, out Dictionary<OID, object> internalDictionaryfieldOIDs)
        {
            oldInternalDictionaryProperties = _SSH.ObjectDataManager.GetProperties(internalDictionaryOIDsToConvert,
                new TPropertyTag[] { PropertyTags.DisplayName, PropertyTags.Description, _DocumentTypeFieldsHierarchyTag });

            string[] displayNames = new string[internalDictionaryOIDsToConvert.Length];
            string[] designationNames = new string[internalDictionaryOIDsToConvert.Length];

            int conflictedInternalDictionaryCounter = 1;

            for (int i = 0; i < internalDictionaryOIDsToConvert.Length; ++i)
            {
                if (oldInternalDictionaryProperties[i][0].Value.Discriminator == PropertyTags.DisplayName.Type)
                {
                    displayNames[i] = designationNames[i] = oldInternalDictionaryProperties[i][0].Value.GetstrVal();
                    _OIDToDisplayNames[internalDictionaryOIDsToConvert[i]] = displayNames[i];
                }
                else
                {
                    // Unnamed dictionaries are numbered from 1 in array order. The designation
                    // name is the fixed English text plus that number, and the display name comes
                    // from the resource.
                    displayNames[i] = string.Format(Resource.InnerDictionaryWithoutName, conflictedInternalDictionaryCounter);
                    designationNames[i] = "Internal dictionary without name " + conflictedInternalDictionaryCounter.ToString();

                    _AddObjectLogMessage(internalDictionaryOIDsToConvert[i], Resource.AssistInnerDictionary_Params,
                                         Resource.WithoutName_WillBeCalled, displayNames[i]);
                    ++conflictedInternalDictionaryCounter;
                }
            }

            internalDictionaryfieldOIDs = new Dictionary<OID, object>(Converters.OID.EqualityComparer.Instance);

            OID[] foundDesignationNameOIDs = _SSH.CategoryManager.FindCategories(designationNames);

            OID[] newOIDs = new OID[internalDictionaryOIDsToConvert.Length];

            for (int i = 0; i < internalDictionaryOIDsToConvert.Length; ++i)
            {
                if (!Converters.OID.IsEmptyOrUnspecified(foundDesignationNameOIDs[i]))
                {
                    string postfix = Converters.OID.ToString(Converters.OID.NewOID());

                    _AddObjectLogMessage(internalDictionaryOIDsToConvert[i], Resource.AssistInnerDictionary_Params, Resource.WillBeRenamed_Category,
                        designationNames[i] + postfix, designationNames[i]);

                    designationNames[i] += postfix;
                    displayNames[i] += postfix;
                }

                CategoryDescription categoryDescription = new CategoryDescription(
                    designationNames[i], displayNames[i],
                    oldInternalDictionaryProperties[i][1].Value.Discriminator == PropertyTags.Description.Type ?
                        oldInternalDictionaryProperties[i][1].Value.GetstrVal() : null,
                    true, PropertyTag.Empty, Categories.Schema.Categories.AttributeDisplayNameOID, Objects.UnspecifiedObjectOID);

                categoryDescription.ParentCategoryOIDs = new OID[] { Categories.Schema.Categories.CategoryObjectOID };

                OID newOID = _SSH.CategoryManager.CreateCategory(categoryDescription,
                    CategoryDescription.Fields.ParentCategoryOIDs | CategoryDescription.Fields.CategoryCategoryOID,
                    AttributeDescription.Fields.Name | AttributeDescription.Fields.Tag | AttributeDescription.Fields.Format |
                    AttributeDescription.Fields.ViewCategoryOID);

                // Collects the dictionary's field OIDs only when the fields hierarchy property was
                // returned.
                if (PropertyTag.Equals(oldInternalDictionaryProperties[i][2].PropertyTag, _DocumentTypeFieldsHierarchyTag))
                {
                    OID[] fieldOIDs = oldInternalDictionaryProperties[i][2].Value.GetMVoidVal();

                    for (int j = 0; j < fieldOIDs.Length; j++)
                    {
                        internalDictionaryfieldOIDs[fieldOIDs[j]] = null;
                    }
                }

                _OldOIDToNewOIDMap[internalDictionaryOIDsToConvert[i]] = newOID;
                _OIDsToDelete[internalDictionaryOIDsToConvert[i]] = null;
                newOIDs[i] = newOID;
            }

            return;
        }

        /// <summary>
        /// Конвертирует документы и шаблоны документов старого формата в новый
        /// </summary>
        private void _ConvertDocumentsAndTemplates()
        {
            if (_ConvertationVersion >= 1)
            {
                return;
            }

            // Nothing can be retargeted without at least one converted message class.
            if (_MessageClassToOIDMap == null || _MessageClassToOIDMap.Count == 0)
            {
                return;
            }

            TraceSources.Main.Instance.TraceVerbose(Resource.TemplatesAndDocumentsConvertation);

            // Selects every object that has a message class and is neither a folder nor an old
            // document type.
            OID[] containerOIDs = _SSH.ObjectDataManager.GetObjectsInContainers(null,
                new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] {
                new ExistRestrictionHelper(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PropertyTags.MessageClassTag),
                new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, _FolderCategoryOID, DS.relopNE.ConstVal),
                new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, _DocumentTypeCategoryOID, DS.relopNE.ConstVal),
            }).GetTableRestriction(), default(SortOrderSet));

            ObjectProperty[][] containerProperties = _SSH.ObjectDataManager.GetProperties(
                containerOIDs, new TPropertyTag[] { PropertyTags.ObjectCategoryOID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PropertyTags.MessageClassTag });

            List<OID> documentOIDs = new List<OID>();
            List<ObjectProperty[]> updateDocumentProperties = new List<ObjectProperty[]>();
            List<OID> templateOIDs = new List<OID>();
            List<ObjectProperty[]> updateTemplateProperties = new List<ObjectProperty[]>();

            for (int i = 0; i < containerOIDs.Length; i++)
            {
                if (containerProperties[i] != null && containerProperties[i][0].Value.Discriminator ==
                    PropertyTags.ObjectCategoryOID.Type && containerProperties[i][1].Value.Discriminator == Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.PropertyTags.MessageClassTag.Type)
                {
                    OID destinationCategoryOID;

                    // An unknown class leaves the object unchanged. It is logged, with its name
                    // fetched later.
                    if (!_MessageClassToOIDMap.TryGetValue(containerProperties[i][1].Value.GetstrVal(), out destinationCategoryOID))
                    {
                        string messageClass = containerProperties[i][1].Value.GetstrVal();

                        // The same resource message is used both ways. The class text is passed as
                        // a parameter only when it is not empty.
                        if (messageClass == null || messageClass.Length == 0)
                        {
                            _AddObjectLogMessage(containerOIDs[i], Resource.AssistObject, Resource.UnknownMAPIClassInconvertable);
                        }
                        else
                        {
                            _AddObjectLogMessage(containerOIDs[i], Resource.AssistObject, Resource.UnknownMAPIClassInconvertable,
                                containerProperties[i][1].Value.GetstrVal());
                        }

                        _OIDToLazyGetDisplayNames[containerOIDs[i]] = null;
                    }
                    else if (Converters.OID.Equals(containerProperties[i][0].Value.GetoidVal(), _DocumentTemplateCategoryOID))
                    {
                        templateOIDs.Add(containerOIDs[i]);
                        updateTemplateProperties.Add(new ObjectProperty[] { ObjectPropertyBuilder.Create(destinationCategoryOID,
                            _DocumentTemplateDocumentTypeTag) });
                    }
                    else
                    {
                        documentOIDs.Add(containerOIDs[i]);
                        updateDocumentProperties.Add(new ObjectProperty[] { ObjectPropertyBuilder.Create(
                            destinationCategoryOID, PropertyTags.ObjectCategoryOID) });
                    }
                }
            }

            if (templateOIDs.Count != 0)
            {
                _SSH.ObjectDataManager.SetProperties(templateOIDs.ToArray(), updateTemplateProperties.ToArray());
            }
            if (documentOIDs.Count != 0)
            {
                _SSH.ObjectDataManager.SetProperties(documentOIDs.ToArray(), updateDocumentProperties.ToArray());
            }

            TraceSources.Main.Instance.TraceVerbose(Resource.TemplatesAndDocumentsConvertationFinished);

            return;
        }

        /// <summary>
        /// The lookup uses a Type of 0 because the map keys were stored that way, so tags that
        /// differ only in type find the same name.
        /// </summary>
        private string _GetFieldUniqueNameByTag(TPropertyTag tag, string defaultUniqueName)
        {
            tag.Type = 0;

            string uniqueName;

            if (_FieldTagToUniqueNames.TryGetValue(tag, out uniqueName))
            {
                return uniqueName;
            }
            return defaultUniqueName;
        }

        /// <summary>
        /// Writes nothing unless some message exists. It first reads the pending display names in
        /// one batch, then writes one trace line per object: its header followed by all of its
        /// messages concatenated.
        /// </summary>
        private void _WriteConvertationLog()
        {
            if (_OIDToObjectMessageInfos.Count == 0)
            {
                return;
            }

            if (_OIDToLazyGetDisplayNames.Count != 0)
            {
                OID[] lazyGetDisplayNameOIDs = Sets.GetKeyArray(_OIDToLazyGetDisplayNames);

                ObjectProperty[][] properties = _SSH.ObjectDataManager.GetProperties(lazyGetDisplayNameOIDs,
                    new TPropertyTag[] { PropertyTags.DisplayName });

                for (int i = 0; i < lazyGetDisplayNameOIDs.Length; ++i)
                {
                    if (properties[i] != null && PropertyTag.Equals(properties[i][0].PropertyTag, PropertyTags.DisplayName))
                    {
                        _OIDToDisplayNames[lazyGetDisplayNameOIDs[i]] = properties[i][0].Value.GetstrVal();
                    }
                }
            }

            foreach (KeyValuePair<OID, ObjectMessagesInfo> pair in _OIDToObjectMessageInfos)
            {
                string logString = Converters.OID.IsUnspecified(pair.Value.AdditionalParameter) ? 
                    string.Format(pair.Value.ObjectId, _GetObjectId(pair.Key)) : 
                    string.Format(pair.Value.ObjectId, _GetObjectId(pair.Key), _GetObjectId(pair.Value.AdditionalParameter));

                string logMessage = "";

                for (int i = 0; i < pair.Value.Messages.Count; ++i)
                {
                    // A message without parameters is appended as it is. In the other case, every
                    // OID parameter is replaced by its identifier text before formatting.
                    if (pair.Value.Messages[i].Parameters.Length == 0)
                    {
                        logMessage += pair.Value.Messages[i].Format;
                    }
                    else
                    {
                        object[] parameters = new object[pair.Value.Messages[i].Parameters.Length];

                        for (int j = 0; j < pair.Value.Messages[i].Parameters.Length; ++j)
                        {
                            if (pair.Value.Messages[i].Parameters[j] is OID)
                            {
                                parameters[j] = _GetObjectId((OID)pair.Value.Messages[i].Parameters[j]);
                            }
                            else
                            {
                                parameters[j] = pair.Value.Messages[i].Parameters[j];
                            }
                        }

                        logMessage += string.Format(pair.Value.Messages[i].Format, parameters);
                    }
                }

                TraceSources.DocumentTypesConverter.Instance.TraceVerbose(logString + logMessage);
            }

            return;
        }

        /// <summary>
        /// Returns the display-name form with the OID when a non-empty name is known, and the
        /// OID-only form otherwise.
        /// </summary>
        private string _GetObjectId(OID oid)
        {
            string displayName;

            if (_OIDToDisplayNames.TryGetValue(oid, out displayName) && displayName != null && displayName.Length != 0)
            {
                return string.Format(Resource.AssistWithId, displayName, Converters.OID.ToString(oid));
            }
            return string.Format(Resource.AssistWithId1, Converters.OID.ToString(oid));
        }
    }
}
