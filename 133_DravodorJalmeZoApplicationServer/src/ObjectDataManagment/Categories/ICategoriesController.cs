/*
 * Declares AttributeDescriptionProperties, the numbered fields of an attribute description, and
 * the categories controller contract. The controller has Initialize and Start. It exposes caches
 * for category OIDs, category and attribute descriptions, name-to-OID lookups and inheritance
 * relations, mostly as Store and TryGet pairs. CacheEnabled can be switched at runtime.
 * InvalidateAllCaches and the forced variant for data-schema objects discard cached data.
 */
using System;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories
{
    internal enum AttributeDescriptionProperties
    {
        /// <summary>
        /// Values count up from DisplayName = 0, so CountOfProperties equals the number of fields
        /// before it, 11, and stays correct only while it remains the last member.
        /// </summary>
        DisplayName = 0, UniqueName, Inheritable, PropertyId, PropertyType, ContainedCategoryOID, ViewCategoryOID, Dictionary, Description, Format, AttributeCategoryOID, CountOfProperties // Must be: CDEFINE_COUNT_OF_ATTRIBUTE_DESCRIPTIONS
    }

    internal interface ICategoriesController : IDisposable
    {
        void Initialize();
        void Start();

        bool CacheEnabled { get; set; }

        DS.OID NeutralUserForCacheFilling { get; }
        ReservedAttributeIDsCache AttributeIDsCache { get; }

        DS.OID[] GetCachedCategoryOIDs();
        void StoreCategoryOIDsInCache( DS.OID[] categoryOIDs );
        void StoreCategoryInheritanceRelationInCache( DS.OID whatCategory, DS.OID fromWhatCategory, bool inherited );
        /// <summary>
        /// The includeAttributesFromParentCategories flag goes to both this lookup and
        /// StoreCategoryDescriptionInCache, so a caller has to use the same flag value when storing
        /// and reading.
        /// </summary>
        bool TryGetCachedCategoryDescription( DS.OID categoryOID, bool includeAttributesFromParentCategories, out CategoryDescription categoryDescription );
        void StoreCategoryDescriptionInCache(bool includeAttributesFromParentCategories, CategoryDescription categoryDescription);
        void StoreAttributeDescriptionInCache( AttributeDescription attributeDescription );
        DS.OID[] GetParentCategories( DS.OID categoryOID, bool onlyCloseCategories );
        bool TryGetCachedAttributeDescription( DS.OID attributeOID, out AttributeDescription attributeDescription );

        bool TryGetCachedCategoryOID( String name, out DS.OID categoryOID );
        void StoreCategoryNameOID( String name, DS.OID categoryOID );

        DS.OID[] GetCachedCategoryOIDs( DS.OID[] objectOIDs );

        bool IsCategory( DS.OID categoryOID );
        /// <summary>
        /// The return value says whether a cached answer exists; the relation itself comes back in
        /// inherited.
        /// </summary>
        bool TryGetCachedCategoryInheritanceRelation(DS.OID whatCategory, DS.OID fromWhatCategory, out bool inherited);

        void ForceInvalidateAllCachesIfAnyObjectBelongsToDataSchema( params DS.OID[] oids );
        void InvalidateAllCaches();
    }
}
