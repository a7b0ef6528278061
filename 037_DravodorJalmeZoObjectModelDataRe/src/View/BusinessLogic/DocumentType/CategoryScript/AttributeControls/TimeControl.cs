using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoryScript.AttributeControls
{
    /// <summary>
    /// Default value editor of a time field: a fixed time or no value.
    /// </summary>
    public class TimeControl : BaseDefaultControl
    {
        public readonly RadioButton TimeRadioButton;
        public readonly RadioButton NotSetValueRadioButton;
        public readonly DateTimePicker TimeAttribute;

        public TimeControl(Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> categoryOnHisAttributes, DS.TPropertyTag parentFieldTag)
            : base(categoryOnHisAttributes, parentFieldTag)
        {
            var panel = new Panel { Height = 52 };
            TimeRadioButton = new RadioButton { Text = Resource.TimeText, Location = new Point(0, 2), AutoSize = true };
            TimeAttribute = new DateTimePicker { Location = new Point(90, 0), Width = 150, Format = DateTimePickerFormat.Time, ShowUpDown = true, Enabled = false };
            NotSetValueRadioButton = new RadioButton { Text = Resource.NotSetValueText, Location = new Point(0, 28), AutoSize = true };
            panel.Controls.AddRange(new Control[] { TimeRadioButton, TimeAttribute, NotSetValueRadioButton });
            InsertValueArea(panel);
        }
    }
}
