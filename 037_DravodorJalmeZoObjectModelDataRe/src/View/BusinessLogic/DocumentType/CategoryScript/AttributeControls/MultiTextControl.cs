using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoryScript.AttributeControls
{
    /// <summary>
    /// Default value editor of a multi-line text field.
    /// </summary>
    public class MultiTextControl : BaseDefaultControl
    {
        public readonly TextBox MultiTextAttribute;

        public MultiTextControl(Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> categoryOnHisAttributes, DS.TPropertyTag parentFieldTag)
            : base(categoryOnHisAttributes, parentFieldTag)
        {
            MultiTextAttribute = new TextBox
            {
                Multiline = true,
                AcceptsReturn = true,
                ScrollBars = ScrollBars.Vertical,
                Height = 60
            };
            InsertValueArea(MultiTextAttribute);
        }
    }
}
