/*
 * Collects attribute requests and resolves their descriptions lazily, in one batch. Callers
 * register each attribute with AddObjectAttribute and keep the returned AttributeDescriptor, and
 * nothing is fetched at that point. The first read of AttributeFormat or AttributeDisplayName on a
 * descriptor whose description is still null calls the owner's _Fill. _Fill groups every
 * descriptor whose description is still null by object category and asks the session's
 * CategoryManager for format and display name in a single call. Descriptors without a category get
 * a name built from their tag, and a later _Fill only handles descriptors that are still
 * unresolved.
 */
namespace Dravodor.JalmeZo.ExternalModules.History.EventAnalysis
{
    using System.Collections.Generic;

    internal class DefferedCategoryInformation
    {
        /// <summary>
        /// Session whose CategoryManager _Fill queries; it is set once in the constructor and only
        /// read after that.
        /// </summary>
        private Dravodor.JalmeZo.ApplicationServer.Utilities.SessionHolder _SessionHolder;
        /// <summary>
        /// Holds every descriptor ever added, in insertion order. Entries are never removed, so
        /// each _Fill rescans all of them and skips those that already hold a description.
        /// </summary>
        private List<AttributeDescriptor> _AttributeDescriptors = new List<AttributeDescriptor>();

        public DefferedCategoryInformation(Dravodor.JalmeZo.ApplicationServer.Utilities.SessionHolder sessionHolder)
        {
            this._SessionHolder = sessionHolder;
        }

        /// <summary>
        /// Registers an attribute of a known category without contacting the server; the descriptor
        /// is resolved on its first format or name read.
        /// </summary>
        public AttributeDescriptor AddObjectAttribute(DS.OID objectCategory, DS.TPropertyTag attributeTag)
        {
            AttributeDescriptor attributeDescriptor = new AttributeDescriptor(this, objectCategory, attributeTag);
            this._AttributeDescriptors.Add(attributeDescriptor);
            return attributeDescriptor;
        }

        /// <summary>
        /// Same as the OID overload, but the category comes from a TValueCategory. When its
        /// Discriminator is false, the descriptor has no category and _Fill names it from its tag
        /// alone.
        /// </summary>
        public AttributeDescriptor AddObjectAttribute(DS.TValueCategory objectCategory, DS.TPropertyTag attributeTag)
        {
            AttributeDescriptor attributeDescriptor = new AttributeDescriptor(this, objectCategory, attributeTag);
            this._AttributeDescriptors.Add(attributeDescriptor);
            return attributeDescriptor;
        }

        /// <summary>
        /// Resolves every pending descriptor in one batch. Example: A(category X, tag t1), B(Y,
        /// t2), C(X, t3) and D(no category, t4) give D a tag-based name, build X→[A, C] and Y→[B],
        /// and send objCategories [X, Y] with propertiesTags [[t1.Id, t3.Id], [t2.Id]]. Row 0 of
        /// the reply is then paired with A and C, and row 1 with B.
        /// </summary>
        private void _Fill()
        {
            Dictionary<DS.OID, List<AttributeDescriptor>> objectCategoryDictionary = new Dictionary<DS.OID, List<AttributeDescriptor>>();
            foreach (AttributeDescriptor attributeDescription in _AttributeDescriptors)
            {
                // Descriptors that already have a description, from an earlier _Fill or from the
                // display-name setter, are skipped, so repeated calls only handle new work.
                if (attributeDescription.AttributeDescription == null)
                {
                    if (attributeDescription.ObjectCategory == null)
                    {
                        // Assigning through the setter creates a fresh AttributeDescription that
                        // holds only this name. The descriptor then counts as resolved, and its
                        // Format is whatever a new AttributeDescription holds.
                        attributeDescription.AttributeDisplayName = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToString(attributeDescription.AttributeTag);
                    }
                    else
                    {
                        DS.OID objectCategory = attributeDescription.ObjectCategory.Value;
                        List<AttributeDescriptor> attributeDescriptorList;
                        // Groups descriptors by category and keeps their registration order inside
                        // each list; that order defines the tag order sent to the server.
                        if (!objectCategoryDictionary.TryGetValue(objectCategory, out attributeDescriptorList))
                        {
                            attributeDescriptorList = new List<AttributeDescriptor>();
                            objectCategoryDictionary.Add(objectCategory, attributeDescriptorList);
                        }
                        attributeDescriptorList.Add(attributeDescription);
                    }
                }
            }

            int objCategoriesCount = objectCategoryDictionary.Count;
            // When nothing was pending, or every pending descriptor lacked a category, no server
            // call is made.
            if (objCategoriesCount == 0)
            {
                return;
            }

            DS.OID[] objCategories = new DS.OID[objCategoriesCount];

            short[][] propertiesTags = new short[objCategoriesCount][];

            int categoryIndex = 0;
            foreach (KeyValuePair<DS.OID, List<AttributeDescriptor>> objCategoryFieldsInfo in objectCategoryDictionary)
            {
                objCategories[categoryIndex] = objCategoryFieldsInfo.Key;

                int attributesCount = objCategoryFieldsInfo.Value.Count;
                propertiesTags[categoryIndex] = new short[attributesCount];

                int attributeIndex = 0;
                foreach (AttributeDescriptor attributeDescription in objCategoryFieldsInfo.Value)
                {
                    propertiesTags[categoryIndex][attributeIndex] = attributeDescription.AttributeTag.Id;
                    ++attributeIndex;
                }

                ++categoryIndex;
            }


            // One call covers all categories, and the flags request only Format and DisplayName.
            // The reply is indexed like the request: one row per category and one entry per tag.
            var attributeDescrptionsMatrix = _SessionHolder.CategoryManager.GetAttributeDescriptionFromPropertyIds(objCategories, propertiesTags, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription.Fields.Format | Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription.Fields.DisplayName);

            // Re-enumerates the same unmodified dictionary, so categories come out in the order
            // used to build the request and categoryIndex lines up with the reply rows.
            categoryIndex = 0;
            foreach (KeyValuePair<DS.OID, List<AttributeDescriptor>> objCategoryFieldsInfo in objectCategoryDictionary)
            {
                var attributeDescrpions = attributeDescrptionsMatrix[categoryIndex];

                // The loop is bounded by the reply row, so pairing entry i with
                // objCategoryFieldsInfo.Value[i] relies on the server returning entries in the
                // requested tag order.
                for (int i = 0; i < attributeDescrpions.Length; ++i)
                {
                    var attributeDescriptor = objCategoryFieldsInfo.Value[i];
                    Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription attributeDescription = attributeDescrpions[i];

                    // A missing reply entry still yields a non-null description, so the descriptor
                    // is marked resolved and will not trigger another fetch.
                    if (attributeDescription == null)
                    {
                        attributeDescription = new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription();
                    }
                    // An empty display name falls back to the tag's string form, the same text a
                    // category-less descriptor gets.
                    if (string.IsNullOrEmpty(attributeDescription.DisplayName))
                    {
                        attributeDescription.DisplayName = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToString(attributeDescriptor.AttributeTag);
                    }

                    attributeDescriptor.AttributeDescription = attributeDescription;
                }


                ++categoryIndex;
            }
        }

