/*
 * Plain data holder for one category row in a list: an image index, display texts, a name and the
 * category's OID.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category
{
    public class CategoriesListItem
    {
        public int ImageIndex;
        public string DisplayName = null;
        public string Description = null;
        public string Name = null;
        /// <summary>
        /// OID категории.
        /// </summary>
        public DS.OID CategoryOID;
    }
}
