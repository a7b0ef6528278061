/*
 * Keeps the history module's settings in memory and decides which server events should be logged.
 * The constructor first runs the schema version update, then makes sure the Enabled setting
 * exists, then loads the schema category OIDs and the cached Enabled flag. Each call to
 * IsEventSubscribed first lets _Update refresh that flag when the event changes the settings
 * object. Only then does it test the event against the history Document category. The cached flag
 * _GlobalLogEvents is shared by _Load, _Update, SetGlobalLogEvents and IsHistoryRunning; null or
 * false means history is off.
 */
using System;

using DS;
using DS.Events;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.VersionControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Utilities;

using Dravodor.JalmeZo.ExternalModules.History.Schema;
using Dravodor.JalmeZo.ExternalModules.History.EventAnalysis;

using OID = DS.OID;

namespace Dravodor.JalmeZo.ExternalModules.History
{
    /// <summary>Represents a layer over shema objects and properties so that they can be used easily.</summary>
    internal class Configuration
    {
        #region Types

        /// <summary>
        /// Holds the OIDs of the two business logic categories that _Load finds by name.
        /// </summary>
        public class Schema
        {
            public readonly OID BusinessLogicDocumentCategoryOID, BusinessLogicAttachedFileCategoryOID;

            /// <summary>
            /// Builds a new property on every read, pairing the settings category OID with the
            /// object-category tag.
            /// </summary>
            public ObjectProperty GlobalSettingsCategoryProperty
            {
                get
                {
                    return ObjectPropertyBuilder.Create(Settings.Category.OID, global::Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID);
                }
            }

            /// <summary>
            /// Takes the document category first and the attached file category second, matching
            /// the order of the names passed to FindCategories.
            /// </summary>
            public Schema(OID businessLogicDocumentCategoryOID, OID businessLogicAttachedFileCategoryOID)
            {
                BusinessLogicDocumentCategoryOID = businessLogicDocumentCategoryOID;
                BusinessLogicAttachedFileCategoryOID = businessLogicAttachedFileCategoryOID;
            }
        }

        #endregion Types

        #region Private fields

        /// <summary>
        /// These three managers are copied from the session holder in the constructor and reused
        /// for every lookup.
        /// </summary>
        private IObjectDataManager _ObjectDataManager;
        private ApplicationServer.ObjectDataManagment.Categories.IManager _CategoriesManager;
        private ApplicationServer.ObjectDataManagment.AccessControl.IManager _AccessControlManager;

        /// <summary>Schema objects.</summary>
        private Schema _Schema;

        /// <summary>When was updated.</summary>
        long _LoadTime;

        /// <summary>Initial settings. If they are not loaded yet, NULL.</summary>
        bool? _GlobalLogEvents;

        private readonly string _ServerInstanceName;

        [NonSerialized]
        private SessionHolder _SSH;

        #endregion Private fields

        #region Properties

        public Schema MetaSchema { get { return _Schema; } }

        #endregion Properties

        #region Construction

        /// <summary>Initialize instance.</summary>
        public Configuration(SessionHolder sessionHolder, string serverInstanceName)
        {
            _ServerInstanceName = serverInstanceName;
            _SSH = sessionHolder;
            _ObjectDataManager = sessionHolder.ObjectDataManager;
            _CategoriesManager = sessionHolder.CategoryManager;
            _AccessControlManager = sessionHolder.ObjectAccessControlManager;

            TraceSources.History.Instance.TraceInformation("Configuration.VersionUpdater start");

            (new VersionUpdater(sessionHolder.Session, new SchemaLoader(sessionHolder.Session, _ServerInstanceName))).StartUpdate();

            TraceSources.History.Instance.TraceInformation("Configuration.VersionUpdater end");

            // This is needed on deploy operations to set the property, so _Load will init ok
            TraceSources.History.Instance.TraceInformation("Configuration.check enabled start");

            // Asking for the Enabled tag and getting back an entry with a different tag means the
            // setting is absent on the settings object. In that case it is stored as true, so
            // _Load reads a real value instead of leaving the flag null and history off.
            if (!_ObjectDataManager.GetProperties(Settings.Object.OID, new TPropertyTag[] { Settings.Attributes.Enabled.Tag })[0].PropertyTag.IsEquals(Settings.Attributes.Enabled.Tag))
            {
                var enabledByDefault = ObjectPropertyBuilder.Create(true, Settings.Attributes.Enabled.Tag);
                _ObjectDataManager.SetProperties(Settings.Object.OID, new ObjectProperty[] { enabledByDefault });
            }

            TraceSources.History.Instance.TraceInformation("Configuration.check enabled end");

            TraceSources.History.Instance.TraceInformation("Configuration.check _Load start");

            // Must run after the version update and the default above, because it reads both the
            // deployed categories and the Enabled setting.
            _Load();

            TraceSources.History.Instance.TraceInformation("Configuration.check _Load end");
        }

