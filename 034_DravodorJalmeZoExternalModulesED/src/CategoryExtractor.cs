/*
 * Resolves, for a batch of object IDs, each object's category and whether that category is or
 * inherits from one fixed category. IDs are first registered with AddObjects. The first read
 * through the indexer or IsObjectCategoryInheritedFrom runs _Extract, which fetches all categories
 * in one property request and all inheritance answers in one call, then caches both maps.
 * Registering more IDs clears the cached flag, so the next read refetches every registered ID.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Logging;

using OID = DS.OID;
using Converters = Dravodor.JalmeZo.ApplicationServer.Converters;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
namespace Dravodor.JalmeZo.ExternalModules.EDMS.Components
{
    public class CategoryExtractor
    {
        /// <summary>
        /// Maps each registered object to its category OID and holds Converters.OID.Empty until
        /// extraction finds a category; it is created on first use.
        /// </summary>
        private Dictionary<OID, OID> _ObjectsToCategory = null;

        /// <summary>
        /// Filled only by _Extract, with one entry per registered object.
        /// </summary>
        private Dictionary<OID, bool> _ObjectsToInheritance;
        private ISession _Session = null;
        private bool _CategoriesExtracted = false;
        private OID _CategoryForInheritanceCheck = Converters.OID.Empty;
        public CategoryExtractor(ISession session, OID categoryForInheritanceCheck)
        {
            _Session = session;
            _CategoryForInheritanceCheck = categoryForInheritanceCheck;
        }

        public void AddObjects(params OID[] objectsForCheck)
        {
            // Any new registration invalidates earlier results, so the next read reruns extraction
            // over old and new IDs alike.
            _CategoriesExtracted = false;
            if (_ObjectsToCategory == null)
            {
                _ObjectsToCategory = new Dictionary<OID, OID>(Converters.OID.EqualityComparer.Instance);
            }

            for (int i = 0; i < objectsForCheck.Length; i++)
            {
                OID id = objectsForCheck[i];
                // Duplicate IDs collapse into one key, and an ID that was already resolved is
                // reset to Empty.
                _ObjectsToCategory[id] = Converters.OID.Empty;
            }
        }

        private void _Extract()
        {
            if (_CategoriesExtracted)
            {
                return;
            }

            // Reading before any ID was added throws here, as does calling AddObjects with no IDs
            // on an empty map.
            if (_ObjectsToCategory == null || _ObjectsToCategory.Count==0)
            {
                throw new ApplicationException("You should call AddObjects to provide objectsIDs first");
            }

            OID[] objectsIDs = _ObjectsToCategory.GetKeyArray();
            OID[] categories = new OID[objectsIDs.Length];

            ObjectProperty[][] Properties = _Session.ObjectDataManager.GetProperties(
                                                        objectsIDs,
                                                        new TPropertyTag[] { PropertyTags.ObjectCategoryOID });

            for (int i = 0; i < objectsIDs.Length; i++)
            {
                OID objectID = objectsIDs[i];

                // An object that returns no category property keeps Empty in the map. Its slot in
                // categories stays at its default value and is still passed to the inheritance
                // check.
                if (Properties[i] != null && Properties[i][0].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
                {
                    OID curCategory = Properties[i][0].Value.GetoidVal();
                    categories[i] = curCategory;
                    _ObjectsToCategory[objectID] = curCategory;
                }
            }
            // The check category is repeated once per object, so three objects give three copies
            // and both arrays line up index by index with objectsIDs.
            bool[] inheritance = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categories, OIDExtensions.CreateArray(_CategoryForInheritanceCheck, categories.Length));
            _ObjectsToInheritance = new Dictionary<OID, bool>(Converters.OID.EqualityComparer.Instance);
            for (int i = 0; i < objectsIDs.Length; i++)
            {
                _ObjectsToInheritance[objectsIDs[i]] = inheritance[i];
            }
            _CategoriesExtracted = true;
        }

        public OID this[OID objectID]
        {
            get
            {
                _Extract();
                // An ID that was never added throws KeyNotFoundException from the dictionary.
                return _ObjectsToCategory[objectID];
            }
        }

        /// <summary>
        /// Функция определяет наследуется ли категория объекта от категории выбранного документа
        /// </summary>
        /// <param name="objectID">OID объекта, чья категория проверяется на наследование</param>
        /// <returns>true, если объект наследует от категории(для ObjectCategoryForInheritanceCheck), иначе false</returns>
        public bool IsObjectCategoryInheritedFrom(OID objectID)
        {
            _Extract();
            return _ObjectsToInheritance[objectID];
        }

        /// <summary>
        /// Exposes the live map, so changing it directly does not clear the extracted flag.
        /// </summary>
        public Dictionary<OID, OID> ObjectsToCategory
        {
            get
            {
                if (_ObjectsToCategory == null)
                {
                    _ObjectsToCategory = new Dictionary<OID, OID>(Converters.OID.EqualityComparer.Instance);
                }
                return _ObjectsToCategory;
            }
        }
    }
}
