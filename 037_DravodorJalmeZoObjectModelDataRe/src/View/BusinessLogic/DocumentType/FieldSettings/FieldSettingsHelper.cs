/*
 * Builds and caches the field settings for one document category in a public, a personal and a
 * default variant. The constructor resolves the category, its attributes, their extra descriptions
 * and whether the acting user is in the administrators group. Collections are loaded lazily from
 * the category object through LoadFieldSettingsCollection, then reconciled with the category's
 * current attributes. If nothing loads, a default collection is generated with attributes sorted
 * by display name. ShowPersonalFieldSettings selects which cached collection
 * FieldSettingsCollection reads and writes, and changing it or calling ResetAllFieldSettigns drops
 * caches so they rebuild on next access.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.FieldSettings
{
    using System;
    using System.Collections.Generic;
    using DS;
    using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
    using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType.Attributes;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;
    using Dravodor.JalmeZo.ObjectModel.Data.Views;
    using Dravodor.TemplateLibrary;

    /// <summary>
    /// Field settings helper.
    /// </summary>
    public class FieldSettingsHelper
    {
        /// <summary>
        /// JalmeZo session.
        /// </summary>
        public IJalmeZoSession JalmeZoSession { get; protected set; }

        /// <summary>
        /// Category description holder.
        /// </summary>
        public ICategoryDescriptionHolder Category { get; protected set; }

        /// <summary>
        /// Attributes.
        /// </summary>
        private IAttributeDescriptionHolder[] _Attributes;

        /// <summary>
        /// Attributes.
        /// </summary>
        public IAttributeDescriptionHolder[] Attributes { get { return _Attributes; } }

        /// <summary>
        /// Additionals attributes.
        /// </summary>
        private Dictionary<IAttributeDescriptionHolder, AttributeDescription2> _AdditionalsAttributes = new Dictionary<IAttributeDescriptionHolder, AttributeDescription2>();

        /// <summary>
        /// Returns attribute description by attribute.
        /// </summary>
        /// <param name="attributes">attribute</param>
        /// <returns>attribute description</returns>
        public AttributeDescription2 GetAttributeDescriptionByAttribute(IAttributeDescriptionHolder attributes)
        {
            // Returns null when the attribute was not among the category's attributes at
            // construction, because TryGetValue leaves the out value at its default;
            // _AddAttibutesToDictionary checks for that null.
            AttributeDescription2 attributeDescription2;
            _AdditionalsAttributes.TryGetValue(attributes, out attributeDescription2);
            return attributeDescription2;
        }

        /// <summary>
        /// Has info, whethe actual user is administrator.
        /// </summary>
        public bool IsAdministrator { get; protected set; }

        /// <summary>
        /// Has info, whether show personal field settings.
        /// </summary>
        private bool _ShowPersonalFieldSettings;

        /// <summary>
        /// Public field settings collectoin.
        /// </summary>
        private IFieldSettingsCollection _PublicFieldSettingsCollection;

        /// <summary>
        /// Personal field settings collecton.
        /// </summary>
        private IFieldSettingsCollection _PersonalFieldSettingsCollection;

        /// <summary>
        /// Default field settings collecitn.
        /// </summary>
        private IFieldSettingsCollection _DefaultFieldSettingsCollection;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="jalmeZoSession">session</param>
        /// <param name="categoryOID">document category OID</param>
        public FieldSettingsHelper(IJalmeZoSession jalmeZoSession, OID categoryOID)
        {
            this.JalmeZoSession = jalmeZoSession;
            // Only the first element of the returned array is used, so the OID must resolve to a
            // category.
            this.Category = jalmeZoSession.CategoriesManager.GetCategories(new OID[] { categoryOID })[0];
            this._Attributes = this.Category.Attributes;
            // Administrator status is read once here for ActAsUserOID; it later decides whether
            // the default collection is generated and whether assigning public settings also
            // replaces the default.
            this.IsAdministrator = jalmeZoSession.AccessControlManager.UserManagment.IsUserInGroup(this.JalmeZoSession.ActAsUserOID, Objects.AdministratorsGroupOID);
            // Descriptions are paired with attributes by position, so this array must be at least
            // as long as _Attributes; an attribute listed twice keeps the description from its
            // last position.
            AttributeDescription2[] attDescs = jalmeZoSession.CategoriesManager.GetAttributesDescription2(this._Attributes);
            for (int i = 0; i < this._Attributes.Length; i++)
            {
                this._AdditionalsAttributes[this._Attributes[i]] = attDescs[i];
            }
        }

        /// <summary>
        /// Has info, whether show personal field settings.
        /// </summary>
        public bool ShowPersonalFieldSettings
        {
            get
            {
                return this._ShowPersonalFieldSettings;
            }
            set
            {
                // Only a real change drops the cached default, because
                // DefaultFieldSettingsCollection is built differently for an administrator in
                // public mode than in personal mode; assigning the same value keeps every cache.
                if (this._ShowPersonalFieldSettings != value)
                {
                    this._ShowPersonalFieldSettings = value;
                    this._DefaultFieldSettingsCollection = null;
                }
            }
        }

        /// <summary>
        /// Reset field settings.
        /// </summary>
        public void ResetAllFieldSettigns()
        {
            // Nulling the three caches makes the next property access load from the category
            // object or generate defaults again, instead of reusing earlier results.
            this._PublicFieldSettingsCollection = null;
            this._PersonalFieldSettingsCollection = null;
            this._DefaultFieldSettingsCollection = null;
        }

        /// <summary>
        /// Field settings collection.
        /// </summary>
        public IFieldSettingsCollection FieldSettingsCollection
        {
            get
            {
                return this.ShowPersonalFieldSettings ? this.PersonalFieldSettingsCollection : this.PublicFieldSettingsCollection;
            }
            set
            {
                // In personal mode only the personal cache changes. In public mode an
                // administrator's value also becomes the default, so
                // DefaultFieldSettingsCollection returns this same instance until the mode changes
                // or settings are reset.
                if (this.ShowPersonalFieldSettings)
                {
                    this._PersonalFieldSettingsCollection = value;
                }
                else
                {
                    this._PublicFieldSettingsCollection = value;
                    if (this.IsAdministrator)
                    {
                        this._DefaultFieldSettingsCollection = value;
                    }
                }
            }
        }

        /// <summary>
        /// Public field settings collection.
        /// </summary>
        private IFieldSettingsCollection PublicFieldSettingsCollection
        {
            get
            {
                if (this._PublicFieldSettingsCollection == null)
                {
                    // If _GetFieldSettingsCollection returns null, the cache stays empty and the
                    // next access tries again.
                    this._PublicFieldSettingsCollection = this._GetFieldSettingsCollection(true);
                }
                return this._PublicFieldSettingsCollection;
            }
        }

        /// <summary>
        /// Personal field settings collecton.
        /// </summary>
        private IFieldSettingsCollection PersonalFieldSettingsCollection
        {
            get
            {
                if (this._PersonalFieldSettingsCollection == null)
                {
                    // The personal load falls back to stored public settings when no personal ones
                    // come back, so this cache can hold a collection read from the public
                    // settings.
                    this._PersonalFieldSettingsCollection = this._GetFieldSettingsCollection(false);
                }
                return this._PersonalFieldSettingsCollection;
            }
        }

        /// <summary>
        /// Field settings collecton with default values.
        /// </summary>
        public IFieldSettingsCollection DefaultFieldSettingsCollection
        {
            get
            {
                if (this._DefaultFieldSettingsCollection == null)
                {
                    // An administrator viewing public settings gets a freshly generated layout:
                    // every category attribute in display-name order with indices from 0. Everyone
                    // else, including administrators in personal mode, shares the public
                    // collection instance, so edits to one show in the other.
                    if (this.IsAdministrator && !this.ShowPersonalFieldSettings)
                    {
                        this._DefaultFieldSettingsCollection = this._GenerationDefaultSettings(false);
                    }
                    else
                    {
                        this._DefaultFieldSettingsCollection = this.PublicFieldSettingsCollection;
                    }
                }
                return this._DefaultFieldSettingsCollection;
            }
        }

        /// <summary>
        /// Generates default collection.
        /// </summary>
        /// <param name="isAddministrator">has info, whether is administrator</param>
        /// <returns>field settingds collection</returns>
        private IFieldSettingsCollection _GenerationDefaultSettings(bool isAddministrator)
        {
            // Starts from an empty collection for the category and adds every category attribute
            // from index 0, ignoring any stored settings.
            IFieldSettingsCollection result = new DocumentFieldSettingsCollection(this.Category);
            this._AddAttibutesToDictionary(result, this._Attributes, 0);
            return result;
        }

        /// <summary>
        /// Has info, whether is initalized.
        /// </summary>
        public bool IsInitalized
        {
            get
            {
                // The constructor sets all three, so this is false only if a derived class clears
                // them through the protected setters or the category returned a null attribute
                // list.
                if (this.JalmeZoSession == null || this.Category == null || this._Attributes == null)
                {                    
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Returns field settings collection.
        /// </summary>
        /// <param name="publicSettings">
        /// has info, whether load public settings or not 
        /// (load public settings if value is true else load personal settings)
        /// </param>
        /// <returns>field settings</returns>
        private IFieldSettingsCollection _GetFieldSettingsCollection(bool publicSettings)
        {
            if (!this.IsInitalized)
            {
                return null;
            }
            // A null result means nothing stored could be read, including when the load threw;
            // then the default layout is generated instead of reconciling.
            IFieldSettingsCollection result = LoadFieldSettingsCollection(this.JalmeZoSession, this.Category.Id, publicSettings);
            if (result != null)
            {
                // Stored and current attribute lists are compared with Sets.Subtract in both
                // directions; the first difference is removed from the stored entries and the
                // second is appended, while the remaining entries keep their stored order and
                // settings.
                Dictionary<IAttributeDescriptionHolder, IFieldSettings> addedAttributes = new Dictionary<IAttributeDescriptionHolder, IFieldSettings>();
                List<IAttributeDescriptionHolder> content = new List<IAttributeDescriptionHolder>();
                List<IAttributeDescriptionHolder> notBussyinessContent = new List<IAttributeDescriptionHolder>();
                for (int i = 0; i < result.Count; i++)
                {
                    // If an attribute appears twice in the stored settings, the dictionary keeps
                    // the last entry, and only that one can be removed below.
                    addedAttributes[result[i].Attribute] = result[i];
                    content.Add(result[i].Attribute);
                }
                for (int i = 0; i < this._Attributes.Length; i++)
                {
                    notBussyinessContent.Add(this._Attributes[i]);
                }
                IAttributeDescriptionHolder[] removeOnes = Sets.Subtract(content, notBussyinessContent);
                IAttributeDescriptionHolder[] appendOnes = Sets.Subtract(notBussyinessContent, content);
                foreach (IAttributeDescriptionHolder item in removeOnes)
                {
                    IFieldSettings set;
                    // The lookup skips any attribute in the difference that has no stored entry.
                    if (addedAttributes.TryGetValue(item, out set))
                    {
                        result.Remove(set);
                    }
                }
                // The maximum DisplayIndex is found among the remaining entries; for an empty
                // result new columns start at 0. With indices 0,1,4, new columns start at 5, one
                // past the last existing one.
                int maxDisplayedIndex = 0;
                for (int j = 0; j < result.Count; j++)
                {
                    if (j == 0 || maxDisplayedIndex < result[j].DisplayIndex)
                    {
                        maxDisplayedIndex = result[j].DisplayIndex;
                    }
                }
                this._AddAttibutesToDictionary(result, appendOnes, result.Count == 0 ? 0 : maxDisplayedIndex + 1);
            }
            else
            {
                result = this._GenerationDefaultSettings(true);
            }
            return result;
        }

        /// <summary>
        /// Adds attributes to dictionary.
        /// </summary>
        /// <param name="fieldSettingsCollection">field settings collecton</param>
        /// <param name="attributes">attributes which will be added</param>
        /// <param name="index">start index</param>
        private void _AddAttibutesToDictionary(IFieldSettingsCollection fieldSettingsCollection, IAttributeDescriptionHolder[] attributes, int index)
        {
            // Attributes are added in display-name order with consecutive indices: start index 5
            // with attributes named Title and Author gives Author 5 and Title 6. The index is a
            // value parameter, so the caller's number is unchanged.
            IAttributeDescriptionHolder[] sortedAttributes = SortAttribyteByDisplayName(attributes);
            foreach (IAttributeDescriptionHolder item in sortedAttributes)
            {
                {
                    IFieldSettings fieldSettings = fieldSettingsCollection.Add(item);
                    fieldSettings.DisplayIndex = index++;
                    AttributeDescription2 attributeDescription = this.GetAttributeDescriptionByAttribute(item);
                    // Attributes whose description is marked Hidden start invisible; the rest keep
                    // whatever visibility Add gave them.
                    if (attributeDescription != null && attributeDescription.Hidden)
                    {
                        fieldSettings.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Sort attributes by display name.
        /// </summary>
        /// <param name="attributes">attributes which will be sorted</param>
        /// <returns>sorted attribute</returns>
        public static IAttributeDescriptionHolder[] SortAttribyteByDisplayName(IAttributeDescriptionHolder[] attributes)
        {
            // Null input returns null rather than an empty array.
            if (attributes == null)
            {
                return null;
            }
            // Without a comparer SortedDictionary uses the default string comparer, so order
            // follows culture-sensitive string comparison; a null DisplayName makes TryGetValue
            // throw ArgumentNullException.
            SortedDictionary<string, List<IAttributeDescriptionHolder>> sortedAttributes = new SortedDictionary<string, List<IAttributeDescriptionHolder>>();
            foreach (IAttributeDescriptionHolder item in attributes)
            {
                // Keyed by display name; attributes sharing a name are all kept, in input order.
                List<IAttributeDescriptionHolder> sameName;
                if (!sortedAttributes.TryGetValue(item.DisplayName, out sameName))
                {
                    sameName = new List<IAttributeDescriptionHolder>();
                    sortedAttributes[item.DisplayName] = sameName;
                }
                sameName.Add(item);
            }
            List<IAttributeDescriptionHolder> sortedResult = new List<IAttributeDescriptionHolder>();
            // Groups come out in key order and are concatenated: names B, A, B give A, then the
            // first B, then the second B.
            foreach (List<IAttributeDescriptionHolder> sameName in sortedAttributes.Values)
            {
                sortedResult.AddRange(sameName);
            }
            return sortedResult.ToArray();
        }

        /// <summary>
        /// Load field settings collection.
        /// </summary>
        /// <param name="session">session</param>
        /// <param name="categoryOID">category OID</param>
        /// <param name="loadOnlyPublicSettings">Has info, whether load only public settings</param>
        /// <returns>field settings</returns>
        public static IFieldSettingsCollection LoadFieldSettingsCollection(IJalmeZoSession session, OID categoryOID, bool loadOnlyPublicSettings)
        {
            // The holder is opened with no attributes and disposed when the method returns, after
            // both Load calls have used it.
            using (IObjectHolder categoryObjectHolder = session.OpenObject(categoryOID, new IAttributeDescriptionHolder[0]))
            {
                // Fetching the two settings tags gives the Load calls below the stored public and
                // personal field settings of the category.
                categoryObjectHolder.ReSetFetchedAttributes(new TPropertyTag[] { PublicFieldsCardSettings.Tag, PersonalFieldsCardSettings.Tag });
                IFieldSettingsCollection result = null;
                try
                {
                    // Personal settings are tried first unless only public ones are requested; a
                    // null personal result falls back to the public load with the last argument
                    // true.
                    if (!loadOnlyPublicSettings)
                    {
                        result = session.BusinessLogicManager.DocumentTypeFieldSettingsManager.Load(categoryObjectHolder, null, false);
                    }
                    if (result == null)
                    {
                        result = session.BusinessLogicManager.DocumentTypeFieldSettingsManager.Load(categoryObjectHolder, null, true);
                    }
                }
                catch { }
                // Exceptions from either Load are swallowed; since the second call runs only while
                // result is null, any failure ends in a null return, which callers treat as no
                // stored settings.
                return result;
            }
        }
    }
}
