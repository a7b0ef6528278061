using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoryScript.AttributeControls
{
    /// <summary>
    /// Default value editor of a multi dictionary field: several objects of the dictionary.
    /// </summary>
    public class ObjectReferencesControl : BaseDefaultControl
    {
        public readonly ObjectReferenceMultiValueEditorControl ObjectReferencesAttribute;

        public ObjectReferencesControl(Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> categoryOnHisAttributes, DS.TPropertyTag parentFieldTag)
            : base(categoryOnHisAttributes, parentFieldTag)
        {
            ObjectReferencesAttribute = new ObjectReferenceMultiValueEditorControl { Height = 24 };
            InsertValueArea(ObjectReferencesAttribute);
        }
    }
}
