/*
 * Holds the card field layout for one document category, keeping separate public, personal and
 * default layouts. The constructor loads the category's attributes and their extended
 * descriptions. Public and personal layouts are loaded lazily from the category object. A stored
 * layout is reconciled with the current attributes: stale entries are dropped and new attributes
 * are appended in display-name order. ShowPersonalFieldSettings selects which layout
 * FieldSettingsCollection reads and writes and which store SaveFieldSettingsCollection writes to.
 * The cached layouts stay until ResetAllFieldSettigns clears them or a mode change drops the
 * default one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dravodor.TemplateLibrary;

using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;

using Dravodor.JalmeZo.ExternalModules.BusinessLogic;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType;

using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettingsEx;

using Dravodor.JalmeZo.ObjectModel.Data.Views;

using AccessControlObjects = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;
using PublicFieldsCardSettings = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.PublicFieldsCardSettings;
using PersonalFieldsCardSettings = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes.PersonalFieldsCardSettings;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings
{
    /// <summary>
    /// Класс для управлением настройками карточки документов
    /// </summary>
    public class FieldSettingsHelper
    {
        #region Fields

        /// <summary>
        /// Category attributes in category order; left null when the category lookup fails, which
        /// is what IsInitalized tests.
        /// </summary>
        private readonly IAttributeDescriptionHolder[] _Attributes;

        /// <summary>
        /// Filled once in the constructor, one entry per attribute, so later lookups depend on the
        /// attribute holders' own equality.
        /// </summary>
        private readonly Dictionary<IAttributeDescriptionHolder, AttributeDescription2>
            _AdditionalsAttributes = new Dictionary<IAttributeDescriptionHolder, AttributeDescription2>();

        /// <summary>
        /// True selects the personal layout and false the public one, both for
        /// FieldSettingsCollection and for the store written on save.
        /// </summary>
        private bool _ShowPersonalFieldSettings;
        /// <summary>
        /// These three caches use null to mean "build or load on next access".
        /// </summary>
        private IFieldSettingsCollection _PublicFieldSettingsCollection;
        private IFieldSettingsCollection _PersonalFieldSettingsCollection;
        /// <summary>
        /// The default layout depends on the mode and on admin status, so it is cleared whenever
        /// the mode actually changes.
        /// </summary>
        private IFieldSettingsCollection _DefaultFieldSettingsCollection;

        #endregion

        #region .ctor

        /// <summary>
        /// Создает экземпляр FieldSettingsHelper для типа документа
        /// </summary>
        /// <param name="jalmeZoSession">Ссылка на сессию JalmeZo </param>
        /// <param name="categoryOID">OID типа документа</param>
        public FieldSettingsHelper(IJalmeZoSession jalmeZoSession, OID categoryOID)
        {
            JalmeZoSession = jalmeZoSession;
            // Only one OID is requested, so element 0 is the category; a null entry leaves the
            // helper uninitialized.
            Category = jalmeZoSession.CategoriesManager.GetCategories(new[] {categoryOID})[0];

            if (Category == null)
            {
                // Returning here leaves _Attributes null and the description map empty, so
                // IsInitalized reports false and loads return null.
                return;
            }

            _Attributes = Category.Attributes ?? new IAttributeDescriptionHolder[0];
            // The returned array is read by the same index as _Attributes below, so element i is
            // taken as the description of attribute i.
            AttributeDescription2[] attributeDescriptions =
                jalmeZoSession.CategoriesManager.GetAttributesDescription2(_Attributes);

            // String and multiline string attributes with no stored maximum get a limit two below
            // the server's maximum; a server maximum of 4000 gives 3998.
            int maxStringPropertySize = JalmeZoSession.FeaturesProvider.MaxStringPropertySize - 2;
            for (int i = 0; i < _Attributes.Length; i++)
            {
                if (_Attributes[i].AttributeDescription.Format == (int)ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.String ||
                    _Attributes[i].AttributeDescription.Format == (int)ApplicationServer.ObjectDataManagment.Categories.AttributeFormat.StringMultiLine)
                {
                    if (!attributeDescriptions[i].Maximum.HasValue)
                    {
                        attributeDescriptions[i].Maximum = maxStringPropertySize;
                    }
                }

                // If an attribute appears twice, the description from its last position wins.
                _AdditionalsAttributes[_Attributes[i]] = attributeDescriptions[i];
            }
        }

        #endregion

        public IJalmeZoSession JalmeZoSession { get; protected set; }

        public ICategoryDescriptionHolder Category { get; protected set; }

        public IAttributeDescriptionHolder[] Attributes
        {
            get { return _Attributes; }
        }

        /// <summary>
        /// For an attribute this category does not have, such as one from a stored layout that was
        /// later removed, the default value of AttributeDescription2 comes back.
        /// </summary>
        public AttributeDescription2 GetAttributeDescriptionByAttribute(IAttributeDescriptionHolder attributes)
        {
            AttributeDescription2 result;
            _AdditionalsAttributes.TryGetValue(attributes, out result);
            return result;
        }

        public bool IsAdministrator
        {
            // Evaluated on every read by asking the session; only one group is checked, so element
            // 0 is the answer, and no session means false.
            get { return JalmeZoSession != null && JalmeZoSession.IsUserInGroups(new[] {AccessControlObjects.AdministratorsGroupOID})[0]; }
        }

        public bool ShowPersonalFieldSettings
        {
            get { return _ShowPersonalFieldSettings; }
            set
            {
                // Setting the same value again keeps all caches; only a real change drops the
                // default layout.
                if (_ShowPersonalFieldSettings != value)
                {
                    _ShowPersonalFieldSettings = value;
                    _DefaultFieldSettingsCollection = null;
                }
            }
        }

        /// <summary>
        /// All three caches become null, so the next read loads the layouts from the category
        /// object again and discards any unsaved edits held here.
        /// </summary>
        public void ResetAllFieldSettigns()
        {
            _PublicFieldSettingsCollection = null;
            _PersonalFieldSettingsCollection = null;
            _DefaultFieldSettingsCollection = null;
        }

        public IFieldSettingsCollection FieldSettingsCollection
        {
            // Reading this property can trigger the lazy load of the selected layout.
            get { return ShowPersonalFieldSettings ? PersonalFieldSettingsCollection : PublicFieldSettingsCollection; }
            set
            {
                if (ShowPersonalFieldSettings)
                {
                    _PersonalFieldSettingsCollection = value;
                }
                else
                {
                    _PublicFieldSettingsCollection = value;
                    // For an administrator in public mode, the assigned layout also becomes the
                    // default, so DefaultFieldSettingsCollection returns the same instance.
                    if (IsAdministrator)
                    {
                        _DefaultFieldSettingsCollection = value;
                    }
                }
            }
        }

        private IFieldSettingsCollection PublicFieldSettingsCollection
        {
            get
            {
                if (_PublicFieldSettingsCollection == null)
                {
                    // When the helper is uninitialized the result is null and is not kept, so
                    // every later read tries again.
                    _PublicFieldSettingsCollection = _GetFieldSettingsCollection(true);
                }

                return _PublicFieldSettingsCollection;
            }
        }

        private IFieldSettingsCollection PersonalFieldSettingsCollection
        {
            get
            {
                if (_PersonalFieldSettingsCollection == null)
                {
                    // A personal load falls back to the stored public layout and then to
                    // DefaultSettings when neither is stored.
                    _PersonalFieldSettingsCollection = _GetFieldSettingsCollection(false);
                }

                return _PersonalFieldSettingsCollection;
            }
        }

        public IFieldSettingsCollection DefaultFieldSettingsCollection
        {
            get
            {
                if (_DefaultFieldSettingsCollection == null)
                {
                    // An administrator editing the public layout gets a default built from
                    // scratch; in every other case the current public layout serves as the
                    // default.
                    if (IsAdministrator && !ShowPersonalFieldSettings)
                    {
                        _DefaultFieldSettingsCollection = DefaultSettings;
                    }
                    else
                    {
                        _DefaultFieldSettingsCollection = PublicFieldSettingsCollection;
                    }
                }

                return _DefaultFieldSettingsCollection;
            }
        }

        private IFieldSettingsCollection DefaultSettings
        {
            get
            {
                // A new collection is built on each read: all attributes in display-name order
                // with DisplayIndex 0..n-1, so three attributes get 0, 1 and 2.
                IFieldSettingsCollection result = new DocumentFieldSettingsCollection(Category);
                _AddAttibutesToDictionary(result, _Attributes, 0);
                return result;
            }
        }

        public bool IsInitalized
        {
            // True only when the constructor found the category and filled _Attributes.
            get { return !(JalmeZoSession == null || Category == null || _Attributes == null); }
        }

        public bool IsPersonalSettingsExist
        {
            get { return _IsSettingsExist(false); }
        }

        public bool IsPublicSettingsExist
        {
            get { return _IsSettingsExist(true); }
        }

        private bool _IsSettingsExist(bool publicSettings)
        {
            if (!IsInitalized)
            {
                return false;
            }

            // The category object is opened for each call and disposed by the using block.
            using (IObjectHolder categoryObject = JalmeZoSession.OpenObject(Category.Id))
            {
                IFetchedAttributes fetchedAttributes = (IFetchedAttributes)categoryObject;
                if (publicSettings)
                {
                    // The tag is passed to ReSetFetchedAttributes before its Exists flag is read.
                    fetchedAttributes.ReSetFetchedAttributes(PublicFieldsCardSettings.Tag);
                    return categoryObject[PublicFieldsCardSettings.Tag].Exists; 
                }

                fetchedAttributes.ReSetFetchedAttributes(PersonalFieldsCardSettings.Tag);
                return categoryObject[PersonalFieldsCardSettings.Tag].Exists;
            }
        }

        private IFieldSettingsCollection _GetFieldSettingsCollection(bool publicSettings)
        {
            if (!IsInitalized)
            {
                return null;
            }

            // Null comes back both when nothing is stored and when loading failed, and in either
            // case the branch below builds DefaultSettings.
            IFieldSettingsCollection result = LoadFieldSettingsCollection(JalmeZoSession, Category.Id, publicSettings);

            if (result != null)
            {
                // A stored attribute listed twice keeps only its last entry in the dictionary but
                // appears each time in the list.
                var attrbitesDescriptionDictionary = new Dictionary<IAttributeDescriptionHolder, IFieldSettings>();
                var categoryAttrbites = new List<IAttributeDescriptionHolder>();
                foreach (IFieldSettings attributeDescriptions in result)
                {
                    attrbitesDescriptionDictionary[attributeDescriptions.Attribute] = attributeDescriptions;
                    categoryAttrbites.Add(attributeDescriptions.Attribute);
                }

                List<IAttributeDescriptionHolder> attributes = _Attributes.ToList();
                // The first result is treated as stored entries to remove and the second as
                // category attributes to append.
                IAttributeDescriptionHolder[] deleteAttributes =
                    Sets.Subtract(categoryAttrbites, attributes);
                IAttributeDescriptionHolder[] newAttributes =
                    Sets.Subtract(attributes, categoryAttrbites);

                foreach (IAttributeDescriptionHolder deleteAttribute in deleteAttributes)
                {
                    IFieldSettings fieldSettings;
                    // Entries whose attribute is an AttributeDescriptionHolderSimple stay in the
                    // collection even when the category no longer lists that attribute.
                    if (!(deleteAttribute is AttributeDescriptionHolderSimple)
                        && attrbitesDescriptionDictionary.TryGetValue(deleteAttribute, out fieldSettings))
                    {
                        result.Remove(fieldSettings);
                    }
                }

                // This runs after the removals, so it finds the highest index among the entries
                // that remain.
                int maxIndex = 0;
                for (int i = 0; i < result.Count; i++)
                {
                    // New fields get numbers starting one past the current highest index; with
                    // indices 0..4, new fields get 5, 6 and so on.
                    if (i == 0 || result[i].DisplayIndex > maxIndex)
                    {
                        // Seeding from the first entry when i is 0 lets negative indices count as
                        // well.
                        maxIndex = result[i].DisplayIndex;
                    }
                }

                // Descriptions are refreshed only for stored entries whose attribute is still in
                // the category.
                foreach (IAttributeDescriptionHolder attribute in attributes)
                {
                    IFieldSettings fieldSettings;
                    if (attrbitesDescriptionDictionary.TryGetValue(attribute, out fieldSettings))
                    {
                        _ApplyAttributeDescription2(attribute, fieldSettings);
                    }
                }

                // An empty collection starts new fields at 0; if the remaining indices are 0, 2
                // and 7, new fields start at 8.
                _AddAttibutesToDictionary(result, newAttributes, result.Count == 0 ? 0 : maxIndex + 1);
            }
            else
            {
                // With nothing stored or a failed load, the full default layout is used instead.
                result = DefaultSettings;
            }

            return result;
        }

        private void _ApplyAttributeDescription2(IAttributeDescriptionHolder attributeDescription,
                                                 IFieldSettings fieldSettings)
        {
            AttributeDescription2 description2 = GetAttributeDescriptionByAttribute(attributeDescription);
            if (attributeDescription == null)
            {
                return;
            }

            // This can only turn a field off; when Hidden is false, the field keeps the Visible
            // value it already had.
            if (description2.Hidden)
            {
                fieldSettings.Visible = false;
            }

            // Settings that do not implement IFieldSettingsChanger get only the visibility rule.
            var changer = fieldSettings as IFieldSettingsChanger;
            if (changer != null)
            {
                changer.AttributeDescription2 = description2;
            }
        }

        private void _AddAttibutesToDictionary(IFieldSettingsCollection fieldSettingsCollection,
                                                       IAttributeDescriptionHolder[] attributes, int index)
        {
            // Sorting happens before numbering, so indices follow display-name order; starting at
            // 5 with names B, A, C gives A=5, B=6, C=7.
            foreach (IAttributeDescriptionHolder attributeDescript in SortAttribyteByDisplayName(attributes))
            {
                IFieldSettings fieldSettings = fieldSettingsCollection.Add(attributeDescript);
                fieldSettings.DisplayIndex = index++;
                _ApplyAttributeDescription2(attributeDescript, fieldSettings);
            }
        }

        public static IAttributeDescriptionHolder[] SortAttribyteByDisplayName(
            IAttributeDescriptionHolder[] attributes)
        {
            // The dictionary is keyed by display name; attributes sharing a name are all kept, in
            // input order.
            var sortedDictionary = new SortedDictionary<string, List<IAttributeDescriptionHolder>>();
            // A null array gives null; the callers here pass _Attributes or the computed set of
            // new attributes.
            if (attributes == null)
                return null;
            foreach (IAttributeDescriptionHolder attribute in attributes)
            {
                List<IAttributeDescriptionHolder> sameName;
                // With no comparer given, SortedDictionary orders the names with
                // Comparer<string>.Default.
                if (!sortedDictionary.TryGetValue(attribute.DisplayName, out sameName))
                {
                    sameName = new List<IAttributeDescriptionHolder>();
                    sortedDictionary[attribute.DisplayName] = sameName;
                }
                sameName.Add(attribute);
            }

            // Groups are flattened in key order, so names b, a, b come out as a, the first b, then
            // the second b.
            return sortedDictionary.Values.SelectMany(sameName => sameName).ToArray();
        }

        public static IFieldSettingsCollection LoadFieldSettingsCollection(
                                                IJalmeZoSession session, OID categoryOID, bool loadOnlyPublicSettings)
        {
            using (IObjectHolder categoryObject = session.OpenObject(categoryOID))
            {
                ((IFetchedAttributes)categoryObject).ReSetFetchedAttributes(
                    PublicFieldsCardSettings.Tag, 
                    PersonalFieldsCardSettings.Tag
                    );

                IFieldSettingsCollection result = null;
                try
                {
                    if (!loadOnlyPublicSettings)
                    {
                        // When personal settings are wanted, a load with false is tried first.
                        result = session.BusinessLogicManager.DocumentTypeFieldSettingsManager.Load(categoryObject, null,
                                                                                                    false);
                    }

                    if (result == null)
                    {
                        // This is reached for public-only requests and when the first load
                        // returned null.
                        result = session.BusinessLogicManager.DocumentTypeFieldSettingsManager.Load(categoryObject, null,
                                                                                                    true);
                    }
                }
                catch
                {
                }

                // An exception from either load ends up here, so if the first load throws, the
                // public fallback is skipped and null is returned.
                return result;
            }
        }

        public static void SaveFieldSettingsCollection(IJalmeZoSession session, OID categoryOID,
                                                                        IFieldSettingsCollection fieldSettingsCollection,
                                                                        bool publicSettings)
        {
            using (IObjectHolder categoryObject = session.OpenObject(categoryOID))
            {
                // The layout is written into the open object, and SaveChanges below commits it.
                session.BusinessLogicManager.DocumentTypeFieldSettingsManager.Save(
                    categoryObject, null, fieldSettingsCollection, publicSettings);

                ((ITransactiveEntity)categoryObject).SaveChanges();  
            }
        }

        public void SaveFieldSettingsCollection()
        {
            // The store flag is the inverse of the mode, so the layout FieldSettingsCollection
            // returns (loading it first if needed) goes to the matching store.
            SaveFieldSettingsCollection(JalmeZoSession, Category.Id, FieldSettingsCollection, !ShowPersonalFieldSettings);
        }
    }
}
