/*
 * Reads numerator settings from the object store, makes sure a numerator carries Modify permission
 * for the actors dictionary, looks up a department's numerator by unique name and clears that
 * lookup's cache when related data changes. NumeratorAlterInfo follows a document's selector
 * reference to a numerator-for-document-types object and returns its unique name only when the
 * search flag on that object is set. NumeratorFinder queries a department's UsedNumerators
 * children and keeps the results in a lock-guarded two-level cache. NumeratorPropertiesMonitor
 * listens to row events and calls ClearNumeratorCache on every receiver it was given when a
 * monitored tag or container changes.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;

using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration
{
    using OID = DS.OID;

    class NumeratorAlterInfo : INumeratorAlterInfo
    {
        private IObjectDataManager _Obj;

        public NumeratorAlterInfo(IObjectDataManager obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");
            _Obj = obj;
        }

        /// <summary>
        /// Tags used as property keys: the selector tag is read from the document, the other two
        /// from the object the selector points to.
        /// </summary>
        public static readonly TPropertyTag NUMERATOR_SELECTOR_FIELD_TAG = PropertyTag.FromUInt32(0x5C890F00);
        public static readonly TPropertyTag TRY_FIND_NUMERATOR_TAG = PropertyTag.FromUInt32(0x6C55000B);
        public static readonly TPropertyTag NUMERATOR_UNIQUE_NAME_TAG = PropertyTag.FromUInt32(0x6C54001E);

        /// <summary>
        /// Возвращает уникальное имя номератора, на который ссылается Selector документа,
        /// если у этого номератора включен поиск номератора.
        /// </summary>
        public string GetAdditionalNumeratorUniqueName(OID documentID)
        {
            // An empty or unspecified ID is rejected before any store call; the message is built
            // from the parameter and check names.
            if (documentID.IsEmptyOrUnspecified()) throw new ArgumentException($"{nameof(documentID)}.{nameof(OIDExtensions.IsEmptyOrUnspecified)}", nameof(documentID));
            ObjectProperty[] selectorProps = _Obj.GetProperties(documentID, new TPropertyTag[] { NUMERATOR_SELECTOR_FIELD_TAG });
            // A null result from the store means the document was not found, which is reported as
            // ObjectNotExists rather than as a null name.
            if (selectorProps == null)
                throw new ObjectNotExists(documentID.ToStringRepresentation());
            // When the first returned property carries a different tag than the one requested, the
            // document is treated as having no selector and null is returned.
            if (!selectorProps[0].PropertyTag.IsEquals(NUMERATOR_SELECTOR_FIELD_TAG))
                return null;

            OID numeratorForDocumentsTypesID;
            {
                // The selector value is read as an OID, and that OID is the object whose flag and
                // name are queried next.
                OID selector = selectorProps[0].Value.GetoidVal();
                numeratorForDocumentsTypesID = selector;
            }

            // Both tags are requested in one call, and the checks below read them by position,
            // index 0 for the search flag and index 1 for the unique name, each time confirming
            // the tag matches.
            ObjectProperty[] numeratorProperties = _Obj.GetProperties(numeratorForDocumentsTypesID, new TPropertyTag[] { TRY_FIND_NUMERATOR_TAG, NUMERATOR_UNIQUE_NAME_TAG});

            if (numeratorProperties == null)
                throw new ObjectNotExists(numeratorForDocumentsTypesID.ToStringRepresentation());

            if (!numeratorProperties[0].PropertyTag.IsEquals(TRY_FIND_NUMERATOR_TAG))
                return null;

            // With the search flag false the method returns null even when a unique name is
            // stored.
            if (!numeratorProperties[0].Value.GetbVal())
                return null;

            if (!numeratorProperties[1].PropertyTag.IsEquals(NUMERATOR_UNIQUE_NAME_TAG))
                return null;

            string uniqueName = numeratorProperties[1].Value.GetstrVal();
            // Callers therefore receive either a non-blank name or null, never an empty or
            // whitespace string.
            if (string.IsNullOrWhiteSpace(uniqueName))
                return null;
            return uniqueName;
        }
    }

    class NumeratorACLValidator : INumeratorACLValidator
    {
        private IManager _Manager;

        public NumeratorACLValidator(IManager manager)
        {
            if (manager == null) throw new ArgumentNullException("manager");
            _Manager = manager;

        }
        /// <summary>
        ///  для Номератор должен быть сделан доступ на модификацию, чтобы можно было update счетчик значений внутри номератора
        /// </summary>
        public void ValidateACL(OID numeratorID)
        {
            // Permissions are read for the actors dictionary object, and SetACL is called only
            // when Modify is not already Allowed, so a numerator that already allows it is not
            // rewritten.
            if (_Manager.GetACL(numeratorID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID).Modify != PermissionState.Allowed)
            {
                ACL requiredACL = new ACL();
                requiredACL.Modify = PermissionState.Allowed;

                // ACL.Fields.Modify is passed with the new ACL as the field selection for SetACL.
                ACL.Fields fields = ACL.Fields.Modify;
                _Manager.SetACL(numeratorID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, requiredACL, fields);
            }
        }
    }

    class NumeratorFinder : INumeratorFinder, INumeratorCacheNotificator
    {
        private IObjectDataManager _Obj;

        /// <summary>
        /// Container tag through which a department's used numerators are reached in the child
        /// query below.
        /// </summary>
        public static readonly TPropertyTag[] CONTAINER_TAGS_USED_NUMERATORS = new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Department.Attributes.UsedNumerators.Tag };

        public NumeratorFinder(IObjectDataManager obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");
            _Obj = obj;
        }


        /// <summary>
        /// Guards the cache for both lookups and clearing, so ClearNumeratorCache never runs during
        /// a lookup.
        /// </summary>
        private object _LockRoot = new object();
        /// <summary>
        /// Department OID maps to a map from unique name to numerator OID; the outer map compares
        /// OIDs with the supplied comparer, while inner maps use the default string comparer, so
        /// name lookups are case-sensitive.
        /// </summary>
        private Dictionary<OID, Dictionary<string, OID>> _CacheDepartmentToUniqNameToNumerator = new Dictionary<OID, Dictionary<string, OID>>(Dravodor.JalmeZo.ApplicationServer.Converters.OID.EqualityComparer.Instance);

        /// <summary>
        /// Drops entries for all departments at once; the next lookup of any name goes back to the
        /// store.
        /// </summary>
        public void ClearNumeratorCache()
        {
            lock (_LockRoot)
            {
                _CacheDepartmentToUniqNameToNumerator.Clear();
            }
        }


        private OID _FindNumeratorInDataBase(OID departmentID, string uniqueName)
        {
            // Restriction matching the UniqueName property for equality with the requested name.
            var numeratorUniqueNameRestriction = new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, uniqueName, DS.relopEQ.ConstVal);
            // Asks for every used numerator whose UniqueName equals the given name.
            var numeratorTableRestriction = new TableRestrictionHelper(DS.resProperty.ConstVal, new[] { numeratorUniqueNameRestriction });
            OID[] numeratorOIDs = _Obj.GetChildren(new[] { departmentID }, CONTAINER_TAGS_USED_NUMERATORS, numeratorTableRestriction);
            // No match returns Unspecified.
            if (numeratorOIDs == null || numeratorOIDs.Length == 0)
                return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            // Several matches also return Unspecified, so a caller cannot tell an ambiguous name
            // from a missing one.
            if (numeratorOIDs.Length > 1)
                return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
            return numeratorOIDs[0];
        }


        public OID FindNumeratorByUniqueName(OID departmentID, string uniqueName)
        {
            if (departmentID.IsEmptyOrUnspecified()) throw new ArgumentException("departmentID.IsEmptyOrUnspecified", "departmentID");
            if (string.IsNullOrEmpty(uniqueName)) throw new ArgumentException("uniqueName IsNullOrEmpty", "uniqueName");
            // The store query runs while the lock is held, so concurrent lookups wait for each
            // other even for different departments.
            lock (_LockRoot)
            {
                Dictionary<string, OID> cachedUniqueNameToNumerator;
                // The inner map for a department is created on first use and kept until the cache
                // is cleared.
                if (!_CacheDepartmentToUniqNameToNumerator.TryGetValue(departmentID, out cachedUniqueNameToNumerator))
                {
                    cachedUniqueNameToNumerator = new Dictionary<string, OID>();
                    _CacheDepartmentToUniqNameToNumerator[departmentID] = cachedUniqueNameToNumerator;
                }

                OID resultNumeratorOID;
                if (!cachedUniqueNameToNumerator.TryGetValue(uniqueName, out resultNumeratorOID))
                {
                    // The result is cached even when it is Unspecified; for example, a first
                    // lookup of a name with no match stores Unspecified, and later calls keep
                    // returning it until ClearNumeratorCache runs.
                    resultNumeratorOID = _FindNumeratorInDataBase(departmentID, uniqueName);
                    cachedUniqueNameToNumerator[uniqueName] = resultNumeratorOID;
                }
                return resultNumeratorOID;
            }
        }

    }

    class NumeratorPropertiesMonitor : Dravodor.JalmeZo.ApplicationServer.Utilities.Events.EventControllerBaseNoSubscribe
    {
        /// <summary>
        /// Objects whose caches are cleared when a monitored change is seen.
        /// </summary>
        private INumeratorCacheNotificator[] _Recievers;

        public NumeratorPropertiesMonitor(Dravodor.JalmeZo.ApplicationServer.ISession session, INumeratorCacheNotificator[] recievers)
            : base(session, "NumeratorPropertiesMonitor", TraceSources.Main.Instance)
        {
            if (recievers == null) throw new ArgumentNullException("recievers");
            _Recievers = recievers;
        }

        /// <summary>
        /// Container tags whose row additions or removals can change which numerator a lookup
        /// finds.
        /// </summary>
        private static readonly TagSet _MONITORED_CONTAINER_TAGS = new TagSet(new TPropertyTag[] {
            Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.NumeratorForDocumentsTypes.Attributes.DocumentsTypes.Tag,
            Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Department.Attributes.UsedNumerators.Tag });

        /// <summary>
        /// Plain property tags whose modification on a numerator clears the caches.
        /// </summary>
        private static readonly TagSet _MONITORED_SIMPLE_TAGS = new TagSet(new TPropertyTag[] {
            Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.NumeratorForDocumentsTypes.Attributes.TurnedOn.Tag,
            Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.NumeratorForDocumentsTypes.Attributes.Pattern.Tag,
            Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName });


        /// <summary>
        /// Added and deleted rows are handled alike: only the container tag and the parent's
        /// category decide whether caches are cleared.
        /// </summary>
        protected override void _OnRowsAdded(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] newObjectOIDs, OID[] newObjectCategoryOIDs, DS.Events._Event[] events)
        {
            _CheckCacheClearForRefs(parentCategoryOIDs, containerTags);
        }

        protected override void _OnRowsDeleted(OID[] parentOIDs, OID[] parentCategoryOIDs, TPropertyTag[] containerTags, OID[] objectOIDs, OID[] objectCategoryOIDs, DS.Events._Event[] events)
        {
            _CheckCacheClearForRefs(parentCategoryOIDs, containerTags);
        }

        /// <summary>
        /// Each receiver is called in turn; an exception from one is swallowed so the remaining
        /// receivers are still cleared.
        /// </summary>
        private void _NotifyAboutCacheClear()
        {
            foreach (INumeratorCacheNotificator reciever in _Recievers)
            {
                try
                {
                    reciever.ClearNumeratorCache();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// objectCategoryOIDs and modifiedTags are read as parallel arrays by index; only objects
        /// in the Numerator category are examined, a null tag list is skipped, and the first
        /// monitored tag found triggers one notification and ends the scan, so a batch with many
        /// changes clears caches once.
        /// </summary>
        protected override void _OnRowsModified(OID[] objectOIDs, OID[] objectCategoryOIDs, TPropertyTag[][] modifiedTags, DS.Events._Event[] events)
        {
            //проверяем очитску кэша для простых свойств
            for (int i = 0; i < objectCategoryOIDs.Length; i++)
            {
                OID objectCategoryOID = objectCategoryOIDs[i];
                if (objectCategoryOID.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Numerator.Category.OID))//just for performance
                {
                    TPropertyTag[] theseModifiedTags = modifiedTags[i];
                    if (theseModifiedTags != null)
                    {
                        foreach (var modifiedTag in theseModifiedTags)
                        {
                            if (_MONITORED_SIMPLE_TAGS.Contains(modifiedTag))
                            {
                                _NotifyAboutCacheClear();
                                return;
                            }
                        }
                    }
                }
            }//for
        }

        /// <summary>
        /// проверяем на очистку кэша для операций со ссылками (AddRef{Multi}ValuedProperty / RemoveRef{Multi}ValuedProperty)
        /// </summary>
        private void _CheckCacheClearForRefs(OID[] parentCategoryOIDs, TPropertyTag[] containerTags)
        {
            //проверяем очитску кэша для операций со ссылками  (AddRef{Multi}ValuedProperty / RemoveRef{Multi}ValuedProperty)
            for (int i = 0; i < containerTags.Length; i++)
            {
                TPropertyTag containerTag = containerTags[i];
                // containerTags and parentCategoryOIDs are paired by index; for example, a
                // UsedNumerators row added under an object of the Department category clears
                // caches, while the same tag under any other category does not.
                if (_MONITORED_CONTAINER_TAGS.Contains(containerTag))
                {
                    OID parentOID = parentCategoryOIDs[i];
                    if (parentOID.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department.Category.OID)
                        || parentOID.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Numerator.Category.OID))
                    {
                        // One notification is enough for the whole batch, so the scan stops at the
                        // first qualifying entry.
                        _NotifyAboutCacheClear();
                        return;
                    }
                }
            }//for(i)
        }
    }
}
