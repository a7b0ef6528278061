/*
 * Maps MAPI named properties (a property set plus a string name or ID) to property tags stored as
 * category attributes in the object data manager, and maps tags back to names; it also links MAPI
 * message classes to categories. GetIDsFromNames groups the requested names by property set and
 * attribute with _FillQueryData, resolves them with _QueryExistingTags, and with MAPI_CREATE
 * creates the missing categories or attributes before querying again. GetNamesFromIDs runs the
 * reverse lookup through the categories manager. Message class lookups go one of two ways:
 * GetMessageClassCategory shortens a dotted class name until a category matches, and
 * GetCategoryMessageClass walks up the parent categories. Both of these fall back to a default
 * when nothing matches.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using PT = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;

namespace Dravodor.JalmeZo.ApplicationServer.Messaging
{
    /// <summary>
    /// As a MarshalByRefObject, instances can be used by reference across application domain
    /// boundaries.
    /// </summary>
    internal class MAPIMessaging : MarshalByRefObject, IMAPIMessaging
    {
        /// <summary>
        /// Caches the session and reads its object data manager once; some methods later read the
        /// manager through _Session on each call instead.
        /// </summary>
        public MAPIMessaging(ISession session)
        {
            _Session = session;
            _ObjectDataManager = session.ObjectDataManager;
        }

        #region IMAPIMessaging Members

        /// <summary>
        /// Returns an array parallel to propNames, where an entry stays an empty tag if its name is
        /// not found and MAPI_CREATE is not set. Names with the same property set and the same
        /// attribute key share one lookup, so duplicate inputs receive the same tag.
        /// </summary>
        public DS.TPropertyTag[] GetIDsFromNames(GetIDsFromNamesFlags flags, params MAPINameID[] propNames)
        {
            if (propNames == null)
                throw new ArgumentNullException("propNames");

            if (propNames.Length == 0)
                throw new ArgumentException("propNames.Length == 0");

            DS.TPropertyTag[] result = new DS.TPropertyTag[propNames.Length];

            //Dictionary<PropertySet,Dictionary<Attribute,SameAttributeIndex>>
            Dictionary<string, Dictionary<string, List<int>>> categoryOnAttrOnIndex = new Dictionary<string, Dictionary<string, List<int>>>();

            // A null predicate includes every name, so the first query covers all of them.
            _FillQueryData(propNames, categoryOnAttrOnIndex, null);

            //found category and attribute OID
            _QueryExistingTags(categoryOnAttrOnIndex, result);

            //if found an empty tag, create new ones for all them
            if ((flags & GetIDsFromNamesFlags.MAPI_CREATE) != 0)
            {
                // Rebuilds the grouping with only the names whose tag is still empty, so creation
                // touches just the missing entries and their result positions.
                categoryOnAttrOnIndex.Clear();
                _FillQueryData(propNames, categoryOnAttrOnIndex, /*predicate*/delegate(int i) { return Converters.PropertyTag.IsEmpty(result[i]); });
                if (categoryOnAttrOnIndex.Count != 0)
                {
                    // The loop below indexes categoryOIDs by the position in categoryNames, so
                    // FindCategories is expected to return one OID per name, in the same order.
                    string[] categoryNames = Dravodor.TemplateLibrary.Sets.GetKeyArray(categoryOnAttrOnIndex);
                    DS.OID[] categoryOIDs = _Session.ObjectDataManager.CategoriesManager.FindCategories(categoryNames);
                    // If FindCategories returns null or an empty array, nothing is created and the
                    // missing entries keep their empty tags.
                    if (categoryOIDs != null && categoryOIDs.Length != 0)
                    {
                        Dictionary<string, object> existsCategories = new Dictionary<string, object>();
                        for (int catI = 0; catI < categoryNames.Length; catI++)
                        {
                            // The category already exists, so only the attributes missing from it
                            // are added; its name is recorded so the creation loop below skips it.
                            if (!Converters.OID.IsEmptyOrUnspecified(categoryOIDs[catI]))
                            {
                                existsCategories[categoryNames[catI]] = null;
                                Dictionary<string, List<int>> attrOnIndex = null;
                                if (categoryOnAttrOnIndex.TryGetValue(categoryNames[catI], out attrOnIndex))
                                {
                                    foreach (KeyValuePair<string, List<int>> attrIndexes in attrOnIndex)
                                    {
                                        AttributeDescription ad = new AttributeDescription();
                                        ad.Name = ad.DisplayName = attrIndexes.Key;
                                        _Session.ObjectDataManager.CategoriesManager.CreateAttribute(categoryOIDs[catI], ad, AttributeDescription.Fields.All);
                                    }
                                }
                            }
                        }

                        //create nonexists categories
                        foreach (KeyValuePair<string, Dictionary<string, List<int>>> categoryOnAttrIndexes in categoryOnAttrOnIndex)
                        {
                            // Categories that were not found are created in one call, together
                            // with all of their missing attributes, and classified under the MAPI
                            // named properties category.
                            if (!existsCategories.ContainsKey(categoryOnAttrIndexes.Key))
                            {
                                CategoryDescription cd = new CategoryDescription();
                                cd.CategoryCategoryOID = Schema.MAPINamedProperties.Category.OID;
                                cd.Name = cd.DisplayName = categoryOnAttrIndexes.Key;
                                List<AttributeDescription> attrDescriptions = new List<AttributeDescription>();
                                foreach (KeyValuePair<string, List<int>> attrIndexes in categoryOnAttrIndexes.Value)
                                {
                                    AttributeDescription ad = new AttributeDescription();
                                    ad.Name = ad.DisplayName = attrIndexes.Key;
                                    attrDescriptions.Add(ad);
                                }
                                if (attrDescriptions.Count != 0)
                                {
                                    cd.Attributes = attrDescriptions.ToArray();
                                }
                                DS.OID newCatOID = _Session.ObjectDataManager.CategoriesManager.CreateCategory(cd, CategoryDescription.Fields.All, AttributeDescription.Fields.All);
                                // The new category gets an ACL entry for the actors dictionary
                                // object that allows AttributesContainer children to be created
                                // under it.
                                ACL acl = new ACL();
                                acl.AllowedPropertyTagsForChildCreation = new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer};
                                ACL.Fields aclFields = ACL.Fields.AllowedPropertyTagsForChildCreation;
                                _Session.ObjectDataManager.AccessControlManager.SetACL(newCatOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, acl, aclFields);
                            }
                        }

                        // Queries again with the reduced grouping, so only the positions that were
                        // missing are overwritten with the newly created tags.
                        _QueryExistingTags(categoryOnAttrOnIndex, result);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a map from property set to attribute key to the positions in propNames; an
        /// ID-kind name uses its ID string as the key and a string-kind name uses Name. For
        /// example, (PS1,"A"), (PS1,"B"), (PS1,"A") give {PS1: {A: [0,2], B: [1]}}.
        /// </summary>
        private void _FillQueryData(MAPINameID[] propNames, Dictionary<string, Dictionary<string, List<int>>> categoryOnAttrOnIndex, Predicate<int> predicate)
        {
            for (int catI = 0; catI < propNames.Length; catI++)
            {
                if (predicate == null || predicate(catI))
                {
                    Dictionary<string, List<int>> attrOnIndex = null;
                    if (!categoryOnAttrOnIndex.TryGetValue(propNames[catI].PropertySet, out attrOnIndex))
                    {
                        categoryOnAttrOnIndex[propNames[catI].PropertySet] = attrOnIndex = new Dictionary<string, List<int>>();
                    }
                    string attrName = propNames[catI].Kind == MAPINameIDKind.MNID_ID ? propNames[catI].ID : propNames[catI].Name;
                    List<int> indexes = null;
                    if (!attrOnIndex.TryGetValue(attrName, out indexes))
                    {
                        attrOnIndex[attrName] = indexes = new List<int>();
                    }
                    indexes.Add(catI);
                }
            }
        }

        /// <summary>
        /// Flattens the map once into parallel category and attribute arrays, so that
        /// foundTags[i][j] lines up with categories[i] and attributes[i][j]. It then copies each
        /// found tag to every result position listed for that attribute.
        /// </summary>
        private void _QueryExistingTags(Dictionary<string, Dictionary<string, List<int>>> categoryOnAttrOnIndex, DS.TPropertyTag[] result)
        {
            //prepare arrays for GetPropertyTags
            string[] categories = new string[categoryOnAttrOnIndex.Count];
            string[][] attributes = new string[categories.Length][];

            int categoryIndex = 0;
            foreach (KeyValuePair<string, Dictionary<string, List<int>>> kv in categoryOnAttrOnIndex)
            {
                categories[categoryIndex] = kv.Key;
                attributes[categoryIndex] = new string[kv.Value.Count];
                int attrIndex = 0;
                foreach (KeyValuePair<string, List<int>> attrIndexes in kv.Value)
                {
                    attributes[categoryIndex][attrIndex] = attrIndexes.Key;
                    attrIndex++;
                }
                categoryIndex++;
            }

            //query existing categories and attributes
            DS.TPropertyTag[][] foundTags = _Session.ObjectDataManager.CategoriesManager.GetPropertyTags(categories, attributes, true);

            for (int catI = 0; catI < categories.Length; catI++)
            {
                // A null row means the category was not found, and the result positions for its
                // attributes are left unchanged.
                if (foundTags[catI] != null)
                {
                    Dictionary<string, List<int>> attrOnIndex = null;
                    if (categoryOnAttrOnIndex.TryGetValue(categories[catI], out attrOnIndex))
                    {
                        for (int attrI = 0; attrI < attributes[catI].Length; attrI++)
                        {
                            List<int> indexes = null;
                            if (attrOnIndex.TryGetValue(attributes[catI][attrI], out indexes))
                            {
                                for (int iI = 0; iI < indexes.Count; iI++)
                                {
                                    result[indexes[iI]] = foundTags[catI][attrI];
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When tags are given, the result is parallel to them and holds null where no name
        /// resolves; when tags is null, the resolved names are appended in the order the categories
        /// manager returns them.
        /// </summary>
        public MAPINameID[] GetNamesFromIDs(string propertySet, DS.TPropertyTag[] tags, GetNamesFromIDsFlags flags)
        {
            string[] categoryNames = null;
            short[][] attrIDs = null;
            short[] tagIds = tags == null ? new short[0] : new short[tags.Length];
            Dictionary<short, int> idOnIndex = new Dictionary<short, int>();
            if (tags != null)
            {
                for (int i = 0; i < tags.Length; i++)
                {
                    // If an ID appears more than once in tags, the last position wins, and the
                    // earlier positions stay null.
                    idOnIndex[tags[i].Id] = i;
                    tagIds[i] = tags[i].Id;
                }
            }
            // A named property set limits the lookup to that one category; otherwise every
            // category classified as a MAPI named-properties category is searched with the same ID
            // list.
            if (!string.IsNullOrEmpty(propertySet))
            {
                categoryNames = new string[] { propertySet };
                attrIDs = new short[][] { tagIds };
            }
            else
            {
                //get all names from all categories
                DS.OID[] categories = _Session.ObjectDataManager.GetChildren(new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID },
                    new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer },
                    new Converters.Restrictions.TableRestrictionHelper(DS.relopEQ.ConstVal, new Converters.Restrictions.IRestrictionHelper[] {
                        new Converters.Restrictions.PropertyRestrictionHelper( ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID,  Schema.MAPINamedProperties.Category.OID, DS.relopEQ.ConstVal)
                    }).GetTableRestriction());
                CategoryDescription[] descriptions = _Session.ObjectDataManager.CategoriesManager.GetCategoryDescriptions(categories, CategoryDescription.Fields.Name, AttributeDescription.Fields.None, false);
                categoryNames = new string[descriptions.Length];
                attrIDs = new short[descriptions.Length][];
                // The loop is bounded by categories.Length while the arrays use
                // descriptions.Length, so one description per OID, in the same order, is assumed.
                for (int i = 0; i < categories.Length; i++)
                {
                    categoryNames[i] = descriptions[i].Name;
                    attrIDs[i] = tagIds;
                }
            }

            CategoryNameOnAttributeNames[] attrNames = _Session.ObjectDataManager.CategoriesManager.GetAttributeNameFromPropertyIds(categoryNames, attrIDs);
            List<MAPINameID> result = new List<MAPINameID>();

            if (tags != null)
            {
                for (int i = 0; i < tags.Length; i++)
                {
                    // Pre-sizes the list with nulls so that results can be placed by index below.
                    result.Add(null);
                }
            }

            for (int categoryI = 0; categoryI < attrNames.Length; categoryI++)
            {
                string categoryName = attrNames[categoryI].CategoryName;

                for (int attrI = 0; attrI < attrNames[categoryI].AttributeIds.Length; attrI++)
                {
                    // A zero ID or an empty name marks an attribute as unresolved, so it is
                    // skipped.
                    if (attrNames[categoryI].AttributeIds[attrI] != 0 &&
                        !string.IsNullOrEmpty(attrNames[categoryI].AttributeNames[attrI]))
                    {
                        string attrName = attrNames[categoryI].AttributeNames[attrI];
                        MAPINameID nameId = null;
                        // Attribute names that start with "Id:" are reported as ID-kind names, and
                        // all other names as string-kind names.
                        if (attrName.StartsWith("Id:"))
                        {
                            nameId = new MAPINameID(categoryName, MAPINameIDKind.MNID_ID, attrName);
                        }
                        else
                        {
                            nameId = new MAPINameID(categoryName, MAPINameIDKind.MNID_STRING, attrName);
                        }
                        if (tags != null)
                        {
                            int index = -1;
                            // IDs that were not requested are dropped. Without a property set, a
                            // later category that returns the same ID overwrites the match from an
                            // earlier one.
                            if (idOnIndex.TryGetValue(attrNames[categoryI].AttributeIds[attrI], out index))
                            {
                                result[index] = nameId;
                            }
                        }
                        else
                        {
                            result.Add(nameId);
                        }
                    }
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Tries the full class first, then keeps removing the last dotted segment. For example,
        /// "IPM.Note.Custom" tries "IPM.Note.Custom", then "IPM.Note", then "IPM". "IPM" has no
        /// dot, so LastIndexOf returns -1 and the loop stops. The out value is the class that
        /// matched, or null when nothing matched.
        /// </summary>
        public DS.OID GetMessageClassCategory(string messageClass, out string superMessageClass)
        {
            superMessageClass = messageClass;
            while (true)
            {
                //try to find message category
                DS.OID categoryOID;
                if (_GetMAPIMessageClassCategory(superMessageClass, out categoryOID))
                {
                    return categoryOID;
                }
                //if not found, find shorter version
                int suffixI = superMessageClass.LastIndexOf('.');
                // A result of 0 (a leading dot) also stops the loop, because cutting there would
                // leave an empty string.
                if (suffixI <= 0)
                {
                    break;
                }
                superMessageClass = superMessageClass.Substring(0, suffixI);
            }
            superMessageClass = null;
            return ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
        }

        public DS.OID GetMessageClassCategory(string messageClass)
        {
            string superMessageClass;
            // Calls through the interface, which resolves to the two-argument overload above, and
            // discards the matched class.
            return ((this as IMAPIMessaging).GetMessageClassCategory(messageClass, out superMessageClass));
        }

        /// <summary>
        /// Searches the categories storage for categories whose MessageClass property matches under
        /// the flLoose content restriction. When several match, the first one returned by
        /// GetChildren is used.
        /// </summary>
        private bool _GetMAPIMessageClassCategory(string messageClass, out DS.OID categoryOID)
        {
            DS.OID[] categoryOIDs = _ObjectDataManager.GetChildren(new DS.OID[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID },
                 new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer },
                 new Converters.Restrictions.TableRestrictionHelper(DS.resAND.ConstVal, new Converters.Restrictions.IRestrictionHelper[] {
                        new Converters.Restrictions.ContentRestrictionHelper(Schema.MAPICategory.Attributes.MessageClass.Tag, messageClass, DS.flLoose.ConstVal)
                    }).GetTableRestriction());

            if (categoryOIDs.Length != 0)
            {
                categoryOID = categoryOIDs[0];
                return true;
            }
            categoryOID = ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID;
            return false;
        }

        public void SetMessageClassCategory(string messageClass, DS.OID categoryOID)
        {
            // Rejects any OID that the categories manager does not report as Corresponding, and
            // puts the reported status into the exception message.
            ObjectCorrespondence errorCode = _ObjectDataManager.CategoriesManager.IsCategory(categoryOID);
            if (errorCode != ObjectCorrespondence.Corresponding)
            {
                throw new ArgumentException(errorCode.ToString() + " (categoryOID)");
            }
            // A null or empty class removes the MessageClass property instead of storing an empty
            // value.
            if (string.IsNullOrEmpty(messageClass))
            {
                _ObjectDataManager.DeleteProperties(new DS.OID[] { categoryOID }, new DS.TPropertyTag[][] { new DS.TPropertyTag[] { Schema.MAPICategory.Attributes.MessageClass.Tag } });
            }
            else
            {
                _ObjectDataManager.SetProperties(categoryOID, new DS.ObjectProperty[] { Converters.Properties.ObjectPropertyBuilder.Create(messageClass, Schema.MAPICategory.Attributes.MessageClass.Tag) });
            }
        }

        public string[] MessageClasses
        {
            get
            {
                // Reads the MessageClass property of every category and keeps only PT_UNICODE
                // values, so categories whose value has any other type are left out. Each row is
                // expected to hold exactly the one requested property at [0].
                DS.OID[] categoryOIDs = _ObjectDataManager.CategoriesManager.Categories;
                DS.ObjectProperty[][] messageClasses = _ObjectDataManager.GetProperties(categoryOIDs, new DS.TPropertyTag[] { Schema.MAPICategory.Attributes.MessageClass.Tag });
                List<string> result = new List<string>();
                for (int catI = 0; catI < messageClasses.Length; catI++)
                {
                    if (messageClasses[catI][0].Value.Discriminator == PT.PT_UNICODE)
                    {
                        result.Add(messageClasses[catI][0].Value.GetstrVal());
                    }
                }
                return result.ToArray();
            }
        }
        #endregion IMAPIMessaging Members

        #region GetCategoryMessageClass
        /// <summary>
        /// Searches upward one level at a time: it returns the first non-empty class among the
        /// current categories in array order; otherwise it collects the parents of all of them and
        /// recurses. An empty level returns null, which ends the recursion. Example: if A has no
        /// class and its parent B holds "IPM.Task", the call returns "IPM.Task".
        /// </summary>
        private string _GetCategoryMessageClassWorker(DS.OID[] categoryOIDs, Dictionary<DS.OID, object> visitedCategories)
        {
            if (categoryOIDs.Length == 0)
            {
                return null;
            }
            // Marks the current level as visited before descending, so the subtraction below can
            // exclude these categories.
            Dravodor.TemplateLibrary.Sets.FillDictionary(visitedCategories, categoryOIDs);
            DS.ObjectProperty[][] messageClasses = _ObjectDataManager.GetProperties(categoryOIDs, new DS.TPropertyTag[] { Schema.MAPICategory.Attributes.MessageClass.Tag });
            string messageClass = null;
            for (int catI = 0; catI < messageClasses.Length; catI++)
            {
                // Compares against the type of the MessageClass tag, so values of any other type
                // count as missing.
                if (messageClasses[catI][0].Value.Discriminator == Schema.MAPICategory.Attributes.MessageClass.Tag.Type)
                {
                    messageClass = messageClasses[catI][0].Value.GetstrVal();
                    if (!string.IsNullOrEmpty(messageClass))
                    {
                        return messageClass;
                    }
                }
            }

            //not found message class, check categories higher in hierarchy
            Dictionary<DS.OID, object> parentCategories = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
            foreach (DS.OID categoryOID in categoryOIDs)
            {
                Dravodor.TemplateLibrary.Sets.FillDictionary(parentCategories, _ObjectDataManager.CategoriesManager.GetParentCategories(categoryOID, true));
            }
            // Removing categories that were already visited stops cycles and shared ancestors from
            // being queried again, which guarantees that the recursion ends.
            Dravodor.TemplateLibrary.Sets.SubtractInto(parentCategories, visitedCategories);

            return _GetCategoryMessageClassWorker(Dravodor.TemplateLibrary.Sets.GetKeyArray(parentCategories), visitedCategories);
        }

        /// <summary>
        /// Falls back to "IPM.Note" when neither the category nor any of its ancestors holds a
        /// non-empty message class.
        /// </summary>
        public string GetCategoryMessageClass(DS.OID categoryOID)
        {
            Dictionary<DS.OID, object> visitedCategories = new Dictionary<DS.OID, object>(Converters.OID.EqualityComparer.Instance);
            string messageClass = _GetCategoryMessageClassWorker(new DS.OID[] { categoryOID }, visitedCategories);
            if (string.IsNullOrEmpty(messageClass))
            {
                messageClass = "IPM.Note";
            }
            return messageClass;
        }
        #endregion GetCategoryMessageClass

        #region Property
        /// <summary>
        /// Set only in the constructor and used for the categories and access control managers.
        /// </summary>
        private ISession _Session;
        private ObjectDataManagment.IObjectDataManager _ObjectDataManager;
        #endregion Property

    }
}
