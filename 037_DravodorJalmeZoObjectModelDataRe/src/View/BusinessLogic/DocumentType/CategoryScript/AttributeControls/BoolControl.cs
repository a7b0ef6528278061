using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoryScript.AttributeControls
{
    /// <summary>
    /// Default value editor of a boolean field.
    /// </summary>
    public class BoolControl : BaseDefaultControl
    {
        public readonly CheckBox BoolAttribute;

        public BoolControl(Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> categoryOnHisAttributes, DS.TPropertyTag parentFieldTag)
            : base(categoryOnHisAttributes, parentFieldTag)
        {
            BoolAttribute = new CheckBox { Text = Resource.ValueText, Height = 22 };
            InsertValueArea(BoolAttribute);
        }
    }
}
