using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard.Cells;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoryScript.AttributeControls
{
    /// <summary>
    /// Default value editor of an integer, floating point or currency field: a masked box that
    /// accepts only values of <c>type</c> between the given limits.
    /// </summary>
    public class DecimalControl : BaseDefaultControl
    {
        public readonly ControlsGridCellDecimal MaskTextBoxControl;

        public DecimalControl(Type type, object maxValue, object minValue, Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> categoryOnHisAttributes, DS.TPropertyTag parentFieldTag)
            : base(categoryOnHisAttributes, parentFieldTag)
        {
            MaskTextBoxControl = new ControlsGridCellDecimal(type, maxValue, minValue);
            MaskTextBoxControl.CreateControl();
            InsertValueArea(MaskTextBoxControl.Control);
        }
    }
}
