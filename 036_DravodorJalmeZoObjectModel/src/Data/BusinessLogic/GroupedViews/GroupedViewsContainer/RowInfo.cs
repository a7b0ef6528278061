using DS;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentType.FieldSettings;
using Dravodor.JalmeZo.ObjectModel.Data.DocumentType;
using Dravodor.JalmeZo.ApplicationServer.Converters;

namespace Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.GroupedViews.GroupedViewsContainer
{
    /// <summary>
    /// Pairs a property tag with the holder of that tag's value. Both are plain settable
    /// properties, and nothing here checks that they belong together.
    /// </summary>
    public class RowInfo
    {
        ///<summary>
        /// Property tag.
        ///</summary>
        public DS.TPropertyTag Tag
        {
            get;
            set;
        }
        /// <summary>
        /// Property value holder. 
        /// Property value holder describes "value" that are associated with a tag presented
        /// in Tag field.
        /// </summary>
        public IPropertyValueHolder PropertyValueHolder
        {
            get;
            set;
        }
    }
}