        /// <summary>
        /// Handle for one requested attribute. It keeps a reference to its owner, so reading any
        /// unresolved descriptor resolves all pending ones together.
        /// </summary>
        public class AttributeDescriptor : IDefferedStringValue
        {
            private DefferedCategoryInformation _DefferedCategoryInformation;
            private DS.OID? _ObjectCategory;
            private Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription _AttributeDescription;
            private DS.TPropertyTag _AttributeTag;

            internal AttributeDescriptor(DefferedCategoryInformation defferedCategoryInformation, DS.OID objectCategory, DS.TPropertyTag attributeTag)
            {
                this._DefferedCategoryInformation = defferedCategoryInformation;
                this._ObjectCategory = objectCategory;
                this._AttributeTag = attributeTag;
            }

            internal AttributeDescriptor(DefferedCategoryInformation defferedCategoryInformation, DS.TValueCategory objectCategory, DS.TPropertyTag attributeTag)
            {
                this._DefferedCategoryInformation = defferedCategoryInformation;
                // With a false Discriminator, _ObjectCategory stays null, which _Fill treats as
                // the category-less case.
                if (objectCategory.Discriminator)
                {
                    this._ObjectCategory = objectCategory.GetValueCategory();
                }
                this._AttributeTag = attributeTag;
            }

            public DS.OID? ObjectCategory
            {
                get
                {
                    return this._ObjectCategory;
                }
            }

            public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription AttributeDescription
            {
                get
                {
                    return this._AttributeDescription;
                }
                set
                {
                    this._AttributeDescription = value;
                }
            }

            /// <summary>
            /// Triggers the owner's batch fill on first read, then casts the stored Format to
            /// AttributeFormat.
            /// </summary>
            public Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat AttributeFormat
            {
                get
                {
                    if (_AttributeDescription == null)
                    {
                        _DefferedCategoryInformation._Fill();
                    }
                    return (Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat)this._AttributeDescription.Format;
                }
            }

            public DS.TPropertyTag AttributeTag
            {
                get
                {
                    return this._AttributeTag;
                }
            }

            public string AttributeDisplayName
            {
                get
                {
                    if (_AttributeDescription == null)
                    {
                        _DefferedCategoryInformation._Fill();
                    }
                    return this._AttributeDescription.DisplayName;
                }
                set
                {
                    // Creating the description here, without calling _Fill, lets a caller name a
                    // descriptor directly; that descriptor then never takes part in a batch
                    // request.
                    if (_AttributeDescription == null)
                    {
                        _AttributeDescription = new Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeDescription();
                    }
                    this._AttributeDescription.DisplayName = value;
                }
            }

            /// <summary>
            /// IDefferedStringValue view of the display name, so reading it may start the batch
            /// fill.
            /// </summary>
            public string Value
            {
                get { return AttributeDisplayName; }
            }
        }
    }
}
