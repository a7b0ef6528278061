using System;
using System.Reflection;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.RecurrentTasks;
using Xunit;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.Tests
{
    public class SystemTaskFormTests
    {
        [Fact]
        public void APeriodOfThirtySecondsIsRefused()
        {
            using (var form = new SystemTaskForm())
            {
                _Field<TextBox>(form, "_TextBoxName").Text = "Cleanup";
                _Field<CheckBox>(form, "_CheckBoxActive").Checked = false;
                _Field<NumericUpDown>(form, "_NumericUpDownDays").Value = 0;
                _Field<DateTimePicker>(form, "_DateTimePickerHours").Value = new DateTime(2000, 1, 1, 0, 0, 30);

                object valid = typeof(SystemTaskForm)
                    .GetMethod("_ValidateControls", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { false });
                Assert.False((bool)valid);
            }
        }

        static T _Field<T>(SystemTaskForm form, string name)
        {
            return (T)typeof(SystemTaskForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }
    }
}
