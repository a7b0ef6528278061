/*
 * Resolves the display names of an object and of its category lazily, and caches both. The
 * category OID is fetched once from the server unless a caller sets it first through CategoryOID
 * or SetValueCategory. Reading either name runs _EnsureDataRetreived, which tries the combined
 * server call, then the category description, then the preloaded ObjectProperties, then a direct
 * property fetch, and finally falls back to OID strings or Resource.UnknownCategory. The two
 * nested wrappers expose those names as IDefferedStringValue, so consumers resolve them only when
 * they read them.
 */
namespace Dravodor.JalmeZo.ExternalModules.History.EventAnalysis
{
    using System;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    using Dravodor.JalmeZo.ApplicationServer.Utilities;
    using DS;

    internal class DefferedObjectInformation
    {
        private SessionHolder _SessionHolder;
        private DS.OID _OID;
        /// <summary>
        /// Starts as the unspecified OID; _CategoryOIDPrepared tells whether this is a real answer
        /// or still needs a server lookup.
        /// </summary>
        private DS.OID _CategoryOID = Objects.UnspecifiedObjectOID;
        private bool _CategoryOIDPrepared;
        /// <summary>
        /// Optional preloaded properties, searched for the display attribute before any extra
        /// server request.
        /// </summary>
        private DS.ObjectProperty[] _ObjectProperties;
        private string _CategoryDisplayName;
        private IDefferedStringValue _CategoryDisplayNameDefferedValue;
        private string _ObjectDisplayName;
        private IDefferedStringValue _ObjectDisplayNameDefferedValue;

        public DefferedObjectInformation(SessionHolder sessionHolder, DS.OID oid)
        {
            this._SessionHolder = sessionHolder;
            this._OID = oid;
        }

        /// <summary>
        /// Changing OID after the names were resolved does not clear the cached names or the cached
        /// category.
        /// </summary>
        public DS.OID OID
        {
            get
            {
                return this._OID;
            }
            set
            {
                this._OID = value;
            }
        }

