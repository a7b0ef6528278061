/*
 * Wraps one AttributeDescription together with the session and the category holder that produced
 * it. It exposes the description's fields, and each time a related category is asked for, it looks
 * that category up through CategoriesManager.GetCategories. Related category OIDs that are empty
 * or unspecified give null. Equality and hashing use the parent category OID and attribute OID,
 * not the holder objects. Dispose drops the parent reference before the base Holder disposal runs.
 */
using System;

using DS;

using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using AttributeFormat = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.AttributeFormat;

namespace Dravodor.JalmeZo.ObjectModel.Data
{
    internal class AttributeDescriptionHolder : Holder, IAttributeDescriptionHolder
    {
        /// <summary>
        /// The holder that built this one, kept apart from the description's ParentCategoryOID,
        /// which OriginalParentCategory resolves.
        /// </summary>
        private CategoryDescriptionHolder _ParentCategory;
        private AttributeDescription _AttributeDescription;

        public AttributeDescriptionHolder(JalmeZoSession sessionHolder, CategoryDescriptionHolder parentCategory, AttributeDescription attributeDescription)
            : base(sessionHolder)
        {
            _ParentCategory = parentCategory;
            _AttributeDescription = attributeDescription;
        }

        /// <summary>
        /// Tag, Format, DisplayName, Name, Equals, GetHashCode and ToString all read through this
        /// getter, so each of them runs the dispose check.
        /// </summary>
        public AttributeDescription AttributeDescription
        {
            get
            {
                CheckNotDisposed();
                return _AttributeDescription;
            }
        }

        #region IAttributeDescriptionHolder Members

        public DS.TPropertyTag Tag
        {
            get
            {
                return AttributeDescription.Tag;
            }
        }

        public AttributeFormat Format
        {
            get
            {
                // A plain cast to the Categories AttributeFormat enum with no range check, so an
                // unlisted stored value passes through as an unnamed enum value.
                return (AttributeFormat)AttributeDescription.Format;
            }
        }

        public string DisplayName
        {
            get
            {
                return AttributeDescription.DisplayName;
            }
        }

        /// <summary>
        /// Имя атрибута.
        /// </summary>
        public string Name
        {
            get
            {
                return AttributeDescription.Name;
            }
        }

        public ICategoryDescriptionHolder ParentCategory
        {
            get
            {
                CheckNotDisposed();

                return _ParentCategory;
            }
        }

        public ICategoryDescriptionHolder OriginalParentCategory
        {
            get
            {
                CheckNotDisposed();

                // Resolves the category named by the description's ParentCategoryOID through the
                // parent holder's session, instead of returning the holder given to the
                // constructor.
                return _ParentCategory.Session.CategoriesManager.GetCategories(new[] { AttributeDescription.ParentCategoryOID })[0];
            }
        }

        public ICategoryDescriptionHolder ContainedCategory
        {
            get
            {
                CheckNotDisposed();

                ICategoryDescriptionHolder containedCategory = null;

                // The local starts null, so _LoadCategory always queries CategoriesManager and
                // nothing is cached between reads.
                _LoadCategory(AttributeDescription.ContainedCategoryOID, ref containedCategory);

                return containedCategory;
            }
        }

        public ICategoryDescriptionHolder ViewCategory
        {
            get
            {
                CheckNotDisposed();

                ICategoryDescriptionHolder viewCategory = null;

                _LoadCategory(AttributeDescription.ViewCategoryOID, ref viewCategory);

                return viewCategory;
            }
        }

        public ICategoryDescriptionHolder AttributeCategory
        {
            get
            {
                CheckNotDisposed();

                ICategoryDescriptionHolder attributeCategory = null;

                _LoadCategory(AttributeDescription.AttributeCategoryOID, ref attributeCategory);

                return attributeCategory;
            }
        }

        /// <summary>
        /// Leaves category untouched when the OID is empty or unspecified, when category is already
        /// set, or when the lookup returns null or an empty array; otherwise it stores the first
        /// holder returned.
        /// </summary>
        private void _LoadCategory(DS.OID categoryOID, ref ICategoryDescriptionHolder category)
        {
            if (categoryOID.IsEmptyOrUnspecified())
            {
                return;
            }

            if (category != null)
            {
                return;
            }

            var categories = Session.CategoriesManager.GetCategories(new[] { categoryOID });

            if (categories != null && categories.Length != 0)
            {
                category = categories[0];
            }
        }

        #endregion

        /// <summary>
        /// Two holders are equal when both the parent category OID and the attribute OID of their
        /// descriptions match, so separate instances for one attribute in one category compare
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var attributeDescriptionHolder = obj as IAttributeDescriptionHolder;

            if (attributeDescriptionHolder == null)
            {
                return false;
            }

            if (!AttributeDescription.ParentCategoryOID.IsEquals(attributeDescriptionHolder.AttributeDescription.ParentCategoryOID))
            {
                return false;
            }

            return Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(AttributeDescription.AttributeOID, attributeDescriptionHolder.AttributeDescription.AttributeOID);
        }

        /// <summary>
        /// Hashes the same two OIDs that Equals compares and combines them with XOR, so swapping
        /// the two values gives the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return Dravodor.JalmeZo.ApplicationServer.Converters.OID.GetHashCode(AttributeDescription.ParentCategoryOID) ^ Dravodor.JalmeZo.ApplicationServer.Converters.OID.GetHashCode(AttributeDescription.AttributeOID);
        }

        /// <summary>
        /// Only the parent reference is dropped; the description stays but is guarded by
        /// CheckNotDisposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _ParentCategory = null;
            }

            base.Dispose(disposing);
        }

        public override string ToString()
        {
            return DisplayName;
        }

        /// <summary>
        /// The description is passed by ref, so the parent category holder can replace the caller's
        /// variable.
        /// </summary>
        internal void ReloadDescription(ref AttributeDescription attributeDescription)
        {
            _ParentCategory.ReloadAttributeDescription(ref attributeDescription);
        }

        /// <summary>
        /// Opens the object that the attribute itself identifies, by AttributeOID, through the
        /// session.
        /// </summary>
        public IObjectHolder OpenObject()
        {
            if (Session == null)
            {
                throw new InvalidOperationException("Session is null.");
            }

            return Session.OpenObject(AttributeDescription.AttributeOID);
        }
    }
}