        /// <summary>Load settings into instance (and updates them).</summary>
        void _Load()
        {
            // The result is read by position: index 0 for the first name and index 1 for the
            // second, so the two names must stay in this order.
            OID[] schemaCategories = _CategoriesManager.FindCategories("JalmeZo.Business logic.Document", "JalmeZo.Business logic.Attached file");
            _Schema = new Schema(schemaCategories[0], schemaCategories[1]);
            // Stored as UTC file time (100-nanosecond ticks), the same unit as event timestamps.
            // _Update compares against it and ignores events older than this load.
            _LoadTime = DateTime.UtcNow.ToFileTimeUtc();

            // Get categories
            OID[] globalCategories = _CategoriesManager.Categories;
            OID[] categories = new OID[globalCategories.Length + 1];
            Array.Copy(globalCategories, categories, globalCategories.Length);
            categories[categories.Length - 1] = Settings.Object.OID;

            // Load & set properties
            ObjectProperty[] values = _ObjectDataManager.GetProperties(Settings.Object.OID, new TPropertyTag[] { Settings.Attributes.Enabled.Tag });
            _SetGlobalSettingsRunHistoryValue(values[0]);
        }

        /// <summary>
        /// A matching tag means the value was found and its boolean is cached. Any other tag means
        /// the setting is missing, so the flag becomes null and IsHistoryRunning reads false.
        /// </summary>
        void _SetGlobalSettingsRunHistoryValue(ObjectProperty property)
        {
            if (PropertyTag.Equals(property.PropertyTag, Settings.Attributes.Enabled.Tag))
            {
                _GlobalLogEvents = property.Value.GetbVal();
            }
            else
            {
                _GlobalLogEvents = null;
            }
        }

        /// <summary>Primes the configuration to load its data from given object.</summary>
        void _LoadSettings(OID oid)
        {
            // Reads only the Enabled tag from the given object and takes the first returned entry.
            _SetGlobalSettingsRunHistoryValue(_ObjectDataManager.GetProperties(oid, new TPropertyTag[] { Settings.Attributes.Enabled.Tag })[0]);
        }

        #endregion Construction

        #region Is subscribed

        /// <summary>Determines if given event should be logged.</summary>
        /// <param name="_event">Event.</param>
        /// <param name="eventObjectOID">The relevant object under which the event is occured.</param>
        /// <param name="categoryOID">The category of object that the operation relates to. The operation has been done on this object.</param>
        /// <param name="modificationDelegatedToParent">Was modification on some other object, but is interpreted as if it happened on this one.</param>
        /// <param name="creationDelegatedToChild">Was creation on some other object, but is interpreted as if it happened on this one.</param>
        /// <returns>True if the event should be logged.</returns>
        public bool IsEventSubscribed(ref _Event _event,
            out OID eventObjectOID, out OID categoryOID, out bool modificationDelegatedToParent, out bool creationDelegatedToChild)
        {
            // Must come before the check, so an event that switches history on or off takes effect
            // for that same event.
            _Update(ref _event);

            return _IsEventSubscribed(ref _event, out eventObjectOID, out categoryOID, out modificationDelegatedToParent, out creationDelegatedToChild);
        }