        /// <summary>
        /// Runs the whole lookup only while _CategoryDisplayName is null. Once it is set, later
        /// calls return the cached names even after ObjectProperties or CategoryOID change, so
        /// those must be set before the first name read.
        /// </summary>
        private void _EnsureDataRetreived()
        {
            if (this._CategoryDisplayName == null)
            {
                try
                {
                    // Any exception from the combined call is swallowed, and the checks below
                    // decide what is still missing.
                    _ObjectDisplayName = _SessionHolder.ObjectDataManager.GetObjectDisplayStringAndCategoryDisplayName(_OID, out _CategoryDisplayName);
                }
                catch { }
                // Stays null unless the category description lookup below supplies a display
                // attribute.
                TPropertyTag? displayAttributeTag = null;

                if (string.IsNullOrEmpty(this._CategoryDisplayName))
                {
                    // Reading CategoryOID here may itself make the one-time category request.
                    if (!Dravodor.JalmeZo.ApplicationServer.Converters.OID.IsEmptyOrUnspecified(CategoryOID))
                    {
                        try
                        {
                            // Requests the category's display name and the tag of its display
                            // attribute; that tag later picks the property used as the object
                            // name.
                            var objCategoriesInfo = _SessionHolder.CategoryManager.GetCategoryDescriptions(new OID[] { this.CategoryOID }, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription.Fields.DisplayName | Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.CategoryDescription.Fields.DisplayAttributeOID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription.Fields.Tag, true);
                            this._CategoryDisplayName = objCategoriesInfo[0].DisplayName;
                            displayAttributeTag = objCategoriesInfo[0].DisplayAttribute.Tag;
                        }
                        catch { }
                        if (string.IsNullOrEmpty(this._CategoryDisplayName))
                        {
                            // A category without a usable name is shown by its OID string.
                            this._CategoryDisplayName = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(this.CategoryOID);
                        }
                    }
                    else
                    {
                        this._CategoryDisplayName = Resource.UnknownCategory; //Неизвестная категория
                    }
                }

                if (string.IsNullOrEmpty(this._ObjectDisplayName))
                {
                    // Replaces the display attribute with the DisplayName tag when none is known,
                    // or when it is multivalue, of type 258, or empty.
                    if (!displayAttributeTag.HasValue || Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsMultivalue((DS.TPropertyTag)displayAttributeTag) || displayAttributeTag.Value.Type == 258 || Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.IsEmpty(displayAttributeTag.Value))
                    {
                        displayAttributeTag = PropertyTags.DisplayName;
                    }
                    if (this._ObjectProperties != null)
                    {
                        foreach (DS.ObjectProperty property in this._ObjectProperties)
                        {
                            // The first property with the display tag ends the search even if
                            // formatting it throws; the name then stays empty and the server fetch
                            // below runs.
                            if (Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.Equals(property.PropertyTag, (DS.TPropertyTag)displayAttributeTag))
                            {
                                try
                                {
                                    this._ObjectDisplayName = Dravodor.JalmeZo.ApplicationServer.Formatters.ObjectPropertyFormatter.ToString(property);
                                }
                                catch { }
                                break;
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(this._ObjectDisplayName))
                    {
                        try
                        {
                            // Fetches only the display property; a value whose Discriminator is 10
                            // is not formatted, which leaves the name empty.
                            DS.ObjectProperty property = this._SessionHolder.ObjectDataManager.GetProperties(this._OID, new DS.TPropertyTag[] { (DS.TPropertyTag)displayAttributeTag })[0];
                            if (property.Value.Discriminator != 10)
                            {
                                this._ObjectDisplayName = Dravodor.JalmeZo.ApplicationServer.Formatters.ObjectPropertyFormatter.ToString(property);
                            }
                        }
                        catch { }
                    }
                    if (string.IsNullOrEmpty(this._ObjectDisplayName))
                    {
                        // As the final fallback, the object is shown by its OID string.
                        this._ObjectDisplayName = Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(this._OID);
                    }
                }
            }
        }

        /// <summary>
        /// Asks the server for the category only while it is unprepared. The flag is set after the
        /// call returns, so a failing call is retried on the next read.
        /// </summary>
        private void _PrepareCategoryOID()
        {
            if (!this._CategoryOIDPrepared)
            {
                this._CategoryOID = _SessionHolder.ObjectDataManager.CategoriesManager.GetObjectsCategory(new DS.OID[] { _OID })[0];
                this._CategoryOIDPrepared = true;
            }
        }

        public DS.OID CategoryOID
        {
            get
            {
                _PrepareCategoryOID();
                return this._CategoryOID;
            }
            // Setting the value marks it as prepared, so no server lookup happens afterwards.
            set
            {
                this._CategoryOID = value;
                this._CategoryOIDPrepared = true;
            }
        }

        /// <summary>
        /// A true Discriminator sets the category directly. Otherwise the field returns to the
        /// unspecified OID and the next read queries the server.
        /// </summary>
        public void SetValueCategory(DS.TValueCategory valueCategory)
        {
            if (valueCategory.Discriminator)
            {
                CategoryOID = valueCategory.GetValueCategory();
            }
            else
            {
                _CategoryOID = Objects.UnspecifiedObjectOID;
                _CategoryOIDPrepared = false;
            }
        }

        /// <summary>
        /// Write-only; the array is read only during the first name resolution.
        /// </summary>
        public DS.ObjectProperty[] ObjectProperties
        {
            set
            {
                this._ObjectProperties = value;
            }
        }

        public string CategoryDisplayName
        {
            get
            {
                _EnsureDataRetreived();
                return this._CategoryDisplayName;
            }
        }

        /// <summary>
        /// The wrapper is created once and reads the host's property on each Value access, so the
        /// lookup runs at the first read, not at creation.
        /// </summary>
        public IDefferedStringValue CategoryDisplayNameDefferedValue
        {
            get
            {
                if (this._CategoryDisplayNameDefferedValue == null)
                {
                    this._CategoryDisplayNameDefferedValue = new CategoryDisplayNameDefferedStringValue(this);
                }
                return this._CategoryDisplayNameDefferedValue;
            }
        }

        public string ObjectDisplayName
        {
            get
            {
                _EnsureDataRetreived();
                return this._ObjectDisplayName;
            }
        }

        public IDefferedStringValue ObjectDisplayNameDefferedValue
        {
            get
            {
                if (this._ObjectDisplayNameDefferedValue == null)
                {
                    this._ObjectDisplayNameDefferedValue = new ObjectDisplayNameDefferedStringValue(this);
                }
                return this._ObjectDisplayNameDefferedValue;
            }
        }

        /// <summary>
        /// Lets callers that hold only an IDefferedStringValue trigger the host's category-name
        /// lookup.
        /// </summary>
        private class CategoryDisplayNameDefferedStringValue : IDefferedStringValue
        {
            private DefferedObjectInformation _Host;

            internal CategoryDisplayNameDefferedStringValue(DefferedObjectInformation host)
            {
                this._Host = host;
            }

            public string Value
            {
                get
                {
                    return this._Host.CategoryDisplayName;
                }
            }
        }

        /// <summary>
        /// Same as the category wrapper, but for ObjectDisplayName.
        /// </summary>
        private class ObjectDisplayNameDefferedStringValue : IDefferedStringValue
        {
            private DefferedObjectInformation _Host;

            internal ObjectDisplayNameDefferedStringValue(DefferedObjectInformation host)
            {
                this._Host = host;
            }

            public string Value
            {
                get
                {
                    return this._Host.ObjectDisplayName;
                }
            }
        }
    }
}
