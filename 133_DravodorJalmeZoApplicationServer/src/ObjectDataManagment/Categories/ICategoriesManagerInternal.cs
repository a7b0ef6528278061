/*
 * Internal categories manager hooks: fetch category descriptions directly, using separate field
 * masks for categories and attributes, and expose the connection the categories manager uses.
 */
using SQI = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories
{
    internal interface ICategoriesManagerInternal
    {
        CategoryDescription[] ReallyGetCategoryDescriptions( DS.OID[] categoryOIDs, CategoryDescription.Fields fieldsMask, AttributeDescription.Fields attributeFieldsMask, bool includeParentCategories );
        SQI.IUserConnection CategoriesManagerInternalConnection { get; }
    }
}