        /// <summary>
        /// Only a child-removed event that carries the removed child's category can match. It
        /// matches when that category is, or inherits from, the history Document category. The
        /// history switch is not consulted here.
        /// </summary>
        public bool IsDeadObjectSubscribed(ref _Event @event)
        {
            if (@event.Info.Discriminator == EventTypeEnum.eChildRemoved)
            {
                var data = @event.Info.GetaChildRemoved();
                if (data.ObjectCategory.Discriminator)
                {
                    OID childCategory = data.ObjectCategory.GetValueCategory();
                    if (!ApplicationServer.Converters.OID.IsEmptyOrUnspecified(childCategory))
                        return _CategoriesManager.IsOrInheritedFrom(childCategory, global::Dravodor.JalmeZo.ExternalModules.History.Schema.Document.Category.OID);
                }
            }
            return false;
        }

        private bool _IsEventSubscribed(ref _Event _event,
            out OID eventObjectOID, out OID categoryOIDParam, out bool modificationDelegatedToParent, out bool creationDelegatedToChild)
        {
            // All outputs are reset first, so callers get the unspecified OID and false flags
            // whenever the method returns early.
            eventObjectOID = categoryOIDParam = ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
            modificationDelegatedToParent = false;
            creationDelegatedToChild = false;
            if (!IsHistoryRunning) return false;

            // Only modification, ACL-modification, child creation, copy and removal events go on
            // to the category test; every other event kind is not logged.
            switch (_event.Info.Discriminator)
            {
                //ObjectModified
                case EventTypeEnum.eObjectModified:
                case EventTypeEnum.eObjectACLModified:

                //ChildCreated
                case EventTypeEnum.eChildCreated:
                case EventTypeEnum.eChildCopied:
                case EventTypeEnum.eChildRemoved: break;

                default:
                    return false;
            }

            TValueCategory relevantObjectOID;
            TValueCategory categoryOID;
            // Fills the relevant object and its category; either may come back without a value,
            // which the next overload handles.
            Analyzer.DetermineEventObject(ref _event, out relevantObjectOID, out categoryOID);
            return _IsEventSubscribed(ref _event, relevantObjectOID, categoryOID, ref eventObjectOID, tryAgain: true,
                categoryOIDParam: out categoryOIDParam, modificationDelegatedToParent: out modificationDelegatedToParent, creationDelegatedToChild: out creationDelegatedToChild);
        }

        /// <summary>
        /// Checks whether the object's category is, or inherits from, the history Document
        /// category. If not, and tryAgain is set, it retries once with a related object: the object
        /// id carried by a child-created event, or the access-control parent of a modified object.
        /// The retry passes tryAgain false, so recursion stops after one level.
        /// </summary>
        private bool _IsEventSubscribed(ref _Event _event,
            TValueCategory objectOID, TValueCategory categoryOID, ref OID eventObjectOID, bool tryAgain,
            out OID categoryOIDParam, out bool modificationDelegatedToParent, out bool creationDelegatedToChild)
        {
            // eventObjectOID is only overwritten when an object is present; otherwise it keeps the
            // unspecified value set by the caller.
            if (objectOID.Discriminator)
                eventObjectOID = objectOID.GetValueCategory();

            modificationDelegatedToParent = creationDelegatedToChild = false;

            // Without a category from the analyzer, the category is looked up from the object
            // itself. If there is no object, or its category is unspecified, the event is not
            // logged.
            if (!categoryOID.Discriminator)
            {
                categoryOIDParam = ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
                if (!objectOID.Discriminator)
                    return false;

                var cat = _CategoriesManager.GetObjectsCategory(objectOID.GetValueCategory())[0];

                if (ApplicationServer.Converters.OID.IsUnspecified(cat))
                    return false;
                categoryOID.SetValueCategory(cat);
            }

            categoryOIDParam = categoryOID.GetValueCategory();

            if (_CategoriesManager.IsOrInheritedFrom(categoryOID.GetValueCategory(), global::Dravodor.JalmeZo.ExternalModules.History.Schema.Document.Category.OID))
                return true;

            if (tryAgain)
            {
                // f and g take the nested call's flags, which are always false there, so the
                // delegation flag set in this call is what the caller receives.
                bool f, g;
                switch (_event.Info.Discriminator)
                {
                    case EventTypeEnum.eChildCreated:
                        creationDelegatedToChild = true;
                        // The event's own object id and its category replace the analyzed ones.
                        // eventObjectOID then becomes this object when the nested call stores it.
                        OID parentOID2 = _event.Info.GetaChildCreated().ObjectId;
                        objectOID.SetValueCategory(parentOID2);
                        categoryOID.SetValueCategory(_CategoriesManager.GetObjectCategory(parentOID2));
                        return _IsEventSubscribed(ref _event, objectOID, categoryOID, ref eventObjectOID, false,
                            out categoryOIDParam, out f, out g);

                    case EventTypeEnum.eObjectModified:
                        modificationDelegatedToParent = true;
                        // The modified object's access-control parent stands in for it. For
                        // example, a change on an attached file is logged when its parent is a
                        // history Document.
                        OID parentOID = _AccessControlManager.GetParent(_event.Info.GetaObjectModified().ObjectId);
                        objectOID.SetValueCategory(parentOID);
                        categoryOID.SetValueCategory(_CategoriesManager.GetObjectCategory(parentOID));
                        return _IsEventSubscribed(ref _event, objectOID, categoryOID, ref eventObjectOID, false,
                            out categoryOIDParam, out f, out g);
                }
            }

            // Reached for events that did not match after the retry, or when no retry applies
            // (tryAgain false, or an event kind other than created or modified).
            return false;
        }

