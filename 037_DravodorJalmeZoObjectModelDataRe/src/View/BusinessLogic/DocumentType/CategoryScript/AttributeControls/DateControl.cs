using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.CategoryScript.AttributeControls
{
    /// <summary>
    /// Default value editor of a date or date-and-time field: now, today, a fixed date, or no
    /// value.
    /// </summary>
    public class DateControl : BaseDefaultControl
    {
        public readonly RadioButton NowRadioButton;
        public readonly RadioButton TodayRadioButton;
        public readonly RadioButton DateRadioButton;
        public readonly RadioButton NotSetValueRadioButton;
        public readonly DateTimePicker DateAttribute;

        public DateControl(Dictionary<ICategoryDescriptionHolder, IAttributeDescriptionHolder[]> categoryOnHisAttributes, DS.TPropertyTag parentFieldTag)
            : base(categoryOnHisAttributes, parentFieldTag)
        {
            var panel = new Panel { Height = 78 };
            NowRadioButton = new RadioButton { Text = Resource.NowText, Location = new Point(0, 0), AutoSize = true };
            TodayRadioButton = new RadioButton { Text = Resource.TodayText, Location = new Point(0, 26), AutoSize = true };
            DateRadioButton = new RadioButton { Text = Resource.DateText, Location = new Point(0, 52), AutoSize = true };
            DateAttribute = new DateTimePicker { Location = new Point(90, 50), Width = 150, Format = DateTimePickerFormat.Short, Enabled = false };
            NotSetValueRadioButton = new RadioButton { Text = Resource.NotSetValueText, Location = new Point(150, 0), AutoSize = true };
            panel.Controls.AddRange(new Control[] { NowRadioButton, TodayRadioButton, DateRadioButton, DateAttribute, NotSetValueRadioButton });
            InsertValueArea(panel);
        }
    }
}