        static bool _IsCategoryStorage(OID objectOID)
        {
            return ApplicationServer.Converters.OID.Equals(objectOID, ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID);
        }

        static bool _IsCategoryContainer(DS.TPropertyTag tag)
        {
            return PropertyTag.Equals(tag, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer);
        }

        #endregion Is subscribed

        #region Update

        /// <summary>Update if necessary.</summary>
        void _Update(ref _Event _event)
        {
            // Check upper timestamp
            if (_event.Timestamp < _LoadTime)
                return;

            // Modified?
            if (_event.Info.Discriminator != EventTypeEnum.eObjectModified)
                return;

            // Past the two checks above, the event is a modification at or after the last load;
            // only changes to the settings object matter from here.
            ObjectModified data = _event.Info.GetaObjectModified();
            // Configuration object?
            if (!ApplicationServer.Converters.OID.Equals(Settings.Object.OID, data.ObjectId))
                return;

            // Need update?
            for (int i = 0; i < data.ObjectPropertyTags.Length; i++)
            {
                // Only the first Enabled tag in the list is acted on; the break skips any further
                // entries.
                if (PropertyTag.Equals(data.ObjectPropertyTags[i], Settings.Attributes.Enabled.Tag))
                {
                    if (data.ModificationInfo == ObjectModificationInfo.ePropertiesSet)
                    {
                        // A modification of the switch is always reloaded from storage, so the
                        // cached value follows the stored setting.
                        _LoadSettings(data.ObjectId);
                    }
                    else
                    {
                        // Any modification kind other than a property set, for example a removal,
                        // clears the cached value, which turns history off until the setting is
                        // read again.
                        _GlobalLogEvents = null;
                    }
                    break;
                }
            }
        }

        #endregion Update

        #region Public interface

        /// <summary>Determines if the whole history is running at the moment.</summary>
        bool IsHistoryRunning { get { return _GlobalLogEvents.HasValue && _GlobalLogEvents.Value; } }

        /// <summary>
        /// Reads the Enabled setting through the session held by the session holder and traces
        /// whether history is now enabled or disabled. When the setting is absent, the flag becomes
        /// false rather than null; both read as off.
        /// </summary>
        public void SetGlobalLogEvents()
        {
            ObjectProperty arr = _SSH.Session.ObjectDataManager.GetProperties(Settings.Object.OID, new TPropertyTag[] { Settings.Attributes.Enabled.Tag })[0];
            if (PropertyTag.Equals(arr.PropertyTag, Settings.Attributes.Enabled.Tag))
            {
                bool ge = arr.Value.GetbVal();
                _GlobalLogEvents = ge;
                if (ge)
                    TraceSources.History.Instance.TraceInformation(Resources.HistotyEnabledText, EventFormatter.Time);
                else
                    TraceSources.History.Instance.TraceInformation(Resources.HistotyDisabledText, EventFormatter.Time);
            }
            else
            {
                _GlobalLogEvents = false;
            }
        }
        #endregion Public interface
    }
}
